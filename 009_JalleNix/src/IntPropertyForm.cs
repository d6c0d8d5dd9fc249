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
