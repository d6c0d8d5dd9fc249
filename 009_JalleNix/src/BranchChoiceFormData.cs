/*
 * Holds one branch choice as three values: an identifier, a Guid for its text, and the text
 * itself. The constructor sets all three, and the properties read or replace them with no checks.
 */
using System;
using System.Windows.Forms;

namespace JalleNix
{
    class BranchChoiceFormData
    {
        private string identifier = null;
        private Guid textGuid = Guid.Empty;
        private string text = null;

        /// <summary>
        /// Stores the arguments as given, so null strings and Guid.Empty are accepted and kept.
        /// </summary>
        public BranchChoiceFormData(string identifier, Guid textGuid, string text)
        {
            this.identifier = identifier;
            this.textGuid = textGuid;
            this.text = text;
        }

        public string Identifier
        {
            get
            {
                return identifier;
            }
            set
            {
                identifier = value;
            }
        }
        public Guid TextGuid
        {
            get
            {
                return textGuid;
            }
            set
            {
                textGuid = value;
            }
        }
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }
    }
}
