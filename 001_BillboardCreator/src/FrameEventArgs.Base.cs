using System;

namespace BillboardCreator
{
    /// <summary>
    /// Event data of FramesViewControl.FrameChangedEvent (the selected frame changed).
    /// </summary>
    public partial class FrameEventArgs : EventArgs
    {
    }
}
