/*
 * Produces script text for an integer variable holding an entity's ID; its initialisation calls
 * GetEntity with the entity name only in GetFromContainer mode.
 */
using System;
using Dratavex.Utils;

namespace JalleNix
{
	#region EntityIDVariable
	internal class EntityIDVariable : Variable
	{
		private string entityName;
		private VariableCollection.InitMode initMode;

		public EntityIDVariable( string entityName, VariableCollection.InitMode initMode )
			: base( entityName )
		{
			this.entityName = entityName;
			this.initMode = initMode;
		}

		public override string GetDeclarationScript()
		{
			return String.Format( "integer {0}", Name );
		}

		public override string GetInitialisationScript()
		{
			if ( initMode == VariableCollection.InitMode.GetFromContainer )
			{
				return String.Format( "{0} := GetEntity( \"{1}\" )", Name, entityName );
			}
			else
			{
				// Any other init mode declares the variable but emits no assignment.
				return "";
			}
		}
	}
	#endregion
}
