/*
 * Shows a modal dialog listing a scene file's named entities in a two-level tree, grouped into
 * category roots, so the user can pick one. On Load, UpdateEntityList clears and rebuilds the tree
 * from the scene's entity dictionaries. Entities the main form reports as not rendered get "
 * (Hidden)" and a yellow background. The node whose name equals the caller's current selection is
 * preselected. Selecting a node stores its Tag and enables Select and Display Options only for
 * tagged leaf nodes. Confirming the display-options dialog triggers a full rebuild, and callers
 * read SelectedEntityName once the dialog returns.
 */
using System;
using System.Windows.Forms;
using JalleNix;
using Dratavex.IO;
using System.Collections.Generic;

namespace JalleNix
{
    /// <summary>
    /// A form displaying a list of entities for the user to select from.
    /// </summary>
    public partial class EntityListForm : Dratavex.Theme.Form
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds category roots, which have no Tag, and leaf nodes whose key and Tag are both the
        /// entity name; the Find search and ValidateDialog both rely on this two-level shape.
        /// </summary>
        private Dratavex.Theme.TreeView treeViewEntities;
        private Dratavex.Theme.Button buttonSelect;
        private Dratavex.Theme.Button buttonCancel;
        private Dratavex.Theme.TextBox textBoxSearch;
        private Dratavex.Theme.Button buttonFind;
        private Dratavex.Theme.Button buttonDisplayOptions;
        /// <summary>
        /// Supplies CurrentLocaleGuid for every display-name lookup in UpdateEntityList.
        /// </summary>
        private LearningJourneyFile journeyFile;
        /// <summary>
        /// Source of every entity dictionary and of the localised string table read while building
        /// the tree.
        /// </summary>
        private SceneFile currentSceneFile;
        /// <summary>
        /// Name passed in by the caller; on each rebuild the leaf with this key becomes the
        /// selected node.
        /// </summary>
        private string currentSelection;
        /// <summary>
        /// Written only by the AfterSelect handler, so it follows both user clicks and selections
        /// made in code.
        /// </summary>
        private string selectedEntityName;

        /// <summary>
        /// Releases the designer component container only on an explicit dispose, then lets the
        /// base form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates and lays out the controls and wires every event handler, including Load, which
        /// is what first fills the tree.
        /// </summary>
        private void InitializeComponent()
        {
            this.treeViewEntities = new Dratavex.Theme.TreeView();
            this.buttonSelect = new Dratavex.Theme.Button();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.textBoxSearch = new Dratavex.Theme.TextBox();
            this.buttonFind = new Dratavex.Theme.Button();
            this.buttonDisplayOptions = new Dratavex.Theme.Button();
            this.SuspendLayout();
            // 
            // buttonFind
            // 
            this.buttonFind.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonFind.Location = new System.Drawing.Point(307, 488);
            this.buttonFind.Name = "buttonFind";
            this.buttonFind.Size = new System.Drawing.Size(75, 23);
            this.buttonFind.TabIndex = 4;
            this.buttonFind.Text = "Find Next";
            this.buttonFind.UseVisualStyleBackColor = true;
            this.buttonFind.Click+=new EventHandler(buttonFind_Click);
            // 
            // treeViewEntities
            // 
            this.treeViewEntities.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.treeViewEntities.Location = new System.Drawing.Point(12, 12);
            this.treeViewEntities.Name = "treeViewEntities";
            this.treeViewEntities.Size = new System.Drawing.Size(370, 470);
            this.treeViewEntities.TabIndex = 0;
            this.treeViewEntities.MouseDoubleClick+=new System.Windows.Forms.MouseEventHandler(this.treeViewEntities_MouseDoubleClick);
            this.treeViewEntities.AfterSelect+=new System.Windows.Forms.TreeViewEventHandler(this.treeViewEntities_AfterSelect);
            // 
            // buttonSelect
            // 
            this.buttonSelect.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonSelect.Location = new System.Drawing.Point(226, 517);
            this.buttonSelect.Name = "buttonSelect";
            this.buttonSelect.Size = new System.Drawing.Size(75, 23);
            this.buttonSelect.TabIndex = 1;
            this.buttonSelect.Text = "Select";
            this.buttonSelect.UseVisualStyleBackColor = true;
            this.buttonSelect.Click+=new System.EventHandler(this.buttonSelect_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(307, 517);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click+=new System.EventHandler(this.buttonCancel_Click);
            // 
            // textBoxSearch
            // 
            this.textBoxSearch.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.textBoxSearch.Location = new System.Drawing.Point(12, 490);
            this.textBoxSearch.Name = "textBoxSearch";
            this.textBoxSearch.Size = new System.Drawing.Size(289, 20);
            this.textBoxSearch.TabIndex = 3;
            this.textBoxSearch.TextChanged+=new System.EventHandler(this.textBoxSearch_TextChanged);
            // 
            // buttonDisplayOptions
            // 
            this.buttonDisplayOptions.Location = new System.Drawing.Point(12, 517);
            this.buttonDisplayOptions.Name = "buttonDisplayOptions";
            this.buttonDisplayOptions.Size = new System.Drawing.Size(96, 23);
            this.buttonDisplayOptions.TabIndex = 5;
            this.buttonDisplayOptions.Text = "Display Options";
            this.buttonDisplayOptions.UseVisualStyleBackColor = true;
            this.buttonDisplayOptions.Click+=new EventHandler(buttonDisplayOptions_Click);
            // 
            // EntityListForm
            // 
            this.AcceptButton = this.buttonSelect;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(395, 552);
            this.Controls.Add(this.buttonDisplayOptions);
            this.Controls.Add(this.buttonFind);
            this.Controls.Add(this.textBoxSearch);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonSelect);
            this.Controls.Add(this.treeViewEntities);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EntityListForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Entity List";
            this.Load+= new EventHandler(EntityListForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Current selection in the tree.
        /// </summary>
        public string SelectedEntityName
        {
            get
            {
                // The name of the node last selected (null for a category root, since roots carry
                // no Tag). It is kept at selection because Mono's tree view forgets its selected
                // node when the dialog closes, before callers read this.
                return this.selectedEntityName;
            }
        }

        /// <summary>
        /// Creates a new EntityListForm with ability to display all entities in a scene file.
        /// </summary>
        public EntityListForm(string currentSelection, LearningJourneyFile journeyFile, SceneFile currentSceneFile)
            : this(currentSelection, journeyFile, currentSceneFile, false)
        {

        }

        /// <summary>
        /// Creates a new EntityListForm; the display options button is shown only when asked for.
        /// </summary>
        public EntityListForm(string currentSelection, LearningJourneyFile journeyFile, SceneFile currentSceneFile, bool showDisplayOptions)
        {
            // Must run first, because it creates buttonDisplayOptions used below; the tree stays
            // empty until the Load event.
            InitializeComponent();
            this.currentSelection = currentSelection;
            this.journeyFile = journeyFile;
            this.currentSceneFile = currentSceneFile;
            this.buttonDisplayOptions.Visible = showDisplayOptions;
        }

        private void EntityListForm_Load(object sender, EventArgs e)
        {
            // The same method also rebuilds the tree after the display options change.
            this.UpdateEntityList();
        }

        private void buttonSelect_Click(object sender, EventArgs e)
        {
            // On a form shown with ShowDialog, setting DialogResult closes it; Select is also the
            // AcceptButton, so Enter ends up here too.
            this.DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Escape reaches this as well, because this button is the form's CancelButton.
            this.DialogResult = DialogResult.Cancel;
        }

        private void buttonFind_Click(object sender, EventArgs e)
        {
            // May be null or a category root, and both fall through to the first-match case below.
            TreeNode selectedNode = this.treeViewEntities.SelectedNode;

            // Find the next thing matching the name
            List<TreeNode> matchingNodes = new List<TreeNode>();

            // Only roots and their direct children are scanned; every child gets a string Tag in
            // UpdateEntityList, so the cast and ToLower here always have a name to work on.
            foreach (TreeNode rootNodes in this.treeViewEntities.Nodes)
            {
                foreach (TreeNode findNodes in rootNodes.Nodes)
                {
                    string tag = (string)findNodes.Tag;
                    tag = tag.ToLower();

                    // A case-insensitive prefix match on the entity name, not the shown text, so
                    // display names are not searched. Searching "door" matches "Door_01" and
                    // "doorway" but not "BackDoor". An empty box matches every leaf.
                    if (tag.StartsWith(this.textBoxSearch.Text.ToLower()))
                    {
                        matchingNodes.Add(findNodes);
                    }
                }
            }

            // Start at the selection index and look for the next one
            int selectionIndex = -1;
            // Matches are in tree order (category, then sorted name), so the search advances
            // through them in the order they are shown.
            for (int i = 0; i < matchingNodes.Count; i++)
            {
                if (matchingNodes[i] == selectedNode)
                {
                    selectionIndex = i;
                    break;
                }
            }

            // Reached when nothing is selected, a category root is selected, or the selected leaf
            // doesn't match, so the search restarts at the first match.
            if (selectionIndex < 0)
            {
                if (matchingNodes.Count <= 0)
                {
                    System.Windows.Forms.MessageBox.Show(string.Format("No entity matching \"{0}\" found", 
                        this.textBoxSearch.Text), "No Matches found");
                    return;
                }

                this.treeViewEntities.SelectedNode = matchingNodes[0];
            }
            else
            {
                // With three matches and the third selected, index 2 becomes (2 + 1) % 3 = 0, so
                // the search wraps round to the first match.
                if (selectedNode == matchingNodes[selectionIndex])
                {
                    // Cycle round the found items
                    selectionIndex = (selectionIndex + 1) % matchingNodes.Count;
                }

                // Assigning SelectedNode raises AfterSelect, which updates selectedEntityName and
                // the button states.
                this.treeViewEntities.SelectedNode = matchingNodes[selectionIndex];
            }

            // SelectedNode is a match at this point, never null; EnsureVisible scrolls to it and
            // Focus makes the highlight show.
            this.treeViewEntities.SelectedNode.EnsureVisible();
            this.treeViewEntities.Focus();
        }

        private void buttonDisplayOptions_Click(object sender, EventArgs e)
        {
            // The button is enabled only when a tagged leaf is selected, so the name passed here
            // is an entity name.
            using (EntityDisplayOptionsForm displayOptionsForm = new EntityDisplayOptionsForm(journeyFile, currentSceneFile, this.SelectedEntityName))
            {
                if (displayOptionsForm.ShowDialog() == DialogResult.OK)
                {
                    // The rebuild refreshes the Hidden markers and reselects by currentSelection,
                    // the name given at construction, not by the node the user last picked.
                    this.UpdateEntityList();
                }
            }
        }

        private void textBoxSearch_TextChanged(object sender, EventArgs e)
        {
            
        }

        private void treeViewEntities_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Select is enabled only for tagged leaves, so double-clicking a category root or
            // empty space does not close the dialog.
            if (this.buttonSelect.Enabled)
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        private void treeViewEntities_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Casting a null Tag gives null.
            this.selectedEntityName = (string)e.Node.Tag;
            ValidateDialog();
        }

        private void UpdateEntityList()
        {
            // Clearing first stops a rebuild from appending a second set of category roots.
            this.treeViewEntities.Nodes.Clear();

            {
                // NPCs and characters
                List<string> characterNames = new List<string>();

                // Only the dictionary keys are gathered here; display names are looked up per name
                // in the loop below.
                foreach (KeyValuePair<string, NPCData> data in currentSceneFile.NPCData)
                {
                    characterNames.Add(data.Key);
                }

                foreach (KeyValuePair<string, SelrovelCharacterData> data in currentSceneFile.SelrovelCharacterData)
                {
                    characterNames.Add(data.Key);
                }

                // NPC and Selrovel character names share one sorted list. If a name appears in both
                // dictionaries, it is listed twice, and both entries show the NPC display name.
                characterNames.Sort();

                // Each root uses the same string for key and text and gets no Tag, which is what
                // keeps it from being selectable as an entity.
                TreeNode characterRootNode = this.treeViewEntities.Nodes.Add("Characters", "Characters");

                for (int i = 0; i < characterNames.Count; i++)
                {
                    string characterName = characterNames[i];

                    string characterDisplayName = "";
                    // Any name not found in NPCData must have come from SelrovelCharacterData, so
                    // the indexer below cannot miss.
                    if (currentSceneFile.NPCData.ContainsKey(characterName))
                    {
                        NPCData npcData = currentSceneFile.NPCData[characterName];

                        // The looked-up value is cast to string and placed inside quotes in the
                        // node text.
                        characterDisplayName = (string)currentSceneFile.LocalisedStringTable.GetLocaleString(
                            npcData.DisplayNameStringGuid, journeyFile.CurrentLocaleGuid);
                    }
                    else
                    {
                        SelrovelCharacterData data = currentSceneFile.SelrovelCharacterData[characterName];

                        characterDisplayName = (string)currentSceneFile.LocalisedStringTable.GetLocaleString(
                            data.DisplayNameStringGuid, journeyFile.CurrentLocaleGuid);
                    }

                    // A name "guard01" with display name "Guard" gives the text guard01 "Guard",
                    // or guard01 "Guard" (Hidden) when the entity is not rendered.
                    string characterText = string.Format("{0} \"{1}\"", characterName, characterDisplayName);

                    if (!MainForm.TheMainForm.GetEntityRender(characterName))
                    {
                        characterText += " (Hidden)";
                    }

                    TreeNode characterNode = characterRootNode.Nodes.Add(characterName, characterText);
                    characterNode.Tag = characterName;

                    if (!MainForm.TheMainForm.GetEntityRender(characterName))
                    {
                        characterNode.BackColor = System.Drawing.Color.Yellow;
                    }

                    // If the same name appears in more than one category, the node built last
                    // wins, because each match overwrites SelectedNode.
                    if (characterName == this.currentSelection)
                    {
                        this.treeViewEntities.SelectedNode = characterNode;
                    }
                }
            }

            {
                // Objects
                List<string> objectNames = new List<string>();

                foreach (KeyValuePair<string, ObjectData> data in currentSceneFile.ObjectData)
                {
                    objectNames.Add(data.Key);
                }

                // Sorted with the default string comparer, so objects appear in that order under
                // their root.
                objectNames.Sort();

                TreeNode objectRootNode = this.treeViewEntities.Nodes.Add("Objects", "Objects");

                for (int i = 0; i < objectNames.Count; i++)
                {
                    string objectName = objectNames[i];
                    // This lookup cannot miss, because objectNames holds this dictionary's own
                    // keys.
                    ObjectData data = currentSceneFile.ObjectData[objectName];

                    string displayName = (string)currentSceneFile.LocalisedStringTable.GetLocaleString(
                        data.DisplayNameStringGuid, journeyFile.CurrentLocaleGuid);

                    string nodeText = string.Format("{0} \"{1}\"", objectName, displayName);

                    if (!MainForm.TheMainForm.GetEntityRender(objectName))
                    {
                        nodeText += " (Hidden)";
                    }

                    TreeNode objectNode = objectRootNode.Nodes.Add(objectName, nodeText);
                    objectNode.Tag = objectName;

                    if (!MainForm.TheMainForm.GetEntityRender(objectName))
                    {
                        objectNode.BackColor = System.Drawing.Color.Yellow;
                    }

                    if (objectName == this.currentSelection)
                    {
                        this.treeViewEntities.SelectedNode = objectNode;
                    }
                }
            }

            {
                // Billboards
                List<string> billboardNames = new List<string>();

                foreach (KeyValuePair<string, BillboardData> data in currentSceneFile.BillboardData)
                {
                    billboardNames.Add(data.Key);
                }

                billboardNames.Sort();

                TreeNode billboardsRootNode = this.treeViewEntities.Nodes.Add("Billboards", "Billboards");

                for (int i = 0; i < billboardNames.Count; i++)
                {
                    string billboardName = billboardNames[i];
                    BillboardData data = currentSceneFile.BillboardData[billboardName];

                    string displayName = (string)currentSceneFile.LocalisedStringTable.GetLocaleString(
                        data.DisplayNameStringGuid,journeyFile.CurrentLocaleGuid);

                    string nodeText = string.Format("{0} \"{1}\"", billboardName, displayName);

                    if (!MainForm.TheMainForm.GetEntityRender(billboardName))
                    {
                        nodeText += " (Hidden)";
                    }

                    TreeNode billboardNode = billboardsRootNode.Nodes.Add(billboardName, nodeText);
                    billboardNode.Tag = billboardName;

                    if (billboardName == this.currentSelection)
                    {
                        this.treeViewEntities.SelectedNode = billboardNode;
                    }

                    if (!MainForm.TheMainForm.GetEntityRender(billboardName))
                    {
                        billboardNode.BackColor = System.Drawing.Color.Yellow;
                    }
                }
            }

            {
                // Trigger Volumes
                List<string> triggerVolumeNames = new List<string>();

                foreach (KeyValuePair<string, TriggerVolumeData> data in currentSceneFile.TriggerVolumeData)
                {
                    triggerVolumeNames.Add(data.Key);
                }

                triggerVolumeNames.Sort();

                TreeNode triggerValumeRootNode = this.treeViewEntities.Nodes.Add("Trigger Volumes", "Trigger Volumes");

                for (int i = 0; i < triggerVolumeNames.Count; i++)
                {
                    string triggerVolumeName = triggerVolumeNames[i];
                    // Trigger volumes have no display-name lookup; the text is built from the key
                    // alone.
                    string nodeName = string.Format("Trigger Volume \"{0}\"", triggerVolumeName);

                    if (!MainForm.TheMainForm.GetEntityRender(triggerVolumeName))
                    {
                        nodeName += " (Hidden)";
                    }

                    TreeNode triggerVolumeNode = triggerValumeRootNode.Nodes.Add(triggerVolumeName, nodeName);
                    triggerVolumeNode.Tag = triggerVolumeName;

                    if (triggerVolumeName == this.currentSelection)
                    {
                        this.treeViewEntities.SelectedNode = triggerVolumeNode;
                    }

                    if (!MainForm.TheMainForm.GetEntityRender(triggerVolumeName))
                    {
                        triggerVolumeNode.BackColor = System.Drawing.Color.Yellow;
                    }
                }
            }

            {
                // Markers
                List<string> markerNames = new List<string>();

                foreach (KeyValuePair<string, MarkerData> data in currentSceneFile.MarkerData)
                {
                    markerNames.Add(data.Key);
                }

                markerNames.Sort();

                TreeNode markersRootNode = this.treeViewEntities.Nodes.Add("Markers", "Markers");

                for (int i = 0; i < markerNames.Count; i++)
                {
                    string markerName = markerNames[i];
                    MarkerData data = currentSceneFile.MarkerData[markerName];

                    // The text and the render check use data.Name, while the node key and Tag use
                    // the dictionary key, so the search and the preselection match on the key.
                    string nodeText = string.Format("Marker \"{0}\"", data.Name);

                    if (!MainForm.TheMainForm.GetEntityRender(data.Name))
                    {
                        nodeText += " (Hidden)";
                    }

                    TreeNode markerNode = markersRootNode.Nodes.Add(markerName, nodeText);
                    markerNode.Tag = markerName;

                    if (markerName == this.currentSelection)
                    {
                        this.treeViewEntities.SelectedNode = markerNode;
                    }

                    if (!MainForm.TheMainForm.GetEntityRender(data.Name))
                    {
                        markerNode.BackColor = System.Drawing.Color.Yellow;
                    }
                }
            }

            {
                // Cameras
                List<string> cameraNames = new List<string>();

                foreach (KeyValuePair<string, CameraData> data in currentSceneFile.CameraData)
                {
                    cameraNames.Add(data.Key);
                }

                cameraNames.Sort();

                TreeNode cameraRootNode = this.treeViewEntities.Nodes.Add("Cameras", "Cameras");

                for (int i = 0; i < cameraNames.Count; i++)
                {
                    string cameraName = cameraNames[i];
                    CameraData data = currentSceneFile.CameraData[cameraName];

                    // Cameras of any other type get no node, so the Cameras root is still added
                    // but may have no children.
                    if (data.Type != CameraData.CameraType.Tool)
                    {
                        // Only viewing static cameras
                        continue;
                    }

                    string nodeName = string.Format("Camera \"{0}\"", cameraName);

                    if (!MainForm.TheMainForm.GetEntityRender(cameraName))
                    {
                        nodeName += " (Hidden)";
                    }

                    TreeNode cameraNode = cameraRootNode.Nodes.Add(cameraName, nodeName);
                    cameraNode.Tag = cameraName;

                    if (cameraName == this.currentSelection)
                    {
                        this.treeViewEntities.SelectedNode = cameraNode;
                    }

                    if (!MainForm.TheMainForm.GetEntityRender(cameraName))
                    {
                        cameraNode.BackColor = System.Drawing.Color.Yellow;
                    }
                }
            }

            {
                // Paths
                List<string> splineNames = new List<string>();

                foreach (KeyValuePair<string, SplineData> data in currentSceneFile.SplineData)
                {
                    splineNames.Add(data.Key);
                }

                splineNames.Sort();

                TreeNode splineRootNode = this.treeViewEntities.Nodes.Add("Paths", "Paths");

                for (int i = 0; i < splineNames.Count; i++)
                {
                    string splineName = splineNames[i];
                    // Like trigger volumes, paths are labelled by key alone, with no localised
                    // name.
                    string nodeText = string.Format("Path \"{0}\"", splineName);

                    if (!MainForm.TheMainForm.GetEntityRender(splineName))
                    {
                        nodeText += " (Hidden)";
                    }

                    TreeNode splineNode = splineRootNode.Nodes.Add(splineName, nodeText);
                    splineNode.Tag = splineName;

                    if (splineName == this.currentSelection)
                    {
                        this.treeViewEntities.SelectedNode = splineNode;
                    }

                    if (!MainForm.TheMainForm.GetEntityRender(splineName))
                    {
                        splineNode.BackColor = System.Drawing.Color.Yellow;
                    }
                }
            }

            {
                // Misc
                List<string> miscNames = new List<string>();

                // The list has exactly one entry, so the loop below runs once and does not read
                // miscNames[i].
                miscNames.Add("Player Start Point");
                miscNames.Sort();

                TreeNode miscRootNode = this.treeViewEntities.Nodes.Add("Miscellaneous", "Miscellaneous");
                for (int i = 0; i < miscNames.Count; i++)
                {
                    string nodeText = "Player Start Point";

                    // The key and Tag come from MainForm.PlayerStartPointEntityName, while the
                    // shown text is fixed, so a search matches on that constant rather than on
                    // "Player Start Point".
                    TreeNode miscNode = miscRootNode.Nodes.Add(MainForm.PlayerStartPointEntityName, nodeText);
                    miscNode.Tag = MainForm.PlayerStartPointEntityName;

                    if (MainForm.PlayerStartPointEntityName == this.currentSelection)
                    {
                        this.treeViewEntities.SelectedNode = miscNode;
                    }

                    if (!MainForm.TheMainForm.GetEntityRender(MainForm.PlayerStartPointEntityName))
                    {
                        miscNode.BackColor = System.Drawing.Color.Yellow;
                    }
                }
            }

            // Run after the build so the buttons match whatever was preselected, and are disabled
            // if nothing was; ExpandAll then shows every leaf.
            this.ValidateDialog();
            this.treeViewEntities.ExpandAll();
        }

        /// <summary>
        /// Enables both action buttons only when a node carrying a Tag (a leaf) is selected; no
        /// selection or a category root disables them. Whether Display Options is visible at all is
        /// decided separately in the constructor.
        /// </summary>
        private void ValidateDialog()
        {
            // Entity must be selected
            this.buttonSelect.Enabled = (this.treeViewEntities.SelectedNode != null) && (this.treeViewEntities.SelectedNode.Tag != null);
            this.buttonDisplayOptions.Enabled = (this.treeViewEntities.SelectedNode != null) && (this.treeViewEntities.SelectedNode.Tag != null);
        }
    }
}
