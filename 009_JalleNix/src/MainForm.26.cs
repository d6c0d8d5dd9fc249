#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;

using Dratavex.Forms;
using Dratavex.Maths;
using Dratavex.Engine;
using Dratavex.IO;
using Dratavex.Utils;
using Dratavex.Resource;
using Dratavex.Asset;

#endregion // Using Directives

namespace JalleNix
{
#region NodeError

    /// <summary>
    /// Represents information about an error associated with a specified
    /// node.
    /// </summary>
    public struct NodeError
    {
        #region Members

        /// <summary>
        /// Because NodeError is a struct, a default instance has a null message and a null node.
        /// Code reading Message or Node must allow for null.
        /// </summary>
        string message;
        LogicNode node;

        #endregion

        #region NodeError(string message, LogicNode node)

        /// <summary>
        /// Initializes a new instance of the <see cref="NodeError"/> class
        /// with the specified <see cref="message"/> and <see cref="node"/>.
        /// </summary>
        /// <param name="message">Specifies the error message.</param>
        /// <param name="node">Specifies the node associated with the error.
        /// </param>
        public NodeError(string message, LogicNode node)
        {
            // The struct keeps references only. The node is not copied, so later changes to it
            // show through Node.
            this.message = message;
            this.node = node;
        }

        #endregion

        #region Message

        /// <summary>
        /// Gets the error message.
        /// </summary>
        public string Message
        {
            get { return message; }
        }

        #endregion

        #region Node

        /// <summary>
        /// Gets the node associated with this error.
        /// </summary>
        public LogicNode Node
        {
            get { return node; }
        }

        #endregion
    }

#endregion // NodeError

#region PropertyRenderData

    /// <summary>
    /// Stores data related to the rendering of a node property.
    /// </summary>
    public class PropertyRenderData
    {
        #region Members

        // Node name region and text properties.
        Rectangle nameRegionBounds;
        /// <summary>
        /// Each text rectangle is meant to lie inside its matching region rectangle. No check here
        /// enforces that, so callers must keep them consistent.
        /// </summary>
        Rectangle nameTextBounds;
        string nameText;

        // Property name region and text properties.
        Rectangle propertyNameRegionBounds;
        Rectangle propertyNameTextBounds;
        string propertyNameText;

        // Property value region and text properties.
        Rectangle dataRegionBounds;
        Rectangle dataTextBounds;
        /// <summary>
        /// This holds the property whose value is drawn in the data region. A null here leaves that
        /// row with no property behind it.
        /// </summary>
        NodeProperty dataProperty;

        #endregion

        #region NameRegionBounds

        /// <summary>
        /// Gets or sets the logical node's name region bounds in the
        /// client coordinates.
        /// </summary>
        /// <remarks>
        /// This region is where the name of the logical node is displayed.
        /// </remarks>
        public Rectangle NameRegionBounds
        {
            // Rectangle is a value type, so the getter returns a copy. Changing a field on that
            // copy has no effect on the stored bounds, and the whole rectangle must be assigned
            // back.
            get { return nameRegionBounds; }
            set { nameRegionBounds = value; }
        }

        #endregion

        #region NameTextBounds

        /// <summary>
        /// Gets or sets the logical node's name text bounds in the
        /// client coordinates.
        /// </summary>
        /// <remarks>
        /// This is the text bounding area where the name of the logical node
        /// is drawn. It should be smaller than the name region bounds.
        /// </remarks>
        public Rectangle NameTextBounds
        {
            get { return nameTextBounds; }
            set { nameTextBounds = value; }
        }

        #endregion

        #region NameText

        /// <summary>
        /// Gets or sets the text of the logical node specified by 
        /// <see cref="NameTextBounds"/>.
        /// </summary>
        public string NameText
        {
            get { return nameText; }
            set { nameText = value; }
        }

        #endregion

        #region PropertyNameRegionBounds

        /// <summary>
        /// Gets or sets the property name region bounds in the client
        /// coordinates.
        /// </summary>
        /// <remarks>
        /// This region is where the property name of the logical node is
        /// displayed.
        /// </remarks>
        public Rectangle PropertyNameRegionBounds
        {
            get { return propertyNameRegionBounds; }
            set { propertyNameRegionBounds = value; }
        }

        #endregion

        #region PropertyNameTextBounds

        /// <summary>
        /// Gets or sets the property name text bounds in the client
        /// coordinates.
        /// </summary>
        /// <remarks>
        /// This is the text bounding area where the property name of the 
        /// logical node is drawn. It should be smaller than the property name
        /// region bounds.
        /// </remarks>
        public Rectangle PropertyNameTextBounds
        {
            get { return propertyNameTextBounds; }
            set { propertyNameTextBounds = value; }
        }

        #endregion

        #region PropertyNameText

        /// <summary>
        /// Gets or sets the text of the logical node property specified by
        /// <see cref="PropertyNameTextBounds"/>.
        /// </summary>
        public string PropertyNameText
        {
            get { return propertyNameText; }
            set { propertyNameText = value; }
        }

        #endregion

        #region DataRegionBounds

        /// <summary>
        /// Gets or sets the logical node property data region bounds in the
        /// client coordinates.
        /// </summary>
        /// <remarks>
        /// This region is where the data of the logical node property is
        /// displayed.
        /// </remarks>
        public Rectangle DataRegionBounds
        {
            get { return dataRegionBounds; }
            set { dataRegionBounds = value; }
        }

        #endregion

        #region DataTextBounds

        /// <summary>
        /// Gets or sets the logical node property data text bounds in the
        /// client coordinates.
        /// </summary>
        /// <remarks>
        /// This is the text bounding area where the data of the logical
        /// node property is drawn. It should be smaller than the data
        /// region bounds.
        /// </remarks>
        public Rectangle DataTextBounds
        {
            get { return dataTextBounds; }
            set { dataTextBounds = value; }
        }

        #endregion

        #region DataProperty

        /// <summary>
        /// Gets or sets the logical node property specified by 
        /// <see cref="DataTextBounds"/>.
        /// </summary>
        public NodeProperty DataProperty
        {
            get { return dataProperty; }
            set { dataProperty = value; }
        }

        #endregion
    }

#endregion // PropertyRenderData

#region TextureConversionTask

    /// <summary>
    /// Every property except Status has a private setter and no constructor is shown, so only code
    /// inside this class can set them; outside code can only read them and update Status.
    /// </summary>
    internal class TextureConversionTask
    {
        #region SourceFormatType

            internal enum SourceFormatType { DDS, PAA }
        #endregion
        #region TargetFormatType

            internal enum TargetFormatType { PVR }
        #endregion
        #region GenerateMipMapsType

            /// <summary>
            /// No is the first member and so has the value 0, which makes it the default for any
            /// field of this type that is never assigned.
            /// </summary>
            internal enum GenerateMipMapsType { No, Yes }
            #endregion
        #region StatusType

            /// <summary>
            /// NotExecuted is the first member and so has the value 0. A new task's Status
            /// therefore starts as NotExecuted until someone assigns a result.
            /// </summary>
            internal enum StatusType { 
                                        NotExecuted,            
                                        Success,
                                        Failed
                                        }
        #endregion


        #region SourcePathName : string

            string m_sourcePathName;

            internal string SourcePathName
            {
                get { return m_sourcePathName; }
            
                private set
                {
                    m_sourcePathName = value;
                }
            }
        #endregion

        #region SourceFormat : SourceFormatType

            SourceFormatType m_sourceFormat;

            internal SourceFormatType SourceFormat
            {
                get { return m_sourceFormat; }
            
                private set
                {
                    m_sourceFormat = value;
                }
            }
        #endregion

        #region TargetPathName : string

            string m_targetPathName;

            internal string TargetPathName
            {
                get { return m_targetPathName; }
            
                private set
                {
                    m_targetPathName = value;
                }
            }
        #endregion

        #region TargetFormat : TargetFormatType

            TargetFormatType m_targetFormat;

            internal TargetFormatType TargetFormat
            {
                get { return m_targetFormat; }
            
                private set
                {
                    m_targetFormat = value;
                }
            }
        #endregion

        #region Quality : uint

            /// <summary>
            /// Quality is unsigned, so it can never be negative. A freshly created task holds 0.
            /// </summary>
            uint m_quality;

            internal uint Quality
            {
                get { return m_quality; }
            
                private set
                {
                    m_quality = value;
                }
            }
        #endregion

        #region NumMipMaps : int

            /// <summary>
            /// A newly created task holds 0 here until the value is assigned inside the class.
            /// </summary>
            int m_numMipMaps;

            internal int NumMipMaps
            {
                get { return m_numMipMaps; }
            
                private set
                {
                    m_numMipMaps = value;
                }
            }
        #endregion

        #region Status : StatusType

            StatusType m_status;

            internal StatusType Status
            {
                get { return m_status; }
            
                // Status is the one property with a non-private setter, so whatever runs the
                // conversion records the result here as Success or Failed.
                set
                {
                    m_status = value;
                }
            }
        #endregion
    }

#endregion // TextureConversionTask

    /// <summary>
    /// Represents a property form for the <see cref="IntProperty"/> class.
    /// </summary>
    public partial class IntPropertyForm : Dratavex.Theme.Form
    {
        #region Members

        IntProperty property;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="IntPropertyForm"/> 
        /// class.
        /// </summary>
        public IntPropertyForm()
        {
            InitializeComponent();
        }

        #endregion

        #region Events

        private void IntPropertyForm_Load(object sender, EventArgs e)
        {
            // The dialog is raised above other windows as soon as it loads.
            BringToFront();
            // The property field must already be assigned when the form loads, or this line throws
            // a NullReferenceException. The text box then starts from the property's current value
            // instead of the designer's "0".
            numeric.Text = property.Value.ToString();
        }

        private void numeric_NumericValueChanged(object sender, EventArgs e)
        {
            // OK stays disabled while the entry is invalid. Enter reaches OK through AcceptButton,
            // so it cannot commit bad input either.
            buttonOK.Enabled = numeric.Valid;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // NumericValue is a float, and the cast drops any fraction. AllowDecimal is false in
            // the designer, so the entry is expected to be a whole number within MinValue and
            // MaxValue. The property is written before DialogResult is set, so the caller sees the
            // new value once the dialog returns OK.
            property.Value = (int)numeric.NumericValue;
            // Setting DialogResult on a modal form closes it. This is the only path that reports
            // OK.
            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // The designer already gives buttonCancel DialogResult.Cancel, so this assignment
            // repeats it. The property is never touched on this path, so it keeps its old value.
            DialogResult = DialogResult.Cancel;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"><see langword="true"/> if managed resources 
        /// should be disposed; otherwise, <see langword="false"/></param>
        protected override void Dispose(bool disposing)
        {
            // When disposing is false the call comes from the finalizer, and managed objects such
            // as components must not be touched then.
            if (disposing)
            {
                // components stays null unless the designer code creates it, so it is checked
                // before disposal.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base class disposes the child controls and the window handle, so it runs in both
            // the true and false cases.
            base.Dispose(disposing);
        }

        #endregion
    }
}
