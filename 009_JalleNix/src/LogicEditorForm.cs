using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using TalraTec;
using JalleNix.Properties;

namespace JalleNix
{
    /// <summary>
    /// The window of the logic editor. It shows one logic database at a time in an
    /// AuthoringToolLogicControl: the scene's root logic, or the local database of a logic group
    /// the user has opened.
    /// </summary>
    public class LogicEditorForm : Dratavex.Theme.Form
    {
        /// <summary>
        /// Down opens a group's database, Up goes back to the database that holds the group.
        /// </summary>
        public enum Direction
        {
            Up,
            Down
        }

        private LogicDatabase rootDatabase;
        private LogicDatabase logicDatabase;
        private Stack<LogicDatabase> parentDatabases = new Stack<LogicDatabase>();
        private Stack<string> groupNames = new Stack<string>();

        private NewNodeForm newNodeForm;

        private AuthoringToolLogicControl logicControl;
        private Dratavex.Theme.ToolStrip toolStrip;
        private ToolStripButton buttonNewNode;
        private ToolStripButton buttonNewComment;
        private ToolStripButton buttonGroup;
        private ToolStripButton buttonUp;
        private ToolStripButton buttonDelete;
        private ToolStripButton buttonTemplates;
        private ToolStripLabel labelLevel;
        private ContextMenuStrip canvasMenu;
        private CanvasPoint menuLocation;

        public LogicEditorForm(LogicDatabase logicDatabase)
        {
            InitializeComponent();
            ResetDatabase(logicDatabase);
        }

        #region Public members

        /// <summary>
        /// How many groups deep the shown database is; the root logic is level 0.
        /// </summary>
        public int CurrentLogicLevel
        {
            get { return parentDatabases.Count; }
        }

        public List<Node> SelectedNodes
        {
            get { return new List<Node>(logicControl.Selected); }
        }

        public List<Comment> SelectedComments
        {
            get { return new List<Comment>(logicControl.SelectedComments); }
        }

        /// <summary>
        /// The canvas point at the centre of the view.
        /// </summary>
        public CanvasPoint CanvasCentre
        {
            get { return logicDatabase.Centre; }
        }

        public void SetSelection(IEnumerable<Node> nodes)
        {
            logicControl.SetSelection(nodes);
        }

        /// <summary>
        /// Shows a new root database, for example when another scene is opened.
        /// </summary>
        public void ResetDatabase(LogicDatabase database)
        {
            rootDatabase = database;
            parentDatabases.Clear();
            groupNames.Clear();
            ShowDatabase(database);
        }

        public void GotoRootLogic()
        {
            parentDatabases.Clear();
            groupNames.Clear();
            ShowDatabase(rootDatabase);
        }

        /// <summary>
        /// Opens the database of a group (Down) or goes back to the database above (Up). The group
        /// name is only used going down.
        /// </summary>
        public void ChangeDatabase(LogicDatabase database, Direction direction, string groupName)
        {
            if (direction == Direction.Down)
            {
                parentDatabases.Push(logicDatabase);
                groupNames.Push(groupName);
                ShowDatabase(database);
            }
            else if (parentDatabases.Count > 0)
            {
                groupNames.Pop();
                ShowDatabase(parentDatabases.Pop());
            }
        }

        /// <summary>
        /// Looks for the node in the root logic and in every group below it. When found, the
        /// database holding it is shown with the node selected and centred.
        /// </summary>
        public bool FindLogicNode(LogicNode node)
        {
            Stack<LogicDatabase> path = new Stack<LogicDatabase>();
            Stack<string> names = new Stack<string>();
            LogicDatabase database = FindDatabaseOfNode(rootDatabase, node, path, names);
            if (database == null)
                return false;

            // The stacks were filled from the root down, so they are reversed into the editor's
            // own stacks to keep the root at the bottom.
            parentDatabases = new Stack<LogicDatabase>(path.ToArray());
            groupNames = new Stack<string>(names.ToArray());
            ShowDatabase(database);
            database.FocusOnNode(node);
            logicControl.SetSelection(node);
            return true;
        }

        /// <summary>
        /// Creates a node of the type the constructor belongs to at the given point of the shown
        /// database.
        /// </summary>
        public void CreateNewNode(ConstructorInfo nodeConstructor, CanvasPoint location)
        {
            string name = GetUniqueNodeName(LogicNode.GetNodeTypeName(nodeConstructor.DeclaringType));
            LogicNode node = (LogicNode)nodeConstructor.Invoke(new object[] { logicDatabase, new Point(location.X, location.Y), name });
            logicDatabase.AddNode(node);
            logicControl.SetSelection(node);
            MainForm.TheMainForm.MarkCurrentSceneDirty(true);
        }

        #endregion

        #region Private methods

        private void InitializeComponent()
        {
            this.logicControl = new AuthoringToolLogicControl();
            this.toolStrip = new Dratavex.Theme.ToolStrip();
            this.buttonNewNode = new ToolStripButton("New node");
            this.buttonNewComment = new ToolStripButton("New comment");
            this.buttonGroup = new ToolStripButton("Group");
            this.buttonUp = new ToolStripButton("Up");
            this.buttonDelete = new ToolStripButton("Delete");
            this.buttonTemplates = new ToolStripButton("Templates");
            this.labelLevel = new ToolStripLabel();
            this.canvasMenu = new ContextMenuStrip();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();

            this.buttonNewNode.Click += delegate { ShowNewNodeForm(logicDatabase.Centre); };
            this.buttonNewComment.Click += delegate { AddComment(logicDatabase.Centre); };
            this.buttonGroup.Click += delegate { GroupSelection(); };
            this.buttonUp.Click += delegate { ChangeDatabase(null, Direction.Up, null); };
            this.buttonDelete.Click += delegate { DeleteSelection(); };
            this.buttonTemplates.Click += delegate { ShowTemplates(); };
            this.toolStrip.Items.AddRange(new ToolStripItem[] { buttonNewNode, buttonNewComment, buttonGroup, buttonUp, buttonDelete, buttonTemplates, labelLevel });

            this.canvasMenu.Items.Add("New node", null, delegate { ShowNewNodeForm(menuLocation); });
            this.canvasMenu.Items.Add("New comment", null, delegate { AddComment(menuLocation); });

            this.logicControl.Dock = DockStyle.Fill;
            this.logicControl.BinRadius = 20;
            this.logicControl.BinImage = new Bitmap(1, 1);
            this.logicControl.CanvasRightClicked += new TalraTec.Control.CanvasRightClickedEventHandler(this.OnCanvasRightClicked);
            this.logicControl.NodeDoubleClicked += new TalraTec.Control.NodeDoubleClickedEventHandler(this.OnNodeDoubleClicked);
            this.logicControl.CommentDoubleClicked += new TalraTec.Control.CommentDoubleClickedEventHandler(this.OnCommentDoubleClicked);
            this.logicControl.ContactMarkerRightClicked += new TalraTec.Control.ContactMarkerRightClickedEventHandler(this.OnContactMarkerRightClicked);
            this.logicControl.KeyDown += new KeyEventHandler(this.OnControlKeyDown);
            this.logicControl.Resize += delegate { logicControl.UpdateBinPosition(); };

            this.Controls.Add(this.logicControl);
            this.Controls.Add(this.toolStrip);
            this.ClientSize = new Size(800, 600);
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Logic Editor";
            this.Load += new EventHandler(this.LogicEditorForm_Load);
            this.FormClosing += new FormClosingEventHandler(this.LogicEditorForm_FormClosing);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void LogicEditorForm_Load(object sender, EventArgs e)
        {
            // The placement MainForm saved when it last closed is restored, normal bounds first so
            // that un-maximising returns to them.
            Location = Settings.Default.WindowLogicPos;
            Size = Settings.Default.WindowLogicSize;
            if (Settings.Default.WindowLogicMaximised)
                WindowState = FormWindowState.Maximized;
            logicControl.UpdateBinPosition();
        }

        private void LogicEditorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The editor lives as long as MainForm, so closing it only hides it.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }

        private void ShowDatabase(LogicDatabase database)
        {
            logicDatabase = database;
            logicControl.ClearSelection();
            logicControl.ClearSelectedComments();
            logicControl.Canvas = database;

            string level = "Root logic";
            string[] names = groupNames.ToArray();
            for (int i = names.Length - 1; i >= 0; --i)
                level += " > " + names[i];
            labelLevel.Text = level;
            buttonUp.Enabled = parentDatabases.Count > 0;

            if (newNodeForm != null)
                newNodeForm.LogicLevelChanged(CurrentLogicLevel);
        }

        private static LogicDatabase FindDatabaseOfNode(LogicDatabase database, LogicNode node, Stack<LogicDatabase> path, Stack<string> names)
        {
            foreach (Node candidate in database.Nodes)
            {
                if (candidate == node)
                    return database;
            }
            foreach (Node candidate in database.Nodes)
            {
                LogicGroupNode group = candidate as LogicGroupNode;
                if (group == null)
                    continue;
                path.Push(database);
                names.Push(group.Name);
                LogicDatabase found = FindDatabaseOfNode(group.DataManager, node, path, names);
                if (found != null)
                    return found;
                path.Pop();
                names.Pop();
            }
            return null;
        }

        private string GetUniqueNodeName(string typeName)
        {
            List<string> names = new List<string>();
            foreach (Node node in logicDatabase.Nodes)
                names.Add(((LogicNode)node).Name);

            int index = 1;
            while (names.Contains(typeName + " " + index))
                index++;
            return typeName + " " + index;
        }

        private void ShowNewNodeForm(CanvasPoint location)
        {
            if (newNodeForm == null)
                newNodeForm = new NewNodeForm(logicDatabase, this);
            newNodeForm.CanvasLocation = location;
            newNodeForm.LogicLevelChanged(CurrentLogicLevel);
            newNodeForm.Show(this);
            newNodeForm.BringToFront();
        }

        private void AddComment(CanvasPoint location)
        {
            LogicComment comment = new LogicComment(logicDatabase, new Point(location.X, location.Y));
            logicDatabase.AddComment(comment);
            MainForm.TheMainForm.MarkCurrentSceneDirty(true);
        }

        /// <summary>
        /// Moves the selected nodes into a new logic group placed at their centre. Wires between
        /// a selected and an unselected node cannot cross into the group and are removed.
        /// </summary>
        private void GroupSelection()
        {
            List<Node> nodes = SelectedNodes;
            if (nodes.Count == 0)
                return;

            int x = 0, y = 0;
            foreach (Node node in nodes)
            {
                x += node.Centre.X;
                y += node.Centre.Y;
            }
            LogicGroupNode group = new LogicGroupNode(logicDatabase, new Point(x / nodes.Count, y / nodes.Count), GetUniqueNodeName(LogicGroupNode.GetNodeTypeName()));
            logicControl.ClearSelection();
            logicDatabase.MoveNodes(group.DataManager, nodes);
            logicDatabase.AddNode(group);
            logicControl.SetSelection(group);
            MainForm.TheMainForm.MarkCurrentSceneDirty(true);
        }

        private void DeleteSelection()
        {
            List<Node> nodes = SelectedNodes;
            List<Comment> comments = SelectedComments;
            if (nodes.Count == 0 && comments.Count == 0)
                return;

            logicControl.ClearSelection();
            logicControl.ClearSelectedComments();
            logicDatabase.RemoveNodes(nodes);
            logicDatabase.RemoveComments(comments);
            MainForm.TheMainForm.MarkCurrentSceneDirty(true);
        }

        private void ShowTemplates()
        {
            using (LogicTemplateManagerForm form = new LogicTemplateManagerForm(logicDatabase, this))
            {
                // The manager cancels its close to be shown again, but Mono enables the windows a
                // dialog disabled only when its close goes through; this instance is not shown again.
                form.FormClosing += delegate(object sender, FormClosingEventArgs e) { e.Cancel = false; };
                form.ShowDialog(this);
            }
        }

        private void OnCanvasRightClicked(CanvasPoint mouse)
        {
            menuLocation = mouse;
            canvasMenu.Show(Cursor.Position);
        }

        private void OnNodeDoubleClicked(CanvasPoint mouse, Node node)
        {
            ((LogicNode)node).OnDoubleClick(mouse, logicControl);
        }

        private void OnCommentDoubleClicked(CanvasPoint mouse, Comment comment)
        {
            ((LogicComment)comment).OnDoubleClick(mouse, logicControl);
        }

        private void OnContactMarkerRightClicked(CanvasPoint mouse, ContactMarker marker)
        {
            // Right-clicking a wire end lets the user change the event and action it joins.
            logicControl.EditWireEvent(marker.Wire, marker.Wire.Source, marker.Wire.Target);
        }

        private void OnControlKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
                DeleteSelection();
        }

        #endregion
    }
}
