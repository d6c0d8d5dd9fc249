/*
 * Supplies the constructors of Control's nested edit-mode classes. Each one records the state that
 * its drag needs from the moment the drag starts: the mouse point in canvas coordinates and, for
 * some modes, the comment, wire, marker, contact or selection type involved. Most constructors
 * take the Control, but only EditMode_CameraMove reads it, to capture the canvas centre and turn
 * the mouse point into client coordinates.
 */
namespace TalraTec
{
    public abstract partial class Control
    {
        private partial class EditMode_CommentResize
        {
            public EditMode_CommentResize(Control control, Comment comment, CanvasPoint mouse)
            {
                start_ = mouse;
                comment_ = comment;
                // The resize point is found once, from where the press happened, rather than from
                // later mouse positions.
                resizePoint_ = comment.GetResizePointUnderPoint(mouse);
            }
        }

        private partial class EditMode_WireCreate
        {
            public EditMode_WireCreate(Control control, CreationMarker start_marker, CanvasPoint mouse)
            {
                start_marker_ = start_marker;
                // The loose end of the new wire begins at the press point.
                end_point_ = mouse;
            }
        }

        private partial class EditMode_ControlMove
        {
            public EditMode_ControlMove(Control control, CanvasPoint mouse)
            {
                start_ = mouse;
            }
        }

        private partial class EditMode_WireDrag
        {
            public EditMode_WireDrag(Wire wire, WireContactType contact, CanvasPoint mouse)
            {
                wire_ = wire;
                contact_ = contact;
                mouse_ = mouse;
            }
        }

        private partial class EditMode_CameraMove
        {
            /// <summary>
            /// The pan is measured from the centre and client point where the drag began.
            /// </summary>
            public EditMode_CameraMove(Control control, CanvasPoint mouse, ControlType control_type)
            {
                canvas_centre_ = control.Canvas.Centre;
                // A client point stays fixed while the canvas centre moves during the pan; a
                // canvas point would not.
                mouse_start_ = mouse.ToClient(control);
                control_type_ = control_type;
            }
        }

        private partial class EditMode_BoxSelect
        {
            public EditMode_BoxSelect(SelectionType selection_type, Control control, CanvasPoint mouse)
            {
                selection_type_ = selection_type;
                start_ = mouse;
            }
        }
    }
}
