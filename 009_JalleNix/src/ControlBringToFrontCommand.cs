/*
 * Undoable command that moves a control to the end of a shared control list and, on undo, puts it
 * back at the index it had before.
 */
using System;
using System.Collections.Generic;

using Dratavex.Utils;

namespace JalleNix
{
	class ControlBringToFrontCommand : BaseCommand
	{
		List<LayoutControl> controls;
		LayoutControl control;
		int originalIndex;

		public ControlBringToFrontCommand(List<LayoutControl> controls, LayoutControl control)
		{
			this.controls = controls;
			this.control = control;
		}

		protected override void DoImpl()
		{
			// A control missing from the list gives -1, which makes both Do and Undo do nothing.
			originalIndex = controls.IndexOf( control );
			if ( originalIndex < 0 )
				return;

			controls.Remove( control );
			controls.Add( control );
		}

		protected override void UndoImpl()
		{
			if ( originalIndex < 0 )
				return;
			controls.Remove( control );
			controls.Insert( originalIndex, control );
		}
	}
}
