/*
 * Holds the main editor window's state: fixed settings such as asset paths, world bounds and input
 * keys, the open journey and scene, the camera, the mouse and creation modes, and the
 * mouse-tracking values used while editing entities. Many fields are static, so they are shared by
 * every MainForm instance, and theMainForm keeps a single form in a static slot. Instance fields
 * start at their language defaults (null, false, zero or the first enum member) unless an
 * initializer sets them.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Globalization;

using Dratavex.Error;
using Dratavex.Resource;
using Dratavex.IO;
using Dratavex.Engine;
using Dratavex.Asset;
using Dratavex.Maths;
using Dratavex.Utils;

using ICSharpCode.SharpZipLib.Zip;

namespace JalleNix
{
    public partial class MainForm : Dratavex.Theme.Form  
    {
        #region Editor Constants
        private const string helpURL = "http://www.help-site.example/?page_id=21";
        /// <summary>
        /// As a public const, the value 19 is copied into any assembly that reads it when that
        /// assembly is compiled, so changing it needs those callers rebuilt.
        /// </summary>
        public const int EDIT_SCENE_PROGRESS_STEPS = 19;
        private const int MinSideBarSplitterDistance = 40;

        #endregion
        /// <summary>
        /// These names are static but not readonly, so any code in the class can reassign them, and
        /// the change affects every instance.
        /// </summary>
        private static string playerStartPointEntityName = "PlayerStartPoint";
        private static string playerStartPointAssetName = @"primitives\cube_nb";
        private static string markerAssetName = @"primitives\cone";
        private static string cameraAssetName = @"primitives\camera";
        private static string splineAssetName = @"primitives\spline";
        private static string triggerVolumeCubeAssetName = @"primitives\triggervolume_cube";
        private static string triggerVolumeCylinderAssetName = @"primitives\triggervolume_cylinder";

        /// <summary>
        /// Position bounds run from -1000 to 1000, a span of 2000 units, and the lowest ray Y
        /// shares the same lower value.
        /// </summary>
        private static float minimumIntersectRayY = -1000.0f;
        private static float minimumWorldPosition = -1000.0f;
        private static float maximumWorldPosition = 1000.0f;

        private static int mruSize = 10;
        private static int lmbZoomMultiplier = 2;

        /// <summary>
        /// Keys.Control is the modifier flag seen in ModifierKeys or KeyEventArgs.Modifiers, while
        /// ControlKey and ShiftKey are key codes seen in KeyCode, so each must be compared against
        /// the matching property; panKey and zoomKey2 are the same Ctrl key in those two forms.
        /// </summary>
        private static System.Windows.Forms.Keys panKey = System.Windows.Forms.Keys.Control;
        private static System.Windows.Forms.Keys zoomKey1 = System.Windows.Forms.Keys.Alt;
        private static System.Windows.Forms.Keys zoomKey2 = System.Windows.Forms.Keys.ControlKey;
        private static System.Windows.Forms.Keys rotateKey = System.Windows.Forms.Keys.ShiftKey;

        private static MainForm theMainForm;

        /// <summary>
        /// Static floats are 0 until assigned, so multiplying by either before it is set gives 0.
        /// </summary>
        private static float cameraSpeedMultiplyFactor;
        private static float zoomDistanceFactor;

        private static IReport errorReport;

        private static ResourcePackagePair audioPackagePair;
        private static ResourcePackagePair animationPackagePair;
        private static ResourcePackagePair collectionLayoutPackagePair;
        private static ResourcePackagePair communicationLayoutPackagePair;
        private static ResourcePackagePair conversationLayoutPackagePair;
        private static ResourcePackagePair hudPackagePair;
        private static ResourcePackagePair loadingScreenPackagePair;
        private static ResourcePackagePair inventoryPackagePair;
        private static ResourcePackagePair videoPackagePair;
        private static ResourcePackagePair flashPackagePair;
        private string initialJourneyPath;

        static private LearningJourneyFile currentJourneyFile = null;
        private TreeNode journeyTreeNode;

        private SceneInfo currentSceneInfo;
        /// <summary>
        /// Unlike currentSceneInfo, the scene file and currentJourneyFile are static, so they are
        /// shared across all MainForm instances.
        /// </summary>
        static private SceneFile currentSceneFile;
        private bool selectedNodeUpdateInProgress;

        private MRUContainer mruContainer;

        static private SceneInfo editingSceneInfo;

        private CommandManager commandManager;

        private InteractionManager interactionManager;

        private NodeColourManager nodeColourManager;

        private TutorialForm tutorialForm;

        #region Current state
        private FormMode currentFormMode;

        private InteractionHandler interactionHandler;

        private Engine theEngine;
        private World theWorld;
        
        //These are the default values we see when starting off a new one. They seem the most useful 
        //default values in these modes.
        private float viewPortStartW = 25f;
        private float viewPortStartH = 22f;

        private ToolCamera currentCamera;

        //This allows us to check what the user camera currently is.
        private ToolCamera userCamera;

        /// <summary>
        /// None is the first member, with value 0, so the mouseMode field starts in None until it
        /// is set.
        /// </summary>
        public enum MouseMode
        {
            None,
            Select,
            Move,
            Rotate,
            Scale,
        }

        private MouseMode mouseMode;

        private CameraRotateMode cameraRotateMode;

        /// <summary>
        /// Loads the cursor from an embedded resource named PivotRight.cur, scoped to MainForm's
        /// namespace; as a field initializer it runs when the form is constructed, so a missing
        /// resource makes construction throw.
        /// </summary>
        private Cursor PivotRight = new Cursor(typeof(MainForm), "PivotRight.cur");

        private Node selectedEntityNode;

        private CreationMode creationMode = CreationMode.None;
        private EntityConstructionData entityConstructionData;

        private CultureInfo currentCulture;
        #endregion

        #region Entity tracking data.

        private float previousRotation;
        private Vector3 previousPosition;
        private Vector3 previousScale = new Vector3();

        private bool leftButtonDown;
        private bool middleButtonDown;
        private System.Drawing.Point lastKnownMousePosition;
        #endregion

        // Logic Control
        private LogicDatabase logicDatabase;
        private LogicEditorForm logicEditorForm;
        
        /// <summary>
        /// This splineData is used for currently selected or status of being edited.
        /// This data object is attached to both markers and spline entities to relationship
        /// and populate correct information to xml files.
        /// </summary>
        private SplineData currentSplineData;
        private SplineEntity currentSplineEntity;
        
        /// <summary>
        /// This triggerVolumeData is used for the currently selected or status of being edited.
        /// </summary>
        private TriggerVolumeData currentTriggerVolumeData;

        bool snapToWorld;

        int entityPickIndex;

        private bool quitConfirmed;

        private Process WorldPlayerProcess;

        private string clickedURL;
    }
}
