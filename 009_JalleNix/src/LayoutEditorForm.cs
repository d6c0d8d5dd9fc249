using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Dratavex.Asset;
using Dratavex.Engine;
using Dratavex.IO;
using Dratavex.Maths;
using Dratavex.Resource;
using Dratavex.Theme;
using Dratavex.Utils;
using Control = Dratavex.Theme.Control;

namespace JalleNix {
    public partial class LayoutEditorForm : Dratavex.Theme.Form {
#if LAYOUT_EDITOR_REPEATS // the designer members are declared in LayoutEditorForm.Designer.cs
        private IContainer components;
        private PictureBox pictureBoxEditor;
        private ContextMenuStrip contextMenuStripSelected;
        private ToolStrip toolStripMain;
        private MenuStrip menuStripMain;
        private TabControl tabControlMain;
        private TabPage tabPageProperties;
        private TabPage tabPageToolbox;
        private PropertyGrid propertyGridMain;
        private ToolStripButton toolStripUndo;
        private ToolStripButton toolStripRedo;
        private ToolStripMenuItem menuEdit;
        private ToolStripMenuItem menuEditUndo;
        private ToolStripMenuItem menuEditRedo;
        private ToolStripSeparator toolStripSeparator4;
        private Dratavex.Theme.Panel panelMain;
        private ToolStripMenuItem contextDelete;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem contextBringToFront;
        private ToolStripMenuItem contextSendToBack;
        private RadioButton radioButtonSelect;
        private TabPage tabPageControls;
        private ListView listViewControls;
        private ToolStripMenuItem contextBringForward;
        private ToolStripMenuItem contextSendBackward;
        private Button buttonBottom;
        private Button buttonDown;
        private Button buttonUp;
        private Button buttonTop;
        private ToolStripButton toolStripSnap;
        private ToolStripMenuItem menuTools;
        private ToolStripMenuItem menuToolsSnapControls;
        private ToolStripButton toolStripAlignLeft;
        private ToolStripButton toolStripAlignCentre;
        private ToolStripButton toolStripAlignRight;
        private ToolStripButton toolStripAlignTop;
        private ToolStripButton toolStripAlignMiddle;
        private ToolStripButton toolStripAlignBottom;
        private ToolStripButton toolStripSameWidth;
        private ToolStripButton toolStripSameHeight;
        private ToolStripMenuItem menuToolsAlignLeft;
        private ToolStripMenuItem menuToolsAlignCentre;
        private ToolStripMenuItem menuToolsAlignRight;
        private ToolStripMenuItem menuToolsAlignTop;
        private ToolStripMenuItem menuToolsAlignMiddle;
        private ToolStripMenuItem menuToolsAlignBottom;
        private ToolStripButton toolStripSameSize;
        private ToolStripMenuItem menuToolsMakeSameWidth;
        private ToolStripMenuItem menuToolsMakeSameHeight;
        private ToolStripMenuItem menuToolsMakeSameSize;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripButton toolStripHoriSpacingEqual;
        private ToolStripButton toolStripIncreaseHoriSpacing;
        private ToolStripButton toolStripDecreaseHoriSpacing;
        private ToolStripButton toolStripRemoveHoriSpacing;
        private ToolStripButton toolStripVertSpacingEqual;
        private ToolStripButton toolStripIncreaseVertSpacing;
        private ToolStripButton toolStripDecreaseVertSpacing;
        private ToolStripButton toolStripRemoveVertSpacing;
        private ToolStripButton toolStripCentreHorizontally;
        private ToolStripButton toolStripCentreVertically;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem menuToolsHoriSpacingEqual;
        private ToolStripMenuItem menuToolsIncreaseHoriSpacing;
        private ToolStripMenuItem menuToolsDecreaseHoriSpacing;
        private ToolStripMenuItem menuToolsRemoveHoriSpacing;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItem menuToolsVertSpacingEqual;
        private ToolStripMenuItem menuToolsIncreaseVertSpacing;
        private ToolStripMenuItem menuToolsDecreaseVertSpacing;
        private ToolStripMenuItem menuToolsRemoveVertSpacing;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripMenuItem menuToolsCentreHorizontally;
        private ToolStripMenuItem menuToolsCentreVertically;
        private ToolStripMenuItem contextClone;
        private ToolStripMenuItem contextCopy;
        private ToolStripSeparator toolStripSeparator15;
        private ToolStripMenuItem menuEditClone;
        private ToolStripMenuItem menuEditCopy;
        private ToolStripMenuItem menuEditPaste;
        private ToolStripMenuItem menuEditDelete;
        private ToolStripSeparator toolStripSeparator16;
        private ToolStripMenuItem menuEditSelectAll;
#endif

        /// <summary>
        /// These toolbox layout values are static and mutable, so a change made through one
        /// instance is seen by all instances.
        /// </summary>
        private static int toolboxControlX = 10;
        private static int toolboxControlBaseY = 10;
        private static int toolboxControlPaddingY = 5;
        private static Size toolboxControlSize = new Size(60, 60);
        /// <summary>
        /// This field is static, so it holds one form reference shared by every instance rather
        /// than one per form.
        /// </summary>
        private static LayoutEditorForm theLayoutEditorForm;
        /// <summary>
        /// The alpha of 128 makes this fill about half transparent, so controls under the region
        /// being drawn stay visible.
        /// </summary>
        private Brush controlCreationRegionBrush = new SolidBrush(Color.FromArgb(128, Color.Green));
        /// <summary>
        /// Until an interaction is chosen, the type is None and the name is empty.
        /// </summary>
        Dratavex.IO.Interaction.Type currentInteractionType = Dratavex.IO.Interaction.Type.Unknown;
        string currentInteractionName = "";

        Point lastKnownMousePosition;
        Point previousMouseDownPosition;

        /// <summary>
        /// The selection is a list, so its order is preserved. Nothing shown here stops the same
        /// control from being added twice.
        /// </summary>
        List<LayoutControl> selectedControls = new List<LayoutControl>();
        List<ResizeGizmo> resizeGizmos = new List<ResizeGizmo>();
        LayoutControl snappedXToControl;
        LayoutControl snappedYToControl;
        int snapDistance = 4;
        bool snapEnabled = true;


#if LAYOUT_EDITOR_REPEATS // the editor's enums are declared in LayoutEditorForm.Enums.cs
        enum FormMode {
            Toolbox,
            Select,
            Flow
        }
#endif
        /// <summary>
        /// The form starts in Select mode, not Toolbox or Flow.
        /// </summary>
        FormMode formMode = FormMode.Unknown;

#if LAYOUT_EDITOR_REPEATS
        enum MouseMode {
            Normal,
            Pick,
            Move,
            Resize,
            CreateControl,
            SelectDown,
            DragSelect,
        }
#endif
        /// <summary>
        /// The mouse starts in Normal mode. The other modes describe a drag, pick or resize that is
        /// in progress.
        /// </summary>
        MouseMode mouseMode = MouseMode.SelectingControl;
        private List<LayoutControl> controls = new List<LayoutControl>();



        /// <summary>
        /// Undo and redo go through this single manager, so every change is recorded in one shared
        /// history.
        /// </summary>
        CommandManager commandManager = new CommandManager();

        string layoutPathName = "";
        /// <summary>
        /// The layout, HUD and loading screen each keep their own path, file data and name, so the
        /// three kinds of document are tracked separately.
        /// </summary>
        LayoutFileData layoutFileData;
        string layoutName = "";

        string hudPathName = "";
        HUDFileData hudFileData;
        string hudName = "";

        string loadingScreenPathName = "";
        LoadingScreenFileData loadingScreenFileData;
        string loadingScreenName = "";

#if LAYOUT_EDITOR_REPEATS
        enum UserControls {
            Singular,
            Plural
        }
#endif
        UserControls userControls = UserControls.Custom;


        int numToolboxControls = 8;

        enum MoveAxes {
            X,
            Y,
            Both
        }

        /// <summary>
        /// These hold the state from the moment a move began, so later mouse positions can be
        /// measured against that starting point.
        /// </summary>
        Point locationAtStartOfMove;
        Point controlSelectPoint;
        /// <summary>
        /// These bounds are kept in a list separate from selectedControls, so any code that pairs
        /// them by index relies on both lists keeping the same order.
        /// </summary>
        List<Rectangle> originalControlBounds = new List<Rectangle>();

        ResizeGizmo.Edge edgeAtStartOfResize = ResizeGizmo.Edge.None;
        ResizeGizmo currentResizeGizmo;
        /// <summary>
        /// This is keyed by Guid, so it holds at most one size per key. Calling Add with a key
        /// already present throws, but assigning through the indexer replaces the entry.
        /// </summary>
        Dictionary<Guid, Size> overSizes = new Dictionary<Guid, Size>();

#if LAYOUT_EDITOR_REPEATS
        public enum ToolboxControlType {
            Caption,
            Panel,
            Button,
            PictureBox,
            Textbox,
            Slider,
            SliderHorizontal,
            SliderVertical,
            Border,
            Check,
            Label
        };
#endif
        ToolboxControlType currentControlType;
        Point creationStartPos;
        bool controlCreationInProgress = false;


        bool refreshEnabled = true;

        /// <summary>
        /// A pick offset of 5 pixels is applied around the pointer.
        /// </summary>
        int pickOffset = 5;

        /// <summary>
        /// The default spacing is 10.
        /// </summary>
        int defaultSpacing = 10;

        bool indirectControlsHighlight = false;

        #region Controls

        #region Form Functions
        /// <summary>
        /// This stops the JIT from inlining Dispose, so it always runs as its own call frame.
        /// </summary>
#if LAYOUT_EDITOR_REPEATS // Dispose is declared in LayoutEditorForm.Designer.cs
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing) {
            // When disposing is false, the call comes from the finalizer, and managed objects such
            // as the component container must not be touched. Only the base class cleanup runs
            // then.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            // The base call comes last, so the form's own components are released before the base
            // form tears itself down.
            base.Dispose(disposing);
        }
#endif
        #endregion

        #endregion

        #region Dragging
        /// <summary>
        /// This pen is static, so every instance of the form shares it. FromWin32 reads the integer
        /// as a Win32 COLORREF, where the low byte is red, not blue.
        /// </summary>
        static Pen dragSelectPen = new Pen(ColorTranslator.FromWin32(6579455), 1.0f);
        Point dragSelectStartPoint;
        Point dragSelectEndPoint;
        #endregion

        #region Constructors
        /// <summary>
        /// Edits layout data held in memory, such as an interaction's layout; the data is updated
        /// in place when the form closes.
        /// </summary>
        public LayoutEditorForm(string layoutName, LayoutFileData layoutFileData, UserControls userControls) {
            InitializeComponent();

            theLayoutEditorForm = this;
            this.formMode = FormMode.DataBasedLayout;
            this.userControls = userControls;
            this.layoutName = layoutName;
            this.layoutFileData = layoutFileData;
        }

        /// <summary>
        /// Opens the layout, HUD or loading screen file at pathName, named name; userControls
        /// tells which of the three it is. The file is saved back when the form closes.
        /// </summary>
        public LayoutEditorForm(string name, string pathName, UserControls userControls) {
            InitializeComponent();

            theLayoutEditorForm = this;
            this.formMode = FormMode.FileBasedLayout;
            this.userControls = userControls;
            if (userControls == UserControls.Hud) {
                this.hudName = name;
                this.hudPathName = pathName;
            }
            else if (userControls == UserControls.LoadingScreen) {
                this.loadingScreenName = name;
                this.loadingScreenPathName = pathName;
            }
            else {
                this.layoutName = name;
                this.layoutPathName = pathName;
            }
        }
        #endregion

        LayoutControlHandler controlHandler;

        string debugString = "";
    }
}
