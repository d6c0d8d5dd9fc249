/*
 * A logic node whose single "Start" action emits a call to a named hand-coded script function,
 * followed by its "OnComplete" event, and keeps the hand-coded script file in step with that
 * function. The first constructor registers the function-name and comment properties; the
 * saved-data constructor recovers them by name. GetActionScriptItems parses the hand-coded file
 * and looks for a matching function declaration. It then refreshes or inserts the comment line
 * above that declaration, or appends a new declaration if none exists, and writes the whole file
 * back.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing;
using TalraTec;
using Dratavex.IO;
using Dratavex.Error;
using Dratavex.Utils;
using JalleNix.Properties;

namespace JalleNix
{
	/// <summary>
	/// Summary description for CustomLogicNode.
	/// </summary>

    class CustomLogicNode : LogicNode
	{
		#region		CustomLogicNode members
        
        // Properties
        TextProperty functionNameProperty;

        // Programmer Properties
        TextProperty commentProperty;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomLogicNode( LogicDatabase logicDatabase, Point pos, string name )
            : base( logicDatabase, pos, name, 1 )
        {
            // These exact strings are what GetActionScriptItems accepts ("Start") and emits
            // ("OnComplete"), so renaming one here means renaming it there too.
            Actions.Add( "Start" );
            Events.Add( "OnComplete" );
            functionNameProperty = new TextProperty( "Function Name", "CustomFunction", true, "Custom logic" );
            RegisterProperty( functionNameProperty );
            commentProperty = new TextProperty( "Comment", "[Enter comment here]", false, "Custom logic" );
            RegisterProperty( commentProperty );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomLogicNode( LogicDatabase logicDatabase, LogicNodeSaveData savedData )
            : base( logicDatabase, savedData )
        {
            // Properties are recovered by name, so these strings must match the names registered
            // by the other constructor exactly.
            functionNameProperty = (TextProperty)GetProperty( "Function Name" );
            commentProperty = (TextProperty)GetProperty( "Comment" );
        }

        #endregion

        #region Logic Node overrides

        [MethodImpl(MethodImplOptions.NoInlining)]
		public override LogicNodeSaveData BuildSaveData( IEnumerable<Wire> logicWires )
		{
			// The stored type name comes from the static GetNodeTypeName, and wiring is saved as
			// indexed connections built from the supplied wires.
			LogicNodeSaveData saveData = 
				new LogicNodeSaveData( Name,
										GetNodeTypeName(),
										this.GetType(),
										Events, 
										Actions, 
										Properties,
										versionNumber,
										new Point(Centre.X,Centre.Y),
										this.backBrush.Color,
										BuildIndexedConnections(logicWires) );
			return saveData;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		public override ScriptItemCollection GetActionScriptItems( JourneyExporter.Platform platform, string actionName,
            VariableCollection variableCollection, LogicDatabase flattenedDatabase )
		{
			ScriptItemCollection items = new ScriptItemCollection();
			string functionCall;
            string comment;

            // Only "Start" is supported; any other action name throws before any script file is
            // read or written.
            if (actionName != "Start")
            {
                throw new ApplicationException("Unrecognised action name");
            }
			
			// Function call
			functionCall = string.Format("{0}()", functionNameProperty.Text.ToString());
			// Comment
            comment = string.Format("// {0}", commentProperty.Text);

            // The event item is queued directly after the call item. For a function name
            // "OpenGate", the call text is "OpenGate()".
            items.Add(new ScriptCommand(functionCall));
            items.Add(new ScriptEvent(this, "OnComplete"));

			// Check for the existence of the function in the script file
            ScriptNode scriptTree = ScriptParser.ParseScript( CScriptPublisher.HandCodedFileName, false );
			// The parsed script is a singly linked list walked through Next, with lastNode
			// trailing one node behind so a comment can be spliced in before a match.
			ScriptNode scriptNode = scriptTree;
            ScriptNode lastNode = null;
			bool found = false;
			
			while( scriptNode != null ) {
                // A declaration matches only when a non-comment node has exactly two tokens,
                // "function" and the call text with its parentheses, e.g. "function" and
                // "OpenGate()".
                if (!scriptNode.IsComment && scriptNode.Tokens.Count == 2 &&
                    scriptNode[0].Value == "function" && scriptNode[1].Value == functionCall) {
					found = true;
                    // If the line before the declaration is already a comment, it is overwritten
                    // with the current comment text. Otherwise a new comment node is linked
                    // between lastNode and the declaration, or becomes the new head when the
                    // declaration is the first node.
                    if (lastNode != null && lastNode.IsComment)
                    {
                        if (lastNode.Line != comment)
                            lastNode.Line = comment;
                    }
                    else
                    {
                        // Insert the comment above the function
                        ScriptNode lineNode = new ScriptNode(scriptNode.Parent);
                        lineNode.Line = comment;
                        if (lastNode != null)
                            lastNode.Next = lineNode;
                        else
                            scriptTree = lineNode;
                        // The loop then sets lastNode to the declaration itself, so the inserted
                        // comment node is not visited again.
                        lineNode.Next = scriptNode;
                    }
				}
				lastNode = scriptNode;
				scriptNode = scriptNode.Next;
			}
			
            // For a new function, the placeholder comment is left out. In the matched case above,
            // the comment line is written whatever its text.
            if (!found)
            {
                // Add this new function in
                ScriptBuilder builder = new ScriptBuilder(scriptTree);

                // Add the comment, if one was entered
                if (commentProperty.Text != "[Enter comment here]")
                    builder.Add(comment);

                builder.Add(string.Format("function {0}", functionCall), true);
			}

            // The file is written back on every call, whether or not the tree changed.
            ScriptParser.WriteScript( CScriptPublisher.HandCodedFileName, scriptTree );
			return items;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Validate( JourneyExporter.Platform platform, string sceneName, IReport report )
		{
			bool passed = true;
			
			// The node passes only if NodeValidator accepts the function name property for this
			// scene.
			passed = (NodeValidator.IsCustomLogicNameValid(sceneName, functionNameProperty, this, report))
						? passed : false;

			return passed;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		public static NodeFamily.Type GetNodeFamilyType()
		{
			return NodeFamily.Type.PureLogic;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetNodeDescription()
		{
			return "This node is used to call hand coded functions.";
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		public static LogicNode.ActionType GetNodeActionType()
		{
			return ActionType.Control;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetNodeTypeName() 
		{
			// This name is also stored in the save data by BuildSaveData.
			return "Custom logic incision";
		}
        #endregion
    }
}
