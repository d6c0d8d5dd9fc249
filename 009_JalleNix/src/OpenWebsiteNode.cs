/*
 * Defines a logic node that opens a web address. It offers one action, Open, fires OnOpen
 * afterwards, and keeps its URL in a text property. On export, GetActionScriptItems turns the
 * action into script for the target platform and Validate rejects a blank URL. The static methods
 * supply the family, description, action type and display name that the editor uses.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Dratavex.Utils;
using Dratavex.IO;
using Dratavex.Error;
using TalraTec;

namespace JalleNix
{
	class OpenWebsiteNode : LogicNode
	{
		//
		// Members
		//
		TextProperty urlProperty;

		//
		// Methods
		//
		public OpenWebsiteNode( LogicDatabase logicDatabase, Point pos, string name )
			:base( logicDatabase, pos, name, 1 )
		{
			this.Actions.Add( "Open" );
			this.Events.Add( "OnOpen" );
			urlProperty = new TextProperty( "URL", "http://", false, "Website address" );
			this.RegisterProperty( urlProperty );
		}

		public OpenWebsiteNode( LogicDatabase logicDatabase, LogicNodeSaveData savedData )
			:base( logicDatabase, savedData )
		{
			// Loaded nodes take their properties from the save data, so the field is looked up by
			// the same name, "URL", that the first constructor registers.
			urlProperty = (TextProperty)this.GetProperty( "URL" );
		}

		public override ScriptItemCollection GetActionScriptItems( JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase )
		{
			ScriptItemCollection scriptItems = null;

			switch( actionName )
			{
			case "Open":
			{
				scriptItems = new ScriptItemCollection();

				// Internet platforms build the call in steps: a jscript string is started, the URL
				// text is appended as is, and the closing arguments are added before
				// JavaScriptInvoke runs it. Standalone passes the URL to ShellExecute instead. Any
				// other platform gets no open command, only the event.
				if( JourneyExporter.IsInternetPlatform( platform ) )
				{
					HierarchicalStringBuilder jsString = new HierarchicalStringBuilder();
					jsString.AddLine( "string jscript := \"var newWindow=window.open(\\\"\"" );
					jsString.AddLine( "AppendString( jscript, \"{0}\" )", urlProperty.Text );
					jsString.AddLine( "AppendString( jscript, \"\\\", \\\"\\\")\" )" );

					jsString.AddLine( "JavaScriptInvoke( jscript )" );
					scriptItems.Add( new ScriptCommand( jsString.String ) );
				}
				else if( platform == JourneyExporter.Platform.Standalone )
				{
					scriptItems.Add( new ScriptCommand( string.Format( "ShellExecute( \"{0}\" )", urlProperty.Text ) ) );
				}

				// The OnOpen event is added after the open command on every platform, so wired
				// nodes follow once the open has been issued.
				scriptItems.Add( new ScriptEvent( this, "OnOpen" ) );
			}
			break;

			default:
				{
					throw new ApplicationException( "Unrecognised action name" );
				}
			}
			return scriptItems;
		}

		public override LogicNodeSaveData BuildSaveData( IEnumerable<TalraTec.Wire> logicWires )
		{
			return new LogicNodeSaveData( Name, GetNodeTypeName(), GetType(), Events, Actions, Properties, versionNumber, new System.Drawing.Point( Centre.X, Centre.Y ), backBrush.Color, BuildIndexedConnections( logicWires ) );
		}

		public override bool Validate( JourneyExporter.Platform platform, string sceneName, IReport report )
		{
			bool valid = true;

			if( valid )
			{
				if( urlProperty.Text.Length == 0 )
				{
					valid = false;
					string title = string.Format( "Scene \"{0}\" - URL required", sceneName );
					string message = string.Format( "The URL property of the node \"{1}\" ({0}) is blank. This property must contain a valid URL.", NodeTypeName, Name, urlProperty.Name );
					report.AddError( title, message, this );
				}
				else
				{
					valid = true;
				}
			}

			return valid;
		}

		public static new NodeFamily.Type GetNodeFamilyType()
		{
			return NodeFamily.Type.InputOutput;
		}
		
		public static string GetNodeDescription()
		{
			return "This node is used to open a website.";
		}
		
		public static ActionType GetNodeActionType()
		{
			return ActionType.Control;
		}

		public static new string GetNodeTypeName()
		{
			return "Open website";
		}
	}
}
