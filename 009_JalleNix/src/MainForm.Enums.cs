using System.Windows.Forms;
using Dratavex.Engine;
using Dratavex.Theme;
using Dratavex.Maths;
using Dratavex.Utils;
using Dratavex.IO;
using Dratavex.Error;


namespace JalleNix
{
    /// <summary>
    /// This is the main form
    /// </summary>
    public partial class MainForm : Dratavex.Theme.Form
    {
        /// <summary>
        /// the kind of entity created by the next click in the scene
        /// </summary>
        private enum CreationMode
        {
            /// <summary>
            /// These explicit values could be stored or cast as integers, so renumbering them would
            /// change what existing values mean.
            /// </summary>
            CreateNPC = 0,
            CreateSelrovelCharacter = 1,
            CreateObject = 2,
            CreateMarker = 3,
            CreateCamera = 4,
            CreateSpline = 5,
            CreateTriggerVolume = 6,
            CreateBillboard = 7,
            /// <summary>
            /// None comes last, after every creatable kind, so its value is one more than the
            /// highest kind.
            /// </summary>
            None = 8,
        }

        /// <summary>
        /// whether the form edits entities or the camera
        /// </summary>
        private enum FormMode
        {
            EntityMode = 0,
            CameraMode = 1,
        }

        /// <summary>
        /// how dragging with the mouse turns the camera around its point of interest
        /// </summary>
        private enum CameraRotateMode
        {
            Free,
            Grid,
        }

        /// <summary>
        /// the panels shown in the sidebar
        /// </summary>
        public enum SideBarPanel
        {
            /// <summary>
            /// Numbering starts at 1, so a default of 0 names neither panel.
            /// </summary>
            Explorer = 1,
            RecentList = 2,
        }
    }
}
