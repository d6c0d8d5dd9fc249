using System;

namespace JalleNix
{
    /// <summary>
    /// Lets the user pick a sound from MainForm.AudioPackagePair.
    /// </summary>
    public class SoundResourcePropertyForm : ResourceSelectionForm
    {
        public SoundResourcePropertyForm(SoundResourceProperty property)
            : base("Select a sound", MainForm.AudioPackagePair, property.SelectedSoundGuid)
        {
        }

        /// <summary>
        /// The sound chosen when the dialog closed with OK.
        /// </summary>
        public Guid SelectedSoundGuid
        {
            get { return SelectedResourceGuid; }
        }
    }
}
