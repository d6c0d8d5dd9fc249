namespace Dratavex.IO
{
    using System;

    /// <summary>
    ///   Serialize data maniuplated by the Checkbox Widget.
    /// </summary>
    [Serializable]
    public class CheckBoxData
    {
        /// <summary>
        /// State is the only data kept, and the constructor sets its starting value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CheckBoxData(bool state)
        {
            this.initialState = state;
        }

        /// <summary>
        ///   The binary "variable" (in the DratavexLogic sense) associated with this checkbox, if any.
        /// </summary>
        public System.Boolean State
        {
            get { return initialState; }
            // Writing State replaces the value passed to the constructor; no separate initial
            // value is kept.
            set { this.initialState = value; }
        }

        private System.Boolean initialState;
    }
}
