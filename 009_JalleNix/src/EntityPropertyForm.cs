/*
 * Lets the user pick one scene entity for an EntityProperty. On load, the form reads the current
 * scene file and builds a map from category name to a sorted list of entity names, keeping only
 * the kinds the property's AllowedTypes permits. It then turns that map into a two-level tree:
 * category headers with the entities beneath them. The entity matching the property's current
 * EntityName is preselected. "Find Next" cycles through entities whose names start with the search
 * text, and OK writes the chosen name into the property's EntityName, but ValidateForm enables OK
 * only while an entity (not a header) is selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Dratavex.IO;
using Dratavex.Utils;

namespace JalleNix
{
    public class EntityPropertyForm : Dratavex.Theme.Form
    {
        #region Private Members

        /// <summary>
        /// AllowedTypes decides which categories and entities are offered, and EntityName both
        /// picks the initial selection and receives the user's choice in buttonOK_Click.
        /// </summary>
        private EntityProperty property;

        #endregion

        #region Constructor

        public EntityPropertyForm(EntityProperty property)
        {
            // Stored before InitializeComponent because OnFormLoad, wired up there, reads it once
            // the form loads.
            this.property = property;

            InitializeComponent();
        }

        #endregion

        #region Private Event Handlers for Controls

        /// <summary>
        /// Builds the "Cameras" category from user-type cameras in the scene plus two fixed
        /// player-camera names, each gated by its own allowed type.
        /// </summary>
        private void PopulateEntityMapWithCameras(SortedDictionary<string, List<string>> entityMap, SceneFile sceneFile)
        {
            List<string> cameras = new List<string>();

            if (property.AllowedTypes.Contains(EntityProperty.AllowedType.Camera) == true)
            {
                foreach (KeyValuePair<string, CameraData> cameraDataPair in sceneFile.CameraData)
                {
                    // Cameras of any other CameraData type are not offered, even when Camera is
                    // allowed.
                    if (cameraDataPair.Value.Type == CameraData.CameraType.User)
                    {
                        cameras.Add(cameraDataPair.Key);
                    }
                }
            }

            if (property.AllowedTypes.Contains(EntityProperty.AllowedType.PlayerCamera) == true)
            {
                // These names do not come from the scene file, but they are still matched against
                // EntityName for preselection. With both camera types allowed and one user camera
                // "Dolly", the sorted list is "1st Person Player Camera", "3rd Person Player
                // Camera", "Dolly".
                cameras.Add("1st Person Player Camera");
                cameras.Add("3rd Person Player Camera");
            }

            // Sort the alphabetically before adding to the entity map.
            cameras.Sort();

            // The key is left out when nothing qualified, so OnFormLoad never creates an empty
            // category header.
            if (cameras.Count > 0)
            {
                entityMap["Cameras"] = cameras;
            }
        }

        /// <summary>
        /// Merges NPCs, the other scene characters and the fixed "Player" entry into one
        /// "Characters" list; a name present in two sources appears twice.
        /// </summary>
        private void PopulateEntityMapWithCharacters(SortedDictionary<string, List<string>> entityMap, SceneFile sceneFile)
        {
            List<string> characters = new List<string>();

            if (property.AllowedTypes.Contains(EntityProperty.AllowedType.NPC) == true)
            {
                foreach (KeyValuePair<string, NPCData> data in sceneFile.NPCData)
                {
                    characters.Add(data.Key);
                }
            }

            if (property.AllowedTypes.Contains(EntityProperty.AllowedType.SelrovelCharacter) == true)
            {
                foreach (KeyValuePair<string, SelrovelCharacterData> data in sceneFile.SelrovelCharacterData)
                {
                    characters.Add(data.Key);
                }
            }

            if (property.AllowedTypes.Contains(EntityProperty.AllowedType.PlayerEntity) == true)
            {
                characters.Add("Player");
            }

            // Sort the alphabetically before adding to the entity map.
            characters.Sort();

            if (characters.Count > 0)
            {
                entityMap["Characters"] = characters;
            }
        }

        /// <summary>
        /// Fills "Markers" with every marker key when Marker is allowed.
        /// </summary>
        private void PopulateEntityMapWithMarkers(SortedDictionary<string, List<string>> entityMap, SceneFile sceneFile)
        {
            List<string> markers = new List<string>();

            if (property.AllowedTypes.Contains(EntityProperty.AllowedType.Marker) == true)
            {
                foreach (KeyValuePair<string, MarkerData> data in sceneFile.MarkerData)
                {
                    markers.Add(data.Key);
                }
            }

            // Sort the alphabetically before adding to the entity map.
            markers.Sort();

            if (markers.Count > 0)
            {
                entityMap["Markers"] = markers;
            }
        }

        /// <summary>
        /// The else-if chain means only the first allowed object kind in the order Object,
        /// CollectableObject, VideoObject, VertexAnimationObject is applied. For example, allowing
        /// both CollectableObject and VideoObject lists only collectable objects.
        /// </summary>
        private void PopulateEntityMapWithObjects(SortedDictionary<string, List<string>> entityMap, SceneFile sceneFile)
        {
            // Only the video and vertex-animation branches consult the asset manager, which
            // classifies objects by their ObjectFilePath.
            AssetManager assetManager = AssetManager.Instance;

            List<string> objects = new List<string>();

            if (property.AllowedTypes.Contains(EntityProperty.AllowedType.Object) == true)
            {
                foreach (KeyValuePair<string, ObjectData> data in sceneFile.ObjectData)
                {
                    objects.Add(data.Key);
                }
            }
            else if (property.AllowedTypes.Contains(EntityProperty.AllowedType.CollectableObject) == true)
            {
                foreach (KeyValuePair<string, ObjectData> data in sceneFile.ObjectData)
                {
                    if (data.Value.IsCollectable == true)
                    {
                        objects.Add(data.Key);
                    }
                }
            }
            else if (property.AllowedTypes.Contains(EntityProperty.AllowedType.VideoObject) == true)
            {
                foreach (KeyValuePair<string, ObjectData> data in sceneFile.ObjectData)
                {
                    if (assetManager.IsVideoObject(data.Value.ObjectFilePath) == true)
                    {
                        objects.Add(data.Key);
                    }
                }
            }
            else if (property.AllowedTypes.Contains(EntityProperty.AllowedType.VertexAnimationObject) == true)
            {
                foreach (KeyValuePair<string, ObjectData> data in sceneFile.ObjectData)
                {
                    if (assetManager.IsVertexAnimatedObject(data.Value.ObjectFilePath) == true)
                    {
                        objects.Add(data.Key);
                    }
                }
            }


            // Sort the alphabetically before adding to the entity map.
            objects.Sort();

            if (objects.Count > 0)
            {
                entityMap["Objects"] = objects;
            }
        }

        /// <summary>
        /// Fills "Splines" with every spline key when Spline is allowed.
        /// </summary>
        private void PopulateEntityMapWithSplines(SortedDictionary<string, List<string>> entityMap, SceneFile sceneFile)
        {
            List<string> splines = new List<string>();

            if (property.AllowedTypes.Contains(EntityProperty.AllowedType.Spline) == true)
            {
                foreach (KeyValuePair<string, SplineData> data in sceneFile.SplineData)
                {
                    splines.Add(data.Key);
                }
            }

            // Sort the alphabetically before adding to the entity map.
            splines.Sort();

            if (splines.Count > 0)
            {
                entityMap["Splines"] = splines;
            }
        }

        /// <summary>
        /// Fills "Billboards" with every billboard key when Billboard is allowed.
        /// </summary>
        private void PopulateEntityMapWithBillboards(SortedDictionary<string, List<string>> entityMap, SceneFile sceneFile)
        {
            List<string> billboards = new List<string>();

            if (property.AllowedTypes.Contains(EntityProperty.AllowedType.Billboard) == true)
            {
                foreach (KeyValuePair<string, BillboardData> data in sceneFile.BillboardData)
                {
                    billboards.Add(data.Key);
                }
            }

            // Sort the alphabetically before adding to the entity map.
            billboards.Sort();

            if (billboards.Count > 0)
            {
                entityMap["Billboards"] = billboards;
            }
        }

        /// <summary>
        /// Fills "Trigger Volumes"; the category key contains a space, which still sorts after
        /// "Splines" in the map.
        /// </summary>
        private void PopulateEntityMapWithTriggerVolumes(SortedDictionary<string, List<string>> entityMap, SceneFile sceneFile)
        {
            List<string> triggerVolumes = new List<string>();

            if (property.AllowedTypes.Contains(EntityProperty.AllowedType.TriggerVolume) == true)
            {
                foreach (KeyValuePair<string, TriggerVolumeData> data in sceneFile.TriggerVolumeData)
                {
                    triggerVolumes.Add(data.Key);
                }
            }

            // Sort the alphabetically before adding to the entity map.
            triggerVolumes.Sort();

            if (triggerVolumes.Count > 0)
            {
                entityMap["Trigger Volumes"] = triggerVolumes;
            }
        }

        /// <summary>
        /// Builds the whole tree once per load, from whatever scene MainForm.CurrentSceneFile holds
        /// at that moment.
        /// </summary>
        private void OnFormLoad(Object sender, EventArgs e)
        {
            BringToFront();

            SceneFile sceneFile = MainForm.CurrentSceneFile;

            // A SortedDictionary orders categories by key, so headers appear alphabetically
            // (Billboards, Cameras, Characters, Markers, Objects, Splines, Trigger Volumes) no
            // matter what order the populate calls below run in.
            SortedDictionary<string, List<string>> entityMap = new SortedDictionary<string, List<string>>();

            PopulateEntityMapWithCameras(entityMap, sceneFile);
            PopulateEntityMapWithCharacters(entityMap, sceneFile);
            PopulateEntityMapWithSplines(entityMap, sceneFile);
            PopulateEntityMapWithMarkers(entityMap, sceneFile);
            PopulateEntityMapWithObjects(entityMap, sceneFile);
            PopulateEntityMapWithBillboards(entityMap, sceneFile);
            PopulateEntityMapWithTriggerVolumes(entityMap, sceneFile);

            foreach (KeyValuePair<string, List<string>> entityTypeMap in entityMap)
            {
                // Category headers are tagged EntityType so ValidateForm and buttonOK_Click can
                // tell them apart from selectable entities.
                TreeNode entityTypeNode = treeViewEntities.Nodes.Add(entityTypeMap.Key, entityTypeMap.Key);
                entityTypeNode.Tag = new TagData(TagData.DataType.EntityType, entityTypeMap.Key);

                foreach (string entityName in entityTypeMap.Value)
                {
                    TreeNode node = entityTypeNode.Nodes.Add(entityName, entityName);
                    // Leaf tags hold the entity name that buttonOK_Click copies into the property.
                    node.Tag = new TagData(TagData.DataType.Entity, entityName);

                    // If this entity is the one that was passed in, then select it
                    // in the dialog.
                    if (this.property.EntityName == entityName)
                    {
                        // Setting SelectedNode raises AfterSelect, which runs ValidateForm. If the
                        // same name appears in several categories, the last match stays selected.
                        treeViewEntities.SelectedNode = node;
                    }
                }
            }

            // Expanding everything keeps every entity visible without extra clicks.
            treeViewEntities.ExpandAll();

            // Select the tree so that all the font colors of the highlighted node changes.
            treeViewEntities.Select();
            // Called directly because when no node matched EntityName, AfterSelect never fired,
            // and OK must still start disabled.
            ValidateForm();
        }

        /// <summary>
        /// Searches only second-level (entity) nodes, matching a case-insensitive prefix of the tag
        /// name. Each click moves one match further and wraps around. With matches [a, b, c] and c
        /// selected, the next index is (2 + 1) % 3 = 0, so a is selected. An empty search box
        /// matches every entity, so repeated clicks step through them all.
        /// </summary>
        private void buttonFind_Click(object sender, EventArgs e)
        {
            // The node that is currently selected in the tree.
            TreeNode selectedNode = treeViewEntities.SelectedNode;

            // The list of all nodes in the tree that match the criteria.
            List<TreeNode> matchingNodes = new List<TreeNode>();

            // Go through all nodes in the tree.
            for (int index = 0; index < treeViewEntities.Nodes.Count; ++index)
            {
                TreeNode parentNode = treeViewEntities.Nodes[index];

                for (int index1 = 0; index1 < parentNode.Nodes.Count; ++index1)
                {
                    TreeNode node = parentNode.Nodes[index1];

                    // Get the node's tag data.
                    TagData tagData = (TagData)node.Tag;

                    // And retrieve the name data. So if the name is "Moo", retrieve "Moo".
                    string nodeName = tagData.Name;
                    // Both the name and the search text are lowercased so that "Moo" matches "mo".
                    nodeName = nodeName.ToLower();

                    if (nodeName.StartsWith(textBoxSearch.Text.ToLower()) == true)
                    {
                        matchingNodes.Add(node);
                    }
                }
            }

            // The node to start searching from.
            int searchIndex = -1;

            // Finding the current selection among the matches lets repeated clicks advance instead
            // of restarting at the first match.
            if (matchingNodes.Count > 0)
            {
                // Go through all the nodes that match the search criteria.
                for (int index = 0; index < matchingNodes.Count; ++index)
                {
                    // If a particular node from the list that mathes the search criteria is
                    // found to be the currently selected one, then set it to the current index.
                    if (matchingNodes[index] == selectedNode)
                    {
                        searchIndex = index;

                        break;
                    }
                }

                // If the loop above could not find the currently selected node then set
                // the search index to the first node. Assuming that the list is not empty.
                if (searchIndex < 0)
                {
                    // A selected header, no selection, or a non-matching entity all restart the
                    // cycle at the first match.
                    treeViewEntities.SelectedNode = matchingNodes[0];
                }
                else
                {
                    // Go to the next node in the matching node list.
                    treeViewEntities.SelectedNode = matchingNodes[(searchIndex + 1) % matchingNodes.Count];
                }
            }
            else
            {
                // If no entity was found.
                MessageBox.Show(string.Format("No entity matching \"{0}\" found", textBoxSearch.Text),
                    "No Matches found");

                // Returning here skips EnsureVisible, which would otherwise act on a selection
                // that may be null or unrelated to the search.
                return;
            }

            // Select the node once it has been found. This is for searching purposes in case the user is
            // already in the tree and is typing in the search text.
            treeViewEntities.SelectedNode.EnsureVisible();
            // Focus returns to the tree so the selected node shows its highlighted colours and the
            // user can press Enter for OK.
            treeViewEntities.Focus();
        }

        /// <summary>
        /// Relies on ValidateForm keeping OK disabled unless the selected node is an entity leaf,
        /// so the cast and the name read here find an Entity tag.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Retrieve the tag data from the selected node.
            TagData tagData = (TagData)treeViewEntities.SelectedNode.Tag;

            property.EntityName = tagData.Name;

            // Setting DialogResult closes the dialog when it is shown modally.
            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(Object sender, EventArgs e)
        {
            // The property is left as it was; only the dialog result is reported.
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Re-evaluates OK on every selection change, including selections made by code in
        /// OnFormLoad and buttonFind_Click.
        /// </summary>
        private void treeViewEntities_AfterSelect(object sender, TreeViewEventArgs e)
        {
            ValidateForm();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// OK is enabled only when an entity leaf is selected; a category header or no selection
        /// disables it.
        /// </summary>
        private void ValidateForm()
        {
            bool enableOK = false;

            if (treeViewEntities.SelectedNode != null)
            {
                // Retrieve the tag data from the selected node.
                TagData tagData = (TagData)treeViewEntities.SelectedNode.Tag;

                if (tagData.Type == TagData.DataType.Entity)
                {
                    enableOK = true;
                }
            }

            buttonOK.Enabled = enableOK;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Releases designer-created components when disposing, then lets the base form release its
        /// own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if ((disposing == true) && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonOK = new Dratavex.Theme.Button();
            this.treeViewEntities = new System.Windows.Forms.TreeView();
            this.buttonCancel = new Dratavex.Theme.Button();
            this.buttonFind = new Dratavex.Theme.Button();
            this.textBoxSearch = new Dratavex.Theme.TextBox();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCancel.ForeColor = System.Drawing.Color.Ivory;
            this.buttonCancel.Location = new System.Drawing.Point(237, 446);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOK.ForeColor = System.Drawing.Color.Ivory;
            this.buttonOK.Location = new System.Drawing.Point(156, 446);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // treeViewEntities
            // 
            this.treeViewEntities.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeViewEntities.Location = new System.Drawing.Point(12, 12);
            this.treeViewEntities.Name = "treeViewEntities";
            this.treeViewEntities.Size = new System.Drawing.Size(300, 399);
            this.treeViewEntities.TabIndex = 0;
            this.treeViewEntities.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewEntities_AfterSelect);
            // 
            // buttonFind
            // 
            this.buttonFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonFind.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonFind.ForeColor = System.Drawing.Color.Ivory;
            this.buttonFind.Location = new System.Drawing.Point(237, 417);
            this.buttonFind.Name = "buttonFind";
            this.buttonFind.Size = new System.Drawing.Size(75, 23);
            this.buttonFind.TabIndex = 6;
            this.buttonFind.Text = "Find Next";
            this.buttonFind.UseVisualStyleBackColor = true;
            this.buttonFind.Click += new System.EventHandler(this.buttonFind_Click);
            // 
            // textBoxSearch
            // 
            this.textBoxSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxSearch.Location = new System.Drawing.Point(12, 419);
            this.textBoxSearch.Name = "textBoxSearch";
            this.textBoxSearch.Size = new System.Drawing.Size(219, 20);
            this.textBoxSearch.TabIndex = 5;
            // 
            // EntityPropertyForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(59)))), ((int)(((byte)(59)))));
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(324, 481);
            this.Controls.Add(this.buttonFind);
            this.Controls.Add(this.textBoxSearch);
            this.Controls.Add(this.treeViewEntities);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(332, 319);
            this.Name = "EntityPropertyForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Entity Property";
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Dratavex.Theme.Button buttonCancel;                                           // Windows Forms Designer Control


        private Dratavex.Theme.Button buttonOK;                                               // Windows Forms Designer Control

        /// <summary>
        /// Holds two levels: category nodes tagged EntityType and entity nodes tagged Entity.
        /// </summary>
        private System.Windows.Forms.TreeView treeViewEntities;
        private Dratavex.Theme.Button buttonFind;
        /// <summary>
        /// Its text is read afresh on each Find Next click, so editing it changes the next search
        /// immediately.
        /// </summary>
        private Dratavex.Theme.TextBox textBoxSearch;

        #endregion

        #region Private Variables

        /// <summary>
        /// Stays null unless the designer adds components; Dispose checks for that.
        /// </summary>
        private IContainer components = null;                                                // Required by the Windows Forms Designer. Do not remove.        

        #endregion

        #region TagData data structure. Contains the type of entity and its name.

        /// <summary>
        /// Stored boxed in each TreeNode.Tag and unboxed by cast. Type separates headers from
        /// entities, and Name carries the category or entity name shown in the node.
        /// </summary>
        private struct TagData
        {
            public enum DataType
            {
                EntityType,
                Entity,
            }

            public DataType Type;

            public string Name;

            public TagData(DataType type, string name)
            {
                Type = type;
                Name = name;
            }
        }

        #endregion
    }
}
