/*
 * Shows a dialog that lists the logic node types you can create, grouped by family, and creates
 * the chosen type in the logic editor at a stored canvas location. On load it reflects over the
 * executing assembly for LogicNode subclasses and filters them by the database's logic context. It
 * then builds a two-level tree whose tags carry each type's description and constructor. Selecting
 * an entry shows its description and enables Create, and Create or a double-click passes that
 * constructor and CanvasLocation to the editor. Closing only hides the form, and LogicLevelChanged
 * detaches or reattaches the "Logic group" entry as the editor's level changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Reflection.Emit;
using Dratavex.Theme;
using TreeView = Dratavex.Theme.TreeView;
using TalraTec;
using Dratavex.IO;

namespace JalleNix
{
    public class NewNodeForm : Dratavex.Theme.Form
    {
        #region Node tag types
        /// <summary>
        /// Stored in every tree node's Tag. The handlers cast Tag to TagData without checking, so
        /// every node added to the tree must carry one. Family nodes use the one-argument
        /// constructor, leaving the description "Unknown" and the constructor null.
        /// </summary>
        private struct TagData
        {
            public enum DataType
            {
                Family,
                Node
            }
            public DataType Type;
            public string NodeDescription;
            public ConstructorInfo NodeConstructor;

            public TagData(DataType type)
            {
                Type = type;
                NodeDescription = "Unknown";
                NodeConstructor = null;
            }

            public TagData(DataType type, string nodeDescription, ConstructorInfo nodeConstructor)
            {
                Type = type;
                NodeDescription = nodeDescription;
                NodeConstructor = nodeConstructor;
            }
        }

        /// <summary>
        /// Records a detached tree node together with the parent it came from, so it can later be
        /// re-added under that same parent.
        /// </summary>
        private struct RemovedNode
        {
            public TreeNode Node;
            public TreeNode ParentNode;

            public RemovedNode(TreeNode Node, TreeNode ParentNode)
            {
                this.Node = Node;
                this.ParentNode = ParentNode;
            }
        }
        #endregion

        /// <summary>
        /// Levels below this value show the "Logic group" entry, and levels at or above it hide it.
        /// For example, level 9 keeps or restores the entry and level 10 removes it.
        /// </summary>
        private const int maxGroupLevel = 10;

        private System.ComponentModel.IContainer components = null;

        // Form var
        private Dratavex.Theme.GroupBox groupBoxNodeTypes;
        private Dratavex.Theme.TreeView treeViewNodeTypes;
        private Dratavex.Theme.GroupBox groupBoxDescription;
        private Dratavex.Theme.TextBox textBoxDescription;
        private Dratavex.Theme.Button buttonCreate;
        private Dratavex.Theme.Button buttonClose;

        // Reference to the logic database (for creating node constructors)
        private LogicDatabase logicDatabase = null;

        // Reference to the logic editor, for creating new logic nodes
        private LogicEditorForm logicEditor = null;

        // Holds removed Treenodes (not full removed) grouped by name.
        private Dictionary<string, RemovedNode> removedTreeNodes = new Dictionary<string, RemovedNode>();
        /// <summary>
        /// Set by the caller before a node is created, and passed unchanged to the editor on every
        /// create.
        /// </summary>
        private CanvasPoint canvasLocation;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public NewNodeForm(LogicDatabase logicDatabase, LogicEditorForm logicEditor)
        {
            InitializeComponent();
            this.logicDatabase = logicDatabase;
            this.logicEditor = logicEditor;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            groupBoxNodeTypes = new Dratavex.Theme.GroupBox();
            treeViewNodeTypes = new Dratavex.Theme.TreeView();
            groupBoxDescription = new Dratavex.Theme.GroupBox();
            textBoxDescription = new Dratavex.Theme.TextBox();
            buttonCreate = new Dratavex.Theme.Button();
            buttonClose = new Dratavex.Theme.Button();
            groupBoxNodeTypes.SuspendLayout();
            groupBoxDescription.SuspendLayout();
            SuspendLayout();
            // 
            // groupBoxNodeTypes
            // 
            groupBoxNodeTypes.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            groupBoxNodeTypes.Controls.Add(treeViewNodeTypes);
            groupBoxNodeTypes.FlatStyle = FlatStyle.Popup;
            groupBoxNodeTypes.ForeColor = System.Drawing.Color.Ivory;
            groupBoxNodeTypes.Location = new System.Drawing.Point(12, 12);
            groupBoxNodeTypes.Name = "groupBoxNodeTypes";
            groupBoxNodeTypes.Size = new System.Drawing.Size(236, 495);
            groupBoxNodeTypes.TabIndex = 0;
            groupBoxNodeTypes.TabStop = false;
            groupBoxNodeTypes.Text = "Node types";
            // 
            // treeViewNodeTypes
            // 
            treeViewNodeTypes.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            treeViewNodeTypes.Location = new System.Drawing.Point(6, 19);
            treeViewNodeTypes.Name = "treeViewNodeTypes";
            treeViewNodeTypes.Size = new System.Drawing.Size(224, 470);
            treeViewNodeTypes.TabIndex = 0;
            treeViewNodeTypes.MouseDoubleClick += new MouseEventHandler(treeViewNodeTypes_MouseDoubleClick);
            treeViewNodeTypes.AfterSelect += new TreeViewEventHandler(treeViewNodeTypes_AfterSelect);
            // 
            // groupBoxDescription
            // 
            groupBoxDescription.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            groupBoxDescription.Controls.Add(textBoxDescription);
            groupBoxDescription.FlatStyle = FlatStyle.Popup;
            groupBoxDescription.ForeColor = System.Drawing.Color.Ivory;
            groupBoxDescription.Location = new System.Drawing.Point(254, 12);
            groupBoxDescription.Name = "groupBoxDescription";
            groupBoxDescription.Size = new System.Drawing.Size(236, 495);
            groupBoxDescription.TabIndex = 1;
            groupBoxDescription.TabStop = false;
            groupBoxDescription.Text = "Description";
            // 
            // textBoxDescription
            // 
            textBoxDescription.Location = new System.Drawing.Point(6, 19);
            textBoxDescription.Multiline = true;
            textBoxDescription.Name = "textBoxDescription";
            textBoxDescription.ReadOnly = true;
            textBoxDescription.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            textBoxDescription.Size = new System.Drawing.Size(224, 470);
            textBoxDescription.TabIndex = 0;
            // 
            // buttonCreate
            // 
            buttonCreate.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCreate.FlatStyle = FlatStyle.Popup;
            buttonCreate.ForeColor = System.Drawing.Color.Ivory;
            buttonCreate.Location = new System.Drawing.Point(335, 520);
            buttonCreate.Name = "buttonCreate";
            buttonCreate.Size = new System.Drawing.Size(75, 23);
            buttonCreate.TabIndex = 2;
            buttonCreate.Text = "Create";
            buttonCreate.UseVisualStyleBackColor = true;
            buttonCreate.Click += new System.EventHandler(OnCreateNode);
            // 
            // buttonClose
            // 
            buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonClose.DialogResult = DialogResult.Cancel;
            buttonClose.FlatStyle = FlatStyle.Popup;
            buttonClose.ForeColor = System.Drawing.Color.Ivory;
            buttonClose.Location = new System.Drawing.Point(416, 520);
            buttonClose.Name = "buttonClose";
            buttonClose.Size = new System.Drawing.Size(75, 23);
            buttonClose.TabIndex = 3;
            buttonClose.Text = "Close";
            buttonClose.UseVisualStyleBackColor = true;
            buttonClose.Click += new System.EventHandler(buttonClose_Click);
            // 
            // NewNodeForm
            // 
            this.AcceptButton = buttonCreate;
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(59, 59, 59);
            this.CancelButton = buttonClose;
            this.ClientSize = new System.Drawing.Size(503, 555);
            this.Controls.Add(buttonClose);
            this.Controls.Add(buttonCreate);
            this.Controls.Add(groupBoxDescription);
            this.Controls.Add(groupBoxNodeTypes);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewNodeForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Create Node";
            this.Load += new System.EventHandler(NewNodeForm_Load);
            this.Shown += new System.EventHandler(NewNodeForm_Shown);
            this.FormClosing += new FormClosingEventHandler(NewNodeForm_FormClosing);
            this.groupBoxNodeTypes.ResumeLayout(false);
            this.groupBoxDescription.ResumeLayout(false);
            this.groupBoxDescription.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        public CanvasPoint CanvasLocation
        {
            get
            {
                return canvasLocation;
            }
            set
            {
                canvasLocation = value;
            }
        }

        /// <summary>
        /// Load runs before the form is first displayed. Because closing only hides the form, the
        /// tree is built here and later showings of the hidden form do not rebuild it.
        /// </summary>
        private void NewNodeForm_Load(object sender, EventArgs e)
        {
            BringToFront();

            PopulateNodeTree();
        }

        #region Logic Node Creation

        private void PopulateNodeTree()
        {
            // Process: Reflect over all LogicNode subclasses and use attributes to create the node tree
            // 1. Get all logic nodes
            // 2. Organize nodes by node family and order by name
            // 3. Create tree structure with families and child nodes

            // 1. Get all logic nodes
            Assembly assem = Assembly.GetExecutingAssembly();
            // Only types in this assembly are scanned, so LogicNode subclasses defined elsewhere
            // never appear in the list.
            Type[] allTypes = assem.GetTypes();

            // 2. Organize and order by family
            Dictionary<NodeFamily.Type, List<string>> nodeFamilies = new Dictionary<NodeFamily.Type, List<string>>();
            Dictionary<string, ConstructorInfo> nodeConstructors = new Dictionary<string, ConstructorInfo>();
            Dictionary<string, string> nodeDescriptions = new Dictionary<string, string>();
            foreach (Type type in allTypes)
            {
                // Ignore non-LogicNode types
                if (!type.IsSubclassOf(typeof(LogicNode)))
                    continue;

                // Ignore nodes not available in the current logic context
                LogicNode.Availability availability = LogicNode.GetAvailability(type);
                // A type marked All is always kept. RootLogicOnly is kept only in the RootLogic
                // context and BranchLogicOnly only in the BranchLogic context. Every other
                // combination skips the type.
                if (availability != LogicNode.Availability.All)
                {
                    if (!(logicDatabase.LogicContext == LogicData.Context.RootLogic && availability == LogicNode.Availability.RootLogicOnly) &&
                        !(logicDatabase.LogicContext == LogicData.Context.BranchLogic && availability == LogicNode.Availability.BranchLogicOnly))
                        continue;
                }

                NodeFamily.Type nodeFamily = LogicNode.GetNodeFamilyType(type);
                string nodeName = LogicNode.GetNodeTypeName(type);
                // All three dictionaries are keyed by display name. If two types share a name, the
                // name appears twice in the family list and the later type's constructor and
                // description win for both entries.
                if (!nodeFamilies.ContainsKey(nodeFamily))
                    nodeFamilies[nodeFamily] = new List<string>();

                nodeFamilies[nodeFamily].Add(nodeName);

                // Construct a constructor for each node supported
                nodeConstructors[nodeName] = type.GetConstructor(new Type[] { typeof(LogicDatabase), typeof(System.Drawing.Point), typeof(string) });
                // Get the node description for display
                nodeDescriptions[nodeName] = (string)LogicNode.GetNodeDescription(type);

                // Modify the node description with the action type
                LogicNode.ActionType actionType = LogicNode.GetNodeActionType(type);
                // Only these three action types append a sentence, with two leading spaces to
                // separate it from the base description. Any other action type leaves the
                // description as it is.
                switch (actionType)
                {
                    case LogicNode.ActionType.Control:
                        nodeDescriptions[nodeName] += "  This is a control node.";
                        break;
                    case LogicNode.ActionType.Listen:
                        nodeDescriptions[nodeName] += "  This is a listen node.";
                        break;
                    case LogicNode.ActionType.Termination:
                        nodeDescriptions[nodeName] += "  This is a termination node.";
                        break;
                }
            }

            // 3. Create tree nodes
            treeViewNodeTypes.Nodes.Clear();
            // The dictionary gives no guaranteed family order, so the whole tree is sorted after
            // it is built.
            foreach (KeyValuePair<NodeFamily.Type, List<string>> pair in nodeFamilies)
            {
                // Sort node types
                pair.Value.Sort();

                // Create a node for the node family
                TreeNode familyNode = treeViewNodeTypes.Nodes.Add(pair.Key.ToString(), pair.Key.ToString());
                familyNode.Tag = new TagData(TagData.DataType.Family);

                // Set the colour for the family
                NodeColourManager colourManager = MainForm.TheMainForm.NodeColourManager;
                TreeNode childNode;
                familyNode.BackColor = colourManager.GetNodeFamilyColour(pair.Key);

                foreach (string nodeName in pair.Value)
                {
                    // Add a child for the logic node type
                    childNode = familyNode.Nodes.Add(nodeName, nodeName);
                    // GetConstructor returns null when the type has no (LogicDatabase, Point,
                    // string) constructor, and that null is what gets stored and later handed to
                    // the editor.
                    childNode.Tag = new TagData(TagData.DataType.Node, nodeDescriptions[nodeName], nodeConstructors[nodeName]);
                }
            }
            // Select the first node
            LogicLevelChanged(logicEditor.CurrentLogicLevel);
            // LogicLevelChanged runs before sorting, so the "Logic group" entry is already hidden
            // if the editor starts at a deep level. Sort then orders both the families and their
            // children by text.
            treeViewNodeTypes.Sort();
            // Assumes at least one family was found. Setting SelectedNode raises AfterSelect,
            // which shows the family message and disables Create, because the first root node is
            // always a family.
            treeViewNodeTypes.SelectedNode = treeViewNodeTypes.Nodes[0];
            treeViewNodeTypes.ExpandAll();
        }
        #endregion

        #region Mouse events
        /// <summary>
        /// Keeps the Create button in step with the selection, so it is enabled only while a
        /// node-type entry is selected.
        /// </summary>
        private void treeViewNodeTypes_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Describe the node selected
            if (treeViewNodeTypes.SelectedNode != null)
            {
                // Family tags and node tags are told apart by Type, not by tree depth.
                TagData tag = (TagData)treeViewNodeTypes.SelectedNode.Tag;
                switch (tag.Type)
                {
                    case TagData.DataType.Family:
                        textBoxDescription.Text = "You have selected a node family.  Select a node below the family to create a node";
                        buttonCreate.Enabled = false;
                        break;
                    case TagData.DataType.Node:
                        textBoxDescription.Text = tag.NodeDescription;
                        buttonCreate.Enabled = true;
                        break;
                }
            }
            else
            {
                // Description is nothing
                textBoxDescription.Text = "";
                // With no selection there is no tag to read, so creating is disabled.
                buttonCreate.Enabled = false;
            }
        }

        /// <summary>
        /// Acts on the current selection rather than the clicked point, and double-clicking a
        /// family does nothing here.
        /// </summary>
        private void treeViewNodeTypes_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Create the node if a Node tag is selected
            if (treeViewNodeTypes.SelectedNode != null)
            {
                TagData tag = (TagData)treeViewNodeTypes.SelectedNode.Tag;
                if (tag.Type == TagData.DataType.Node)
                    OnCreateNode(sender, e);
            }
        }
        #endregion

        /// <summary>
        /// Relies on the Create button being enabled only for node tags, so SelectedNode is
        /// expected to be non-null with a Node tag. The form stays open, so several nodes can be
        /// created in a row at the same CanvasLocation.
        /// </summary>
        private void OnCreateNode(object sender, EventArgs e)
        {
            TagData tag = (TagData)treeViewNodeTypes.SelectedNode.Tag;
            logicEditor.CreateNewNode(tag.NodeConstructor, CanvasLocation);
        }

        /// <summary>
        /// Cancelling every close keeps the form instance and its built tree alive for reuse. The
        /// title-bar button, the Close button and the Cancel key all end up hidden here.
        /// </summary>
        private void NewNodeForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Make the window hide, not close
            e.Cancel = true;
            Visible = false;
        }

        /// <summary>
        /// Close raises FormClosing, which turns the close into a hide.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Raises the form again once it is actually visible, in addition to the call made during
        /// Load.
        /// </summary>
        private void NewNodeForm_Shown(object sender, EventArgs e)
        {
            BringToFront();
        }

        /// <summary>
        /// Call to have the control check whether it should modify the node display tree
        /// </summary>
        public void LogicLevelChanged(int newLevel)
        {
            // Update the items in the tree according to the increased/decreased level
            // Determined whether to add/remove the 'logic group' level node
            if (newLevel < maxGroupLevel)
            {
                // Add the logic group back
                if (removedTreeNodes.ContainsKey("Logic group"))
                {
                    // The saved node is appended back to its original parent's children, and its
                    // entry is dropped so a later call cannot add it twice.
                    RemovedNode node = removedTreeNodes["Logic group"];
                    node.ParentNode.Nodes.Add(node.Node);
                    removedTreeNodes.Remove("Logic group");
                }
            }
            else
            {
                // Remove the logic group
                List<string> names = new List<string>();
                // If the entry is already detached, the list stays empty and the scan below is
                // skipped. This makes repeated calls at high levels harmless.
                if (!removedTreeNodes.ContainsKey("Logic group"))
                    names.Add("Logic group");

                // Remove any logic group duplicates
                if (names.Count > 0)
                {
                    foreach (TreeNode parentNode in treeViewNodeTypes.Nodes)
                    {
                        // The children are copied into an ArrayList first, because removing from
                        // parentNode.Nodes while enumerating it directly would break the
                        // enumeration.
                        foreach (TreeNode childNode in new System.Collections.ArrayList(parentNode.Nodes))
                        {
                            foreach (string name in names)
                            {
                                // Matches by display text, so any child whose text is exactly
                                // "Logic group" under any family is detached. The break stops
                                // checking names once one has matched.
                                if (childNode.Text == name)
                                {
                                    // Remove this node
                                    RemovedNode removedNode = new RemovedNode(childNode, parentNode);
                                    removedTreeNodes.Add(name, removedNode);
                                    childNode.Remove();
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

    }
}
