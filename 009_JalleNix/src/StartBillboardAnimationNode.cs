/*
 * Builds script that switches a billboard entity to a chosen animation and plays it. The node
 * holds an entity property limited to billboards and a selection property of animation names.
 * Whenever the entity name changes, the selection is rebuilt from that billboard's compiled
 * animations. On the "Start" action, the billboard's name and the selected animation name form
 * material and billboard lookups written into one command, followed by the "OnStartAnimation"
 * event. Validation checks both the entity and the animation reference.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;

using Dratavex.IO;
using Dratavex.Error;

namespace JalleNix
{
	internal class StartBillboardAnimationNode : LogicNode
	{
		#region Member variables

		/// <summary>
		/// Replaced by a new instance each time the entity changes; its SelectionName is what the
		/// Start script uses.
		/// </summary>
		private SelectionProperty animationProperty;
		private EntityProperty entityProperty;

		/// <summary>
		/// Creates a fresh node at version 1 with one action, one event, a billboard-only entity
		/// property and an animation list holding only "{None}" until an entity is chosen.
		/// </summary>
		public StartBillboardAnimationNode( LogicDatabase logicDatabase, Point pos, string name )
			: base( logicDatabase, pos, name, 1 )
		{
			Actions.Add( "Start" );
			Events.Add( "OnStartAnimation" );
			entityProperty = new EntityProperty( "Entity", new List<EntityProperty.AllowedType> { EntityProperty.AllowedType.Billboard } );
			entityProperty.OnEntityNameChanged += OnEntityNameChanged;
			RegisterProperty( entityProperty );
			animationProperty = new SelectionProperty( "Animation", new string[] { "{None}" }, 0 );
			RegisterProperty( animationProperty );
		}

		public StartBillboardAnimationNode( LogicDatabase logicDatabase, LogicNodeSaveData savedData )
			: base( logicDatabase, savedData )
		{
			entityProperty = ( EntityProperty )GetProperty( "Entity" );
			// The change handler is attached here as in the other constructor, so later entity
			// edits also rebuild the animation list of a loaded node.
			entityProperty.OnEntityNameChanged += OnEntityNameChanged;
			animationProperty = ( SelectionProperty )GetProperty( "Animation" );
		}

		#endregion

		#region Member functions

		/// <summary>
		/// Called when the Entity selection has changed
		/// </summary>
		private void OnEntityNameChanged( string newEntityName )
		{
			// Reinitialises the animation property window
			UnregisterProperty( animationProperty );

			// Looks up the scene's billboard data under the new entity name and loads its compiled
			// billboard. The list starts with "{None}" at index 0, so a billboard with animations
			// A and B gives {None}, A, B with {None} selected.
			BillboardData billboardData = MainForm.CurrentSceneFile.BillboardData[ ( string ) entityProperty.EntityName ];
			CompiledBillboardFile billboard = AssetManager.Instance.GetCompiledBillboard( billboardData.BillboardFilePath );
			List<string> animationNames = new List<string>();
			animationNames.Add( "{None}" );
			foreach ( CompiledBillboardFile.BillboardAnimation billboardAnimation in billboard.Animations )
				animationNames.Add( billboardAnimation.Name );

			animationProperty = new SelectionProperty( "Animation", animationNames, 0 );
			
			RegisterProperty( animationProperty );
		}

        #region Asset building

        public override ScriptItemCollection GetActionScriptItems( JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase )
		{
			StringBuilder scriptCommandSB = new StringBuilder();
			if ( actionName == "Start" )
			{
                ScriptItemCollection scriptItems = new ScriptItemCollection();

                BillboardData billboardData = MainForm.CurrentSceneFile.BillboardData[ (string) entityProperty.EntityName ];
                CompiledBillboardFile billboard = ( CompiledBillboardFile ) AssetManager.Instance.GetCompiledBillboard( billboardData.BillboardFilePath );

                String entityID = variableCollection.GetEntityIDVariable( (string) entityProperty.PublishableEntityName ).Name;

                // Two separate temporary integer variables hold the material and billboard handles
                // between the commands below.
                String tempMaterialVariableName = variableCollection.GetTempIntVariable().Name;
                String tempBillboardVariableName = variableCollection.GetTempIntVariable2().Name;

                // With a billboard named Tree and selection Sway, the material looked up is
                // "TreeAnim_Sway" and the billboard "Tree_Sway".
                scriptCommandSB.AppendLine(
                    string.Format( "{0} := GetMaterial( \"{1}Anim_{2}\" )", tempMaterialVariableName, billboard.Name, animationProperty.SelectionName ) );
                scriptCommandSB.AppendLine(
                    string.Format( "{0} := GetBillboard( \"{1}_{2}\" )", tempBillboardVariableName, billboard.Name, animationProperty.SelectionName ) );
                // The entity gets the animation's billboard before the material is played, all
                // within a single ScriptCommand whose lines are separated by AppendLine.
                scriptCommandSB.AppendLine(
                    string.Format( "SetBillboardEntityBillboard( {0}, {1} )", entityID, tempBillboardVariableName ) );

                scriptCommandSB.AppendLine( string.Format( "PlayAnimatedMaterial( {0} )", tempMaterialVariableName ) );
                scriptItems.Add( new ScriptCommand( scriptCommandSB.ToString() ) );
                // The event follows the command in the collection.
                scriptItems.Add( new ScriptEvent( this, "OnStartAnimation" ) );

                return scriptItems;
			}
			
			// Any action other than "Start" throws ApplicationException.
			throw new System.ApplicationException( "Unrecognised action name" );
		}

		public void EntityChanged()
		{
		}

        #endregion

        /// <summary>
        /// Packs the name, type name, runtime type, events, actions, properties, version, centre
        /// point, background colour and indexed wire connections into the save record.
        /// </summary>
        public override LogicNodeSaveData BuildSaveData( IEnumerable<TalraTec.Wire> logicWires )
		{
			return new LogicNodeSaveData( Name, GetNodeTypeName(), this.GetType(), Events, Actions, Properties, versionNumber, new Point( Centre.X, Centre.Y ), backBrush.Color, BuildIndexedConnections( logicWires ) );
		}

        #region Validation functions

        public override bool Validate( JourneyExporter.Platform platform, string sceneName, IReport report )
        {
            bool valid = true;

            // Both checks always run, so one failure does not keep the other's problem out of
            // report.
            if ( !NodeValidator.IsEntityNameValid( sceneName, entityProperty, this, report ) )
                valid = false;

            if ( !NodeValidator.IsEntityBillboardAnimationRefValid( sceneName, animationProperty, this, report ) )
                valid = false;

            return valid;
        }
		
		#endregion

        #region Functions for node manager

        public static NodeFamily.Type GetNodeFamilyType()
		{
			return NodeFamily.Type.InputOutput;
		}

		public static string GetNodeDescription()
		{
            return "This node is used to start an animation on the specified billboard.";
		}

		public static LogicNode.ActionType GetNodeActionType()
		{
			return LogicNode.ActionType.Control;
		}

		public static string GetNodeTypeName()
		{
			return "Start billboard animation";
		}

		#endregion
		
		#endregion

		/// <summary>
		/// Reads and writes the same EntityProperty that drives script building and validation.
		/// </summary>
		public string EntityName
		{
			get { return entityProperty.EntityName; }
			set { entityProperty.EntityName = value; }
		}
    }
}
