using System;
using System.Windows.Forms;
using Dratavex.IO;

namespace JalleNix
{
    partial class MissingVariablesForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MissingVariablesForm));
            this.radioButtonTextType = new Dratavex.Theme.RadioButton();
            this.radioButtonWholeNumberType = new Dratavex.Theme.RadioButton();
            this.radioButtonDecimalNumberType = new Dratavex.Theme.RadioButton();
            this.buttonDeleteReferences = new Dratavex.Theme.Button();
            this.labelScope = new Dratavex.Theme.Label();
            this.radioButtonJourneyScope = new Dratavex.Theme.RadioButton();
            this.radioButtonSceneScope = new Dratavex.Theme.RadioButton();
            this.buttonCreateVariable = new Dratavex.Theme.Button();
            this.labelType = new Dratavex.Theme.Label();
            this.panelScope = new Dratavex.Theme.Panel();
            this.panelType = new Dratavex.Theme.Panel();
            this.textBoxImport = new Dratavex.Theme.TextBox();
            this.labelImportInfo = new Dratavex.Theme.Label();
            
            this.panelType.SuspendLayout();
            this.panelScope.SuspendLayout();
            this.SuspendLayout();

            //buttonDeleteReferences
            this.buttonDeleteReferences.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonDeleteReferences.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDeleteReferences.ForeColor = System.Drawing.Color.Ivory;
            this.buttonDeleteReferences.Location = new System.Drawing.Point(176, 203);
            this.buttonDeleteReferences.Name = "buttonDeleteReferences";
            this.buttonDeleteReferences.Size = new System.Drawing.Size(155, 25);
            this.buttonDeleteReferences.TabIndex = 0;
            this.buttonDeleteReferences.Text = "Delete References";
            this.buttonDeleteReferences.UseVisualStyleBackColor = true;
            this.buttonDeleteReferences.Click += new System.EventHandler(this.button1_Click);

            //buttonCreateVariable
            this.buttonCreateVariable.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCreateVariable.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCreateVariable.ForeColor = System.Drawing.Color.Ivory;
            this.buttonCreateVariable.Location = new System.Drawing.Point(11, 203);
            this.buttonCreateVariable.Name = "buttonCreateVariable";
            this.buttonCreateVariable.Enabled = false;
            this.buttonCreateVariable.Size = new System.Drawing.Size(159, 25);
            this.buttonCreateVariable.TabIndex = 1;
            this.buttonCreateVariable.Text = "Create Variable";
            this.buttonCreateVariable.UseVisualStyleBackColor = true;
            this.buttonCreateVariable.Click += new System.EventHandler(this.button2_Click);

            //labelScope
            this.labelScope.AutoSize = true;
            this.labelScope.ForeColor = System.Drawing.Color.Ivory;
            this.labelScope.Location = new System.Drawing.Point(5, 10);
            this.labelScope.Name = "labelScope";
            this.labelScope.Size = new System.Drawing.Size(41, 13);
            this.labelScope.TabIndex = 4;
            this.labelScope.Text = "Scope:";
 
            //radioButtonJourneyScope
            this.radioButtonJourneyScope.AutoSize = true;
            this.radioButtonJourneyScope.ForeColor = System.Drawing.Color.Ivory;
            this.radioButtonJourneyScope.Location = new System.Drawing.Point(46, 8);
            this.radioButtonJourneyScope.Name = "radioButtonJourneyScope";
            this.radioButtonJourneyScope.Size = new System.Drawing.Size(62, 17);
            this.radioButtonJourneyScope.TabIndex = 2;
            this.radioButtonJourneyScope.TabStop = true;
            this.radioButtonJourneyScope.Text = "Journey";
            this.radioButtonJourneyScope.UseVisualStyleBackColor = true;
            this.radioButtonJourneyScope.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
 
            //radioButtonSceneScope
            this.radioButtonSceneScope.AutoSize = true;
            this.radioButtonSceneScope.ForeColor = System.Drawing.Color.Ivory;
            this.radioButtonSceneScope.Location = new System.Drawing.Point(110, 8);
            this.radioButtonSceneScope.Name = "radioButtonSceneScope";
            this.radioButtonSceneScope.Size = new System.Drawing.Size(56, 17);
            this.radioButtonSceneScope.TabIndex = 3;
            this.radioButtonSceneScope.TabStop = true;
            this.radioButtonSceneScope.Text = "Scene";
            this.radioButtonSceneScope.UseVisualStyleBackColor = true;
            this.radioButtonSceneScope.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
 
            //radioButtonTextType
            this.radioButtonTextType.AutoSize = true;
            this.radioButtonTextType.ForeColor = System.Drawing.Color.Ivory;
            this.radioButtonTextType.Location = new System.Drawing.Point(46, 10);
            this.radioButtonTextType.Name = "radioButtonTextType";
            this.radioButtonTextType.Size = new System.Drawing.Size(46, 17);
            this.radioButtonTextType.TabIndex = 4;
            this.radioButtonTextType.TabStop = true;
            this.radioButtonTextType.Text = "Text";
            this.radioButtonTextType.UseVisualStyleBackColor = true;
            this.radioButtonTextType.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
 
            //radioButtonWholeNumberType
            this.radioButtonWholeNumberType.AutoSize = true;
            this.radioButtonWholeNumberType.ForeColor = System.Drawing.Color.Ivory;
            this.radioButtonWholeNumberType.Location = new System.Drawing.Point(110, 10);
            this.radioButtonWholeNumberType.Name = "radioButtonWholeNumberType";
            this.radioButtonWholeNumberType.Size = new System.Drawing.Size(96, 17);
            this.radioButtonWholeNumberType.TabIndex = 5;
            this.radioButtonWholeNumberType.TabStop = true;
            this.radioButtonWholeNumberType.Text = "Whole Number";
            this.radioButtonWholeNumberType.UseVisualStyleBackColor = true;
            this.radioButtonWholeNumberType.CheckedChanged += new System.EventHandler(this.radioButton4_CheckedChanged);
 
            //radioButtonDecimalNumberType
            this.radioButtonDecimalNumberType.AutoSize = true;
            this.radioButtonDecimalNumberType.ForeColor = System.Drawing.Color.Ivory;
            this.radioButtonDecimalNumberType.Location = new System.Drawing.Point(214, 10);
            this.radioButtonDecimalNumberType.Name = "radioButtonDecimalNumberType";
            this.radioButtonDecimalNumberType.Size = new System.Drawing.Size(103, 17);
            this.radioButtonDecimalNumberType.TabIndex = 6;
            this.radioButtonDecimalNumberType.TabStop = true;
            this.radioButtonDecimalNumberType.Text = "Decimal Number";
            this.radioButtonDecimalNumberType.UseVisualStyleBackColor = true;
            this.radioButtonDecimalNumberType.CheckedChanged += new System.EventHandler(this.radioButton5_CheckedChanged);

            //panelType
            this.panelType.Controls.Add(this.labelType);
            this.panelType.Controls.Add(this.radioButtonTextType);
            this.panelType.Controls.Add(this.radioButtonWholeNumberType);
            this.panelType.Controls.Add(this.radioButtonDecimalNumberType);
            this.panelType.Location = new System.Drawing.Point(13, 154);
            this.panelType.Name = "panelType";
            this.panelType.Size = new System.Drawing.Size(318, 35);
            this.panelType.TabIndex = 8;
            
            //labelType
            this.labelType.AutoSize = true;
            this.labelType.ForeColor = System.Drawing.Color.Ivory;
            this.labelType.Location = new System.Drawing.Point(5, 10);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(34, 13);
            this.labelType.TabIndex = 5;
            this.labelType.Text = "Type:";
            
            //panelScope
            this.panelScope.Controls.Add(this.labelScope);
            this.panelScope.Controls.Add(this.radioButtonJourneyScope);
            this.panelScope.Controls.Add(this.radioButtonSceneScope);
            this.panelScope.ForeColor = System.Drawing.Color.Ivory;
            this.panelScope.Location = new System.Drawing.Point(13, 115);
            this.panelScope.Name = "panelScope";
            this.panelScope.Size = new System.Drawing.Size(318, 33);
            this.panelScope.TabIndex = 7;

            //textBoxImport
            this.textBoxImport.BackColor = System.Drawing.Color.White;
            this.textBoxImport.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxImport.Location = new System.Drawing.Point(13, 83);
            this.textBoxImport.Name = "textBoxImport";
            this.textBoxImport.ReadOnly = true;
            this.textBoxImport.Size = new System.Drawing.Size(318, 26);
            this.textBoxImport.TabIndex = 10;
            this.textBoxImport.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            
            //labelImportInfo
            this.labelImportInfo.AutoSize = true;
            this.labelImportInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.labelImportInfo.Location = new System.Drawing.Point(12, 9);
            this.labelImportInfo.Name = "labelImportInfo";
            this.labelImportInfo.Size = new System.Drawing.Size(328, 64);
            this.labelImportInfo.TabIndex = 11;
            this.labelImportInfo.Text = resources.GetString("labelImportInfo.Text");

            // 
            // MissingVariablesForm
            // 
            this.ControlBox = false;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(59, 59, 59);
            this.Text = "Missing Variable";
            this.ClientSize = new System.Drawing.Size(343, 238);

            this.Controls.Add(this.labelImportInfo);
            this.Controls.Add(this.textBoxImport);
            this.Controls.Add(this.panelType);
            this.Controls.Add(this.panelScope);
            this.Controls.Add(this.buttonCreateVariable);
            this.Controls.Add(this.buttonDeleteReferences);

            this.Name = "MissingVariablesForm";

            this.panelType.ResumeLayout(false);
            this.panelType.PerformLayout();
            this.panelScope.ResumeLayout(false);
            this.panelScope.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion


        public Dratavex.IO.SceneFile sceneFile;
        public Dratavex.IO.LearningJourneyFile journeyFile;
        private Dratavex.Theme.Button buttonDeleteReferences;
        private Dratavex.Theme.Button buttonCreateVariable;
        private Dratavex.Theme.RadioButton radioButtonTextType;
        private Dratavex.Theme.RadioButton radioButtonWholeNumberType;
        private Dratavex.Theme.RadioButton radioButtonDecimalNumberType;
        private Dratavex.Theme.Panel panelType;
        private Dratavex.Theme.Label labelType;
        private Dratavex.Theme.Panel panelScope;
        private Dratavex.Theme.Label labelScope;
        private Dratavex.Theme.RadioButton radioButtonJourneyScope;
        private Dratavex.Theme.RadioButton radioButtonSceneScope;
        private Dratavex.Theme.TextBox textBoxImport;
        private Dratavex.Theme.Label labelImportInfo;

        private void radioButton1_CheckedChanged(object sender, EventArgs e)   
        {  
            UpdateRadioButtons();
        }  

         private void radioButton2_CheckedChanged(object sender, EventArgs e)  
        {  
            UpdateRadioButtons();
        }  

         private void radioButton3_CheckedChanged(object sender, EventArgs e)  
        {  
            UpdateRadioButtons();
        }  

         private void radioButton4_CheckedChanged(object sender, EventArgs e)  
        {  
            UpdateRadioButtons();
        }  

         private void radioButton5_CheckedChanged(object sender, EventArgs e)  
        {  
            UpdateRadioButtons();
        }  

        private void UpdateRadioButtons()
        {
            if(this.radioButtonJourneyScope.Checked)
            {
                this.radioButtonSceneScope.Checked = false;
            }
            if(this.radioButtonSceneScope.Checked)
            {
                this.radioButtonJourneyScope.Checked = false;               
            }


            if(this.radioButtonTextType.Checked)
            {
                this.radioButtonWholeNumberType.Checked = false;            
                this.radioButtonDecimalNumberType.Checked = false;            
            }
            else if(this.radioButtonWholeNumberType.Checked)
            {
                this.radioButtonTextType.Checked = false;            
                this.radioButtonDecimalNumberType.Checked = false;            
            }
            else if(this.radioButtonDecimalNumberType.Checked)
            {
                this.radioButtonTextType.Checked = false;            
                this.radioButtonWholeNumberType.Checked = false;            
            }

            if ((this.radioButtonJourneyScope.Checked || this.radioButtonSceneScope.Checked) &&
                (this.radioButtonTextType.Checked || this.radioButtonWholeNumberType.Checked || this.radioButtonDecimalNumberType.Checked))
            {
                this.buttonCreateVariable.Enabled = true;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.sceneFile.NodeData.ForEach((LogicNodeSaveData data) =>
            {
                data.Properties.ForEach((property) =>
                {
                    var variableProperty = property as VariableProperty;

                    if(variableProperty == null)
                    {
                        return;
                    }
                    if(variableProperty.VariableName == this.textBoxImport.Text)
                    {
                        variableProperty.VariableName = "";
                    }
                });
            });
            this.DialogResult = DialogResult.OK;
        }
        
        private void button2_Click(object sender, EventArgs e)
        {   
  
            LogicVariableData.ContextType context;
            
            if(this.radioButtonJourneyScope.Checked)
            {
                context = LogicVariableData.ContextType.Journey;
            }
            else
            {
                context = LogicVariableData.ContextType.Scene;
            }

            LogicVariableData.VariableType type;
            
            if(this.radioButtonTextType.Checked)
            {
                type = LogicVariableData.VariableType.Text;
            }
            else if(this.radioButtonWholeNumberType.Checked)
            {

                type = LogicVariableData.VariableType.WholeNumber;
            }
            else
            {
                type = LogicVariableData.VariableType.DecimalNumber;
            }

            LogicVariableData logicVariableData = new LogicVariableData(context, this.textBoxImport.Text,type);
        
            if(this.radioButtonJourneyScope.Checked)
            {
                journeyFile.LogicVariables.Add(logicVariableData);
            }
            else
            {
                sceneFile.LogicVariables.Add(logicVariableData);
            }

            this.DialogResult = DialogResult.OK;
        }
    }
}
