using System.Windows.Forms;
using System.Drawing;
using Dratavex.Engine;
using Dratavex.Utils;

namespace JalleNix
{
    //
    // Summary:
    //     Implements a resize control command.
    internal class ControlResizeCommand : BaseCommand
    {
        //
        // Summary:
        //     LayoutControl object.
        LayoutControl control;
        //
        // Summary:
        //     Indicates control's default size.
        Rectangle originalBounds;
        //
        // Summary:
        //     Indicates control's new size. 
        Rectangle newBounds;

        //
        // Summary:
        //     Initializes a new instance of the JalleNix.ControlResizeCommand
        //     class.Implements a resize control command.
        //
        // Parameters:
        //   control:
        //     LayoutControl object.
        //
        //   newBounds:
        //     Indicates control's new size.
        public ControlResizeCommand(LayoutControl control, Rectangle newBounds)
        {
            this.control = control;
            // The bounds are captured here, at construction, not in DoImpl. Any resize made
            // between creating the command and running it is therefore lost on undo.
            this.originalBounds = control.Bounds;
            this.newBounds = newBounds;
        }

        // Summary:
        //     Request control's resizing.
        protected override void DoImpl()
        {
            // Assigning Bounds sets position and size together, so a resize that also moves an
            // edge restores fully on undo.
            control.Bounds = newBounds;
        }

        // Summary:
        //     Request control's original size restoring.
        protected override void UndoImpl()
        {
            control.Bounds = originalBounds;
        }
    }
}
