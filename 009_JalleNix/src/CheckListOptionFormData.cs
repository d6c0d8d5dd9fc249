/*
 * Holds one checklist option's text and whether it should be checked, keyed by a Guid, as a plain
 * mutable data holder.
 */
using System;

namespace JalleNix
{
    class CheckListOptionFormData
    {
        Guid textGuid;

        string text;
        bool shouldBeChecked;

        public CheckListOptionFormData(Guid textGuid, string text, bool shouldBeChecked)
        {
            this.textGuid = textGuid;
            this.text = text;
            this.shouldBeChecked = shouldBeChecked;
        }

        /// <summary>
        /// No setter: the constructor fixes the Guid, while callers may change Text and
        /// ShouldBeChecked later.
        /// </summary>
        public Guid TextGuid { get { return this.textGuid; } }

        public string Text
        {
            get { return this.text; }
            set { this.text = value; }
        }

        public bool ShouldBeChecked
        {
            get { return this.shouldBeChecked; }
            set { this.shouldBeChecked = value; }
        }
    }
}
