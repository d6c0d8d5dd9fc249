/*
 * Exposes a layout control's name, position and size, plus a thumbnail-name control's appearance,
 * as categorized properties for a property grid. Getters read the wrapped control directly.
 * Setters leave the control untouched and instead build a command and pass it to the editor form's
 * DoCommand, so every edit through these properties takes the same route.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using System.Drawing;

using Dratavex.IO;
using Dratavex.Utils;

namespace JalleNix
{
	/// <summary>
	/// Has no members and serves only as the common base type of the property wrappers below.
	/// </summary>
	class BaseControlPropertyData
	{
	}

	class MandatoryControlData : BaseControlPropertyData
	{
		private LayoutControl baseControl;

		public MandatoryControlData(LayoutControl baseControl)
		{
			this.baseControl = baseControl;
		}

		/// <summary>
		/// The grid shows this as read-only, yet an assignment from code still issues a rename
		/// command.
		/// </summary>
		[ReadOnly(true), Category("Design")]
		public string Name
		{
			get
			{
				return baseControl.Name;
			}
			set
			{
				ControlRenameCommand command = new ControlRenameCommand(baseControl, value);
				LayoutEditorForm.TheLayoutEditorForm.DoCommand(command);
			}
		}

		[Category("Layout")]
		public Point Location
		{
			get
			{
				return baseControl.Location;
			}
            set
            {
                // Both fields start at zero, so an unchanged axis adds no offset; moving from
                // (10,20) to (15,20) gives a move of (5,0).
                Size transformSize = new Size();

                if (value.X != baseControl.X)
                {
                    transformSize.Width = value.X - baseControl.X;
                }

                if (value.Y != baseControl.Y)
                {
                    transformSize.Height = value.Y - baseControl.Y;
                }

                // Setting the current location again issues no command.
                if ((transformSize.Width == 0) && (transformSize.Height == 0))
                {
                    return;
                }

                ControlMoveCommand command = new ControlMoveCommand(baseControl, transformSize);

                LayoutEditorForm.TheLayoutEditorForm.DoCommand(command);
            }
		}

		[Category("Layout")]
		public Size Size
		{
			get
			{
				return baseControl.Size;
			}
			set
			{
				// Keeps the current X and Y, so this resize never moves the control.
				ControlResizeCommand command = new ControlResizeCommand(baseControl, new Rectangle(baseControl.X, baseControl.Y, value.Width, value.Height));

				LayoutEditorForm.TheLayoutEditorForm.DoCommand(command);
			}
		}
	}

	class MandatoryLayoutThumbnailNamePropertyData : MandatoryControlData
	{
		/// <summary>
		/// Same object as the base's control, typed so the appearance properties can reach members
		/// that LayoutControl lacks.
		/// </summary>
		private LayoutThumbnailName control;

		public MandatoryLayoutThumbnailNamePropertyData(LayoutThumbnailName control)
			: base(control)
		{
			this.control = control;
		}

		[Category("Appearance"), Editor(typeof(FontRefEditor), typeof(UITypeEditor))]
		public DratavexFont Font
		{
			get
			{
				return control.Font;
			}
			set
			{
				// Names the property by string together with its owning type rather than setting
				// it directly.
				LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(control, typeof(LayoutThumbnailName), "Font", value));
			}
		}

		[Category("Appearance")]
		public Color Color
		{
			get
			{
				return control.Color;
			}
			set
			{
				LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(control, typeof(LayoutThumbnailName), "Color", value));
			}
		}

		[Category("Appearance")]
		public bool Shadow
		{
			get
			{
				return control.Shadow;
			}
			set
			{
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(control, typeof(LayoutThumbnailName), "Shadow", value));
			}
		}

		[Category("Appearance")]
		public Dratavex.IO.Justification.Type TextJustification
		{
			get
			{
				return control.TextJustification;
			}
			set
			{
				LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(control, typeof(LayoutThumbnailName), "TextJustification", value));
			}
		}
	}
}
