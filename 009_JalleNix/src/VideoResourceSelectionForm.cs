using System;

namespace JalleNix
{
    /// <summary>
    /// Lets the user pick a video from MainForm.VideoPackagePair.
    /// </summary>
    public class VideoResourceSelectionForm : ResourceSelectionForm
    {
        public VideoResourceSelectionForm(Guid selectedResourceGuid)
            : base("Select a video", MainForm.VideoPackagePair, selectedResourceGuid)
        {
        }
    }
}
