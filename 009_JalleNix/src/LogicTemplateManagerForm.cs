/*
 * Lists the logic template files in the templates directory and lets the user save the editor's
 * current selection as a new template, delete one, edit its description, or paste one onto the
 * editor canvas, centred in view. Both the Load event and RefreshTemplates run LoadTemplates and
 * then ValidateButtons. The form shares the LogicDatabase and LogicEditorForm given to its
 * constructor, and which buttons are enabled depends on both the editor's selection and the list
 * selection. Description edits only mark an item dirty. Those files are written when the form is
 * closed, and closing is cancelled so the form is hidden instead and can be shown again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Dratavex.Utils;
using Dratavex.Progress;
using Dratavex.Theme;
using Dratavex.IO;
using Dratavex.Error;
using Dratavex.Maths;
using TalraTec;

namespace JalleNix
{
    /// <summary>
    /// Represents a <see cref="Form"/> that is used to
    /// manage a list of logic templates.
    /// </summary>
    public class LogicTemplateManagerForm : Dratavex.Theme.Form
    {
        /// <summary>
        /// Set only by the two-argument constructor, and read by ValidateButtons,
        /// AddSelectedLogicToFile and the paste handler.
        /// </summary>
        LogicDatabase logicDatabase;
        LogicEditorForm logicEditorForm;

        IContainer components;
        Dratavex.Theme.GroupBox groupBoxTemplates;
        Dratavex.Theme.Button buttonPasteToCanvas;
        Dratavex.Theme.Button buttonDelete;
        Dratavex.Theme.Button buttonNew;
        System.Windows.Forms.ListBox listBoxTemplates;
        Dratavex.Theme.GroupBox groupBoxDetails;
        Dratavex.Theme.TextBox textBoxName;
        Dratavex.Theme.Label labelName;
        Dratavex.Theme.TextBox textBoxDescription;
        Dratavex.Theme.Label labelDescription;
        Dratavex.Theme.Button buttonDone;

        /// <summary>
        /// Loads logic templates from disk.
        /// </summary>
        void LoadTemplates()
        {
            // Clearing first makes every call rebuild the list from disk rather than append to it,
            // so items and their in-memory state are replaced.
            listBoxTemplates.Items.Clear();

            // CreateDirectory does nothing if the folder exists; otherwise it creates it, so
            // GetFiles below finds an empty folder instead of throwing on a missing one.
            System.IO.Directory.CreateDirectory(SpecialFolders.LogicTemplatesDirectory);

            string[] templateFiles;
            templateFiles = System.IO.Directory.GetFiles(SpecialFolders.LogicTemplatesDirectory, "*.logic");

            // One Step is taken before any file, then each file takes exactly one more in the
            // finally block, whether it was listed, skipped or failed.
            using (ProgressForm progressForm = new ProgressForm("Loading templates...", templateFiles.Length))
            {
                progressForm.Show();
                progressForm.Step();

                foreach (string file in templateFiles)
                {
                    // A fresh report is made per file and shown in finally only if a warning was
                    // added, so each incompatible template gets its own report.
                    IReport report = ReportFactory.CreateReportForm();

                    try
                    {
                        LogicTemplateFile templateFile = LogicTemplateFile.Load(file);

                        // With advanced features on, every file that loads is listed without
                        // checking its nodes.
                        if (FeatureSetManager.TheFeatureSetManager.AreAdvancedFeaturesEnabled)
                        {
                            listBoxTemplates.Items.Add(new LogicTemplateItem(file, templateFile));
                        }
                        else
                        {
                            // only add the template if it does not contain any advanced features
                            if (!CheckIfTemplateContainsAdvancedNodes(templateFile))
                            {
                                listBoxTemplates.Items.Add(new LogicTemplateItem(file, templateFile));
                            }
                            else
                            {
                                // The template is left out of the list; only this warning records
                                // that it was found.
                                report.AddWarning(
                                    "Incompatible template file found",
                                    string.Format("Template \"{0}\" contains nodes not available on free version.",
                                    System.IO.Path.GetFileNameWithoutExtension(file)));
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        // Any exception from loading or checking is logged and that file is
                        // skipped, and the loop carries on with the next file.
                        LogFile.Add("Failed to load logic template file at '{0}'.  Exception thrown was:\r\n '{1}'",
                            file, exception.ToString());
                    }
                    finally
                    {
                        progressForm.Step();

                        report.ShowIfNotEmpty();
                    }
                }
            }
        }

        /// <summary>
        /// Checks if the logic template contains advanced nodes.
        /// </summary>
        bool CheckIfTemplateContainsAdvancedNodes(LogicTemplateFile file)
        {
            // Returns true at the first advanced node type. An empty node list gives false. Only
            // nodes are checked, not wires or comments.
            foreach (LogicNodeSaveData nodeSaveData in file.Data.Nodes)
            {
                if (FeatureSetManager.TheFeatureSetManager.IsAdvancedNodeType(nodeSaveData.NodeType))
                {
                    return true;
                }
            }

            // none of the nodes included advanced nodes
            return false;
        }

        /// <summary>
        /// Refreshes templates.
        /// </summary>
        public void RefreshTemplates()
        {
            // Runs the same two steps as the Load handler. ValidateButtons must follow because
            // reloading clears the list selection.
            LoadTemplates();
            ValidateButtons();
        }

        /// <summary>
        /// Representst the constructor for the <see cref="LogicTemplateManagerForm"/>.
        /// </summary>
        public LogicTemplateManagerForm()
        {
            // The designer builds the controls; the database and editor fields stay unset on this
            // path.
            InitializeComponent();
        }

        public LogicTemplateManagerForm(LogicDatabase logicDatabase, LogicEditorForm logicEditorForm)
            : this()
        {
            this.logicDatabase = logicDatabase;
            this.logicEditorForm = logicEditorForm;
        }

        void LogicNodeManagerForm_Load(object sender, EventArgs e)
        {
            // Fills the list the first time the form is shown.
            LoadTemplates();

            ValidateButtons();
        }

        void ValidateButtons()
        {
            // New is enabled when the editor has at least one node or at least one comment
            // selected.
            buttonNew.Enabled = (IEnumerableHelper.Empty(logicEditorForm.SelectedNodes) == false ||
                                IEnumerableHelper.Empty(logicEditorForm.SelectedComments) == false);

            // Delete and Paste need a list selection. SelectedIndex is -1 when there is none.
            buttonDelete.Enabled = buttonPasteToCanvas.Enabled = listBoxTemplates.SelectedIndex >= 0;
        }

        void listBoxTemplates_SelectedIndexChanged(object sender, EventArgs e)
        {
            ValidateButtons();

            // SelectedItem is null when nothing is selected, which the else branch handles.
            LogicTemplateItem template = (LogicTemplateItem)listBoxTemplates.SelectedItem;

            if (template != null)
            {
                textBoxName.Text = template.File.Data.Name;
                textBoxDescription.Text = template.File.Data.Description;

                // The name box is also ReadOnly in the designer, so enabling it only shows the
                // name; only the description can be edited.
                textBoxName.Enabled = true;
                textBoxDescription.Enabled = true;
            }
            else
            {
                // Clearing the description raises TextChanged, but with no selected item that
                // handler changes nothing.
                textBoxName.Text = "";
                textBoxDescription.Text = "";

                textBoxName.Enabled = false;

                textBoxDescription.Enabled = false;
            }
        }

        void buttonNew_Click(object sender, EventArgs e)
        {
            // The names of all listed templates are collected and passed to the new-template
            // dialog.
            List<string> previousNames = new List<string>();
            foreach (LogicTemplateItem template in listBoxTemplates.Items)
            {
                previousNames.Add(template.File.Data.Name);
            }

            using (NewLogicTemplateForm form = new NewLogicTemplateForm(previousNames))
            {
                // The path built below is directory + name + ".logic", so this keeps it at or
                // under 259 characters. For example, a 40-character directory gives 259 - (40 + 6)
                // = 213 characters for the name.
                form.MaxLength = 259 - (SpecialFolders.LogicTemplatesDirectory.Length + ".logic".Length);

                if (form.ShowDialog() == DialogResult.OK)
                {
                    LogicTemplateFile file = new LogicTemplateFile();

                    file.Data.Name = form.NewName;
                    file.Data.Description = form.NewDescription;

                    // Fills the new file's nodes, wires and comments from the editor's current
                    // selection.
                    AddSelectedLogicToFile(file);

                    string name = form.NewName;

                    // Invalid file-name characters are replaced with spaces only in the file name;
                    // Data.Name keeps the text as typed. For example, "a/b" is saved as "a
                    // b.logic".
                    char[] chars = System.IO.Path.GetInvalidFileNameChars();
                    foreach (char c in chars)
                    {
                        name = name.Replace(c, ' ');
                    }

                    string pathName = SpecialFolders.LogicTemplatesDirectory + name + ".logic";

                    // The file is saved at once, so the new item starts clean and is not dirty.
                    file.Save(pathName);

                    LogicTemplateItem item = new LogicTemplateItem(pathName, file);

                    listBoxTemplates.Items.Add(item);
                }
            }
        }

        void AddSelectedLogicToFile(LogicTemplateFile templateFile)
        {
            // Only wires whose source and target are both selected are kept, so the template holds
            // no wire to a node it lacks.
            List<Wire> selectedWires = new List<Wire>();

            foreach (Wire wire in logicDatabase.Wires)
            {
                if (logicEditorForm.SelectedNodes.Contains(wire.Source) == true &&
                    logicEditorForm.SelectedNodes.Contains(wire.Target) == true)
                {
                    selectedWires.Add(wire);
                }
            }

            foreach (LogicNode node in logicEditorForm.SelectedNodes)
            {
                // Each selected node is saved with the list of kept wires.
                templateFile.Data.Nodes.Add(node.BuildSaveData(selectedWires));
            }

            // The foreach casts each kept Wire to LogicWire.
            foreach (LogicWire wire in selectedWires)
            {
                templateFile.Data.Wires.Add(wire.BuildSaveData(logicEditorForm.SelectedNodes));
            }

            foreach (LogicComment comment in logicEditorForm.SelectedComments)
            {
                templateFile.Data.Comments.Add(comment.BuildSaveData());
            }
        }

        void buttonDelete_Click(object sender, EventArgs e)
        {
            // Delete is enabled only when an item is selected, so a click through the button finds
            // one.
            LogicTemplateItem template = (LogicTemplateItem)listBoxTemplates.SelectedItem;

            listBoxTemplates.Items.Remove(template);

            // The list entry is removed first and then the file on disk; System.IO.File.Delete
            // does not throw when the file is already gone.
            System.IO.File.Delete(template.PathName);
        }

        void buttonPasteToCanvas_Click(object sender, EventArgs e)
        {
            LogicTemplateItem item = (LogicTemplateItem)listBoxTemplates.SelectedItem;

            // Rebuilds the template's saved nodes, wires and comments as a canvas tied to the
            // shared database.
            Canvas worldCanvas = LogicDatabase.CreateCanvasFromSaveData(
                this.logicDatabase,
                item.File.Data.Nodes,
                item.File.Data.Wires,
                item.File.Data.Comments,
                false);

            List<Node> newNodes = new List<Node>(worldCanvas.Nodes);
            List<Comment> newComments = new List<Comment>(worldCanvas.Comments);

            // Starting at the extreme int values lets the first centre replace both corners. The
            // box spans centres only, not node or comment extents.
            CanvasPoint minPoint = new CanvasPoint(int.MaxValue, int.MaxValue),
                        maxPoint = new CanvasPoint(int.MinValue, int.MinValue);

            foreach (LogicNode node in newNodes)
            {
                CanvasPoint centre = node.Centre;

                minPoint = new CanvasPoint(System.Math.Min(centre.X, minPoint.X),
                                           System.Math.Min(centre.Y, minPoint.Y));

                maxPoint = new CanvasPoint(System.Math.Max(centre.X, maxPoint.X),
                                           System.Math.Max(centre.Y, maxPoint.Y));
            }

            foreach (LogicComment comment in newComments)
            {
                CanvasPoint centre = comment.Centre;

                // Comment centres widen the same box that the node centres started.
                CanvasPoint cornerMin = new CanvasPoint(System.Math.Min(centre.X, minPoint.X),
                                                        System.Math.Min(comment.Centre.Y, minPoint.Y));
                CanvasPoint cornerMax = new CanvasPoint(System.Math.Max(comment.Centre.X, maxPoint.X),
                                                        System.Math.Max(comment.Centre.Y, maxPoint.Y));

                minPoint = cornerMin;
                maxPoint = cornerMax;
            }

            Size size = new Size(maxPoint.X - minPoint.X, maxPoint.Y - minPoint.Y);

            // Moves the box's middle onto the editor's canvas centre. For example, centres
            // spanning (100,50)-(300,150) give a 200x100 box with its middle at (200,100); a
            // canvas centre of (500,400) gives a move of (300,300).
            CanvasDirection directionToMove = this.logicEditorForm.CanvasCentre - (minPoint + new CanvasDirection(size.Width / 2, size.Height / 2));

            foreach (LogicNode newNode in newNodes)
            {
                newNode.Centre += directionToMove;
            }

            // move the comments.
            foreach (LogicComment comment in newComments)
            {
                CanvasPoint centre = comment.Centre;

                comment.Centre = centre + directionToMove;
            }

            // The offsets are applied before this step, so the nodes and comments reach the
            // database already repositioned.
            worldCanvas.MoveNodes(logicDatabase);
            worldCanvas.MoveComments(logicDatabase);

            // now select those nodes
            logicEditorForm.SetSelection(newNodes);

            // Redraws the editor so the pasted items and the new selection show.
            logicEditorForm.Refresh();
        }

        void buttonDone_Click(object sender, EventArgs e)
        {
            // Sets the result the caller sees; the form's shutdown goes through the FormClosing
            // handler below.
            this.DialogResult = DialogResult.OK;
        }

        void textBoxDescription_TextChanged(object sender, EventArgs e)
        {
            LogicTemplateItem template = (LogicTemplateItem)listBoxTemplates.SelectedItem;

            if (template != null)
            {
                // The edit stays in memory; IsDirty marks the file to be written by SaveDirtyFiles
                // when the form closes.
                template.File.Data.Description = textBoxDescription.Text;

                template.IsDirty = true;
            }
        }

        void LogicNodeManagerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            SaveDirtyFiles();

            // Cancelling the close and hiding the form keeps this instance and its loaded list for
            // reuse.
            e.Cancel = true;

            Visible = false;
        }

        void SaveDirtyFiles()
        {
            // Writes only dirty items and clears each flag, so a later close does not rewrite
            // unchanged files.
            for (int i = 0; i < listBoxTemplates.Items.Count; ++i)
            {
                LogicTemplateItem item = (LogicTemplateItem)listBoxTemplates.Items[i];

                if (item.IsDirty == true)
                {
                    item.File.Save(item.PathName);

                    item.IsDirty = false;
                }
            }
        }

        #region Managed resources
        /// <summary>
        /// Disposes the designer container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Auto-generated code
        /// <summary>
        /// Designer layout. The name box is read-only, the description box is editable and
        /// multiline, and with ControlBox off there is no title-bar close button, leaving Done as
        /// the on-form way to dismiss the window.
        /// </summary>
        void InitializeComponent()
        {
            this.groupBoxTemplates = new Dratavex.Theme.GroupBox();
            this.buttonPasteToCanvas = new Dratavex.Theme.Button();
            this.buttonDelete = new Dratavex.Theme.Button();
            this.buttonNew = new Dratavex.Theme.Button();
            this.listBoxTemplates = new System.Windows.Forms.ListBox();
            this.groupBoxDetails = new Dratavex.Theme.GroupBox();
            this.textBoxName = new Dratavex.Theme.TextBox();
            this.labelName = new Dratavex.Theme.Label();
            this.textBoxDescription = new Dratavex.Theme.TextBox();
            this.labelDescription = new Dratavex.Theme.Label();
            this.buttonDone = new Dratavex.Theme.Button();
            this.groupBoxTemplates.SuspendLayout();
            this.groupBoxDetails.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxTemplates
            // 
            this.groupBoxTemplates.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxTemplates.Controls.Add(this.buttonPasteToCanvas);
            this.groupBoxTemplates.Controls.Add(this.buttonDelete);
            this.groupBoxTemplates.Controls.Add(this.buttonNew);
            this.groupBoxTemplates.Controls.Add(this.listBoxTemplates);
            this.groupBoxTemplates.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.groupBoxTemplates.ForeColor = System.Drawing.Color.Ivory;
            this.groupBoxTemplates.Location = new System.Drawing.Point(12, 12);
            this.groupBoxTemplates.Name = "groupBoxTemplates";
            this.groupBoxTemplates.Size = new System.Drawing.Size(309, 280);
            this.groupBoxTemplates.TabIndex = 0;
            this.groupBoxTemplates.TabStop = false;
            this.groupBoxTemplates.Text = "Templates";
            // 
            // buttonPasteToCanvas
            // 
            this.buttonPasteToCanvas.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPasteToCanvas.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonPasteToCanvas.ForeColor = System.Drawing.Color.Ivory;
            this.buttonPasteToCanvas.Location = new System.Drawing.Point(206, 77);
            this.buttonPasteToCanvas.Name = "buttonPasteToCanvas";
            this.buttonPasteToCanvas.Size = new System.Drawing.Size(94, 23);
            this.buttonPasteToCanvas.TabIndex = 3;
            this.buttonPasteToCanvas.Text = "Paste to canvas";
            this.buttonPasteToCanvas.UseVisualStyleBackColor = true;
            this.buttonPasteToCanvas.Click += new System.EventHandler(this.buttonPasteToCanvas_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDelete.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonDelete.ForeColor = System.Drawing.Color.Ivory;
            this.buttonDelete.Location = new System.Drawing.Point(206, 48);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(94, 23);
            this.buttonDelete.TabIndex = 2;
            this.buttonDelete.Text = "Delete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonNew
            // 
            this.buttonNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNew.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonNew.ForeColor = System.Drawing.Color.Ivory;
            this.buttonNew.Location = new System.Drawing.Point(206, 19);
            this.buttonNew.Name = "buttonNew";
            this.buttonNew.Size = new System.Drawing.Size(94, 23);
            this.buttonNew.TabIndex = 1;
            this.buttonNew.Text = "New";
            this.buttonNew.UseVisualStyleBackColor = true;
            this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
            // 
            // listBoxTemplates
            // 
            this.listBoxTemplates.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxTemplates.FormattingEnabled = true;
            this.listBoxTemplates.Location = new System.Drawing.Point(6, 19);
            this.listBoxTemplates.Name = "listBoxTemplates";
            this.listBoxTemplates.Size = new System.Drawing.Size(194, 238);
            this.listBoxTemplates.TabIndex = 0;
            this.listBoxTemplates.SelectedIndexChanged += new System.EventHandler(this.listBoxTemplates_SelectedIndexChanged);
            // 
            // groupBoxDetails
            // 
            this.groupBoxDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxDetails.Controls.Add(this.textBoxDescription);
            this.groupBoxDetails.Controls.Add(this.labelDescription);
            this.groupBoxDetails.Controls.Add(this.textBoxName);
            this.groupBoxDetails.Controls.Add(this.labelName);
            this.groupBoxDetails.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.groupBoxDetails.ForeColor = System.Drawing.Color.Ivory;
            this.groupBoxDetails.Location = new System.Drawing.Point(327, 12);
            this.groupBoxDetails.Name = "groupBoxDetails";
            this.groupBoxDetails.Size = new System.Drawing.Size(309, 280);
            this.groupBoxDetails.TabIndex = 1;
            this.groupBoxDetails.TabStop = false;
            this.groupBoxDetails.Text = "Details";
            // 
            // textBoxName
            // 
            this.textBoxName.Enabled = false;
            this.textBoxName.Location = new System.Drawing.Point(82, 21);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.ReadOnly = true;
            this.textBoxName.Size = new System.Drawing.Size(221, 20);
            this.textBoxName.TabIndex = 0;
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.labelName.ForeColor = System.Drawing.Color.Ivory;
            this.labelName.Location = new System.Drawing.Point(6, 24);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(38, 13);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Name:";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxDescription.Enabled = false;
            this.textBoxDescription.Location = new System.Drawing.Point(82, 47);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ReadOnly = false;
            this.textBoxDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxDescription.Size = new System.Drawing.Size(221, 218);
            this.textBoxDescription.TabIndex = 1;
            this.textBoxDescription.TextChanged += new System.EventHandler(this.textBoxDescription_TextChanged);
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.labelDescription.ForeColor = System.Drawing.Color.Ivory;
            this.labelDescription.Location = new System.Drawing.Point(6, 50);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(63, 13);
            this.labelDescription.TabIndex = 2;
            this.labelDescription.Text = "Description:";
            // 
            // buttonDone
            // 
            this.buttonDone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDone.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonDone.ForeColor = System.Drawing.Color.Ivory;
            this.buttonDone.Location = new System.Drawing.Point(561, 298);
            this.buttonDone.Name = "buttonDone";
            this.buttonDone.Size = new System.Drawing.Size(75, 23);
            this.buttonDone.TabIndex = 2;
            this.buttonDone.Text = "Done";
            this.buttonDone.UseVisualStyleBackColor = true;
            this.buttonDone.Click += new System.EventHandler(this.buttonDone_Click);
            // 
            // LogicTemplateManagerForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(59, 59, 59);
            this.ClientSize = new System.Drawing.Size(646, 333);
            this.ControlBox = false;
            this.Controls.Add(this.buttonDone);
            this.Controls.Add(this.groupBoxDetails);
            this.Controls.Add(this.groupBoxTemplates);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(654, 292);
            this.Name = "LogicTemplateManagerForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Logic Template Manager";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.LogicNodeManagerForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LogicNodeManagerForm_FormClosing);
            this.groupBoxTemplates.ResumeLayout(false);
            this.groupBoxDetails.ResumeLayout(false);
            this.groupBoxDetails.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
