/*
 * Turns a keyboard-key watch into generated script text for a logic graph. The constructor
 * registers the Watch action, the OncePressed and OnceHeld events, and the Key and Watch Type
 * properties. GetVariableData must run before the script methods, because it creates the enabled
 * flag and, in Repeat mode, the released flag that they write into the script. GetLoopScriptItems
 * emits a per-loop check for each event that has a wire attached. It splits each check around a
 * ScriptEvent so the connected nodes' code lands inside the innermost if. The Watch action only
 * sets the enabled flag to 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Input;
using Drawing = System.Drawing;
using System.Drawing.Drawing2D;
using Dratavex.Error;
using Dratavex.Utils;
using Dratavex.Maths;
using Dratavex.Resource;
using Dratavex.IO;
using Dratavex.Asset;
using TalraTec;

namespace JalleNix
{
    public class KeyWatchNode : LogicNode
    {
		private KeyProperty keyProperty;
		private SelectionProperty watchType;
		private Variable isEnabledVar;
		private Variable isKeyReleasedVar;

		public KeyWatchNode(LogicDatabase logicDatabase, Drawing.Point pos, string name)
			: base(logicDatabase, pos, name, 1)
		{
			Actions.Add("Watch");
			Events.Add("OncePressed");
			Events.Add("OnceHeld");
			keyProperty = new KeyProperty("Key", CScriptKeyboard.KeyboardKey.None);
			RegisterProperty(keyProperty);
			watchType = new SelectionProperty("Watch Type", new string[] { "Once", "Repeat" }, 0);
			RegisterProperty(watchType);
		}

		/// <summary>
		/// Restores the node from saved data and fetches its two properties by the same names the
		/// other constructor registered, so renaming either property breaks loading.
		/// </summary>
		public KeyWatchNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
			: base(logicDatabase, savedData)
		{
			keyProperty = (KeyProperty)GetProperty("Key");
			watchType = (SelectionProperty)GetProperty("Watch Type");
		}

		/////////////////////////////////////////////////////////////////////
		/////// Overrides
		/////////////////////////////////////////////////////////////////////

		public override void GetVariableData( JourneyExporter.Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase )
		{
			// The flag starts at 0, so the node does nothing until the Watch action sets it to 1.
			isEnabledVar = variableCollection.AddIntVariable( "keyWatchIsEnabled1", 0 );

			if (watchType.SelectionName == "Repeat")
			{
				// The released flag starts at 1 so that the first press can fire without an
				// earlier release.
				isKeyReleasedVar = variableCollection.AddIntVariable( "isKeyReleased1", 1 );
			}
		}


		public override ScriptItemCollection GetLoopScriptItems( JourneyExporter.Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase )
		{
			ScriptItemCollection scriptItems = new ScriptItemCollection();

			HierarchicalStringBuilder builder = new HierarchicalStringBuilder();

			string keyConstant = CScriptKeyboard.GetScriptKeyConstant( keyProperty.Key );

			List<string> outputNames = new List<string>();

			// Event names are collected once each, so several wires from the same event still
			// produce only one script block.
			foreach ( Wire wire in OutgoingWires )
			{
				LogicWire castWire = (LogicWire)wire;

				if( !outputNames.Contains( castWire.EventName ) )
				{
					outputNames.Add( castWire.EventName );
				}
			}

			if( outputNames.Contains( "OncePressed" ) )
			{
				builder.AddLine( "if( {0} = 1 )", isEnabledVar.Name );

				builder.AddLine( "{" );
				builder.IncreaseIndent();

				// In Repeat mode with the flag at 1, a press fires the event and clears the flag.
				// Later loops take the else branch until IsKeyHeld is false, which sets the flag
				// back to 1 and allows the next press.
				if ( watchType.SelectionName == "Repeat" )
				{
					builder.AddLine( "if {0}", isKeyReleasedVar.Name );

					builder.AddLine( "{" );
					builder.IncreaseIndent();
				}

				builder.AddLine( "if WasKeyPressed( {0} )", keyConstant );

				builder.AddLine( "{" );
				builder.IncreaseIndent();

				// Once mode clears the enabled flag, so the event fires a single time until Watch
				// is called again.
				if ( watchType.SelectionName == "Once" )
				{
					builder.AddLine( "{0} := 0", isEnabledVar.Name );
				}

				if ( watchType.SelectionName == "Repeat" )
				{
					builder.AddLine( "{0} := 0", isKeyReleasedVar.Name );
				}

				// The opening text is emitted first, followed by the event, and then the closing
				// braces in a separate command. This places the event's script inside the open
				// ifs.
				scriptItems.Add( new ScriptCommand( builder.String ) );
				scriptItems.Add( new ScriptEvent( this, "OncePressed" ) );
				// Reset clears only the text, so the current indent is kept and the closing braces
				// line up with their openers.
				builder.Reset();

				builder.DecreaseIndent();
				builder.AddLine( "}" );

				if ( watchType.SelectionName == "Repeat" )
				{
					builder.DecreaseIndent();
					builder.AddLine( "}" );
					builder.AddLine( "else" );
					builder.AddLine( "{" );
					builder.IncreaseIndent();
					builder.AddLine( "if not IsKeyHeld( {0} )", keyConstant );
					builder.AddLine( "{" );
					builder.IncreaseIndent();
					builder.AddLine( "{0} := 1", isKeyReleasedVar.Name );
					builder.DecreaseIndent();
					builder.AddLine( "}" );
					builder.DecreaseIndent();
					builder.AddLine( "}" );
				}

				builder.DecreaseIndent();
				builder.AddLine( "}" );

				scriptItems.Add( new ScriptCommand( builder.String ) );
			}

			if ( outputNames.Contains( "OnceHeld" ) )
			{
				// Clears any text and indent left over from the OncePressed block, so this block
				// starts at column zero.
				builder.Reset();
				builder.ResetIndentation();
				builder.AddLine( "if( {0} = 1 )", isEnabledVar.Name );

				builder.AddLine( "{" );
				builder.IncreaseIndent();

				builder.AddLine( "if IsKeyHeld( {0} )", keyConstant );

				builder.AddLine( "{" );
				builder.IncreaseIndent();

				// In Repeat mode nothing here is cleared, so OnceHeld fires on every loop while
				// the key stays held.
				if ( watchType.SelectionName == "Once" )
				{
					builder.AddLine( "{0} := 0", isEnabledVar.Name );
				}

				scriptItems.Add( new ScriptCommand( builder.String ) );
				scriptItems.Add( new ScriptEvent( this, "OnceHeld" ) );
				builder.Reset();

				builder.DecreaseIndent();
				builder.AddLine( "}" );

				builder.DecreaseIndent();
				builder.AddLine( "}" );

				scriptItems.Add( new ScriptCommand( builder.String ) );
			}

			return scriptItems;
		}


        public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform, String actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            ScriptItemCollection scriptItems = new ScriptItemCollection();
            HierarchicalStringBuilder builder = new HierarchicalStringBuilder();

            if (actionName == "Watch")
            {
                scriptItems.Add(new ScriptCommand(string.Format("{0} := 1", isEnabledVar.Name)));
            }
            else
            {
                // Watch is the only action this node registers.
                throw new ApplicationException("Unrecognised action name");
            }
            return scriptItems;
        }

		public override LogicNodeSaveData BuildSaveData( IEnumerable<Wire> logicWires )
		{
			return new LogicNodeSaveData( this.Name, GetNodeTypeName(), this.GetType(), this.Events, this.Actions, this.Properties, this.versionNumber, new System.Drawing.Point( this.Centre.X, this.Centre.Y ),
                                            backBrush.Color, BuildIndexedConnections( logicWires ) );
		}


		public override bool Validate( JourneyExporter.Platform platform, string sceneName, IReport report )
		{
			bool validNode = true;

			// The ternary keeps validNode false once any check has failed.
			validNode = NodeValidator.IsKeyConstantValid( sceneName, keyProperty, this, report ) ? validNode : false;

            return validNode;
		}


		/////////////////////////////////////////////////////////////////////
		/////// Static Methods
		/////////////////////////////////////////////////////////////////////

		public static NodeFamily.Type GetNodeFamilyType()
		{
			return NodeFamily.Type.InputOutput;
		}

		public static string GetNodeDescription()
		{
			return "This node is used to watch for the player pressing a key on the keyboard.";
		}

		public static ActionType GetNodeActionType()
		{
			return ActionType.Control;
		}

		public static string GetNodeTypeName()
		{
			return "Key watch";
		}
    }

}
