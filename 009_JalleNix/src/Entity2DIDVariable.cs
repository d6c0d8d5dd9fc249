using System;

namespace JalleNix
{
    /// <summary>
    /// A variable used to store ids of entity 2ds
    /// </summary>
    class Entity2DIDVariable : Variable
    {
        private string entityName;
        private string entityType;
        private VariableCollection.InitMode initMode;

        public Entity2DIDVariable( string entityName, VariableCollection.InitMode initMode, string entityType )
            : base( entityName )
        {
            this.entityName = entityName;
            this.initMode = initMode;
            this.entityType = entityType;
        }

        /// <summary>
        /// Returns the data declaration script specific to this command.
        /// </summary>
        public override string GetDeclarationScript()
        {
            // The variable holds an entity id, so it is declared as an integer.
            return String.Format( "integer {0}", Name );
        }

        /// <summary>
        /// Returns the initialisation script specific to this command.
        /// </summary>
        public override string GetInitialisationScript()
        {
            if( initMode == VariableCollection.InitMode.Create )
            {
                string script;

                // Creates the entity, attaches it under the 2D world entity and hides it, as three
                // separate script lines.
                script = String.Format( "{0} := CreateEntity2D( \"{1}\", \"{2}\" )\r\n", Name, entityName, entityType );
                script += String.Format( "AddChildEntity2D( world2DEntityID, {0} )\r\n", Name );
                // set rendering to off by default
                script += String.Format( "SetEntity2DRender( {0}, 0 )", Name );

                return script;
            }
            else if( initMode == VariableCollection.InitMode.GetFromContainer )
            {
                // Looks up an existing entity by name instead of creating one.
                return String.Format( "{0} := GetEntity2D( \"{1}\" )", Name, entityName );
            }
            // Any other mode produces no initialisation script.
            return "";
        }

    } // Entity2DIDVariable
} // JalleNix
