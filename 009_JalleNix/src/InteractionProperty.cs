/*
 * A serializable node property that stores the name of one interaction, limited to a list of
 * allowed interaction types. Edit opens a modal dialog on this property. RemoveDeadReferences
 * resets the name to "{None}" when the interaction cannot be found or has a type outside the
 * allowed list. The interaction manager and the event's subscribers are not serialized, so after
 * deserialization InteractionManager must be set again before RemoveDeadReferences does any work.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;

namespace JalleNix
{
    [Serializable]
    public class InteractionProperty : Dratavex.IO.NodeProperty
    {
        public delegate void InteractionNameChanged(string newInteractionName);
        /// <summary>
        /// The field: target keeps the event's delegate field, and with it every subscriber, out of
        /// serialized data.
        /// </summary>
        [field: NonSerialized]
        public event InteractionProperty.InteractionNameChanged OnInteractionNameChanged;

        [NonSerialized]
        Dratavex.IO.InteractionManager interactionManager;

        /// <summary>
        /// "{None}" marks that no interaction is chosen, and RemoveDeadReferences writes it back.
        /// </summary>
        string interactionName = "{None}";
        List<Dratavex.IO.Interaction.Type> interactionTypes;

        public InteractionProperty(Dratavex.IO.InteractionManager interactionManager, string name, List<Dratavex.IO.Interaction.Type> interactionTypes)
            : base(name, "Interaction", false)
        {
            this.interactionManager = interactionManager;
            this.interactionTypes = interactionTypes;
        }


        public string InteractionName
        {
            get { return this.interactionName; }
            // The event fires on every assignment, even when the value is unchanged;
            // RemoveDeadReferences writes the field directly and so raises no event.
            set
            {
                this.interactionName = value;

                if (this.OnInteractionNameChanged != null)
                    this.OnInteractionNameChanged(this.interactionName);
            }
        }

        public List<Dratavex.IO.Interaction.Type> InteractionTypes
        {
            get { return this.interactionTypes; }
            set { this.interactionTypes = value; }
        }

        public override DialogResult Edit()
        {
            using (InteractionPropertyForm form = new InteractionPropertyForm(this.interactionManager, this))
                return form.ShowDialog();
        }

        public override void RemoveDeadReferences()
        {
            // With no current scene file or no manager, the name is left as it is.
            if ((MainForm.CurrentSceneFile != null) && (this.interactionManager != null))
            {
                if ((!MainForm.CurrentSceneFile.InteractionData.ContainsKey(this.interactionName)) && (!this.interactionManager.InteractionData.ContainsKey(this.interactionName)))
                {
                    this.interactionName = "{None}";
                    return;
                }

                Dratavex.IO.InteractionData interactionData;
                // When both sources hold the name, the current scene's data wins over the
                // manager's.
                if (MainForm.CurrentSceneFile.InteractionData.ContainsKey(this.interactionName))
                    interactionData = MainForm.CurrentSceneFile.InteractionData[this.interactionName];
                else
                    interactionData = this.interactionManager.InteractionData[this.interactionName];

                // A name found with a type missing from interactionTypes, for example a type not
                // in an allowed list of one, is also reset to "{None}".
                if (!this.interactionTypes.Contains(interactionData.GetInteractionType()))
                    this.interactionName = "{None}";
            }
        }

        public override string ToString()
        {
            return this.interactionName;
        }

        public Dratavex.IO.InteractionManager InteractionManager
        {
            get { return this.interactionManager; }
            set { this.interactionManager = value; }
        }
    }
}
