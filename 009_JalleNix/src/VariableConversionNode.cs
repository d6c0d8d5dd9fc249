/*
 * A logic node that converts a numeric variable between whole and decimal number types. It has one
 * action, "Convert", and one event, "OnConvert". The Target property is present after either
 * constructor. A Source property is added, replaced or removed by OnVariableChanged so that its
 * allowed type is the opposite of the target's. At export, GetActionScriptItems emits an
 * assignment from source to target followed by the OnConvert event, and Validate checks both
 * variable names.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Dratavex.IO;
using Dratavex.Error;
using TalraTec;
using static JalleNix.JourneyExporter;

namespace JalleNix
{
    public class VariableConversionNode : LogicNode
    {
        /// <summary>
        /// Builds a fresh node. Target accepts any numeric variable, and no Source exists until a
        /// target is chosen and OnVariableChanged runs.
        /// </summary>
        public VariableConversionNode(LogicDatabase logicDatabase, Point pos, string name)
            : base(logicDatabase, pos, name, 1)
        {
            Actions.Add("Convert");
            Events.Add("OnConvert");
            targetVariableProperty = new VariableProperty("Target", VariableProperty.AllowedTypes.AnyNumericVariable);
            targetVariableProperty.OnVariableChanged += OnVariableChanged;
            RegisterProperty(targetVariableProperty);
        }

        /// <summary>
        /// Rebuilds a node from saved data. The change handler is attached again here because this
        /// path does not run the other constructor. Source may be absent if the node was saved
        /// before a target was picked.
        /// </summary>
        public VariableConversionNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
            targetVariableProperty = (VariableProperty)GetProperty("Target");
            targetVariableProperty.OnVariableChanged += OnVariableChanged;
            if (PropertyExists("Source"))
                sourceVariableProperty = (VariableProperty)GetProperty("Source");
        }

        // OnVariableChanged is used to have different properties available. 
        // Eg a whole number and a decimal source.
        private void OnVariableChanged(string newVariableName)
        {
            // A cleared target takes the Source property off the node.
            if (newVariableName == "{None}")
            {
                if (sourceVariableProperty != null)
                {
                    UnregisterProperty(sourceVariableProperty);
                }
            }
			else
			{
                MainForm form = MainForm.TheMainForm;
                LogicVariableData target = form.GetVariableData(newVariableName);

				// A decimal target needs a whole-number source. An existing Source that still
				// allows decimals is swapped for a whole-only one, while an existing whole-only
				// Source is kept along with its chosen variable.
				if (target.Type == LogicVariableData.VariableType.DecimalNumber)
				{
					if (PropertyExists("Source"))
					{
						sourceVariableProperty = (VariableProperty)GetProperty("Source");

						if (sourceVariableProperty.ValidTypes.Contains(LogicVariableData.VariableType.DecimalNumber))
						{
							UnregisterProperty(sourceVariableProperty);
							sourceVariableProperty = new VariableProperty("Source", VariableProperty.AllowedTypes.WholeNumbersOnly);
							RegisterProperty(sourceVariableProperty);
						}
					}
					else
					{
						sourceVariableProperty = new VariableProperty("Source", VariableProperty.AllowedTypes.WholeNumbersOnly);
						RegisterProperty(sourceVariableProperty);
					}
                    
                    
				}
				else if (target.Type == LogicVariableData.VariableType.WholeNumber)
				{
					if (PropertyExists("Source"))
					{
						sourceVariableProperty = (VariableProperty)GetProperty("Source");

						if (sourceVariableProperty.ValidTypes.Contains(LogicVariableData.VariableType.WholeNumber))
						{
							UnregisterProperty(sourceVariableProperty);
							sourceVariableProperty = new VariableProperty("Source", VariableProperty.AllowedTypes.DecimalNumbersOnly);
							RegisterProperty(sourceVariableProperty);
						}
						
					}
					else
					{
						sourceVariableProperty = new VariableProperty("Source", VariableProperty.AllowedTypes.DecimalNumbersOnly);
						RegisterProperty(sourceVariableProperty);
					}
				}
			}
        }
		
        /// <summary>
        /// Trace: a whole source "count" and a decimal target "ratio" produce "ratio := count",
        /// built from the names the variable collection gives them. Matching types leave the
        /// operation string empty, but a command is still added. Any action other than Convert
        /// throws.
        /// </summary>
        public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
			ScriptItemCollection results = new ScriptItemCollection();
            if (actionName == "Convert")
            {
                // This relies on a Source property, which exists once a target has been chosen.
                LogicVariableData sourceVariableData = MainForm.TheMainForm.GetVariableData(sourceVariableProperty.VariableName);
				LogicVariableData targetVariableData = MainForm.TheMainForm.GetVariableData(targetVariableProperty.VariableName);

				string operation = "";
				if (sourceVariableData.Type == LogicVariableData.VariableType.WholeNumber)
				{
					if (targetVariableData.Type == LogicVariableData.VariableType.DecimalNumber)
					{
						string outputName = variableCollection.GetLogicVariable(targetVariableProperty.VariableName).Name;
						string sourceName = variableCollection.GetLogicVariable(sourceVariableProperty.VariableName).Name;
						operation = String.Format("{0} := {1}", outputName, sourceName);
					}
				}
				else if (sourceVariableData.Type == LogicVariableData.VariableType.DecimalNumber)
				{
					if (targetVariableData.Type == LogicVariableData.VariableType.WholeNumber)
					{
						string outputName = variableCollection.GetLogicVariable(targetVariableProperty.VariableName).Name;
						string sourceName = variableCollection.GetLogicVariable(sourceVariableProperty.VariableName).Name;
						operation = String.Format("{0} := {1}", outputName, sourceName);
					}
				}

                results.Add(new ScriptCommand(operation));
                results.Add(new ScriptEvent(this, "OnConvert"));

                return results;
            }
            else
            {
                throw new ApplicationException("Unrecognised action name");
            }
        }

        public override LogicNodeSaveData BuildSaveData(IEnumerable<Wire> logicWires)
        {
            // Properties are saved, including Source, so the loading constructor can find it
            // again.
            return new LogicNodeSaveData(Name, GetNodeTypeName(), this.GetType(), Events, Actions, this.Properties,
                versionNumber, new Point(Centre.X, Centre.Y), backBrush.Color, BuildIndexedConnections(logicWires));
        }

        public override bool Validate(Platform platform, string sceneName, Dratavex.Error.IReport report)
        {
            // The target check sets the starting result. The source check, when a Source exists,
            // is combined with &=, so one failure makes the whole result false. For example, a
            // valid target with an invalid source gives true & false, which is false. Both checks
            // run, so both can add to the report.
            bool ret = false;
			
			// Check we have a valid target
            if (NodeValidator.IsVariableNameValid(sceneName, targetVariableProperty, this, report))
            {
                ret = true;
            }
		else
		{
		    ret = false;
		}
			
            if (sourceVariableProperty != null)
            {
                if (NodeValidator.IsVariableNameValid(sceneName, sourceVariableProperty, this, report))
                {
                    ret &= true;
                }
                else
                {
                    ret &= false;
                }
            }

            return ret;
        }

        /// <summary>
        /// These static members describe the node type without an instance. The type name is also
        /// written into the save data.
        /// </summary>
        public static NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.PureLogic;
        }

        public static string GetNodeDescription()
        {
            return "This node is used to set the value of a logic variable to that of a different type.";
        }

        public static LogicNode.ActionType GetNodeActionType()
        {
            return LogicNode.ActionType.Control;
        }

        public static string GetNodeTypeName()
        {
            return "Variable conversion";
        }


        /// <summary>
        /// The target is set by both constructors. The source stays null until a Source property is
        /// registered or loaded.
        /// </summary>
        private VariableProperty targetVariableProperty;
        private VariableProperty sourceVariableProperty;
    }
}
