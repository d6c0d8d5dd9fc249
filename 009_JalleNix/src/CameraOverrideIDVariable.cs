/*
 * Declares a script integer named after an entity and, only in the GetFromContainer init mode,
 * emits a GetEntity assignment line for it.
 */
namespace JalleNix
{
	class CameraOverrideIDVariable : Variable
	{	
		private string entityName;
		private VariableCollection.InitMode initMode;

		public CameraOverrideIDVariable(string entityName, VariableCollection.InitMode initMode)
			: base(entityName)
		{
			this.entityName = entityName;
			this.initMode = initMode;
		}

		public override string GetDeclarationScript()
		{
			return string.Format("integer {0}", Name);
		}

		public override string GetInitialisationScript()
		{
			if (initMode == VariableCollection.InitMode.GetFromContainer)
			{
				// The output starts with "//"; for example, name Cam and entity Door give //Cam :=
				// GetEntity( "Door" ).
				return string.Format("//{0} := GetEntity( \"{1}\" )", Name, entityName);
			}
			else
			{
				// Every other init mode gives empty initialisation text.
				return "";
			}
		}
	}
}
