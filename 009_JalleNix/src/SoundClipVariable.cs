using Dratavex.Maths;
using Dratavex.Utils;
using Dratavex.IO;

using Dratavex.Asset;
using Dratavex.Resource;
using Dratavex.Engine;

namespace JalleNix
{
    class SoundClipVariable : Variable
    {
        #region Variables

        private string soundName;

        #endregion

        #region Constructor

        /// <summary>
        /// var that will hold an index for a sound.
        /// could be passed to a function to play the sound stored in the index
        /// </summary>
        public SoundClipVariable(string soundName) : base(soundName)
        {
            this.soundName = soundName;
        }
        #endregion

        #region IScriptGenerator Members

        /// <summary>
        /// Get the declaration script for the item.
        /// </summary>
        /// <returns>The declaration script.</returns>
        public override string GetDeclarationScript()
        {
            // Declares the variable as an integer, since it holds a sound index, not the clip
            // itself.
            return string.Format("integer {0}", Name);
        }

        /// <summary>
        /// Get the initialisation script for the item.
        /// </summary>
        /// <returns>The initialisation script.</returns>
        public override string GetInitialisationScript()
        {
            // Every sound index variable starts at zero; this script sets the value before any
            // other script reads it.
            return string.Format("{0} := 0", Name);
        }
        #endregion
    }
}
