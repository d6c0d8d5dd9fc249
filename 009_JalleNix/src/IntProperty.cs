/*
 * Holds an integer node property with a minimum and a maximum, and opens a modal IntPropertyForm
 * to edit it. The constructor passes "Int" as the type label to NodeProperty, and the displayed
 * text is just the current value.
 */
using System;

using Dratavex.IO;
using System.Windows.Forms;

namespace JalleNix
{
    /// <summary>
    /// This class is designed to represent an int property, which is listed
    /// on node elements displayed on the screen.
    /// It just stores a value, and displays an IntPropertyForm if it is edited.
    /// </summary>
    [Serializable]
    public class IntProperty : NodeProperty
    {
        /// <summary>
        /// Current value; the setter stores whatever it is given, and nothing in this class checks
        /// it against min or max.
        /// </summary>
        private int val;
        /// <summary>
        /// The bounds are only stored here and exposed through Min and Max for other code to use.
        /// </summary>
        private int min;
        private int max;

        public IntProperty(string name, int defaultValue, int min, int max)
            : base(name, "Int", false)
        {
            val = defaultValue;
            this.min = min;
            this.max = max;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override DialogResult Edit()
        {
            // The form is given this property and is disposed by the using block once the modal
            // dialog closes; its DialogResult is returned to the caller.
            using (IntPropertyForm intPropertyForm = new IntPropertyForm(this))
            {
                return intPropertyForm.ShowDialog();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        public override void RemoveDeadReferences()
        {
            // No references here.
        }


        public int Value
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get
            {
                return val;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                val = value;
            }
        }

        public int Min
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get { return min; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { min = value; }
        }

        public int Max
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get { return max; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { max = value; }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        public override string ToString()
        {
            // A property holding 42 displays as "42", formatted with the current culture's number
            // format.
            return Value.ToString();
        }
    }
}
