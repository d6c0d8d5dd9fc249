/*
 * Stores which counter a logic node property refers to, as a plain name string where "{None}"
 * means no counter is chosen. Edit lets the user pick a counter in a modal form and then has the
 * logic database recheck all counter references. RemoveDeadReferences resets the name to "{None}"
 * when the counter no longer exists in the current journey or scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dratavex.IO;
using System.Runtime.CompilerServices;

namespace JalleNix
{
    [Serializable]
    public class CounterProperty : Dratavex.IO.NodeProperty
    {
        /// <summary>
        /// Holds either a counter name or the "{None}" marker; ToString returns it unchanged.
        /// </summary>
        private string counterName;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CounterProperty(string name)
            :
            base(name, "Counter", false)
        {
            this.counterName = "{None}";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CounterProperty(string name, string countersName)
            :
            base(name, "Counter", false)
        {
            this.counterName = countersName;
        }

        public string CounterName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return counterName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { counterName = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override DialogResult Edit()
        {
            DialogResult result = new DialogResult();

            using (CounterPropertyForm props = new CounterPropertyForm())
            {
                // Only an OK result changes the name; any other result leaves counterName as it
                // was but is still returned to the caller.
                DialogResult formResult = props.ShowDialog();

                if (formResult == DialogResult.OK)
                {
                    counterName = props.SelectedCounter;
                    // Runs after the new name is stored, so the database check already sees it.
                    MainForm.TheMainForm.LogicDatabase.ValidateAllCounterPropertyReferences();
                }

                result = formResult;
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void RemoveDeadReferences()
        {
            LearningJourneyFile journeyFile = MainForm.CurrentJourneyFile;
            SceneFile sceneFile = MainForm.CurrentSceneFile;

            // Without both files loaded the set of known counters can't be built, so the name is
            // kept rather than reset.
            if (sceneFile == null || journeyFile == null)
            {
                return;
            }

            List<string> countersInJourney = new List<string>();

            // Counters that are associated with the learning journey itself
            foreach (CounterData counterData in journeyFile.CounterData)
            {
                countersInJourney.Add(counterData.Name);
            }

            // Counters that are associated with the current scene
            foreach (CounterData counterData in sceneFile.CounterData)
            {
                countersInJourney.Add(counterData.Name);
            }

            // Journey-level and scene-level names are pooled, so a counter found in either keeps
            // the reference; a name found in neither, such as a counter deleted from the scene,
            // falls back to "{None}".
            if (!countersInJourney.Contains(this.counterName))
            {
                counterName = "{None}";
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return this.counterName;
        }
    }
}
