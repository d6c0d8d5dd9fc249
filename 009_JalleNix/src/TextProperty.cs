/*
 * A node property that wraps one editable text value and keeps a validation flag, a context string
 * and a maximum length alongside it. Assigning Text notifies OnTextChanged subscribers. Edit opens
 * a TextPropertyForm over this instance as a modal dialog and returns its result.
 */
using System;
using System.Xml.Serialization;
using Dratavex.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace JalleNix
{
    [Serializable]
    public class TextProperty : NodeProperty
    {
        public delegate void TextChanged(string newText);
        /// <summary>
        /// The field behind the event is excluded from serialization, so subscribers are not
        /// written out with the property and a deserialized copy starts with none.
        /// </summary>
        [field: NonSerialized]
        public event TextChanged OnTextChanged;

        private string text;
        private string textContext;
        private bool textValidation;
        private int maxLength;

        /// <summary>
        /// Marks the property as not localisable and starts maxLength at -1; the name goes to the
        /// base Name while propertyName is always "Text".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TextProperty(string name, string defaultText, bool validateString, string context)
        {
            base.Name = name;
            propertyName = "Text";
            base.IsLocalisable = false;

            text = defaultText;
            textValidation = validateString;
            textContext = context;
            maxLength = -1;
        }

        public string Text
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return text;
            }

            // Subscribers are notified on every assignment, even when the new value equals the old
            // one; the null check skips the call when nobody is listening.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                text = value;

                if (OnTextChanged != null)
                {
                    OnTextChanged(text);
                }
            }
        }

        public string TextContext
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return textContext;
            }
        }

        public bool TextValidation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return textValidation;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                textValidation = value;
            }
        }

        public int MaxLength
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return maxLength;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                maxLength = value;
            }
        }

        /// <summary>
        /// The form is disposed once the dialog closes, whatever result is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override DialogResult Edit()
        {
            using (TextPropertyForm textPropertyForm = new TextPropertyForm(this))
            {
                return textPropertyForm.ShowDialog();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void RemoveDeadReferences()
        {
        }

        /// <summary>
        /// Returns the raw text, which is null if null was given as the default or assigned later.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return text;
        }
    }
}
