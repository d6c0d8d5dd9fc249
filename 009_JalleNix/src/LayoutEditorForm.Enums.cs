using System.Drawing;
using Dratavex.Theme;

namespace JalleNix
{
    public partial class LayoutEditorForm : Form
    {
        #region Fields
        /// <summary>
        /// Two diff types of users maybe using this form.
        /// 1. JourneyDesigner will use File Mode.
        /// 2. LoadingScreenEditor or HudEditor will use Custom Mode.
        /// </summary>
        internal enum FormMode
        {
            /// <summary>
            /// When JourneyDesigner opens this form we:
            /// 1. will have a destinated FileDirectory.
            /// 2. the local directory is hard coded.
            /// 3. all global directories will come from ApplicationSettings.xml
            /// </summary>
            FileBasedLayout,

            /// <summary>
            /// When HudEditor or LoadingScreen Editor opens this form we:
            /// 1. will not have access to the local directory, thus a FolderBrowserDialog is used to find the correct directory
            /// 2. all global directories will come from ApplicationSettings.xml
            /// </summary>
            DataBasedLayout,
            Unknown
        }

        /// <summary>
        /// Mandatory to Standard filter means that only controls of that type are allowed to be on the form.
        /// </summary>
        public enum UserControls
        {
            /// <summary>
            /// Standard, All and Disabled describe combinations of other filters, not single
            /// control kinds, as their comments show.
            /// </summary>
            Custom,
            Label,
            FreeformBranch,
            OptionList,
            MCQ,
            Hud,
            LoadingScreen,
            Standard, // Mandatory + Normal
            All,      // Standard + Disabled
            Disabled  // Disabled only
        };

        /// <summary>
        /// Members are numbered from zero in declaration order, so putting a new member in the
        /// middle renumbers every member after it.
        /// </summary>
        internal enum ToolboxControlType 
        {
            Select,
            Image,
            AdvancedImage,
            BitmapImage,
            LabelItem,
            LabelSlot,
            LocalisedTextBox,
            TextBox,
            TextInput,
            Button,
            CheckBox,
            ProgressBar,
            BitmapProgressBar,
            // hud controls
            HudImage,
            HudAdvancedImage,
            HudBitmapImage,
            HudTextBox,
            HudLocalisedTextBox,
            HudProgressBar,
            HudBitmapProgressBar
        };
        #endregion

        /// <summary>
        /// These states are mutually exclusive because a field of this type holds only one at a
        /// time.
        /// </summary>
        public enum MouseMode
        {
            SelectingControl,
            DragSelecting,
            ControlSelected,
            CreatingControl,
            ResizingSelectedControl,
            MovingSelectedControl
        }

        /// <summary>
        /// The movement is passed by ref, so a callback can change it and the caller sees the
        /// changed value.
        /// </summary>
        private delegate void MoveControl(LayoutControl controlToMove, ref Size controlMovement);
        /// <summary>
        /// The size is passed by ref, so a callback can change it and the caller sees the changed
        /// size.
        /// </summary>
        private delegate void SizeControl(LayoutControl controlToSize, ref Size controlSize);
    }
}
