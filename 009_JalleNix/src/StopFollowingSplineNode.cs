/*
 * Defines a logic node whose "Enable" action resolves the chosen entity's ID variable and emits
 * one script command. That command sets the entity's FSM state to "Idle", calls SetEntityStatic
 * with 1, and clears the entity's walk along a spline; the node then fires "OnComplete". The
 * entity property accepts NPCs, SelrovelCharacter entities, objects, player cameras and cameras.
 * Validate checks only the entity name, through NodeValidator.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TalraTec;
using Dratavex.IO;
using Dratavex.Utils;

namespace JalleNix
{
    class StopFollowingSplineNode : LogicNode
    {
        /// <summary>
        /// The entity chosen in the editor. The editor constructor registers it under "Entity", and
        /// the loading constructor looks it up by that same name.
        /// </summary>
        EntityProperty entityProperty;

        public StopFollowingSplineNode( LogicDatabase logicDatabase, Point pos, string name )
            : base( logicDatabase, pos, name, 1 )
        {
            Actions.Add( "Enable" );
            Events.Add( "OnComplete" );
            entityProperty = new EntityProperty( "Entity", new List<EntityProperty.AllowedType> { EntityProperty.AllowedType.NPC, EntityProperty.AllowedType.SelrovelCharacter, EntityProperty.AllowedType.Object, EntityProperty.AllowedType.PlayerCamera, EntityProperty.AllowedType.Camera } );
            RegisterProperty( entityProperty );
        }

        public StopFollowingSplineNode( LogicDatabase logicDatabase, LogicNodeSaveData savedData )
            : base( logicDatabase,
                    savedData )
        {
            entityProperty = (EntityProperty)GetProperty( "Entity" );
        }

        public override ScriptItemCollection GetActionScriptItems( JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase )
        {
            ScriptItemCollection scriptItems = new ScriptItemCollection();

            // This lookup runs before the action name is checked, so it happens even for a name
            // that is then rejected. The script refers to the ID variable's name rather than the
            // entity's own name.
            string entityName = variableCollection.GetEntityIDVariable( entityProperty.PublishableEntityName ).Name;

            if( actionName == "Enable" )
            {
                // The three lines are joined into a single ScriptCommand in this order: idle
                // state, then the static call, then clearing the spline walk.
                HierarchicalStringBuilder sb = new HierarchicalStringBuilder();

                sb.AddLine( "SetEntityFSMState( {0}, \"Idle\" )", entityName );
                sb.AddLine( "SetEntityStatic( {0}, 1 )", entityName );

                sb.AddLine( "ClearNPCWalkAlongSpline( {0} )", entityName );

                scriptItems.Add( new ScriptCommand( sb.String ) );

                // This is added after the command, so in the emitted script OnComplete follows all
                // three steps.
                scriptItems.Add( new ScriptEvent( this, "OnComplete" ) );
            }
            else
            {
                throw new ApplicationException( "Unrecognised action name" );
            }

            return scriptItems;
        }

        public override LogicNodeSaveData BuildSaveData( IEnumerable<Wire> logicWires )
        {
            return new LogicNodeSaveData( Name,
                                          GetNodeTypeName(),
                                          GetType(),
                                          Events,
                                          Actions,
                                          Properties,
                                          versionNumber,
                                          new Point( Centre.X, Centre.Y ),
                                          backBrush.Color,
                                          BuildIndexedConnections( logicWires ) );
        }

        public override bool Validate( JourneyExporter.Platform platform, string sceneName, Dratavex.Error.IReport report )
        {
            bool ret = true;

            // ret becomes false only when the entity name check fails. The node and the report are
            // handed to NodeValidator along with the scene name.
            ret = NodeValidator.IsEntityNameValid( sceneName, entityProperty, this, report ) ? ret : false;

            return ret;
        }

        public static NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.EntityControl;
        }

        public static string GetNodeDescription()
        {
            return "This node is used cancel a previous order for a specified entity to follow a spline";
        }

        public static LogicNode.ActionType GetNodeActionType()
        {
            return LogicNode.ActionType.Control;
        }

        public static string GetNodeTypeName()
        {
            return "Stop following spline";
        }
    }
}
