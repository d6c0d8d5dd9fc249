using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dratavex.IO;

namespace JalleNix
{
    /// <summary>
    /// A property which allows assignment of a variable to a node of compatible type.
    /// </summary>
    [Serializable]
    public class VariableProperty : NodeProperty
    {
        #region Init
        public VariableProperty()
        {
        }

        public VariableProperty(string name, AllowedTypes allowedTypes)
            : this(name, "{None}", allowedTypes)
        {
        }

        public VariableProperty(string name, string variableName, AllowedTypes allowedTypes)
            : base(name, "Variable")
        {
            this.variableName = variableName;
            validTypes = new List<LogicVariableData.VariableType>();
            switch (allowedTypes)
            {
                case AllowedTypes.AnyVariable:
                    validTypes.Add(LogicVariableData.VariableType.WholeNumber);
                    validTypes.Add(LogicVariableData.VariableType.DecimalNumber);
                    validTypes.Add(LogicVariableData.VariableType.Text);
                    validTypes.Add(LogicVariableData.VariableType.SoundClip);
                    break;
                case AllowedTypes.AnyNumericVariable:
                    validTypes.Add(LogicVariableData.VariableType.WholeNumber);
                    validTypes.Add(LogicVariableData.VariableType.DecimalNumber);
                    break;
                case AllowedTypes.WholeNumbersOnly:
                    validTypes.Add(LogicVariableData.VariableType.WholeNumber);
                    break;
                case AllowedTypes.DecimalNumbersOnly:
                    validTypes.Add(LogicVariableData.VariableType.DecimalNumber);
                    break;
                case AllowedTypes.SoundClip:
                    validTypes.Add(LogicVariableData.VariableType.SoundClip);
                    break;
                case AllowedTypes.TextOnly:
                    validTypes.Add(LogicVariableData.VariableType.Text);
                    break;
            }
        }
        #endregion

        #region Public events
        /// <summary>
        /// The type of delegate that the OnVariableChanged event uses.
        /// </summary>
        /// <param name="newVariableName">The name of the new variable.</param>
        public delegate void VariableChanged(string newVariableName);
        /// <summary>
        /// The event is excluded from serialization so subscribers, such as forms or nodes, are not
        /// saved with the property.
        /// </summary>
        [field: NonSerialized]
        /// <summary>
        /// A delegate that is fired whenever a new variable name is selected by the user.
        /// </summary>
        public event VariableChanged OnVariableChanged;
        #endregion

        #region Fields
        string variableName;
        #endregion
        #region Properties
        /// <summary>
        /// Gets or sets the variable name the property points towards. 
        /// </summary>
        public string VariableName
        {
            get { return variableName; }
            // Setting the name always raises OnVariableChanged, even when the new value equals the
            // old one.
            set
            {
                variableName = value;
                if (OnVariableChanged != null)
                    OnVariableChanged(variableName);
            }
        }

        List<LogicVariableData.VariableType> validTypes;
        /// <summary>
        /// Gets the type of variables that can be associated with this type of property.
        /// </summary>
        public List<LogicVariableData.VariableType> ValidTypes
        {
            get { return validTypes; }
        }
        #endregion

        /// <summary>
        /// Launches the configuration dialog associated with this property.
        /// </summary>
        /// <returns>The result of launching the configuration dialog.</returns>
        public override DialogResult Edit()
        {
            DialogResult result;
            using (VariablePropertyForm varForm 
                = new VariablePropertyForm(VariableName, ValidTypes, true))
            {
                result = varForm.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // A reset stores the "{None}" marker rather than null, which is also the value
                    // ValidateVariable uses for a missing variable.
                    if (varForm.WasReset)
                        VariableName = "{None}";
                    else
                        VariableName = varForm.SelectedVariable.Name;
                    ((MainForm)MainForm.TheMainForm).LogicDatabase.ValidateAllVariablePropertyReferences();
                }
            }
            return result;
        }

        public override void RemoveDeadReferences()
        {
            LearningJourneyFile journeyFile = MainForm.CurrentJourneyFile;
            // Without both a current journey and scene there is nothing to check against, so the
            // stored name is kept unchanged.
            if (journeyFile == null) return;
            SceneFile sceneFile = MainForm.CurrentSceneFile;
            if (sceneFile == null) return;
            ValidateVariable(journeyFile, sceneFile);
        }

        /// <summary>
        /// Checks whether the stored variable name exists within the current journey
        /// or the current scene. It there are no such variables, the stored name is blanked out.
        /// </summary>
        public void ValidateVariable(LearningJourneyFile journeyFile, 
            SceneFile sceneFile)
        {
            List<string> names = new List<string>();
            // Search the journey
            foreach (LogicVariableData varData in journeyFile.LogicVariables)
            {
                names.Add(varData.Name);
            }
            // Search the scene
            foreach (LogicVariableData varData in sceneFile.LogicVariables)
            {
                names.Add(varData.Name);
            }
            // Purge bad references
            if (!names.Contains(variableName))
                variableName = "{None}";
        }

        public enum AllowedTypes
        {
            AnyVariable,
            AnyNumericVariable,
            WholeNumbersOnly,
            DecimalNumbersOnly,
            SoundClip,
            FlashMovie,
            TextOnly
        }

        public override string ToString()
        {
            return variableName;
        }
    }
}
