/*
 * Holds a named list of string choices and the index of the chosen one. Setting SelectionIndex to
 * a different value notifies subscribers with the newly chosen string. Edit opens a modal form on
 * this property, and ToString shows the current choice.
 */
using System;
using System.Collections.Generic;
using Dratavex;
using Dratavex.IO;
using System.Windows.Forms;

namespace JalleNix
{
    [Serializable]
    public class SelectionProperty : NodeProperty
    {
        public delegate void SelectionNameChanged(string newSelectionName);
        /// <summary>
        /// Subscribers are not serialized with the property, so after deserialization the field is
        /// null until handlers are added again.
        /// </summary>
        [NonSerialized]
        private SelectionNameChanged m_SelectionNameChanged;

        private List<string> choices;
        private int selectedIndex;

        public SelectionProperty(string name, IEnumerable<string> choices, int defaultIndex)
            : base(name, "Selection", false)
        {
            this.choices = new List<string>(choices);
            // The default index is not checked against the list, and SelectionName throws if it is
            // out of range.
            this.selectedIndex = defaultIndex;
        }

        public event SelectionNameChanged OnSelectionNameChanged
        {
            add { m_SelectionNameChanged += value; }
            remove { m_SelectionNameChanged -= value; }
        }

        public string SelectionName
        {
            get { return choices[selectedIndex]; }
        }

        public int SelectionIndex
        {
            get { return selectedIndex; }
            set
            {
                // Assigning the current index does nothing and raises no notification. Going from
                // 0 to 2 stores 2 and passes choices[2] to the handlers.
                if (selectedIndex != value)
                {
                    selectedIndex = value;
                    if (m_SelectionNameChanged != null)
                        m_SelectionNameChanged(choices[selectedIndex]);
                }
            }
        }

        public List<string> Choices
        {
            get { return choices; }
        }

        public override System.Windows.Forms.DialogResult Edit()
        {
            using (SelectionPropertyForm form = new SelectionPropertyForm(this))
                return form.ShowDialog();
        }

        public override void RemoveDeadReferences()
        {
        }

        public override string ToString()
        {
            return SelectionName;
        }
    }
}
