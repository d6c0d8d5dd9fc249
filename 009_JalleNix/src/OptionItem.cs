/*
 * Pairs an option's text and Guid with the index of its correct heading in a shared list of
 * heading text boxes. The heading's text is looked up on demand instead of being copied.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace JalleNix
{
    internal class OptionItem
    {
        private Guid textGuid;
        private String text;
        private int correctHeadingIndex;
        /// <summary>
        /// Only a reference to the list is stored, so edits to the boxes show up in CorrectHeading.
        /// </summary>
        private List<TextBox> headings;

        public OptionItem(Guid textGuid, String text, int correctHeadingIndex, List<TextBox> headings)
        {
            this.textGuid = textGuid;
            this.text = text;
            this.correctHeadingIndex = correctHeadingIndex;
            this.headings = headings;
        }

        public Guid TextGuid
        {
            get { return textGuid; }
            set { textGuid = value; }
        }

        public String Text
        {
            get { return text; }
            set { text = value; }
        }

        public String CorrectHeading
        {
            // Reads the box's current text. An out-of-range index, such as 3 with three boxes,
            // makes List throw ArgumentOutOfRangeException.
            get { return headings[correctHeadingIndex].Text; }
        }

        public int CorrectHeadingIndex
        {
            get { return correctHeadingIndex; }
            set { correctHeadingIndex = value; }
        }
    }
}
