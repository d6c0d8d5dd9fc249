/*
 * Declares a delegate type that takes a sender object and a FrameEventArgs, following the usual
 * .NET event-handler signature.
 */
namespace BillboardCreator
{
    public delegate void FrameChangedHandler(object sender, FrameEventArgs e);
}
