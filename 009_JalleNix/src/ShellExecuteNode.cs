/*
 * Defines a logic node that launches an external program. Its "Execute" action emits a
 * ShellExecute call carrying the text of the "Command Line" property, then fires "OnExecute". The
 * call is emitted only for the standalone platform; on any other platform only the event is
 * emitted, and Validate warns about this on internet exports. Validate also reports an error when
 * the command line is empty. The editor constructor creates and registers the property, and the
 * loading constructor finds it again by name among the restored properties.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using TalraTec;
using Dratavex.IO;
using Dratavex.Utils;

namespace JalleNix
{
    class ShellExecuteNode : LogicNode
    {
        /// <summary>
        /// Holds the command line text. Either constructor sets it, and both script generation and
        /// validation read it.
        /// </summary>
        TextProperty commandLineProperty = null;

        public ShellExecuteNode( LogicDatabase logicDatabase, Point pos, string name )
            : base( logicDatabase, pos, name, 1 )
        {
            Actions.Add( "Execute" );
            Events.Add( "OnExecute" );
            // "Command Line" is also the key the loading constructor uses to look the property up
            // again, so the two strings must stay identical.
            commandLineProperty = new TextProperty( "Command Line", "", false, "Command line" );
            RegisterProperty( commandLineProperty );
        }

        public ShellExecuteNode( LogicDatabase logicDatabase,
                                 LogicNodeSaveData savedData )
            : base( logicDatabase,
                    savedData )
        {
            // The cast expects the restored property to be the TextProperty that the other
            // constructor registered under this name.
            commandLineProperty = (TextProperty)GetProperty( "Command Line" );
        }

        public override ScriptItemCollection GetActionScriptItems( JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase )
        {
            ScriptItemCollection scriptItems = new ScriptItemCollection();

            if( actionName == "Execute" )
            {
                // Only Standalone has a case. Any other platform leaves the switch having emitted
                // nothing, so only the event below is added.
                switch( platform )
                {
                    case JourneyExporter.Platform.Standalone:
                        // The property text is placed between the quotes of the ShellExecute
                        // argument, each quote in it escaped as \". For example, notepad.exe
                        // becomes ShellExecute( "notepad.exe" ).
                        scriptItems.Add( new ScriptCommand( string.Format( "ShellExecute( \"{0}\" )", commandLineProperty.Text.Replace( "\"", "\\\"" ) ) ) );
                        break;
                }

                // The event is added on every platform, so logic wired after this node still
                // continues when no command was emitted.
                scriptItems.Add( new ScriptEvent( this, "OnExecute" ) );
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
            string thisError;
            string title;
            string text;

            // The warning does not change ret, so an internet export can still pass validation.
            // The message puts the node name before its type name, for example Node "Launch"
            // (Shell execute).
            if( JourneyExporter.IsInternetPlatform( platform ) )
            {
                thisError = string.Format( "Scene \"{0}\" - shell execute node ignored", sceneName );

                title = string.Format( "Node \"{1}\" ({0}) is ignored on an internet export as it is incompatible.  Nothing will happen when this node is enabled, but the logic will continue afterwards as usual", NodeTypeName, Name, commandLineProperty.Name );
                report.AddWarning( thisError, title, this );
            }

            // An empty command line is an error on every platform. This includes internet
            // platforms, where the command would not be emitted anyway.
            if( commandLineProperty.Text.Length == 0 )
            {
                title = string.Format( "Scene \"{0}\" - shell execute command line is blank", sceneName );
                text = string.Format( "The command line property of the node \"{1}\" ({0}) is blank. This property must contain a command line command.", NodeTypeName, Name, commandLineProperty.Name );

                report.AddError( title, text, this );

                ret = false;
            }

            return ret;
        }

        public static NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.InputOutput;
        }

        public static string GetNodeDescription()
        {
            return "This node is used to launch an external program.";
        }

        public static LogicNode.ActionType GetNodeActionType()
        {
            return LogicNode.ActionType.Control;
        }

        public static string GetNodeTypeName()
        {
            return "Shell execute";
        }
    }
}
