/*
 * Defines a logic node whose "Start" action emits script that invokes two JavaScript commands,
 * doLMSFinish() and then self.close(), and then fires the node's "OnComplete" event. The
 * constructor used in the editor registers that one action and one event. The second constructor
 * rebuilds the node from the record that BuildSaveData produces. Static getters supply the node's
 * family, description, action type and display name.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using TalraTec;
using Dratavex.IO;
using Dratavex.Utils;

namespace JalleNix
{
    class FinishScormNode : LogicNode
    {
        /// <summary>
        /// Creates a new node at pos. The action and event names added here are the same strings
        /// that GetActionScriptItems matches and fires.
        /// </summary>
        public FinishScormNode( LogicDatabase logicDatabase, Point pos, string name )
            : base( logicDatabase, pos, name, 1 )
        {
            Actions.Add( "Start" );
            Events.Add( "OnComplete" );
        }

        /// <summary>
        /// Rebuilds a node from a record written by BuildSaveData. Unlike the constructor above, it
        /// adds no actions or events itself.
        /// </summary>
        public FinishScormNode( LogicDatabase logicDatabase,
                                 LogicNodeSaveData savedData )
            : base( logicDatabase,
                    savedData )
        {
        }

        /// <summary>
        /// Packs one save record from the node's name, its type name from GetNodeTypeName, its
        /// runtime type, events, actions, properties, version, centre position and background
        /// colour. It also adds the wire connections, indexed against logicWires.
        /// </summary>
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

        /// <summary>
        /// Returns the script for the named action. "Start" is the only name accepted, and any
        /// other name throws.
        /// </summary>
        public override ScriptItemCollection GetActionScriptItems( JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase logicDatabase )
        {
            ScriptItemCollection scriptItems = new ScriptItemCollection();

            if( actionName == "Start" )
            {
                // Each command is first stored in a script string variable and then passed to
                // JavaScriptInvoke, so the finish call is emitted before the window-closing call.
                scriptItems.Add( new ScriptCommand( "string JavaScriptCommandFinish:= \"doLMSFinish();\"" ) );
                scriptItems.Add( new ScriptCommand( "string JavaScriptCommandCloseWindow := \"self.close();\"" ) );
                scriptItems.Add( new ScriptCommand( "JavaScriptInvoke( JavaScriptCommandFinish )" ) );
                scriptItems.Add( new ScriptCommand( "JavaScriptInvoke( JavaScriptCommandCloseWindow )" ) );
                // The event is appended last, so in the emitted script OnComplete comes after both
                // JavaScript invocations.
                scriptItems.Add( new ScriptEvent( this, "OnComplete" ) ); 
            }
            else
            {
                throw new ApplicationException( "Unrecognised action name" );
            }

            return scriptItems;
        }

        public override bool Validate( JourneyExporter.Platform platform, string sceneName, Dratavex.Error.IReport report )
        {
            bool ret = true;

            return ret;
        }

        public static NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.InputOutput;
        }

        public static string GetNodeDescription()
        {
            return "This node is used to finish SCORM.";
        }

        public static LogicNode.ActionType GetNodeActionType()
        {
            return LogicNode.ActionType.Control;
        }

        public static string GetNodeTypeName()
        {
            return "Finish SCORM";
        }
    }
}
