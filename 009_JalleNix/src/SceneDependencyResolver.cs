/*
 * Shows a modal dialog that lets the user point a scene's broken file references at files that
 * exist, then writes the new paths into the scene and saves it. The constructor sorts each broken
 * dependency into a character, object, billboard or environment group by the leading folder of its
 * path, and the load handler lists those groups in a tree under four root nodes. Selecting a child
 * node shows the one matching group box. Its Browse button picks a file under that category's
 * folder, and its Resolve button records an original-to-new mapping and turns the node white. OK
 * is enabled once the characters, the objects and any environment are all mapped. It then applies
 * every mapping to the scene's model properties, character tables, player, objects, billboards and
 * environment as paths relative to the startup folder, saves the scene and closes with OK.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Dratavex.IO;
using Dratavex.Theme;

#endregion Using Directives

namespace JalleNix
{
    /// <summary>
    /// Per-category lists of broken dependencies and dictionaries of chosen replacements hold the
    /// dialog's state. They persist while the user switches between tree nodes, so an earlier
    /// choice reappears when its node is selected again.
    /// </summary>
    public class SceneDependencyResolver : Dratavex.Theme.Form
    {
        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"> True if managed resources should be disposed. </param>
        protected override void Dispose( bool disposing )
        {
            // Managed resources are released only on an explicit Dispose call, where disposing is
            // true, and never on the finalizer path.
            if( disposing && ( components != null ) )
            {
                components.Dispose( );
            }
            // Called on both paths so the base form always releases its own resources.
            base.Dispose( disposing );
        }

        /// <summary>
        /// The four category group boxes are all added to the form and cover nearly the same
        /// rectangle to the right of the tree, so which one is seen depends only on the Visible
        /// flags set by HideResolveBoxes and the selection handler. All path boxes are read-only,
        /// so their text is set only by code, from Browse or when a node is selected.
        /// </summary>
        private void InitializeComponent( )
        {
            this.treeViewDependencies = new Dratavex.Theme.TreeView( );
            this.buttonOk = new Dratavex.Theme.Button( );
            this.buttonCancel = new Dratavex.Theme.Button( );
            this.groupBoxCharacter = new Dratavex.Theme.GroupBox( );
            this.labelOrigCharFilepath = new Dratavex.Theme.Label( );
            this.textBoxOrigCharacterFilepath = new Dratavex.Theme.TextBox( );
            this.buttonBrowseCharacters = new Dratavex.Theme.Button( );
            this.labelCharacterFilepath = new Dratavex.Theme.Label( );
            this.buttonResolveCharacter = new Dratavex.Theme.Button( );
            this.textBoxCharacterFilePath = new Dratavex.Theme.TextBox( );
            this.groupBoxObject = new Dratavex.Theme.GroupBox( );
            this.labelOrigObFilepath = new Dratavex.Theme.Label( );
            this.textBoxOrigObjectFilepath = new Dratavex.Theme.TextBox( );
            this.buttonBrowseObjects = new Dratavex.Theme.Button( );
            this.labelObjectFilepath = new Dratavex.Theme.Label( );
            this.buttonResolveObject = new Dratavex.Theme.Button( );
            this.textBoxObjectFilePath = new Dratavex.Theme.TextBox( );
            this.groupBoxEnvironment = new Dratavex.Theme.GroupBox( );
            this.labelOrigEnvironment = new Dratavex.Theme.Label( );
            this.textBoxOrigEnvironment = new Dratavex.Theme.TextBox( );
            this.buttonBrowseEnvironments = new Dratavex.Theme.Button( );
            this.labelEnvironment = new Dratavex.Theme.Label( );
            this.buttonResolveEnvironment = new Dratavex.Theme.Button( );
            this.textBoxEnvironment = new Dratavex.Theme.TextBox( );
            this.groupBoxBillboard = new Dratavex.Theme.GroupBox( );
            this.label1 = new Dratavex.Theme.Label( );
            this.textBoxOrigBillboardFilePath = new Dratavex.Theme.TextBox( );
            this.buttonBrowseBillboard = new Dratavex.Theme.Button( );
            this.label2 = new Dratavex.Theme.Label( );
            this.buttonResolveBillboard = new Dratavex.Theme.Button( );
            this.textBoxBillboardFilePath = new Dratavex.Theme.TextBox( );
            this.groupBoxCharacter.SuspendLayout( );
            this.groupBoxObject.SuspendLayout( );
            this.groupBoxEnvironment.SuspendLayout( );
            this.groupBoxBillboard.SuspendLayout( );
            this.SuspendLayout( );
            // 
            // treeViewDependencies
            // 
            this.treeViewDependencies.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Left ) ) );
            this.treeViewDependencies.Location = new System.Drawing.Point( 12, 12 );
            this.treeViewDependencies.Name = "treeViewDependencies";
            this.treeViewDependencies.Size = new System.Drawing.Size( 226, 354 );
            this.treeViewDependencies.TabIndex = 0;
            this.treeViewDependencies.AfterSelect += new System.Windows.Forms.TreeViewEventHandler( this.treeViewDependencies_AfterSelect );
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOk.Location = new System.Drawing.Point( 516, 343 );
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size( 75, 23 );
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler( this.buttonOk_Click );
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCancel.Location = new System.Drawing.Point( 597, 343 );
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size( 75, 23 );
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler( this.buttonCancel_Click );
            // 
            // groupBoxCharacter
            // 
            this.groupBoxCharacter.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.groupBoxCharacter.Controls.Add( this.labelOrigCharFilepath );
            this.groupBoxCharacter.Controls.Add( this.textBoxOrigCharacterFilepath );
            this.groupBoxCharacter.Controls.Add( this.buttonBrowseCharacters );
            this.groupBoxCharacter.Controls.Add( this.labelCharacterFilepath );
            this.groupBoxCharacter.Controls.Add( this.buttonResolveCharacter );
            this.groupBoxCharacter.Controls.Add( this.textBoxCharacterFilePath );
            this.groupBoxCharacter.Location = new System.Drawing.Point( 244, 12 );
            this.groupBoxCharacter.Name = "groupBoxCharacter";
            this.groupBoxCharacter.Size = new System.Drawing.Size( 430, 325 );
            this.groupBoxCharacter.TabIndex = 3;
            this.groupBoxCharacter.TabStop = false;
            this.groupBoxCharacter.Text = "Character";
            // 
            // labelOrigCharFilepath
            // 
            this.labelOrigCharFilepath.AutoSize = true;
            this.labelOrigCharFilepath.Location = new System.Drawing.Point( 6, 16 );
            this.labelOrigCharFilepath.Name = "labelOrigCharFilepath";
            this.labelOrigCharFilepath.Size = new System.Drawing.Size( 85, 13 );
            this.labelOrigCharFilepath.TabIndex = 5;
            this.labelOrigCharFilepath.Text = "Original Filepath:";
            // 
            // textBoxOrigCharacterFilepath
            // 
            this.textBoxOrigCharacterFilepath.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.textBoxOrigCharacterFilepath.Location = new System.Drawing.Point( 6, 32 );
            this.textBoxOrigCharacterFilepath.Name = "textBoxOrigCharacterFilepath";
            this.textBoxOrigCharacterFilepath.ReadOnly = true;
            this.textBoxOrigCharacterFilepath.Size = new System.Drawing.Size( 337, 20 );
            this.textBoxOrigCharacterFilepath.TabIndex = 4;
            this.textBoxOrigCharacterFilepath.TextChanged += new System.EventHandler( this.textBoxOrigCharacterFilepath_TextChanged );
            // 
            // buttonBrowseCharacters
            // 
            this.buttonBrowseCharacters.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.buttonBrowseCharacters.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonBrowseCharacters.Location = new System.Drawing.Point( 349, 71 );
            this.buttonBrowseCharacters.Name = "buttonBrowseCharacters";
            this.buttonBrowseCharacters.Size = new System.Drawing.Size( 75, 23 );
            this.buttonBrowseCharacters.TabIndex = 3;
            this.buttonBrowseCharacters.Text = "Browse";
            this.buttonBrowseCharacters.UseVisualStyleBackColor = true;
            this.buttonBrowseCharacters.Click += new System.EventHandler( this.buttonBrowseCharacters_Click );
            // 
            // labelCharacterFilepath
            // 
            this.labelCharacterFilepath.AutoSize = true;
            this.labelCharacterFilepath.Location = new System.Drawing.Point( 6, 55 );
            this.labelCharacterFilepath.Name = "labelCharacterFilepath";
            this.labelCharacterFilepath.Size = new System.Drawing.Size( 47, 13 );
            this.labelCharacterFilepath.TabIndex = 2;
            this.labelCharacterFilepath.Text = "Filepath:";
            // 
            // buttonResolveCharacter
            // 
            this.buttonResolveCharacter.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.buttonResolveCharacter.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonResolveCharacter.Location = new System.Drawing.Point( 349, 293 );
            this.buttonResolveCharacter.Name = "buttonResolveCharacter";
            this.buttonResolveCharacter.Size = new System.Drawing.Size( 75, 23 );
            this.buttonResolveCharacter.TabIndex = 1;
            this.buttonResolveCharacter.Text = "Resolve";
            this.buttonResolveCharacter.UseVisualStyleBackColor = true;
            this.buttonResolveCharacter.Click += new System.EventHandler( this.buttonResolveCharacter_Click );
            // 
            // textBoxCharacterFilePath
            // 
            this.textBoxCharacterFilePath.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.textBoxCharacterFilePath.Location = new System.Drawing.Point( 6, 73 );
            this.textBoxCharacterFilePath.Name = "textBoxCharacterFilePath";
            this.textBoxCharacterFilePath.ReadOnly = true;
            this.textBoxCharacterFilePath.Size = new System.Drawing.Size( 337, 20 );
            this.textBoxCharacterFilePath.TabIndex = 0;
            this.textBoxCharacterFilePath.TextChanged += new System.EventHandler( this.textBoxCharacterFilePath_TextChanged );
            // 
            // groupBoxObject
            // 
            this.groupBoxObject.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.groupBoxObject.Controls.Add( this.labelOrigObFilepath );
            this.groupBoxObject.Controls.Add( this.textBoxOrigObjectFilepath );
            this.groupBoxObject.Controls.Add( this.buttonBrowseObjects );
            this.groupBoxObject.Controls.Add( this.labelObjectFilepath );
            this.groupBoxObject.Controls.Add( this.buttonResolveObject );
            this.groupBoxObject.Controls.Add( this.textBoxObjectFilePath );
            this.groupBoxObject.Location = new System.Drawing.Point( 244, 12 );
            this.groupBoxObject.Name = "groupBoxObject";
            this.groupBoxObject.Size = new System.Drawing.Size( 430, 325 );
            this.groupBoxObject.TabIndex = 6;
            this.groupBoxObject.TabStop = false;
            this.groupBoxObject.Text = "Object";
            // 
            // labelOrigObFilepath
            // 
            this.labelOrigObFilepath.AutoSize = true;
            this.labelOrigObFilepath.Location = new System.Drawing.Point( 6, 16 );
            this.labelOrigObFilepath.Name = "labelOrigObFilepath";
            this.labelOrigObFilepath.Size = new System.Drawing.Size( 85, 13 );
            this.labelOrigObFilepath.TabIndex = 5;
            this.labelOrigObFilepath.Text = "Original Filepath:";
            // 
            // textBoxOrigObjectFilepath
            // 
            this.textBoxOrigObjectFilepath.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.textBoxOrigObjectFilepath.Location = new System.Drawing.Point( 6, 32 );
            this.textBoxOrigObjectFilepath.Name = "textBoxOrigObjectFilepath";
            this.textBoxOrigObjectFilepath.ReadOnly = true;
            this.textBoxOrigObjectFilepath.Size = new System.Drawing.Size( 337, 20 );
            this.textBoxOrigObjectFilepath.TabIndex = 4;
            this.textBoxOrigObjectFilepath.TextChanged += new System.EventHandler( this.textBoxOrigObjectFilepath_TextChanged );
            // 
            // buttonBrowseObjects
            // 
            this.buttonBrowseObjects.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.buttonBrowseObjects.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonBrowseObjects.Location = new System.Drawing.Point( 349, 71 );
            this.buttonBrowseObjects.Name = "buttonBrowseObjects";
            this.buttonBrowseObjects.Size = new System.Drawing.Size( 75, 23 );
            this.buttonBrowseObjects.TabIndex = 3;
            this.buttonBrowseObjects.Text = "Browse";
            this.buttonBrowseObjects.UseVisualStyleBackColor = true;
            this.buttonBrowseObjects.Click += new System.EventHandler( this.buttonBrowseObjects_Click );
            // 
            // labelObjectFilepath
            // 
            this.labelObjectFilepath.AutoSize = true;
            this.labelObjectFilepath.Location = new System.Drawing.Point( 6, 55 );
            this.labelObjectFilepath.Name = "labelObjectFilepath";
            this.labelObjectFilepath.Size = new System.Drawing.Size( 47, 13 );
            this.labelObjectFilepath.TabIndex = 2;
            this.labelObjectFilepath.Text = "Filepath:";
            // 
            // buttonResolveObject
            // 
            this.buttonResolveObject.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.buttonResolveObject.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonResolveObject.Location = new System.Drawing.Point( 349, 293 );
            this.buttonResolveObject.Name = "buttonResolveObject";
            this.buttonResolveObject.Size = new System.Drawing.Size( 75, 23 );
            this.buttonResolveObject.TabIndex = 1;
            this.buttonResolveObject.Text = "Resolve";
            this.buttonResolveObject.UseVisualStyleBackColor = true;
            this.buttonResolveObject.Click += new System.EventHandler( this.buttonResolveObject_Click );
            // 
            // textBoxObjectFilePath
            // 
            this.textBoxObjectFilePath.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.textBoxObjectFilePath.Location = new System.Drawing.Point( 6, 73 );
            this.textBoxObjectFilePath.Name = "textBoxObjectFilePath";
            this.textBoxObjectFilePath.ReadOnly = true;
            this.textBoxObjectFilePath.Size = new System.Drawing.Size( 337, 20 );
            this.textBoxObjectFilePath.TabIndex = 0;
            this.textBoxObjectFilePath.TextChanged += new System.EventHandler( this.textBoxObjectFilePath_TextChanged );
            // 
            // groupBoxEnvironment
            // 
            this.groupBoxEnvironment.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.groupBoxEnvironment.Controls.Add( this.labelOrigEnvironment );
            this.groupBoxEnvironment.Controls.Add( this.textBoxOrigEnvironment );
            this.groupBoxEnvironment.Controls.Add( this.buttonBrowseEnvironments );
            this.groupBoxEnvironment.Controls.Add( this.labelEnvironment );
            this.groupBoxEnvironment.Controls.Add( this.buttonResolveEnvironment );
            this.groupBoxEnvironment.Controls.Add( this.textBoxEnvironment );
            this.groupBoxEnvironment.Location = new System.Drawing.Point( 244, 12 );
            this.groupBoxEnvironment.Name = "groupBoxEnvironment";
            this.groupBoxEnvironment.Size = new System.Drawing.Size( 430, 325 );
            this.groupBoxEnvironment.TabIndex = 7;
            this.groupBoxEnvironment.TabStop = false;
            this.groupBoxEnvironment.Text = "Environment";
            // 
            // labelOrigEnvironment
            // 
            this.labelOrigEnvironment.AutoSize = true;
            this.labelOrigEnvironment.Location = new System.Drawing.Point( 6, 16 );
            this.labelOrigEnvironment.Name = "labelOrigEnvironment";
            this.labelOrigEnvironment.Size = new System.Drawing.Size( 85, 13 );
            this.labelOrigEnvironment.TabIndex = 5;
            this.labelOrigEnvironment.Text = "Original Filepath:";
            // 
            // textBoxOrigEnvironment
            // 
            this.textBoxOrigEnvironment.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.textBoxOrigEnvironment.Location = new System.Drawing.Point( 6, 32 );
            this.textBoxOrigEnvironment.Name = "textBoxOrigEnvironment";
            this.textBoxOrigEnvironment.ReadOnly = true;
            this.textBoxOrigEnvironment.Size = new System.Drawing.Size( 337, 20 );
            this.textBoxOrigEnvironment.TabIndex = 4;
            this.textBoxOrigEnvironment.TextChanged += new System.EventHandler( this.textBoxOrigEnvironment_TextChanged );
            // 
            // buttonBrowseEnvironments
            // 
            this.buttonBrowseEnvironments.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.buttonBrowseEnvironments.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonBrowseEnvironments.Location = new System.Drawing.Point( 349, 71 );
            this.buttonBrowseEnvironments.Name = "buttonBrowseEnvironments";
            this.buttonBrowseEnvironments.Size = new System.Drawing.Size( 75, 23 );
            this.buttonBrowseEnvironments.TabIndex = 3;
            this.buttonBrowseEnvironments.Text = "Browse...";
            this.buttonBrowseEnvironments.UseVisualStyleBackColor = true;
            this.buttonBrowseEnvironments.Click += new System.EventHandler( this.buttonBrowseEnvironments_Click );
            // 
            // labelEnvironment
            // 
            this.labelEnvironment.AutoSize = true;
            this.labelEnvironment.Location = new System.Drawing.Point( 6, 55 );
            this.labelEnvironment.Name = "labelEnvironment";
            this.labelEnvironment.Size = new System.Drawing.Size( 47, 13 );
            this.labelEnvironment.TabIndex = 2;
            this.labelEnvironment.Text = "Filepath:";
            // 
            // buttonResolveEnvironment
            // 
            this.buttonResolveEnvironment.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.buttonResolveEnvironment.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonResolveEnvironment.Location = new System.Drawing.Point( 349, 293 );
            this.buttonResolveEnvironment.Name = "buttonResolveEnvironment";
            this.buttonResolveEnvironment.Size = new System.Drawing.Size( 75, 23 );
            this.buttonResolveEnvironment.TabIndex = 1;
            this.buttonResolveEnvironment.Text = "Resolve";
            this.buttonResolveEnvironment.UseVisualStyleBackColor = true;
            this.buttonResolveEnvironment.Click += new System.EventHandler( this.buttonResolveEnvironment_Click );
            // 
            // textBoxEnvironment
            // 
            this.textBoxEnvironment.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.textBoxEnvironment.Location = new System.Drawing.Point( 6, 73 );
            this.textBoxEnvironment.Name = "textBoxEnvironment";
            this.textBoxEnvironment.ReadOnly = true;
            this.textBoxEnvironment.Size = new System.Drawing.Size( 337, 20 );
            this.textBoxEnvironment.TabIndex = 0;
            this.textBoxEnvironment.TextChanged += new System.EventHandler( this.textBoxEnvironment_TextChanged );
            // 
            // groupBoxBillboard
            // 
            this.groupBoxBillboard.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
                        | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.groupBoxBillboard.Controls.Add( this.label1 );
            this.groupBoxBillboard.Controls.Add( this.textBoxOrigBillboardFilePath );
            this.groupBoxBillboard.Controls.Add( this.buttonBrowseBillboard );
            this.groupBoxBillboard.Controls.Add( this.label2 );
            this.groupBoxBillboard.Controls.Add( this.buttonResolveBillboard );
            this.groupBoxBillboard.Controls.Add( this.textBoxBillboardFilePath );
            this.groupBoxBillboard.Location = new System.Drawing.Point( 242, 12 );
            this.groupBoxBillboard.Name = "groupBoxBillboard";
            this.groupBoxBillboard.Size = new System.Drawing.Size( 430, 325 );
            this.groupBoxBillboard.TabIndex = 8;
            this.groupBoxBillboard.TabStop = false;
            this.groupBoxBillboard.Text = "Billboard";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point( 6, 16 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 85, 13 );
            this.label1.TabIndex = 5;
            this.label1.Text = "Original Filepath:";
            // 
            // textBoxOrigBillboardFilePath
            // 
            this.textBoxOrigBillboardFilePath.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.textBoxOrigBillboardFilePath.Location = new System.Drawing.Point( 6, 32 );
            this.textBoxOrigBillboardFilePath.Name = "textBoxOrigBillboardFilePath";
            this.textBoxOrigBillboardFilePath.ReadOnly = true;
            this.textBoxOrigBillboardFilePath.Size = new System.Drawing.Size( 337, 20 );
            this.textBoxOrigBillboardFilePath.TabIndex = 4;
            // 
            // buttonBrowseBillboard
            // 
            this.buttonBrowseBillboard.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.buttonBrowseBillboard.Enabled = false;
            this.buttonBrowseBillboard.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonBrowseBillboard.Location = new System.Drawing.Point( 349, 71 );
            this.buttonBrowseBillboard.Name = "buttonBrowseBillboard";
            this.buttonBrowseBillboard.Size = new System.Drawing.Size( 75, 23 );
            this.buttonBrowseBillboard.TabIndex = 3;
            this.buttonBrowseBillboard.Text = "Browse...";
            this.buttonBrowseBillboard.UseVisualStyleBackColor = true;
            this.buttonBrowseBillboard.Click += new System.EventHandler( this.buttonBrowseBillboard_Click );
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point( 6, 55 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size( 47, 13 );
            this.label2.TabIndex = 2;
            this.label2.Text = "Filepath:";
            // 
            // buttonResolveBillboard
            // 
            this.buttonResolveBillboard.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.buttonResolveBillboard.Enabled = false;
            this.buttonResolveBillboard.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonResolveBillboard.Location = new System.Drawing.Point( 349, 293 );
            this.buttonResolveBillboard.Name = "buttonResolveBillboard";
            this.buttonResolveBillboard.Size = new System.Drawing.Size( 75, 23 );
            this.buttonResolveBillboard.TabIndex = 1;
            this.buttonResolveBillboard.Text = "Resolve";
            this.buttonResolveBillboard.UseVisualStyleBackColor = true;
            this.buttonResolveBillboard.Click += new System.EventHandler( this.buttonResolveBillboard_Click );
            // 
            // textBoxBillboardFilePath
            // 
            this.textBoxBillboardFilePath.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.textBoxBillboardFilePath.Location = new System.Drawing.Point( 6, 73 );
            this.textBoxBillboardFilePath.Name = "textBoxBillboardFilePath";
            this.textBoxBillboardFilePath.ReadOnly = true;
            this.textBoxBillboardFilePath.Size = new System.Drawing.Size( 337, 20 );
            this.textBoxBillboardFilePath.TabIndex = 0;
            // 
            // SceneDependencyResolver
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size( 684, 401 );
            this.ControlBox = false;
            this.Controls.Add( this.groupBoxCharacter );
            this.Controls.Add( this.buttonCancel );
            this.Controls.Add( this.buttonOk );
            this.Controls.Add( this.treeViewDependencies );
            this.Controls.Add( this.groupBoxEnvironment );
            this.Controls.Add( this.groupBoxObject );
            this.Controls.Add( this.groupBoxBillboard );
            this.MinimumSize = new System.Drawing.Size( 692, 409 );
            this.Name = "SceneDependencyResolver";
            this.ShowIcon = false;
            this.Text = "Scene Dependency Resolver";
            this.Load += new System.EventHandler( this.SceneDependencyResolver_Load );
            this.groupBoxCharacter.ResumeLayout( false );
            this.groupBoxCharacter.PerformLayout( );
            this.groupBoxObject.ResumeLayout( false );
            this.groupBoxObject.PerformLayout( );
            this.groupBoxEnvironment.ResumeLayout( false );
            this.groupBoxEnvironment.PerformLayout( );
            this.groupBoxBillboard.ResumeLayout( false );
            this.groupBoxBillboard.PerformLayout( );
            this.ResumeLayout( false );
        }

        private Dratavex.Theme.TreeView treeViewDependencies;
        private Dratavex.Theme.Button buttonOk;
        private Dratavex.Theme.Button buttonCancel;
        private Dratavex.Theme.GroupBox groupBoxCharacter;
        private Dratavex.Theme.Button buttonBrowseCharacters;
        private Dratavex.Theme.Label labelCharacterFilepath;
        private Dratavex.Theme.Button buttonResolveCharacter;
        private Dratavex.Theme.TextBox textBoxCharacterFilePath;
        private Dratavex.Theme.Label labelOrigCharFilepath;
        private Dratavex.Theme.TextBox textBoxOrigCharacterFilepath;
        private Dratavex.Theme.GroupBox groupBoxObject;
        private Dratavex.Theme.Label labelOrigObFilepath;
        private Dratavex.Theme.TextBox textBoxOrigObjectFilepath;
        private Dratavex.Theme.Button buttonBrowseObjects;
        private Dratavex.Theme.Label labelObjectFilepath;
        private Dratavex.Theme.Button buttonResolveObject;
        private Dratavex.Theme.TextBox textBoxObjectFilePath;
        private Dratavex.Theme.GroupBox groupBoxEnvironment;
        private Dratavex.Theme.Label labelOrigEnvironment;
        private Dratavex.Theme.TextBox textBoxOrigEnvironment;
        private Dratavex.Theme.Button buttonBrowseEnvironments;
        private Dratavex.Theme.Label labelEnvironment;
        private Dratavex.Theme.Button buttonResolveEnvironment;
        private Dratavex.Theme.TextBox textBoxEnvironment;
        private Dratavex.Theme.GroupBox groupBoxBillboard;
        private Dratavex.Theme.Label label1;
        private Dratavex.Theme.TextBox textBoxOrigBillboardFilePath;
        private Dratavex.Theme.Button buttonBrowseBillboard;
        private Dratavex.Theme.Label label2;
        private Dratavex.Theme.Button buttonResolveBillboard;
        private Dratavex.Theme.TextBox textBoxBillboardFilePath;

        #endregion Windows Form Designer generated code

        /// <summary>
        /// The scene being repaired; it is modified and saved only in buttonOk_Click, which writes
        /// it back to its own PathName.
        /// </summary>
        SceneFile sceneFile;

        /// <summary>
        /// The field initializers further down have already created the category lists when this
        /// body runs, so the loop can fill them before the load handler builds the tree from them.
        /// </summary>
        public SceneDependencyResolver(SceneFile sceneFile, List<BrokenSceneDependency> brokenDependencies)
        {
            // Runs first so the controls exist before ValidateAllResolved sets the OK button's
            // Enabled state.
            InitializeComponent();
            this.sceneFile = sceneFile;

            foreach (BrokenSceneDependency dependency in brokenDependencies)
            {
                // Used only to choose a category; the dependency itself is stored unchanged, with
                // its original FilePath.
                string filePath = "";
                
                // A relative path is tested as it is, e.g. Characters\guard.character goes to the
                // character list; a rooted path is first made relative to the startup folder by
                // RelativePath.
                if (!Path.IsPathRooted(dependency.FilePath))
                {
                    filePath = dependency.FilePath;
                }
                else
                {
                    RelativePath.GetPathRelativeToRoot(dependency.FilePath, Application.StartupPath, ref filePath);
                }

                // The leading folder is matched case-insensitively, in this order. A path that
                // matches none of the prefixes is kept in no list, so it never appears in the tree
                // and never blocks OK.
                if (filePath.StartsWith("Characters", StringComparison.OrdinalIgnoreCase))
                {
                    brokenCharacterDependencies.Add(dependency);
                }
                else if (filePath.StartsWith("Objects", StringComparison.OrdinalIgnoreCase))
                {
                    brokenObjectDependencies.Add(dependency);
                }
                else if (filePath.StartsWith("Billboards", StringComparison.OrdinalIgnoreCase))
                {
                    brokenBillboardDependencies.Add(dependency);
                }
                else if (filePath.StartsWith("Environments", StringComparison.OrdinalIgnoreCase) ||
                    filePath.StartsWith("VBS2\\Customer\\Maps", StringComparison.OrdinalIgnoreCase))
                {
                    // Only one environment slot exists, so a later environment dependency replaces
                    // an earlier one.
                    brokenEnvironmentDependency = dependency;
                }
            }

            // Sets the first OK state. OK starts disabled while any character, object or
            // environment dependency exists, and enabled when none of those groups received
            // anything.
            ValidateAllResolved();
        }

    #region Character dependencies

        /// <summary>
        /// Every broken character reference, in input order; each one becomes one red child node in
        /// the tree.
        /// </summary>
        List<BrokenSceneDependency> brokenCharacterDependencies = new List<BrokenSceneDependency>( );

        /// <summary>
        /// Maps an original FilePath, exactly as shown in the read-only original box, to the
        /// absolute replacement path chosen under the Characters folder. buttonOk_Click looks
        /// mappings up with the rooted AssetFilePath, so a mapping applies only where those two
        /// strings are equal.
        /// </summary>
        Dictionary<string, string> resolvedCharacterDependencies = new Dictionary<string, string>( );

        #region Event methods

        /// <summary>
        /// Event method for the main form's load event.
        /// </summary>
        /// 
        /// <param name="sender"> Object sending the event. </param>
        /// <param name="e"> Event arguments. </param>
        ///
        private void SceneDependencyResolver_Load(object sender, EventArgs e)
        {
            // add any characters to the treeview
            TreeNode charactersNode = treeViewDependencies.Nodes.Add( "Characters", "Characters" );
            // The root node texts must equal the strings tested in
            // treeViewDependencies_AfterSelect, which chooses a box by the parent's Text. Each
            // child is keyed by the full path, labelled with only the file name and tagged with
            // its dependency; red marks it unresolved until a Resolve click turns it white.
            foreach (BrokenSceneDependency characterDependency in brokenCharacterDependencies)
            {
                TreeNode node = charactersNode.Nodes.Add( characterDependency.FilePath, 
                                    Path.GetFileName( characterDependency.FilePath ) );
                node.Tag = characterDependency;
                node.BackColor = Color.Red;
            }

            TreeNode objectsNode = treeViewDependencies.Nodes.Add( "Objects", "Objects" );
            foreach (BrokenSceneDependency objectDependency in brokenObjectDependencies)
            {
                TreeNode node = objectsNode.Nodes.Add( objectDependency.FilePath,
                                    Path.GetFileName( objectDependency.FilePath ) );
                node.Tag = objectDependency;
                node.BackColor = Color.Red;
            }

            TreeNode billboardsNode = treeViewDependencies.Nodes.Add( "Billboards", "Billboards" );
            foreach (BrokenSceneDependency objectDependency in brokenBillboardDependencies)
            {
                TreeNode node = billboardsNode.Nodes.Add( objectDependency.FilePath,
                                    Path.GetFileName( objectDependency.FilePath ) );
                node.Tag = objectDependency;
                node.BackColor = Color.Red;
            }

            // Named Environment, singular, to match the AfterSelect test. This root is always
            // created, even when empty, and gets at most one child because only one environment
            // dependency is kept.
            TreeNode environmentNode = treeViewDependencies.Nodes.Add( "Environment", "Environment" );
            if( brokenEnvironmentDependency != null )
            {
                TreeNode node = environmentNode.Nodes.Add( brokenEnvironmentDependency.FilePath,
                    Path.GetFileName( brokenEnvironmentDependency.FilePath ) );
                node.Tag = brokenEnvironmentDependency;
                node.BackColor = Color.Red;
            }

            // Expanded so every broken file is visible without any clicking.
            treeViewDependencies.ExpandAll( );
        }

        /// <summary>
        /// Event method for a tree node being selected. 
        /// </summary>
        /// 
        /// <param name="sender"> Object sending the event. </param>
        /// <param name="e"> Event arguments. </param>
        private void treeViewDependencies_AfterSelect( object sender, TreeViewEventArgs e )
        {
            // A root node has no Tag, so the cast yields null without throwing. The value is only
            // used inside the branches below, which a root node never reaches because its Parent
            // is null.
            TreeNode selectedTreeNode = treeViewDependencies.SelectedNode;

            BrokenSceneDependency dependency = (BrokenSceneDependency) selectedTreeNode.Tag;

            // All boxes are hidden first, so selecting a root node leaves the right side empty and
            // selecting a child shows exactly one box.
            HideResolveBoxes( );

            string filepath;
            TreeNode parent = selectedTreeNode.Parent;

            if( parent != null )
            {
                if( parent.Text == "Characters" )
                {
                    dependency = (BrokenSceneDependency) selectedTreeNode.Tag;
                    filepath = dependency.FilePath;
                    textBoxOrigCharacterFilepath.Text = filepath;

                    // A node resolved earlier refills the replacement box with its previous
                    // choice. Otherwise the box is cleared, so a path chosen for another node is
                    // not carried over.
                    if( resolvedCharacterDependencies.ContainsKey( filepath ) == true )
                    {
                        textBoxCharacterFilePath.Text = resolvedCharacterDependencies[ filepath ];
                    }
                    else
                    {
                        textBoxCharacterFilePath.Text = "";
                    }
                    // Re-evaluates Resolve for the newly filled box, since the enabled state left
                    // over from the previous node no longer applies.
                    ValidateCharacterBox( );
                    groupBoxCharacter.Visible = true;
                }
                else if( parent.Text == "Objects" )
                {
                    string originalObjectFilepath = dependency.FilePath;
                    textBoxOrigObjectFilepath.Text = originalObjectFilepath;

                    if( resolvedObjectDependencies.ContainsKey( originalObjectFilepath ) == true )
                    {
                        textBoxObjectFilePath.Text = resolvedObjectDependencies[ originalObjectFilepath ];
                    }
                    else
                    {
                        textBoxObjectFilePath.Text = "";
                    }

                    ValidateObjectBox( );
                    groupBoxObject.Visible = true;
                }
                else if( parent.Text == "Billboards")
                {
                    BrokenSceneDependency obDependency = (BrokenSceneDependency) selectedTreeNode.Tag;
                    string origFilepath = obDependency.FilePath;
                    textBoxOrigBillboardFilePath.Text = origFilepath;

                    if( resolvedBillboardDependencies.ContainsKey( origFilepath ) == true )
                    {
                        textBoxBillboardFilePath.Text = resolvedBillboardDependencies[ origFilepath ];
                    }
                    else
                    {
                        textBoxBillboardFilePath.Text = "";
                    }

                    ValidateBillboardBox();

                    // The browse button starts disabled in the designer and is enabled here; Resolve
                    // keeps the state ValidateBillboardBox just set.
                    buttonBrowseBillboard.Enabled = true;

                    groupBoxBillboard.Visible = true;
                }
                else if( parent.Text == "Environment" )
                {
                    BrokenSceneDependency envDependency = (BrokenSceneDependency) selectedTreeNode.Tag;
                    string envFilepath = envDependency.FilePath;

                    textBoxOrigEnvironment.Text = envFilepath;
                    // The single resolved environment string is shown as it is; it stays empty
                    // until Resolve has been clicked.
                    textBoxEnvironment.Text = resolvedEnvironmentDependency;

                    ValidateEnvironmentBox();
                    groupBoxEnvironment.Visible = true;
                }
            }
        }

        /// <summary>
        /// Hides all the resolve group boxes.
        /// </summary>
        private void HideResolveBoxes( )
        {
            groupBoxCharacter.Visible = false;
            groupBoxObject.Visible = false;
            groupBoxBillboard.Visible = false;
            groupBoxEnvironment.Visible = false;     
        }

        /// <summary>
        /// Resolve is enabled only while the box holds a path to a file that exists at the time of
        /// the check, so a file deleted after browsing disables Resolve at the next check.
        /// </summary>
        private void ValidateCharacterBox()
        {
            bool valid = true;
            if (textBoxCharacterFilePath.Text == "" || !File.Exists( textBoxCharacterFilePath.Text ))
            {
                valid = false;
            }

            buttonResolveCharacter.Enabled = valid;
        }

        private void ValidateObjectBox()
        {
            bool valid = true;
            if( textBoxObjectFilePath.Text == "" || !File.Exists( textBoxObjectFilePath.Text ) )
            {
                valid = false;
            }

            buttonResolveObject.Enabled = valid;
        }

        private void ValidateBillboardBox()
        {
            bool valid = true;
            if (textBoxBillboardFilePath.Text == "" || !File.Exists( textBoxBillboardFilePath.Text ))
            {
                valid = false;
            }

            buttonResolveBillboard.Enabled = valid;
        }

        private void ValidateEnvironmentBox()
        {
            bool valid = true;
            if (textBoxEnvironment.Text == "" || !File.Exists( textBoxEnvironment.Text ))
            {
                valid = false;
            }

            buttonResolveEnvironment.Enabled = valid;
        }

        /// <summary>
        /// OK needs as many character mappings as broken characters and as many object mappings as
        /// broken objects. Each Resolve adds or replaces the key for the selected node's original
        /// path, so equal counts mean every node in those groups was resolved at least once.
        /// Example: two broken objects and one mapping keep OK disabled.
        /// </summary>
        private void ValidateAllResolved()
        {
            bool valid = true;

            valid &= (brokenCharacterDependencies.Count == resolvedCharacterDependencies.Count);
            valid &= (brokenObjectDependencies.Count == resolvedObjectDependencies.Count);
         
            // An empty resolved string counts as unresolved only when an environment dependency
            // exists; with none, the environment never blocks OK.
            if (resolvedEnvironmentDependency == "" && brokenEnvironmentDependency != null)
            {
                valid = false;
            }

            buttonOk.Enabled = valid;
        }

        /// <summary>
        /// Opens the character browser rooted at the Characters subfolder of the startup folder.
        /// The result starts as the dependency's original path and is passed by ref; after a true
        /// return it holds the path the user chose.
        /// </summary>
        private void buttonBrowseCharacters_Click( object sender, EventArgs e )
        {
            TreeNode selectedTreeNode = treeViewDependencies.SelectedNode;

            BrokenSceneDependency selectedDependency = (BrokenSceneDependency) selectedTreeNode.Tag;

            string result = selectedDependency.FilePath;
            string charactersRoot = "";

            bool showAsBinary = false;
            // The trailing separator makes the prefix test below require the Characters folder
            // itself, so a sibling folder whose name only begins with Characters does not pass.
            charactersRoot = Path.Combine(Application.StartupPath, "Characters") + Path.DirectorySeparatorChar;

            if (FileBrowser.OpenBrowseForAnyCharacterFile(charactersRoot, showAsBinary, ref result))
            {
                // A file outside the root is rejected with a message, and the box keeps its
                // previous text. Example: the root C:\App\Characters\ accepts
                // C:\App\Characters\npc\a.character but not C:\App\Objects\b.object.
                if (result.StartsWith( charactersRoot, StringComparison.CurrentCultureIgnoreCase ))
                {
                    textBoxCharacterFilePath.Text = result;
                }
                else
                {
                    string message = String.Format(  "Filepath must be under root \"{0}\"", charactersRoot);
                    MessageBox.Show( message, "Filepath not under root" );
                }
            }

            // Runs whether the browser was confirmed, cancelled or its path rejected, so Resolve
            // always matches the box's current text.
            ValidateCharacterBox();
        }

        private void buttonResolveCharacter_Click( object sender, EventArgs e )
        {
            string origFilepath = textBoxOrigCharacterFilepath.Text;
            string newFilepath = textBoxCharacterFilePath.Text;

            ResolveCharacterDependency( origFilepath, newFilepath );
        }

        /// <summary>
        /// Removing an existing key before Add replaces an earlier choice instead of throwing on a
        /// duplicate key. Resolving the same node twice therefore keeps one mapping and leaves the
        /// counts in ValidateAllResolved unchanged.
        /// </summary>
        private void ResolveCharacterDependency( string origFilepath, string newFilepath )
        {
            if( resolvedCharacterDependencies.ContainsKey( origFilepath ) == true )
            {
                resolvedCharacterDependencies.Remove( origFilepath );
            }

            resolvedCharacterDependencies.Add( origFilepath, newFilepath );

            // The selected node is the one whose path filled the original box, because AfterSelect
            // fills both at the same time.
            treeViewDependencies.SelectedNode.BackColor = Color.White;

            ValidateAllResolved();
        }

    #endregion Event methods

        #endregion Character Dependencies

    #region Object Dependencies

        /// <summary>
        /// Broken object references, and the mapping from each original path to its chosen
        /// replacement under the Objects folder.
        /// </summary>
        List<BrokenSceneDependency> brokenObjectDependencies = new List<BrokenSceneDependency>( );
        Dictionary<string, string> resolvedObjectDependencies = new Dictionary<string, string>( );

        #region Event methods

        private void buttonBrowseObjects_Click( object sender, EventArgs e )
        {
            TreeNode selectedTreeNode = treeViewDependencies.SelectedNode;
            if( selectedTreeNode == null )
            {
                return;
            }

            BrokenSceneDependency selectedDependency = (BrokenSceneDependency) selectedTreeNode.Tag;

            // Same browse sequence as for characters, rooted at the Objects subfolder with the
            // same separator-terminated prefix test.
            string result = selectedDependency.FilePath;
            string objectsRoot = "";

            bool showAsBinary = false;
            objectsRoot = Path.Combine( Application.StartupPath, "Objects" ) + Path.DirectorySeparatorChar;

            if( FileBrowser.OpenBrowseForAnyObjectFile( objectsRoot, showAsBinary, ref result ) )
            {
                if( result.StartsWith( objectsRoot, StringComparison.CurrentCultureIgnoreCase ) )
                {
                    textBoxObjectFilePath.Text = result;
                }
                else
                {
                    string message = String.Format( "Filepath must be under root \"{0}\"", objectsRoot );
                    MessageBox.Show( message, "Filepath not under root" );
                }
            }

            ValidateObjectBox();
        }

        private void buttonResolveObject_Click( object sender, EventArgs e )
        {
            string origFilepath = textBoxOrigObjectFilepath.Text;
            string newFilepath = textBoxObjectFilePath.Text;

            // Same replace-then-add as ResolveCharacterDependency, keyed by the original object
            // path shown in the read-only box.
            if( resolvedObjectDependencies.ContainsKey( origFilepath ) == true )
            {
                resolvedObjectDependencies.Remove( origFilepath );
            }

            resolvedObjectDependencies.Add( origFilepath, newFilepath );

            treeViewDependencies.SelectedNode.BackColor = Color.White;

            ValidateAllResolved();
        }

    #endregion Event methods

        #endregion Object Dependencies

    #region Billboard Dependencies

        /// <summary>
        /// Broken billboard references and their chosen replacements, keyed the same way as
        /// characters and objects.
        /// </summary>
        List<BrokenSceneDependency> brokenBillboardDependencies = new List<BrokenSceneDependency>();
        Dictionary<string, string> resolvedBillboardDependencies = new Dictionary<string, string>();

        #region Event methods

        private void buttonBrowseBillboard_Click( object sender, EventArgs e )
        {
            TreeNode selectedTreeNode = treeViewDependencies.SelectedNode;

            BrokenSceneDependency selectedDependency = (BrokenSceneDependency)selectedTreeNode.Tag;

            string result = selectedDependency.FilePath;           
            // Billboards use their own browser method, which takes no binary flag; the root check
            // matches the other categories.
            string billboardsRoot = Path.Combine( Application.StartupPath, "Billboards" ) + Path.DirectorySeparatorChar;

            if( FileBrowser.OpenBrowseForBillboardFile( billboardsRoot, ref result ) )
            {
                if( result.StartsWith( billboardsRoot, StringComparison.CurrentCultureIgnoreCase ) )
                {
                    textBoxBillboardFilePath.Text = result;
                }
                else
                {
                    string message = String.Format( "Filepath must be under root \"{0}\"", billboardsRoot );
                    MessageBox.Show( message, "Filepath not under root" );
                }
            }

            ValidateBillboardBox();
        }

        private void buttonResolveBillboard_Click( object sender, EventArgs e )
        {
            string origFilepath = textBoxOrigBillboardFilePath.Text;
            string newFilepath = textBoxBillboardFilePath.Text;

            // Replace-then-add keeps one mapping per original billboard path; the mappings are
            // applied to the scene's billboard data when OK is clicked.
            if( resolvedBillboardDependencies.ContainsKey( origFilepath ) == true )
            {
                resolvedBillboardDependencies.Remove( origFilepath );
            }
            resolvedBillboardDependencies.Add( origFilepath, newFilepath );

            treeViewDependencies.SelectedNode.BackColor = Color.White;

            ValidateAllResolved();
        }

        #endregion Event methods

        #endregion Billboard Dependencies

    #region Environment Dependencies

        /// <summary>
        /// Null when the scene had no environment dependency; otherwise it is the last one the
        /// constructor found.
        /// </summary>
        BrokenSceneDependency brokenEnvironmentDependency;
        /// <summary>
        /// Empty means not yet resolved. Resolve sets it to the replacement box's text, whose file
        /// ValidateEnvironmentBox has already found to exist.
        /// </summary>
        string resolvedEnvironmentDependency = "";

        #region Event methods

        private void buttonBrowseEnvironments_Click( object sender, EventArgs e )
        {
            TreeNode selectedTreeNode;
            string selectedDependencyPath;
            bool selectedShowAsBinary;

            selectedTreeNode = this.treeViewDependencies.SelectedNode;

            BrokenSceneDependency selectedDependency = ( (BrokenSceneDependency) selectedTreeNode.Tag );
            selectedDependencyPath = selectedDependency.FilePath;
            selectedShowAsBinary = false;            

            // Environment files are browsed only under the Environments subfolder, even though the
            // constructor also accepts the VBS2\Customer\Maps prefix as an environment.
            string environmentsRoot = Path.Combine( Application.StartupPath, "Environments" ) + Path.DirectorySeparatorChar;

            if (FileBrowser.OpenBrowseForAnyEnvironmentFile( environmentsRoot, selectedShowAsBinary,
                ref selectedDependencyPath ))
            {
                if (selectedDependencyPath.StartsWith( environmentsRoot, StringComparison.CurrentCultureIgnoreCase ))
                {
                    textBoxEnvironment.Text = selectedDependencyPath;
                }
                else
                {
                    string message = String.Format( "Filepath must be under root \"{0}\"", environmentsRoot );
                    MessageBox.Show( message, "Filepath not under root" );
                }
            }

            ValidateEnvironmentBox();
        }

        /// <summary>
        /// Overwrites any earlier environment choice, since there is only one environment slot.
        /// </summary>
        private void buttonResolveEnvironment_Click( object sender, EventArgs e )
        {
            resolvedEnvironmentDependency = textBoxEnvironment.Text;
            treeViewDependencies.SelectedNode.BackColor = Color.White;            

            ValidateAllResolved();
        }

        #endregion Event methods

        #endregion Environment Dependencies

        #region Dialog method

        /// <summary>
        /// Applies all recorded mappings to the scene in a fixed order, then saves. The order is:
        /// model properties for characters and objects, the NPC and Selrovel character tables, the
        /// player, scene objects, billboards, and finally the environment. Entries with no mapping
        /// are skipped, so the scene keeps their old paths.
        /// </summary>
        private void buttonOk_Click( object sender, EventArgs e )
        {
            // Holds table keys that are removed only after each foreach over that table has ended,
            // because a dictionary cannot be changed while it is being enumerated. It is cleared
            // after each use, so keys from one pass never leak into the next.
            List<string> keysToRemove = new List<string>();
            
            // characters
            foreach (BrokenSceneDependency characterDependecy in brokenCharacterDependencies)
            {
                // Check the scene dependency is a model property.
                if (characterDependecy.Data is ModelProperty)
                {
                    // Check the scene dependency is character model type.
                    ModelProperty modelProperty = (ModelProperty) characterDependecy.Data;
                    if (modelProperty.TypeModel != ModelProperty.ModelType.Character)
                    {
                        // not a character, so skip this dependency.
                        continue;
                    }

                    // Rebuilds the key the way tree keys were formed: a relative asset path is
                    // rooted at the startup folder, e.g. Characters\a.character becomes that path
                    // under the startup folder, and it must then equal a resolved original
                    // exactly.
                    string originalFilePath = modelProperty.AssetFilePath;
                    if (!Path.IsPathRooted( originalFilePath ))
                    {
                        originalFilePath = Path.Combine( Application.StartupPath, originalFilePath );
                    }

                    // A character that was never resolved in the dialog keeps its current asset.
                    if (!resolvedCharacterDependencies.ContainsKey( originalFilePath ))
                    {
                        continue;
                    }

                    string newFilepath = resolvedCharacterDependencies[ originalFilePath ];

                    String tmpNewFilepath = "";
                    // The asset is stored with a path relative to the startup folder, the same
                    // form the constructor uses for classification.
                    RelativePath.GetPathRelativeToRoot( newFilepath, Application.StartupPath, ref tmpNewFilepath );

                    string extension = Path.GetExtension( tmpNewFilepath );

                    // The extension selects how the asset is read. A .character file is loaded
                    // from disk and stored with an empty Guid, and a .compiledcharacter comes from
                    // the asset manager with its own Guid. With any other extension the model
                    // property is left unchanged.
                    if (extension.EndsWith( ".character" ))
                    {
                        CharacterFile characterFile = CharacterFile.Load( tmpNewFilepath );

                        // Update the model properties.
                        modelProperty.UpdateAsset( characterFile.Name, tmpNewFilepath, Guid.Empty );
                    }
                    else if (extension.EndsWith( ".compiledcharacter" ))
                    {
                        CompiledCharacterFile compiledCharacterFile =
                            AssetManager.Instance.GetCompiledCharacter( tmpNewFilepath );

                        // Update the model properties.
                        modelProperty.UpdateAsset( 
                            compiledCharacterFile.Name, 
                            tmpNewFilepath, 
                            compiledCharacterFile.AssetGuid );
                    }

                    // Marked dirty for every model property that had a mapping, whichever
                    // extension branch ran.
                    sceneFile.IsDirty = true;
                }
            }

            // objects
            foreach (BrokenSceneDependency objectDependecy in brokenObjectDependencies)
            {
                // Check the scene dependency is a model property.
                if (objectDependecy.Data is ModelProperty)
                {
                    // Check the scene dependency is object model type.
                    ModelProperty modelProperty = (ModelProperty) objectDependecy.Data;
                    // Same sequence as the character loop: .object files are loaded from disk, and
                    // .compiledobject files come from the asset manager with their Guid.
                    if (modelProperty.TypeModel != ModelProperty.ModelType.Object)
                    {
                        // not a object, so skip this dependency.
                        continue;
                    }

                    string originalFilePath = modelProperty.AssetFilePath;
                    if (!Path.IsPathRooted( originalFilePath ))
                    {
                        originalFilePath = Path.Combine( Application.StartupPath, originalFilePath );
                    }

                    if (!resolvedObjectDependencies.ContainsKey( originalFilePath ))
                    {
                        continue;
                    }

                    string newFilepath = resolvedObjectDependencies[ originalFilePath ];

                    String tmpNewFilepath = "";
                    RelativePath.GetPathRelativeToRoot( newFilepath, Application.StartupPath, ref tmpNewFilepath );

                    string extension = Path.GetExtension( tmpNewFilepath );
                    if (extension.EndsWith( ".object" ))
                    {
                        ObjectFile objectFile = ObjectFile.Load( tmpNewFilepath );
                        // Update the model properties.
                        modelProperty.UpdateAsset( objectFile.Name, tmpNewFilepath, Guid.Empty );
                    }
                    else if (extension.EndsWith( ".compiledobject" ))
                    {
                        CompiledObjectFile compiledObjectFile =
                            AssetManager.Instance.GetCompiledObject( tmpNewFilepath );

                        // Update the model properties.
                        modelProperty.UpdateAsset( 
                            compiledObjectFile.Name, 
                            tmpNewFilepath, 
                            compiledObjectFile.AssetGuid );
                    }

                    sceneFile.IsDirty = true;
                }
            }
            
            // scenefiles 
            foreach (KeyValuePair<string, string> resolvedCharacter in resolvedCharacterDependencies)
            {
                // combine the path
                // relative path to the Application.Startuppath
                string orgPath = "";
                string newPath = "";
                // Both sides are converted to startup-relative form because they are compared with
                // == against CharacterFilePath. That comparison is ordinal and case-sensitive, so
                // only paths stored in exactly this form match.
                RelativePath.GetPathRelativeToRoot(
                    resolvedCharacter.Key,
                    Application.StartupPath,
                    ref orgPath );

                RelativePath.GetPathRelativeToRoot(
                    resolvedCharacter.Value,
                    Application.StartupPath,
                    ref newPath );

                // A ".p3d" target moves the character from NPCData into SelrovelCharacterData; any
                // other extension keeps it in, or moves it back into, NPCData.
                bool isCompiled = newPath.EndsWith( ".p3d" );

                // go thru the characters
                foreach (KeyValuePair<string, NPCData> kvp in sceneFile.NPCData)
                {
                    // A matching NPC entry either moves to the Selrovel table, keeping its key,
                    // display name, collision, visibility, radar, interaction and transform, or
                    // simply takes the new path.
                    NPCData npcData = kvp.Value;

                    if (npcData.CharacterFilePath == orgPath)
                    {
                        if (isCompiled)
                        {
                            // The key leaves NPCData only after this loop has finished enumerating
                            // it.
                            keysToRemove.Add( kvp.Key );

                            // is compiled
                            SelrovelCharacterData data =
                                new SelrovelCharacterData( 
                                    newPath, 
                                    npcData.DisplayNameStringGuid,
                                    npcData.IsCollidable, 
                                    npcData.IsVisible, 
                                    npcData.RadarDisplay, 
                                    npcData.InteractionDistance );
                            data.Interaction = npcData.Interaction;
                            data.RotationAngles =
                                npcData.RotationAngles;
                            data.Scale =
                                npcData.Scale;
                            data.Translation =
                                npcData.Translation;

                            // Add throws ArgumentException if SelrovelCharacterData already holds
                            // this key, so each key is expected to live in only one of the two
                            // collections.
                            sceneFile.SelrovelCharacterData.Add( kvp.Key, data );

                            continue;
                        }

                        // Setting a property on the stored entry does not change the collection
                        // itself, so the enumeration can continue.
                        sceneFile.NPCData[ kvp.Key ].CharacterFilePath = newPath;
                    }
                }

                // Drops the entries that were copied into the Selrovel table during the pass
                // above.
                foreach (string key in keysToRemove)
                {
                    sceneFile.NPCData.Remove( key );
                }

                keysToRemove.Clear( );

                // Mirror pass. A Selrovel entry on the old path stays in its table and takes the
                // new path when the target is .p3d; otherwise it moves back to NPCData. Entries
                // added by the first pass carry the new path, so they match here only if the old
                // and new paths are equal.
                foreach( KeyValuePair< string, SelrovelCharacterData > kvp in sceneFile.SelrovelCharacterData )
                {
                    SelrovelCharacterData npcData = kvp.Value;

                    if( npcData.CharacterFilePath == orgPath )
                    {
                        if( isCompiled )
                        {
                            sceneFile.SelrovelCharacterData[ kvp.Key ].CharacterFilePath = newPath;
                            continue;
                        }

                        // Deferred for the same reason as above; the Selrovel key is removed once
                        // this loop has ended.
                        keysToRemove.Add( kvp.Key );

                        // should be a character file
                        NPCData data = new NPCData( 
                            newPath, 
                            npcData.DisplayNameStringGuid, 
                            npcData.IsCollidable,
                            npcData.IsVisible,
                            npcData.RadarDisplay,
                            npcData.InteractionDistance );
                        
                        data.Interaction = npcData.Interaction;
                        data.RotationAngles =
                            npcData.RotationAngles;
                        data.Scale =
                            npcData.Scale;
                        data.Translation =
                            npcData.Translation;

                        // NPCData is not being enumerated at this point, so adding to it inside
                        // this loop is allowed; the matching SelrovelCharacterData keys are removed
                        // afterwards.
                        sceneFile.NPCData.Add( kvp.Key, data );
                    }
                }

                foreach( string key in keysToRemove )
                {
                    sceneFile.SelrovelCharacterData.Remove( key );
                }

                keysToRemove.Clear( );
            }

            // player
            string player = "";
            // The player is looked up with the same rooted key form as the model properties. An
            // unresolved player path is left as it was.
            if (!Path.IsPathRooted( sceneFile.PlayerCharacterData.CharacterFilePath ))
            {
                player = Path.Combine( Application.StartupPath, sceneFile.PlayerCharacterData.CharacterFilePath );
            }
            else
            {
                player = sceneFile.PlayerCharacterData.CharacterFilePath;
            }

            if (resolvedCharacterDependencies.ContainsKey( player ))
            {
                string value = resolvedCharacterDependencies[ player ];
                string tmp = "";

                RelativePath.GetPathRelativeToRoot(
                    value,
                    Application.StartupPath,
                    ref tmp );

                // Stored back in startup-relative form, like every other path this handler writes.
                sceneFile.PlayerCharacterData.CharacterFilePath = tmp;
                sceneFile.IsDirty = true;
            }

            // scene objects
            foreach (KeyValuePair<string, ObjectData> kvp in sceneFile.ObjectData)
            {
                string objectFilePath = "";
                // Object paths are rooted by testing whether the text already contains the startup
                // folder, not by IsPathRooted as above. A path without it is combined with the
                // startup folder before the lookup.
                if (!kvp.Value.ObjectFilePath.Contains( Application.StartupPath ))
                {
                    objectFilePath = Path.Combine( Application.StartupPath, kvp.Value.ObjectFilePath );
                }
                else
                {
                    objectFilePath = kvp.Value.ObjectFilePath;
                }

                if (!resolvedObjectDependencies.ContainsKey( objectFilePath ))
                {
                    continue;
                }

                string objectNewFilePath = resolvedObjectDependencies[ objectFilePath ];
                string tmpNewResolvePath = "";
                RelativePath.GetPathRelativeToRoot(
                    objectNewFilePath, 
                    Application.StartupPath, 
                    ref tmpNewResolvePath );
                // Changing the value's property leaves the dictionary itself unchanged, so this
                // loop needs no deferred removal.
                kvp.Value.ObjectFilePath = tmpNewResolvePath;
                sceneFile.IsDirty = true;
            }

            foreach (KeyValuePair<string, BillboardData> kvp in sceneFile.BillboardData)
            {
                string billboardFilePath = "";
                // Billboards use the same contains-the-startup-folder test as objects to build the
                // lookup key.
                if (!kvp.Value.BillboardFilePath.Contains( Application.StartupPath ))
                {
                    billboardFilePath = Path.Combine( Application.StartupPath, kvp.Value.BillboardFilePath );
                }
                else
                {
                    billboardFilePath = kvp.Value.BillboardFilePath;
                }

                if (!resolvedBillboardDependencies.ContainsKey( billboardFilePath ))
                {
                    continue;
                }

                string billboardNewFilePath = resolvedBillboardDependencies[ billboardFilePath ];
                string tmpNewResolvePath = "";
                RelativePath.GetPathRelativeToRoot(
                    billboardNewFilePath, 
                    Application.StartupPath, 
                    ref tmpNewResolvePath );
                kvp.Value.BillboardFilePath = tmpNewResolvePath;
                sceneFile.IsDirty = true;
            }

            // environments
            if (brokenEnvironmentDependency != null)
            {
                // OK can only be clicked with a non-empty environment choice when an environment
                // is broken, so the relative form of that choice replaces the scene's environment
                // path.
                string newEnvPath = "";
                RelativePath.GetPathRelativeToRoot(
                    resolvedEnvironmentDependency, 
                    Application.StartupPath, 
                    ref newEnvPath );

                sceneFile.EnvironmentData.EnvironmentFilePath = newEnvPath;
                sceneFile.IsDirty = true;
            }

            // save the scenefile
            sceneFile.Save(sceneFile.PathName);

            // Set only after Save returns, so the caller sees OK only once the scene has been
            // written.
            this.DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click( object sender, EventArgs e )
        {
            // Closes with Cancel. The recorded mappings are dropped along with the dialog, and the
            // scene is neither changed nor saved by it.
            DialogResult = DialogResult.Cancel;
        }
        
        /// <summary>
        /// Each of these handlers moves the caret to the end of its box, so a long path shows its
        /// file name end in the narrow read-only field.
        /// </summary>
        private void textBoxEnvironment_TextChanged( object sender, EventArgs e )
        {
            textBoxEnvironment.SelectionStart = textBoxEnvironment.Text.Length;            
        }

        private void textBoxObjectFilePath_TextChanged( object sender, EventArgs e )
        {
            textBoxObjectFilePath.SelectionStart = textBoxObjectFilePath.Text.Length;
        }

        private void textBoxCharacterFilePath_TextChanged( object sender, EventArgs e )
        {
            textBoxCharacterFilePath.SelectionStart = textBoxCharacterFilePath.Text.Length;
        }

        private void textBoxOrigCharacterFilepath_TextChanged( object sender, EventArgs e )
        {
            textBoxOrigCharacterFilepath.SelectionStart = textBoxOrigCharacterFilepath.Text.Length;
        }

        private void textBoxOrigObjectFilepath_TextChanged( object sender, EventArgs e )
        {
            textBoxOrigObjectFilepath.SelectionStart = textBoxOrigObjectFilepath.Text.Length;
        }

        private void textBoxOrigEnvironment_TextChanged( object sender, EventArgs e )
        {
            textBoxOrigEnvironment.SelectionStart = textBoxOrigEnvironment.Text.Length;
        }

        #endregion Dialog method

        /// <summary>
        /// Holds a name with an original and a new file path; all three are set by the constructor
        /// and exposed as plain read-write properties.
        /// </summary>
        private class ResolvedDependancy
        {
            public ResolvedDependancy( string name, string originalFilePath, string newFilePath )
            {
                Name = name;
                OriginalFilePath = originalFilePath;
                NewFilePath = newFilePath;
            }

            #region Properties

            public string Name
            {
                get { return this.name; }
                set { name = value; }
            }

            public string OriginalFilePath
            {
                get { return originalFilePath; }
                set { originalFilePath = value; }
            }

            public string NewFilePath
            {
                get { return newFilePath; }
                set { newFilePath = value; }
            }

            #endregion
            
            private string name;
            private string originalFilePath;
            private string newFilePath;
        }
    }
}
