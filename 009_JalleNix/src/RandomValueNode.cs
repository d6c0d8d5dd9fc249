/*
 * Builds a logic node whose "Generate" action exports a script command that stores a random number
 * between two bounds in a chosen numeric variable and then raises "OnGenerated". The kind of the
 * two bound properties follows the result variable: choosing a whole-number or decimal variable
 * registers integer or float bounds, and choosing "{None}" unregisters them. A node loaded from
 * saved data takes back whatever bound properties were saved. Export and validation both branch on
 * the runtime type of each bound to read its value.
 */
using Dratavex.IO;
using System;
using System.Drawing;
using System.Collections.Generic;

namespace JalleNix
{
    public class RandomValueNode : LogicNode
    {
        /// <summary>
        /// Chosen output variable; its type decides which bound kinds the node carries and which
        /// command is exported.
        /// </summary>
        VariableProperty resultProperty;
        /// <summary>
        /// Declared as the base NodeProperty so it can hold either an IntOrVariableProperty or a
        /// FloatOrVariableProperty; stays null on a new node until a result variable is picked.
        /// </summary>
        NodeProperty lowerBoundProperty;
        NodeProperty upperBoundProperty;

        /// <summary>
        /// Fresh nodes register only the Result property; the bound properties appear once
        /// OnResultVariableChanged runs for a real variable.
        /// </summary>
        public RandomValueNode(LogicDatabase logicDatabase, Point pos, string name)
            : base(logicDatabase, pos, name, 1)
        {
            Actions.Add("Generate");
            Events.Add("OnGenerated");
            resultProperty = new VariableProperty("Result", VariableProperty.AllowedTypes.AnyNumericVariable);
            resultProperty.OnVariableChanged += OnResultVariableChanged;
            RegisterProperty(resultProperty);
        }

        /// <summary>
        /// Properties come from the saved data and are found by name; the cast throws
        /// InvalidCastException if the saved "Result" is not a VariableProperty.
        /// </summary>
        public RandomValueNode(LogicDatabase logicDatabase, LogicNodeSaveData savedData)
            : base(logicDatabase, savedData)
        {
            resultProperty = (VariableProperty)GetProperty("Result");
            // The handler is attached again here so that changing the result variable on a loaded
            // node still reshapes its bounds.
            resultProperty.OnVariableChanged += OnResultVariableChanged;
            // Bounds are optional in saved data, for example a node saved with "{None}" as its
            // result, so a missing bound leaves the field null.
            if (PropertyExists("Lower bound"))
                lowerBoundProperty = GetProperty("Lower bound");
            if (PropertyExists("Upper bound"))
                upperBoundProperty = GetProperty("Upper bound");
        }

        /// <summary>
        /// Keeps the bound properties in step with the result variable's type, and reuses a
        /// matching existing bound rather than replacing it.
        /// </summary>
        void OnResultVariableChanged(string newVariableName)
        {
            // "{None}" unregisters both bounds from the node, but the fields keep their
            // references.
            if (newVariableName == "{None}")
            {
                if (lowerBoundProperty != null)
                {
                    UnregisterProperty(lowerBoundProperty);
                }
                if (upperBoundProperty != null)
                {
                    UnregisterProperty(upperBoundProperty);
                }
            }
            else
            {
                // Looks up the variable's declared type to decide between integer and decimal
                // bounds.
                LogicVariableData resultType = MainForm.TheMainForm.GetVariableData(newVariableName);

                // An existing bound that is already an integer bound is kept with its settings; a
                // float bound left from a decimal result is replaced by a new integer bound, so
                // its old value is lost.
                if (resultType.Type == LogicVariableData.VariableType.WholeNumber)
                {
                    if (PropertyExists("Lower bound"))
                    {
                        lowerBoundProperty = GetProperty("Lower bound");

                        if (!(lowerBoundProperty is IntOrVariableProperty))
                        {
                            UnregisterProperty(lowerBoundProperty);
                            lowerBoundProperty = new IntOrVariableProperty("Lower bound");
                            RegisterProperty(lowerBoundProperty);
                        }
                    }
                    else
                    {
                        lowerBoundProperty = new IntOrVariableProperty("Lower bound");
                        RegisterProperty(lowerBoundProperty);
                    }

                    if (PropertyExists("Upper bound"))
                    {
                        upperBoundProperty = GetProperty("Upper bound");

                        if (!(upperBoundProperty is IntOrVariableProperty))
                        {
                            UnregisterProperty(upperBoundProperty);
                            upperBoundProperty = new IntOrVariableProperty("Upper bound");
                            RegisterProperty(upperBoundProperty);
                        }
                    }
                    else
                    {
                        upperBoundProperty = new IntOrVariableProperty("Upper bound");
                        RegisterProperty(upperBoundProperty);
                    }
                }
                // A plain if rather than else-if; a type has one value, so at most one branch
                // runs, and any other type leaves the bounds as they were.
                if (resultType.Type == LogicVariableData.VariableType.DecimalNumber)
                {
                    if (PropertyExists("Lower bound"))
                    {
                        lowerBoundProperty = GetProperty("Lower bound");

                        if (!(lowerBoundProperty is FloatOrVariableProperty))
                        {
                            UnregisterProperty(lowerBoundProperty);
                            lowerBoundProperty = new FloatOrVariableProperty("Lower bound");
                            RegisterProperty(lowerBoundProperty);
                        }
                    }
                    else
                    {
                        lowerBoundProperty = new FloatOrVariableProperty("Lower bound");
                        RegisterProperty(lowerBoundProperty);
                    }

                    if (PropertyExists("Upper bound"))
                    {
                        upperBoundProperty = GetProperty("Upper bound");

                        if (!(upperBoundProperty is FloatOrVariableProperty))
                        {
                            UnregisterProperty(upperBoundProperty);
                            upperBoundProperty = new FloatOrVariableProperty("Upper bound");
                            RegisterProperty(upperBoundProperty);
                        }
                    }
                    else
                    {
                        upperBoundProperty = new FloatOrVariableProperty("Upper bound");
                        RegisterProperty(upperBoundProperty);
                    }
                }
            }
        }
        /// <summary>
        /// Turns the named action into script items for export, with the bound values resolved
        /// through the variable collection.
        /// </summary>
        public override ScriptItemCollection GetActionScriptItems(JourneyExporter.Platform platform, string actionName, VariableCollection variableCollection, LogicDatabase flattenedDatabase)
        {
            ScriptItemCollection items = new ScriptItemCollection();

            switch (actionName)
            {
                case "Generate":
                    {
                        LogicVariableData resultVariableData = MainForm.TheMainForm.GetVariableData(resultProperty.VariableName);
                        string resultName = variableCollection.GetLogicVariable(resultProperty.VariableName).Name;

                        // ToString is the fallback when a bound is neither kind; the checks below
                        // replace it for the two known kinds.
                        string lowerValue = lowerBoundProperty.ToString();
                        string upperValue = upperBoundProperty.ToString();

                        if (lowerBoundProperty is FloatOrVariableProperty)
                        {
                            lowerValue = variableCollection.GetFloatOrVariableValue((FloatOrVariableProperty)lowerBoundProperty);
                        }
                        else if (lowerBoundProperty is IntOrVariableProperty)
                        {
                            lowerValue = variableCollection.GetIntOrVariableValue((IntOrVariableProperty)lowerBoundProperty);
                        }
                        if (upperBoundProperty is FloatOrVariableProperty)
                        {
                            upperValue = variableCollection.GetFloatOrVariableValue((FloatOrVariableProperty)upperBoundProperty);
                        }
                        else if (upperBoundProperty is IntOrVariableProperty)
                        {
                            upperValue = variableCollection.GetIntOrVariableValue((IntOrVariableProperty)upperBoundProperty);
                        }

                        string command;

                        // For a whole-number result the upper bound gets "+ 1" in the emitted
                        // text; for result x with bounds 1 and 6 the command is "x :=
                        // RandomInteger( 1, 6 + 1 )".
                        if (resultVariableData.Type == LogicVariableData.VariableType.WholeNumber)
                        {
                            command = string.Format("{0} := RandomInteger( {1}, {2} + 1 )", resultName, lowerValue, upperValue);
                        }
                        else if(resultVariableData.Type == LogicVariableData.VariableType.DecimalNumber)
                        {
                            // Decimal results pass both bounds unchanged, giving for example "y :=
                            // RandomFloat( 0.5, 2.5 )".
                            command = string.Format("{0} := RandomFloat( {1}, {2} )", resultName, lowerValue, upperValue);
                        }
                        else
                        {
                            // Any other result type cannot be exported, so the export stops with
                            // an exception.
                            throw new ApplicationException("Unrecognised result type");
                        }

                        // The assignment is added before the event, so in the exported script the
                        // variable already holds its new value when "OnGenerated" fires.
                        items.Add(new ScriptCommand(command));
                        items.Add(new ScriptEvent(this, "OnGenerated"));
                    }
                    break;

                default:
                    // "Generate" is the only action this node registers, so any other name is an
                    // error.
                    throw new ApplicationException("Unrecognised action name");
            }

            return items;
        }

        /// <summary>
        /// Stores the current Properties collection, including whichever bound kinds are
        /// registered; the loading constructor later finds them by their names.
        /// </summary>
        public override LogicNodeSaveData BuildSaveData(IEnumerable<TalraTec.Wire> logicWires)
        {
            return new LogicNodeSaveData(Name,
                                         GetNodeTypeName(),
                                         this.GetType(),
                                         Events,
                                         Actions,
                                         Properties,
                                         versionNumber,
                                         new Point(Centre.X, Centre.Y),
                                         backBrush.Color,
                                         BuildIndexedConnections(logicWires)
                                         );
        }

        /// <summary>
        /// Reports every problem in one pass: each check is written as "check &amp;&amp;
        /// validationResult", so the check runs even after an earlier failure.
        /// </summary>
        public override bool Validate(JourneyExporter.Platform platform, string sceneName, Dratavex.Error.IReport report)
        {
            bool validationResult = true;

            validationResult = NodeValidator.IsVariableNameValid(sceneName, resultProperty, this, report) && validationResult;

            // Each bound is checked with the validator that matches its current kind; a null bound
            // fails every "is" test and is skipped.
            if (lowerBoundProperty != null && lowerBoundProperty is IntOrVariableProperty)
            {
                validationResult = NodeValidator.IsIntOrVariablePropertyValid(sceneName, (IntOrVariableProperty)lowerBoundProperty, this, report) && validationResult;
            }
            if (lowerBoundProperty != null && lowerBoundProperty is FloatOrVariableProperty)
            {
                validationResult = NodeValidator.IsFloatOrVariablePropertyValid(sceneName, (FloatOrVariableProperty)lowerBoundProperty, this, report) && validationResult;
            }
            if (upperBoundProperty != null && upperBoundProperty is IntOrVariableProperty)
            {
                validationResult = NodeValidator.IsIntOrVariablePropertyValid(sceneName, (IntOrVariableProperty)upperBoundProperty, this, report) && validationResult;
            }
            if (upperBoundProperty != null && upperBoundProperty is FloatOrVariableProperty)
            {
                validationResult = NodeValidator.IsFloatOrVariablePropertyValid(sceneName, (FloatOrVariableProperty)upperBoundProperty, this, report) && validationResult;
            }

            // Ordering can only be checked when both bounds are integer literals or both are float
            // literals; a bound taken from a variable is unknown until run time, and mixed kinds
            // skip the check.
            if (lowerBoundProperty is IntOrVariableProperty 
                && upperBoundProperty is IntOrVariableProperty)
            {
                IntOrVariableProperty lowerBound = (IntOrVariableProperty)lowerBoundProperty;
                IntOrVariableProperty upperBound = (IntOrVariableProperty)upperBoundProperty;
                if (lowerBound.ValueMode == IntOrVariableProperty.Mode.Value
                    && upperBound.ValueMode == IntOrVariableProperty.Mode.Value)
                {
                    // Equal bounds pass; lower 10 with upper 3 adds an error and fails validation.
                    if (lowerBound.Value > upperBound.Value)
                    {
                        string title = string.Format("Scene \"{0}\" - lower bound greater than upper bound", sceneName);
                        string description = string.Format("Node \"{1}\" ({0}) has the lower bound property set to a value greater then the upper bound property.", GetNodeTypeName(), this.Name);
                        report.AddError(title, description, this);
                        validationResult = false;
                    }
                }
            }
            else if (lowerBoundProperty is FloatOrVariableProperty
                    && upperBoundProperty is FloatOrVariableProperty)
            {
                FloatOrVariableProperty lowerBound = (FloatOrVariableProperty)lowerBoundProperty;
                FloatOrVariableProperty upperBound = (FloatOrVariableProperty)upperBoundProperty;
                if (lowerBound.ValueMode == FloatOrVariableProperty.Mode.Value
                    && upperBound.ValueMode == FloatOrVariableProperty.Mode.Value)
                {
                    // Same ordering rule for decimal literals, with the same error text as the
                    // integer case.
                    if (lowerBound.Value > upperBound.Value)
                    {
                        string title = string.Format("Scene \"{0}\" - lower bound greater than upper bound", sceneName);
                        string description = string.Format("Node \"{1}\" ({0}) has the lower bound property set to a value greater then the upper bound property.", GetNodeTypeName(), this.Name);
                        report.AddError(title, description, this);
                        validationResult = false;
                    }
                }
            }

			return validationResult;
		}
		
		/// <summary>
		/// These static members give the node's family, description, action type and display name
		/// without an instance.
		/// </summary>
		public static NodeFamily.Type GetNodeFamilyType()
        {
            return NodeFamily.Type.PureLogic;
        }

        public static string GetNodeDescription()
        {
            return "This node is used to set the value of a logic variable.";
        }

        public static LogicNode.ActionType GetNodeActionType()
        {
            return LogicNode.ActionType.Control;
        }

        /// <summary>
        /// This name is also written into save data and used in validation error messages.
        /// </summary>
        public static string GetNodeTypeName()
        {
            return "Random value";
        }
    }
}
