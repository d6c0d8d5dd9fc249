/*
 * A logic-graph node that produces script commands to show, hide or change elements of a HUD
 * layout. Its "Action" selection decides which extra properties it registers and which actions and
 * events it exposes. Changing the HUD or the selection clears and rebuilds those properties, then
 * calls the wire-removal methods. At compile time, GetActionScriptItems builds script lines from
 * the HUD name, the control name and the property values. GetLoopScriptItems adds a per-loop click
 * check only for "Test Button". Validate checks whichever optional properties are set, and
 * GetUsedStrings passes the "Change Text" content to the font handler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Dratavex.IO;
using TalraTec;

using Dratavex.Error;
using Dratavex.Utils;
using static JalleNix.JourneyExporter;

namespace JalleNix
{
	/// <summary>
	/// Every generated script variable name is built by joining the HUD name, a type prefix, the
	/// control name and a suffix, so the selection strings and name formats here must stay in step
	/// with the script that declares those variables.
	/// </summary>
	internal class CustomHUDControlNode : LogicNode
	{
		/// <summary>
		/// Always registered, and kept through every rebuild; its HudName and HudIndex feed every
		/// command this node emits.
		/// </summary>
		private HudProperty hudProperty;
		private SelectionProperty actionProperty;
		/// <summary>
		/// Created only for selections that target a control, and replaced with a new instance on
		/// each rebuild that needs one.
		/// </summary>
		private ControlProperty controlProperty;

		/// <summary>
		/// Used only by "Set Transparency"; the X/Y and scale fields below likewise belong only to
		/// "Set Position" and "Set Scale".
		/// </summary>
		private FloatOrVariableProperty floatOrVariableProperty;
		private FloatOrVariableProperty xProperty;
		private FloatOrVariableProperty yProperty;
		private FloatOrVariableProperty scaleXProperty;
		private FloatOrVariableProperty scaleYProperty;

		/// <summary>
		/// Used only by "Change Text", either as literal text or as a variable reference.
		/// </summary>
		private TextOrVariableProperty textOrVariableProperty;

		/// <summary>
		/// Builds a new node by registering the two permanent properties, subscribing to their
		/// change events, and then building the selection-specific parts.
		/// </summary>
		public CustomHUDControlNode(LogicDatabase logicDatabase, Point pos, string name)
			: base(logicDatabase, pos, name, 1)
		{
			hudProperty = new HudProperty("HUD");
			RegisterProperty(hudProperty);
			// These option strings must match exactly the strings compared in
			// OnSelectionNameChanged, GetActionScriptItems, GetLoopScriptItems and GetUsedStrings.
			actionProperty = new SelectionProperty("Action", new string[] { "Show HUD", "Hide HUD", "Show Control", "Hide Control", "Test Button", "Change Text", "Set Transparency", "Set Position", "Set Scale" }, 0);
			RegisterProperty(actionProperty);
			hudProperty.OnHudNameChanged += OnHudNameChanged;
			actionProperty.OnSelectionNameChanged += OnSelectionNameChanged;
			// Called directly because the subscription above only reacts to later changes; without
			// it a new node would have no actions, events or control properties.
			OnSelectionNameChanged(actionProperty.SelectionName);
		}

		/// <summary>
		/// Restores a saved node, fetching properties by the names used when they were registered.
		/// It does not rebuild, so the saved properties, actions and events are used as loaded.
		/// </summary>
		public CustomHUDControlNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
			: base(logicDatabase, savedData)
		{
			hudProperty = (HudProperty)GetProperty("HUD");
			actionProperty = (SelectionProperty)GetProperty("Action");
			// Optional properties exist only if the saved selection registered them, so each
			// lookup is guarded and the rest of the fields stay null.
			if (PropertyExists("Control"))
				controlProperty = (ControlProperty)GetProperty("Control");
			if (PropertyExists("FloatVariable"))
				floatOrVariableProperty = (FloatOrVariableProperty)GetProperty("FloatVariable");
			if (PropertyExists("X"))
				xProperty = (FloatOrVariableProperty)GetProperty("X");
			if (PropertyExists("Y"))
				yProperty = (FloatOrVariableProperty)GetProperty("Y");
			if (PropertyExists("Scale X"))
				scaleXProperty = (FloatOrVariableProperty)GetProperty("Scale X");
			if (PropertyExists("Scale Y"))
				scaleYProperty = (FloatOrVariableProperty)GetProperty("Scale Y");
			if (PropertyExists("TextVariable"))
				textOrVariableProperty = (TextOrVariableProperty)GetProperty("TextVariable");
			// Subscribed only after every field is restored, so a later change handler sees a
			// fully set-up node.
			hudProperty.OnHudNameChanged += OnHudNameChanged;
			actionProperty.OnSelectionNameChanged += OnSelectionNameChanged;
		}

		/// <summary>
		/// Handles when the HUD name is changed
		/// </summary>
		/// <param name="newHudName">The new HUD name</param>
		private void OnHudNameChanged(string newHudName)
		{
			// Clear event and action lists
			Events.Clear();
			// The control property was built for the old HUD name, so everything except the HUD
			// and selection properties has to be dropped and then rebuilt for the new HUD.
			Actions.Clear();

			// Clear properties except initial three sets
			List<NodeProperty> removeProperties = new List<NodeProperty>();

			// Candidates are collected first and removed in a second loop, so Properties is not
			// changed while it is being enumerated.
			foreach (NodeProperty nextProperty in Properties)
			{
				// This is a type test, not a name test, so any SelectionProperty or HudProperty
				// survives and every other property is removed.
				if ((nextProperty is SelectionProperty) || (nextProperty is HudProperty))
				{
					// Don't remove these properties
					continue;
				}

				removeProperties.Add(nextProperty);
			}

			// Remove all off table
			foreach (NodeProperty nextProperty in removeProperties)
			{
				UnregisterProperty(nextProperty);
			}

			// Force the control properties to be modified
			OnSelectionNameChanged(actionProperty.SelectionName);
		}


		/// <summary>
		/// Handles when the selection name is changed
		/// </summary>
		/// <param name="newSelectionName">The new selection name</param>
		private void OnSelectionNameChanged(string newSelectionName)
		{
			// Clear event and action lists
			Actions.Clear();
			// This clears the lists and properties again even when called from OnHudNameChanged;
			// each branch below then adds back only what its action needs.
			Events.Clear();

			// Clear properties except initial three sets
			List<NodeProperty> removeProperties = new List<NodeProperty>();

			foreach (NodeProperty nextProperty in Properties)
			{
				if ((nextProperty is SelectionProperty) || (nextProperty is HudProperty))
				{
					// Don't remove these properties
					continue;
				}

				removeProperties.Add(nextProperty);
			}

			// Remove all off table
			foreach (NodeProperty nextProperty in removeProperties)
			{
				UnregisterProperty(nextProperty);
			}

			// "Show HUD" and "Hide HUD" act on the whole HUD, so they add no control or value
			// properties.
			if ((newSelectionName == "Show HUD") || (newSelectionName == "Hide HUD"))
			{
				Actions.Add("Alter HUD");
				Events.Add("OnComplete");
			}
			else if ((newSelectionName == "Show Control") || (newSelectionName == "Hide Control"))
			{
				// Show/Hide Control allows five control types; "Set Transparency" and "Set
				// Position" use the same five, while "Set Scale" leaves out TextBox.
				List<ControlProperty.AllowedType> allowedTypes = new List<ControlProperty.AllowedType>();

				allowedTypes.Add(ControlProperty.AllowedType.Button);
				allowedTypes.Add(ControlProperty.AllowedType.MandatoryButton);
				allowedTypes.Add(ControlProperty.AllowedType.Image);
				allowedTypes.Add(ControlProperty.AllowedType.ProgressBar);
				allowedTypes.Add(ControlProperty.AllowedType.TextBox);

				// The control property is bound to the current HUD name, which is why a HUD change
				// must rebuild it.
				controlProperty = new ControlProperty(hudProperty.HudName, "Control", allowedTypes);

				RegisterProperty(controlProperty);

				Actions.Add("Alter HUD");
				Events.Add("OnComplete");
			}
			else if (newSelectionName == "Test Button")
			{
				List<ControlProperty.AllowedType> allowedTypes = new List<ControlProperty.AllowedType>();

				allowedTypes.Add(ControlProperty.AllowedType.Button);

				controlProperty = new ControlProperty(hudProperty.HudName, "Control", allowedTypes);

				RegisterProperty(controlProperty);
				// "Test Button" is the only selection without "Alter HUD"/"OnComplete". Start and
				// Stop toggle the button's enabled flag, and OnButtonPressed is raised from the
				// loop script.
				Actions.Add("Start");
				Actions.Add("Stop");
				Events.Add("OnButtonPressed");
			}
			else if (newSelectionName == "Change Text")
			{
				List<ControlProperty.AllowedType> allowedTypes = new List<ControlProperty.AllowedType>();

				allowedTypes.Add(ControlProperty.AllowedType.TextBox);

				controlProperty = new ControlProperty(hudProperty.HudName, "Control", allowedTypes);

				RegisterProperty(controlProperty);

				// The text property sits beside a control limited to text boxes, because
				// GetActionScriptItems derives the text variable from a text box's entity ID.
				textOrVariableProperty = new TextOrVariableProperty("TextVariable");
				RegisterProperty(textOrVariableProperty);

				Actions.Add("Alter HUD");
				Events.Add("OnComplete");
			}
			else if (newSelectionName == "Set Transparency")
			{
				List<ControlProperty.AllowedType> allowedTypes = new List<ControlProperty.AllowedType>();

				allowedTypes.Add(ControlProperty.AllowedType.Button);
				allowedTypes.Add(ControlProperty.AllowedType.MandatoryButton);
				allowedTypes.Add(ControlProperty.AllowedType.Image);
				allowedTypes.Add(ControlProperty.AllowedType.ProgressBar);
				allowedTypes.Add(ControlProperty.AllowedType.TextBox);

				controlProperty = new ControlProperty(hudProperty.HudName, "Control", allowedTypes);

				RegisterProperty(controlProperty);

				floatOrVariableProperty = new FloatOrVariableProperty("FloatVariable");
				RegisterProperty(floatOrVariableProperty);

				Actions.Add("Alter HUD");
				Events.Add("OnComplete");
			}
			else if (newSelectionName == "Set Position")
			{
				List<ControlProperty.AllowedType> allowedTypes = new List<ControlProperty.AllowedType>();

				allowedTypes.Add(ControlProperty.AllowedType.Button);
				allowedTypes.Add(ControlProperty.AllowedType.MandatoryButton);
				allowedTypes.Add(ControlProperty.AllowedType.Image);
				allowedTypes.Add(ControlProperty.AllowedType.ProgressBar);
				allowedTypes.Add(ControlProperty.AllowedType.TextBox);

				controlProperty = new ControlProperty(hudProperty.HudName, "Control", allowedTypes);

				RegisterProperty(controlProperty);

				xProperty = new FloatOrVariableProperty("X");
				RegisterProperty(xProperty);
				yProperty = new FloatOrVariableProperty("Y");
				RegisterProperty(yProperty);

				Actions.Add("Alter HUD");
				Events.Add("OnComplete");
			}
			else if (newSelectionName == "Set Scale")
			{
				List<ControlProperty.AllowedType> allowedTypes = new List<ControlProperty.AllowedType>();

				allowedTypes.Add(ControlProperty.AllowedType.Button);
				allowedTypes.Add(ControlProperty.AllowedType.MandatoryButton);
				allowedTypes.Add(ControlProperty.AllowedType.Image);
				allowedTypes.Add(ControlProperty.AllowedType.ProgressBar);

				controlProperty = new ControlProperty(hudProperty.HudName, "Control", allowedTypes);

				RegisterProperty(controlProperty);

				scaleXProperty = new FloatOrVariableProperty("Scale X");
				RegisterProperty(scaleXProperty);
				scaleYProperty = new FloatOrVariableProperty("Scale Y");
				RegisterProperty(scaleYProperty);

				Actions.Add("Alter HUD");
				Events.Add("OnComplete");
			}
			else
			{
				// Any string outside the nine listed options ends up here, including one from
				// saved data that no longer matches.
				throw new ApplicationException("Unrecognised action type");
			}

			// Runs after Actions and Events are replaced, so connections to actions or events that
			// were just removed can be pruned.
			RemoveInvalidIncomingWires();
			RemoveInvalidOutgoingWires();
		}


		/// <summary>
		/// Gets the loop script for this node.
		/// </summary>
		/// <param name="platform">The platform we are compiling for</param>
		/// <param name="variableCollection">The collection of variables</param>
		/// <param name="flattenedDatabase">The validated flat database</param>
		/// <returns>The generated code</returns>
		public override ScriptItemCollection GetLoopScriptItems(Platform platform, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
		{
			// Only "Test Button" needs per-loop code; every other selection returns null, not an
			// empty collection.
			ScriptItemCollection items = new ScriptItemCollection();

			if (actionProperty.SelectionName == "Test Button")
			{
				// Example: HUD "Main" and control "Play" give "MainHUDButtonPlay_Entity2DID" and
				// "MainHUDButtonPlay_Enabled", the same flag the Start and Stop actions set.
				string buttonValue = hudProperty.HudName + "HUDButton" + controlProperty.ControlName + "_Entity2DID";
				string buttonEnabled = hudProperty.HudName + "HUDButton" + controlProperty.ControlName + "_Enabled";

				// This emits a nested check: the press is tested only while the enabled flag is 1,
				// and only then is OnButtonPressed raised.
				items.Add(new ScriptCommand(string.Format("if ( {0} = 1 )", buttonEnabled)));
				items.Add(new ScriptCommand("{"));
				items.Add(new ScriptCommand(string.Format("if WasEntity2DLeftMousePressed( {0} )", buttonValue)));
				items.Add(new ScriptCommand("{"));
				items.Add(new ScriptEvent(this, "OnButtonPressed"));
				items.Add(new ScriptCommand("}"));
				items.Add(new ScriptCommand("}"));

				return items;
			}

			return null;
		}

		/// <summary>
		/// Gets the code run to perform an action
		/// </summary>
		/// <param name="platform">The platform we are compiling for</param>
		/// <param name="actionName">The name of the action to execute</param>
		/// <param name="variableCollection">The collection of variables</param>
		/// <param name="flattenedDatabase">The validated flat database</param>
		/// <returns>The generated code</returns>
		public override ScriptItemCollection GetActionScriptItems(Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
		{
			// Every action, including Start and Stop, first makes this node's HUD the active one
			// and calls UpdateHUDs(), and only then adds its specific commands.
			ScriptItemCollection items = new ScriptItemCollection();
			string controlRenderEntityId, inventoryButtonValue, xValue, yValue, scaleXValue, scaleYValue, inventoryButtonVariableName;

			// These start empty and are filled only for the four control types matched below. If
			// no type matches, the commands below are formatted with an empty name.
			controlRenderEntityId = "";
			inventoryButtonValue = "";

			// Select the active hud
			items.Add(new ScriptCommand(string.Format("g_activeHud := {0}", hudProperty.HudIndex)));
			items.Add(new ScriptCommand("UpdateHUDs()"));
			
			if (actionName == "Alter HUD")
			{
				if (actionProperty.SelectionName == "Show HUD")
				{
					items.Add(new ScriptCommand("g_hideHud := 0"));
					items.Add(new ScriptCommand("ResumeHud()"));
					items.Add(new ScriptEvent(this, "OnComplete"));
				}
				else if (actionProperty.SelectionName == "Hide HUD")
				{
					items.Add(new ScriptCommand("g_hideHud := 1"));
					items.Add(new ScriptCommand("HideHud()"));
					items.Add(new ScriptEvent(this, "OnComplete"));
				}
				else
				{
					// Find the entity 2D ID
					if (controlProperty.ControlType == "TextBoxes")
					{
						controlRenderEntityId = hudProperty.HudName + "HUDText" + controlProperty.ControlName + "_Entity2DID";
						inventoryButtonValue = hudProperty.HudName + "HUDText" + controlProperty.ControlName + "ShowControl";
					}
					else if (controlProperty.ControlType == "Buttons")
					{
						controlRenderEntityId = hudProperty.HudName + "HUDButton" + controlProperty.ControlName + "_Entity2DID";
						inventoryButtonValue = hudProperty.HudName + "HUDButton" + controlProperty.ControlName + "ShowControl";
					}
					else if (controlProperty.ControlType == "Images")
					{
						controlRenderEntityId = hudProperty.HudName + "HUDImage" + controlProperty.ControlName + "_Entity2DID";
						inventoryButtonValue = hudProperty.HudName + "HUDImage" + controlProperty.ControlName + "ShowControl";
					}
					else if (controlProperty.ControlType == "ProgressBars")
					{
						controlRenderEntityId = hudProperty.HudName + "HUDProgress" + controlProperty.ControlName + "_Entity2DID";
						inventoryButtonValue = hudProperty.HudName + "HUDProgress" + controlProperty.ControlName + "ShowControl";
					}
				}

				if (actionProperty.SelectionName == "Show Control")
				{
					// This is a substring match, so any control whose name contains
					// "InventoryButton" goes through the global flag and a GetEntity2D lookup into
					// a temporary int. It does not use the per-control variables.
					if (controlProperty.ControlName.Contains("InventoryButton"))
					{
						items.Add(new ScriptCommand("g_showInventoryButton := 1"));
						inventoryButtonVariableName = variableCollection.GetTempIntVariable().Name;

						items.Add(new ScriptCommand(string.Format("{0} := GetEntity2D( \"_HUDInventoryButton\" )", inventoryButtonVariableName)));
						items.Add(new ScriptCommand(string.Format("SetEntity2DRender( {0}, 1 )", inventoryButtonVariableName)));
					}
					else
					{
						// Sets the control's ShowControl variable and its render state together,
						// so both record that the control is visible.
						items.Add(new ScriptCommand(string.Format("{0} := 1", inventoryButtonValue)));
						items.Add(new ScriptCommand(string.Format("SetEntity2DRender( {0}, 1 )", controlRenderEntityId)));
					}

					items.Add(new ScriptEvent(this, "OnComplete"));
				}
				else if (actionProperty.SelectionName == "Hide Control")
				{
					if (controlProperty.ControlName.Contains("InventoryButton"))
					{
						items.Add(new ScriptCommand("g_showInventoryButton := 0"));
						inventoryButtonVariableName = variableCollection.GetTempIntVariable().Name;

						items.Add(new ScriptCommand(string.Format("{0} := GetEntity2D( \"_HUDInventoryButton\" )", inventoryButtonVariableName)));
						items.Add(new ScriptCommand(string.Format("SetEntity2DRender( {0}, 0 )", inventoryButtonVariableName)));
					}
					else
					{
						items.Add(new ScriptCommand(string.Format("{0} := 0", inventoryButtonValue)));
						items.Add(new ScriptCommand(string.Format("SetEntity2DRender( {0}, 0 )", controlRenderEntityId)));
					}

					items.Add(new ScriptEvent(this, "OnComplete"));
				}
				else if (actionProperty.SelectionName == "Change Text")
				{
					// The text variable is derived from the entity ID by replacing its suffix;
					// "MainHUDTextScore_Entity2DID" becomes "MainHUDTextScoreTextToDisplay".
					string variableName = controlRenderEntityId.Replace("_Entity2DID", "TextToDisplay");

					if (textOrVariableProperty.ValueMode == TextOrVariableProperty.Mode.Text)
					{
						// In literal mode the value is placed between double quotes as a script
						// string.
						items.Add(new ScriptCommand(string.Format("{0} := \"{1}\"", variableName, textOrVariableProperty.Value)));
					}
					else
					{
						// In variable mode "LogicVariableValue" is appended to the variable name,
						// so a variable "score" is read as "scoreLogicVariableValue".
						items.Add(new ScriptCommand(string.Format("{0} := {1}LogicVariableValue", variableName, textOrVariableProperty.VariableName)));
					}

					items.Add(new ScriptEvent(this, "OnComplete"));
				}
				else if (actionProperty.SelectionName == "Set Transparency")
				{
					// The variable collection supplies the script text for the property's value,
					// which is then placed straight into the command.
					string transparencyValue = variableCollection.GetFloatOrVariableValue(floatOrVariableProperty);

					items.Add(new ScriptCommand(string.Format("SetEntity2DTransparency( {0}, {1} )", controlRenderEntityId, transparencyValue)));
					items.Add(new ScriptEvent(this, "OnComplete"));
				}
				else if (actionProperty.SelectionName == "Set Position")
				{
					xValue = variableCollection.GetFloatOrVariableValue(xProperty);
					yValue = variableCollection.GetFloatOrVariableValue(yProperty);

					items.Add(new ScriptCommand(string.Format("SetEntity2DTranslation( {0}, {1}, {2} )", controlRenderEntityId, xValue, yValue)));
					items.Add(new ScriptEvent(this, "OnComplete"));
				}
				else if (actionProperty.SelectionName == "Set Scale")
				{		
					// The scale values come from two separate properties, so X and Y can each be a
					// literal or a variable.
					scaleXValue = variableCollection.GetFloatOrVariableValue(scaleXProperty);
					scaleYValue = variableCollection.GetFloatOrVariableValue(scaleYProperty);

					items.Add(new ScriptCommand(string.Format("SetEntity2DScale( {0}, {1}, {2} )", controlRenderEntityId, scaleXValue, scaleYValue)));
					items.Add(new ScriptEvent(this, "OnComplete"));
				}
			}
			else if (actionName == "Start")
			{
				// Start and Stop only set the enabled flag that the loop check reads; neither
				// raises an event.
				string buttonEnabled = hudProperty.HudName + "HUDButton" + controlProperty.ControlName + "_Enabled";

				items.Add(new ScriptCommand(string.Format("{0} := 1", buttonEnabled)));
			}
			else if (actionName == "Stop")
			{
				string buttonEnabled = hudProperty.HudName + "HUDButton" + controlProperty.ControlName + "_Enabled";

				items.Add(new ScriptCommand(string.Format("{0} := 0", buttonEnabled)));
			}
			else
			{
				// Thrown for any action name other than "Alter HUD", "Start" or "Stop". The
				// HUD-selection commands were already added at this point, but the collection is
				// not returned.
				throw new ApplicationException("Unrecognised action name");
			}

			return items;
		}

		/// <summary>
		/// Gets all strings used by this logic node and adds them to the font handler.
		/// </summary>
		/// <param name="fontHandler">The font handler to add the strings to</param>
		internal override void GetUsedStrings(FontHandler fontHandler)
		{
			// Only "Change Text" puts text on screen, so it is the only selection that registers
			// anything, using the font of the chosen control.
			if (actionProperty.SelectionName == "Change Text")
			{
				if (textOrVariableProperty.ValueMode != TextOrVariableProperty.Mode.Text)
				{
					// A variable's content is not known at build time, so the variable name is
					// registered instead of a literal string.
					fontHandler.AddUsedVariable(controlProperty.UsedFont, textOrVariableProperty.VariableName);
				}
				else
				{
					fontHandler.AddUsedString(controlProperty.UsedFont, textOrVariableProperty.Value);
				}
			}
		}

		/// <summary>
		/// Builds the save data for this node
		/// </summary>
		/// <param name="logicWires">The current collection of logic wires</param>
		/// <returns>The save data</returns>
		public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
		{
			// The current Events, Actions and Properties are all saved, which is what lets the
			// loading constructor find the optional properties by name.
			LogicNodeSaveData returnValue = new LogicNodeSaveData(Name, GetNodeTypeName(), this.GetType(), Events, Actions, Properties,
				versionNumber, new Point(Centre.X, Centre.Y), backBrush.Color, BuildIndexedConnections(logicWires));

			return returnValue;
		}

		/// <summary>
		/// Validates this logic node
		/// </summary>
		/// <param name="platform">The platform the scene is compiled for</param>
		/// <param name="sceneName">The name of the scene this node is in</param>
		/// <param name="report">The report to use for generating reports</param>
		/// <returns>True if the logic node generated no errors, false otherwise</returns>
		public override bool Validate(Platform platform, string sceneName, IReport report)
		{
			// The flag starts true and each later check can only turn it false, so one failure is
			// never overwritten by a later success.
			bool returnValue = true;

			string hudResourceName;

			// Check for missing resources
			hudResourceName = hudProperty.HudName;
			if (!hudProperty.CheckResourceExists())
			{
				// A missing HUD resource is reported to the report but does not change
				// returnValue.
				report.AddError("Missing HUD resource",
					string.Format("The required HUD resource \"{0}\" could not be found.", hudResourceName),
					this);
			}

			// Check that the properties are setup as expected
			if (controlProperty != null)
			{
				// Every check runs even after an earlier one fails, so all problems reach the
				// report in one pass.
				returnValue = NodeValidator.IsHUDLayoutControlValid(sceneName, hudProperty.HudName, controlProperty, this, report) ? returnValue : false;
			}
			if (floatOrVariableProperty != null)
			{
				returnValue = NodeValidator.IsFloatOrVariablePropertyValid(sceneName, floatOrVariableProperty, this, report) ? returnValue : false;
			}
			if (xProperty != null)
			{
				returnValue = NodeValidator.IsFloatOrVariablePropertyValid(sceneName, xProperty, this, report) ? returnValue : false;
			}
			if (yProperty != null)
			{
				returnValue = NodeValidator.IsFloatOrVariablePropertyValid(sceneName, yProperty, this, report) ? returnValue : false;
			}
			if (scaleXProperty != null)
			{
				returnValue = NodeValidator.IsFloatOrVariablePropertyValid(sceneName, scaleXProperty, this, report) ? returnValue : false;
			}
			if (scaleYProperty != null)
			{
				returnValue = NodeValidator.IsFloatOrVariablePropertyValid(sceneName, scaleYProperty, this, report) ? returnValue : false;
			}

			// This is the same accumulation written as a single condition: a failed text check
			// sets the flag to false.
			if ((textOrVariableProperty != null) && (NodeValidator.IsTextOrVariablePropertyValid(sceneName, textOrVariableProperty, this, report) == false))
			{
				returnValue = false;
			}

			return returnValue;
		}

		/// <summary>
		/// Gets the collection of allowed types on this logic node
		/// </summary>
		/// <returns>The node family type</returns>
		public static NodeFamily.Type GetNodeFamilyType()
		{
			// Static metadata read at the type level, without an instance.
			return NodeFamily.Type.InputOutput;
		}

		/// <summary>
		/// Gets the description of the logic node
		/// </summary>
		/// <returns>The node description</returns>
		public static string GetNodeDescription()
		{
			return "This node is used to alter control screen (HUD) elements.";
		}

		/// <summary>
		/// Gets the visual style of this logic node
		/// </summary>
		/// <returns>The style of node</returns>
		public static LogicNode.ActionType GetNodeActionType()
		{
			return LogicNode.ActionType.Control;
		}

		/// <summary>
		/// Gets the name of the logic node
		/// </summary>
		/// <returns>The node name</returns>
		public static string GetNodeTypeName()
		{
			// Also passed to the save data in BuildSaveData as the node's type name.
			return "Custom HUD Control";
		}
	}
}
