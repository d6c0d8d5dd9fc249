/*
 * Edits one multiple-choice interaction. On load, the dialog either reads an existing interaction
 * from the interaction manager or creates a new one with a single question and a default layout.
 * The question list box holds the order of the questions, while a dictionary keyed by the same
 * names holds each question's text and answers. The text box handlers write into the entry for the
 * selected name and then re-check whether OK may be enabled. CreateMCQData rebuilds the
 * interaction's question pages from the list, and it runs before OK, Edit Layout and Auto Generate
 * Layout. The layout code registers each default control's GUID in ControlIDs, then
 * AutoGenerateLayout finds those controls by key and gives them fixed bounds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Dratavex.IO;
using Dratavex.Forms;

namespace JalleNix
{
	/// <summary>
	/// Form for creating/editing MCQ Interactions. Also allows user to edit layoutData and generate a default layout
	/// </summary>
	public class MCQInteractionForm : Dratavex.Theme.Form
	{
		#region Member Definitions

		private System.ComponentModel.IContainer components;
		private Dratavex.Theme.Button buttonOK;
		private Dratavex.Theme.Button buttonCancel;
		private Dratavex.Theme.GroupBox groupBoxGeneral;
		private Dratavex.Theme.GroupBox groupBoxQuestions;
		private ListBox listBoxQuestions;
		private Dratavex.Theme.GroupBox groupBoxQuestionDetails;
		private Dratavex.Theme.ComboBox comboBoxNumberOfAnswers;
		private Dratavex.Theme.TextBox textBoxQuestionText;
		private Dratavex.Theme.Label labelQuestionText;
		private Dratavex.Theme.TextBox textBoxIncorrectAnswer2;
		private Dratavex.Theme.Label labelIncorrectAnswer2;
		private Dratavex.Theme.TextBox textBoxIncorrectAnswer1;
		private Dratavex.Theme.Label labelIncorrectAnswer1;
		private Dratavex.Theme.TextBox textBoxCorrectAnswer;
		private Dratavex.Theme.Label labelCorrectAnswer;
		private Dratavex.Theme.Label labelNumberOfAnswer;
		private Dratavex.Theme.TextBox textBoxIncorrectAnswer3;
		private Dratavex.Theme.Label labelIncorrectAnswer3;
		private Dratavex.Theme.CheckBox checkBoxRandomOrderAnswers;
		private Dratavex.Theme.CheckBox checkBoxRandomOrderQuestions;
		private Dratavex.Theme.Button buttonMoveQuestionDown;
		private Dratavex.Theme.Button buttonMoveQuestionUp;
		private Dratavex.Theme.Button buttonDelete;
		private Dratavex.Theme.Button buttonAdd;
		private Dratavex.Theme.Button buttonRename;
		private Dratavex.Theme.TextBox textBoxIncorrectAnswer4;
		private Dratavex.Theme.Label labelIncorrectAnswer4;
		private Dratavex.Theme.Button buttonEditLayout;
		private Dratavex.Theme.Button buttonGenerateLayout;

		/// <summary>
		/// Used to look the interaction up in the manager, appended to the dialog caption on load
		/// and passed to the layout editor.
		/// </summary>
		private string interactionName;
		private Guid currentLocaleGuid;
		private LocalisedStringTable localisedStringTable;
		private InteractionManager interactionManager;
		private MCQInteractionData interactionData;
		/// <summary>
		/// Every item in listBoxQuestions must have an entry here under the same string, because
		/// the handlers index it without checking; the list box, not this dictionary, gives the
		/// question order.
		/// </summary>
		private Dictionary<string, MCQQuestionFormData> questionData;
		/// <summary>
		/// The strings of deleted questions stay registered until OK, so a Cancel leaves the string
		/// table as it was.
		/// </summary>
		private List<MCQQuestionFormData> deletedQuestions = new List<MCQQuestionFormData>();
		/// <summary>
		/// Set when the layout editor returns OK and at the end of every AutoGenerateLayout run,
		/// which includes the one made by CreateDefaultLayout during load; Cancel asks for
		/// confirmation while it is true.
		/// </summary>
		private bool layoutChanged;
		/// <summary>
		/// Index 0 is the correct answer and indexes 1 to 4 are the incorrect ones, matching the
		/// indexes of each question's AnswerText list.
		/// </summary>
		private List<TextBox> answerTextBoxes;

		// Constants for laying controls out.
		private readonly int backgroundX;
		private readonly int backgroundY;
		private readonly int backgroundWidth;
		private readonly int backgroundHeight;

		private readonly int questionTextX;
		private readonly int questionTextY;
		private readonly int questionTextWidth;
		private readonly int questionTextHeight;

		/// <summary>
		/// Button n (counting from 0) is placed at firstButtonY + (buttonGap + buttonHeight) * n,
		/// so the third button sits at 496 + 47 * 2 = 590.
		/// </summary>
		private readonly int firstButtonX;
		private readonly int firstButtonY;
		private readonly int buttonWidth;
		private readonly int buttonHeight;
		private readonly int buttonGap;

		/// <summary>
		/// With width 0, AutoGenerateLayout centres the thumbnail on x = 138 + (0 / 2 - 128 / 2) =
		/// 74.
		/// </summary>
		private readonly int displayNameX;
		private readonly int displayNameY;
		private readonly int displayNameWidth;
		private readonly int displayNameHeight;

		private readonly int thumbnailY;
		private readonly int thumbnailWidth;
		private readonly int thumbnailHeight;

		/// <summary>
		/// At 0, each button's text box gets exactly the same bounds as its button.
		/// </summary>
		private readonly int buttonTextIndentX;

		#endregion

		/// <summary>
		/// Only stores the collaborators and the layout constants; the question data is read later,
		/// in the Load handler.
		/// </summary>
		public MCQInteractionForm( Guid currentLocaleGuid, LocalisedStringTable localisedStringTable,
			InteractionManager interactionManager, string interactionName )
		{
			InitializeComponent();

			this.currentLocaleGuid = currentLocaleGuid;
			this.localisedStringTable = localisedStringTable;
			this.interactionManager = interactionManager;
			this.interactionName = interactionName;
			questionData = new Dictionary<string, MCQQuestionFormData>();

			// The positions of the default MCQ layout (Dratavex.IO.Layout).
			backgroundX = 0;
			backgroundY = 230;
			backgroundWidth = 1024;
			backgroundHeight = 512;

			questionTextX = 318;
			questionTextY = 254;
			questionTextWidth = 680;
			questionTextHeight = 200;

			firstButtonX = 30;
			firstButtonY = 496;
			buttonWidth = 960;
			buttonHeight = 45;
			buttonGap = 2;

			displayNameX = 138;
			displayNameY = 430;
			displayNameWidth = 0;
			displayNameHeight = 0;

			thumbnailY = 280;
			thumbnailWidth = 128;
			thumbnailHeight = 128;

			buttonTextIndentX = 0;
		}

		/// <summary>
		/// Called after the component has ben disposed
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The number-of-answers combo box holds the strings "2" to "5", which is why the handlers
		/// parse its selection with int.TryParse.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MCQInteractionForm));
			this.buttonOK = new Dratavex.Theme.Button();
			this.buttonCancel = new Dratavex.Theme.Button();
			this.groupBoxGeneral = new Dratavex.Theme.GroupBox();
			this.checkBoxRandomOrderAnswers = new Dratavex.Theme.CheckBox();
			this.checkBoxRandomOrderQuestions = new Dratavex.Theme.CheckBox();
			this.groupBoxQuestions = new Dratavex.Theme.GroupBox();
			this.buttonRename = new Dratavex.Theme.Button();
			this.buttonMoveQuestionDown = new Dratavex.Theme.Button();
			this.buttonMoveQuestionUp = new Dratavex.Theme.Button();
			this.buttonDelete = new Dratavex.Theme.Button();
			this.buttonAdd = new Dratavex.Theme.Button();
			this.listBoxQuestions = new System.Windows.Forms.ListBox();
			this.groupBoxQuestionDetails = new Dratavex.Theme.GroupBox();
			this.labelNumberOfAnswer = new Dratavex.Theme.Label();
			this.comboBoxNumberOfAnswers = new Dratavex.Theme.ComboBox();
			this.textBoxQuestionText = new Dratavex.Theme.TextBox();
			this.labelQuestionText = new Dratavex.Theme.Label();
			this.textBoxIncorrectAnswer2 = new Dratavex.Theme.TextBox();
			this.labelIncorrectAnswer2 = new Dratavex.Theme.Label();
			this.textBoxIncorrectAnswer1 = new Dratavex.Theme.TextBox();
			this.labelIncorrectAnswer1 = new Dratavex.Theme.Label();
			this.textBoxCorrectAnswer = new Dratavex.Theme.TextBox();
			this.labelCorrectAnswer = new Dratavex.Theme.Label();
			this.textBoxIncorrectAnswer3 = new Dratavex.Theme.TextBox();
			this.labelIncorrectAnswer3 = new Dratavex.Theme.Label();
			this.textBoxIncorrectAnswer4 = new Dratavex.Theme.TextBox();
			this.labelIncorrectAnswer4 = new Dratavex.Theme.Label();
			this.buttonEditLayout = new Dratavex.Theme.Button();
			this.buttonGenerateLayout = new Dratavex.Theme.Button();
			this.groupBoxGeneral.SuspendLayout();
			this.groupBoxQuestions.SuspendLayout();
			this.groupBoxQuestionDetails.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOK.ForeColor = System.Drawing.Color.Black;
			this.buttonOK.Location = new System.Drawing.Point(573, 507);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 5;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.ForeColor = System.Drawing.Color.Black;
			this.buttonCancel.Location = new System.Drawing.Point(654, 507);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 6;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// groupBoxGeneral
			// 
			this.groupBoxGeneral.Controls.Add(this.checkBoxRandomOrderAnswers);
			this.groupBoxGeneral.Controls.Add(this.checkBoxRandomOrderQuestions);
			this.groupBoxGeneral.ForeColor = System.Drawing.Color.Black;
			this.groupBoxGeneral.Location = new System.Drawing.Point(12, 12);
			this.groupBoxGeneral.Name = "groupBoxGeneral";
			this.groupBoxGeneral.Size = new System.Drawing.Size(720, 84);
			this.groupBoxGeneral.TabIndex = 0;
			this.groupBoxGeneral.TabStop = false;
			this.groupBoxGeneral.Text = "General";
			// 
			// checkBoxRandomOrderAnswers
			// 
			this.checkBoxRandomOrderAnswers.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.checkBoxRandomOrderAnswers.FlatAppearance.CheckedBackColor = System.Drawing.Color.Black;
			this.checkBoxRandomOrderAnswers.ForeColor = System.Drawing.Color.Black;
			this.checkBoxRandomOrderAnswers.Location = new System.Drawing.Point(6, 46);
			this.checkBoxRandomOrderAnswers.Name = "checkBoxRandomOrderAnswers";
			this.checkBoxRandomOrderAnswers.Size = new System.Drawing.Size(233, 24);
			this.checkBoxRandomOrderAnswers.TabIndex = 1;
			this.checkBoxRandomOrderAnswers.Text = "Present answers in random order";
			this.checkBoxRandomOrderAnswers.UseVisualStyleBackColor = true;
			// 
			// checkBoxRandomOrderQuestions
			// 
			this.checkBoxRandomOrderQuestions.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.checkBoxRandomOrderQuestions.FlatAppearance.CheckedBackColor = System.Drawing.Color.Black;
			this.checkBoxRandomOrderQuestions.ForeColor = System.Drawing.Color.Black;
			this.checkBoxRandomOrderQuestions.Location = new System.Drawing.Point(6, 20);
			this.checkBoxRandomOrderQuestions.Name = "checkBoxRandomOrderQuestions";
			this.checkBoxRandomOrderQuestions.Size = new System.Drawing.Size(233, 24);
			this.checkBoxRandomOrderQuestions.TabIndex = 0;
			this.checkBoxRandomOrderQuestions.Text = "Present questions in random order";
			this.checkBoxRandomOrderQuestions.UseVisualStyleBackColor = true;
			// 
			// groupBoxQuestions
			// 
			this.groupBoxQuestions.Controls.Add(this.buttonRename);
			this.groupBoxQuestions.Controls.Add(this.buttonMoveQuestionDown);
			this.groupBoxQuestions.Controls.Add(this.buttonMoveQuestionUp);
			this.groupBoxQuestions.Controls.Add(this.buttonDelete);
			this.groupBoxQuestions.Controls.Add(this.buttonAdd);
			this.groupBoxQuestions.Controls.Add(this.listBoxQuestions);
			this.groupBoxQuestions.ForeColor = System.Drawing.Color.Black;
			this.groupBoxQuestions.Location = new System.Drawing.Point(12, 102);
			this.groupBoxQuestions.Name = "groupBoxQuestions";
			this.groupBoxQuestions.Size = new System.Drawing.Size(210, 400);
			this.groupBoxQuestions.TabIndex = 1;
			this.groupBoxQuestions.TabStop = false;
			this.groupBoxQuestions.Text = "Questions";
			// 
			// buttonRename
			// 
			this.buttonRename.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonRename.BackgroundImage")));
			this.buttonRename.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.buttonRename.Location = new System.Drawing.Point(169, 360);
			this.buttonRename.Name = "buttonRename";
			this.buttonRename.Size = new System.Drawing.Size(34, 34);
			this.buttonRename.TabIndex = 5;
			this.buttonRename.UseVisualStyleBackColor = true;
			this.buttonRename.Click += new System.EventHandler(this.buttonRename_Click);
			// 
			// buttonMoveQuestionDown
			// 
			this.buttonMoveQuestionDown.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonMoveQuestionDown.BackgroundImage")));
			this.buttonMoveQuestionDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.buttonMoveQuestionDown.Location = new System.Drawing.Point(129, 360);
			this.buttonMoveQuestionDown.Name = "buttonMoveQuestionDown";
			this.buttonMoveQuestionDown.Size = new System.Drawing.Size(34, 34);
			this.buttonMoveQuestionDown.TabIndex = 4;
			this.buttonMoveQuestionDown.UseVisualStyleBackColor = true;
			this.buttonMoveQuestionDown.Click += new System.EventHandler(this.buttonMoveQuestionDown_Click);
			// 
			// buttonMoveQuestionUp
			// 
			this.buttonMoveQuestionUp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonMoveQuestionUp.BackgroundImage")));
			this.buttonMoveQuestionUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.buttonMoveQuestionUp.Location = new System.Drawing.Point(89, 360);
			this.buttonMoveQuestionUp.Name = "buttonMoveQuestionUp";
			this.buttonMoveQuestionUp.Size = new System.Drawing.Size(34, 34);
			this.buttonMoveQuestionUp.TabIndex = 3;
			this.buttonMoveQuestionUp.UseVisualStyleBackColor = true;
			this.buttonMoveQuestionUp.Click += new System.EventHandler(this.buttonMoveQuestionUp_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonDelete.BackgroundImage")));
			this.buttonDelete.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.buttonDelete.Location = new System.Drawing.Point(45, 360);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(34, 34);
			this.buttonDelete.TabIndex = 2;
			this.buttonDelete.UseVisualStyleBackColor = true;
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// buttonAdd
			// 
			this.buttonAdd.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonAdd.BackgroundImage")));
			this.buttonAdd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.buttonAdd.Location = new System.Drawing.Point(6, 360);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(34, 34);
			this.buttonAdd.TabIndex = 1;
			this.buttonAdd.UseVisualStyleBackColor = true;
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// listBoxQuestions
			// 
			this.listBoxQuestions.FormattingEnabled = true;
			this.listBoxQuestions.Location = new System.Drawing.Point(6, 19);
			this.listBoxQuestions.Name = "listBoxQuestions";
			this.listBoxQuestions.Size = new System.Drawing.Size(197, 329);
			this.listBoxQuestions.TabIndex = 0;
			this.listBoxQuestions.SelectedIndexChanged += new System.EventHandler(this.listBoxQuestions_SelectedIndexChanged);
			// 
			// groupBoxQuestionDetails
			// 
			this.groupBoxQuestionDetails.Controls.Add(this.textBoxIncorrectAnswer4);
			this.groupBoxQuestionDetails.Controls.Add(this.labelIncorrectAnswer4);
			this.groupBoxQuestionDetails.Controls.Add(this.textBoxIncorrectAnswer3);
			this.groupBoxQuestionDetails.Controls.Add(this.labelIncorrectAnswer3);
			this.groupBoxQuestionDetails.Controls.Add(this.textBoxIncorrectAnswer2);
			this.groupBoxQuestionDetails.Controls.Add(this.labelIncorrectAnswer2);
			this.groupBoxQuestionDetails.Controls.Add(this.textBoxIncorrectAnswer1);
			this.groupBoxQuestionDetails.Controls.Add(this.labelIncorrectAnswer1);
			this.groupBoxQuestionDetails.Controls.Add(this.textBoxCorrectAnswer);
			this.groupBoxQuestionDetails.Controls.Add(this.labelCorrectAnswer);
			this.groupBoxQuestionDetails.Controls.Add(this.labelNumberOfAnswer);
			this.groupBoxQuestionDetails.Controls.Add(this.comboBoxNumberOfAnswers);
			this.groupBoxQuestionDetails.Controls.Add(this.textBoxQuestionText);
			this.groupBoxQuestionDetails.Controls.Add(this.labelQuestionText);
			this.groupBoxQuestionDetails.ForeColor = System.Drawing.Color.Black;
			this.groupBoxQuestionDetails.Location = new System.Drawing.Point(228, 102);
			this.groupBoxQuestionDetails.Name = "groupBoxQuestionDetails";
			this.groupBoxQuestionDetails.Size = new System.Drawing.Size(504, 400);
			this.groupBoxQuestionDetails.TabIndex = 2;
			this.groupBoxQuestionDetails.TabStop = false;
			this.groupBoxQuestionDetails.Text = "Question details";
			// 
			// labelNumberOfAnswer
			// 
			this.labelNumberOfAnswer.AutoSize = true;
			this.labelNumberOfAnswer.ForeColor = System.Drawing.Color.Black;
			this.labelNumberOfAnswer.Location = new System.Drawing.Point(6, 135);
			this.labelNumberOfAnswer.Name = "labelNumberOfAnswer";
			this.labelNumberOfAnswer.Size = new System.Drawing.Size(101, 13);
			this.labelNumberOfAnswer.TabIndex = 5;
			this.labelNumberOfAnswer.Text = "Number of answers:";
			// 
			// comboBoxNumberOfAnswers
			// 
			this.comboBoxNumberOfAnswers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxNumberOfAnswers.FormattingEnabled = true;
			this.comboBoxNumberOfAnswers.Items.AddRange(new object[] {
            "2",
            "3",
            "4",
            "5"});
			this.comboBoxNumberOfAnswers.Location = new System.Drawing.Point(113, 132);
			this.comboBoxNumberOfAnswers.Name = "comboBoxNumberOfAnswers";
			this.comboBoxNumberOfAnswers.Size = new System.Drawing.Size(63, 21);
			this.comboBoxNumberOfAnswers.TabIndex = 1;
			this.comboBoxNumberOfAnswers.SelectedIndexChanged += new System.EventHandler(this.comboBoxNumberOfAnswers_SelectedIndexChanged);
			// 
			// textBoxQuestionText
			// 
			this.textBoxQuestionText.Location = new System.Drawing.Point(113, 19);
			this.textBoxQuestionText.MaxLength = 64000;
			this.textBoxQuestionText.Multiline = true;
			this.textBoxQuestionText.Name = "textBoxQuestionText";
			this.textBoxQuestionText.Size = new System.Drawing.Size(377, 107);
			this.textBoxQuestionText.TabIndex = 0;
			this.textBoxQuestionText.TextChanged += new System.EventHandler(this.textBoxQuestionText_TextChanged);
			// 
			// labelQuestionText
			// 
			this.labelQuestionText.AutoSize = true;
			this.labelQuestionText.ForeColor = System.Drawing.Color.Black;
			this.labelQuestionText.Location = new System.Drawing.Point(6, 22);
			this.labelQuestionText.Name = "labelQuestionText";
			this.labelQuestionText.Size = new System.Drawing.Size(72, 13);
			this.labelQuestionText.TabIndex = 2;
			this.labelQuestionText.Text = "Question text:";
			// 
			// textBoxIncorrectAnswer2
			// 
			this.textBoxIncorrectAnswer2.Location = new System.Drawing.Point(113, 251);
			this.textBoxIncorrectAnswer2.MaxLength = 64000;
			this.textBoxIncorrectAnswer2.Multiline = true;
			this.textBoxIncorrectAnswer2.Name = "textBoxIncorrectAnswer2";
			this.textBoxIncorrectAnswer2.Size = new System.Drawing.Size(377, 40);
			this.textBoxIncorrectAnswer2.TabIndex = 4;
			this.textBoxIncorrectAnswer2.TextChanged += new System.EventHandler(this.textBoxIncorrectAnswer2_TextChanged);
			// 
			// labelIncorrectAnswer2
			// 
			this.labelIncorrectAnswer2.AutoSize = true;
			this.labelIncorrectAnswer2.ForeColor = System.Drawing.Color.Black;
			this.labelIncorrectAnswer2.Location = new System.Drawing.Point(5, 254);
			this.labelIncorrectAnswer2.Name = "labelIncorrectAnswer2";
			this.labelIncorrectAnswer2.Size = new System.Drawing.Size(98, 13);
			this.labelIncorrectAnswer2.TabIndex = 10;
			this.labelIncorrectAnswer2.Text = "Incorrect answer 2:";
			// 
			// textBoxIncorrectAnswer1
			// 
			this.textBoxIncorrectAnswer1.Location = new System.Drawing.Point(113, 205);
			this.textBoxIncorrectAnswer1.MaxLength = 64000;
			this.textBoxIncorrectAnswer1.Multiline = true;
			this.textBoxIncorrectAnswer1.Name = "textBoxIncorrectAnswer1";
			this.textBoxIncorrectAnswer1.Size = new System.Drawing.Size(377, 40);
			this.textBoxIncorrectAnswer1.TabIndex = 3;
			this.textBoxIncorrectAnswer1.TextChanged += new System.EventHandler(this.textBoxIncorrectAnswer1_TextChanged);
			// 
			// labelIncorrectAnswer1
			// 
			this.labelIncorrectAnswer1.AutoSize = true;
			this.labelIncorrectAnswer1.ForeColor = System.Drawing.Color.Black;
			this.labelIncorrectAnswer1.Location = new System.Drawing.Point(6, 208);
			this.labelIncorrectAnswer1.Name = "labelIncorrectAnswer1";
			this.labelIncorrectAnswer1.Size = new System.Drawing.Size(98, 13);
			this.labelIncorrectAnswer1.TabIndex = 8;
			this.labelIncorrectAnswer1.Text = "Incorrect answer 1:";
			// 
			// textBoxCorrectAnswer
			// 
			this.textBoxCorrectAnswer.Location = new System.Drawing.Point(113, 159);
			this.textBoxCorrectAnswer.MaxLength = 64000;
			this.textBoxCorrectAnswer.Multiline = true;
			this.textBoxCorrectAnswer.Name = "textBoxCorrectAnswer";
			this.textBoxCorrectAnswer.Size = new System.Drawing.Size(377, 40);
			this.textBoxCorrectAnswer.TabIndex = 2;
			this.textBoxCorrectAnswer.TextChanged += new System.EventHandler(this.textBoxCorrectAnswer_TextChanged);
			// 
			// labelCorrectAnswer
			// 
			this.labelCorrectAnswer.AutoSize = true;
			this.labelCorrectAnswer.ForeColor = System.Drawing.Color.Black;
			this.labelCorrectAnswer.Location = new System.Drawing.Point(6, 162);
			this.labelCorrectAnswer.Name = "labelCorrectAnswer";
			this.labelCorrectAnswer.Size = new System.Drawing.Size(81, 13);
			this.labelCorrectAnswer.TabIndex = 6;
			this.labelCorrectAnswer.Text = "Correct answer:";
			// 
			// textBoxIncorrectAnswer3
			// 
			this.textBoxIncorrectAnswer3.Location = new System.Drawing.Point(113, 297);
			this.textBoxIncorrectAnswer3.MaxLength = 64000;
			this.textBoxIncorrectAnswer3.Multiline = true;
			this.textBoxIncorrectAnswer3.Name = "textBoxIncorrectAnswer3";
			this.textBoxIncorrectAnswer3.Size = new System.Drawing.Size(377, 40);
			this.textBoxIncorrectAnswer3.TabIndex = 5;
			this.textBoxIncorrectAnswer3.TextChanged += new System.EventHandler(this.textBoxIncorrectAnswer3_TextChanged);
			// 
			// labelIncorrectAnswer3
			// 
			this.labelIncorrectAnswer3.AutoSize = true;
			this.labelIncorrectAnswer3.ForeColor = System.Drawing.Color.Black;
			this.labelIncorrectAnswer3.Location = new System.Drawing.Point(6, 300);
			this.labelIncorrectAnswer3.Name = "labelIncorrectAnswer3";
			this.labelIncorrectAnswer3.Size = new System.Drawing.Size(98, 13);
			this.labelIncorrectAnswer3.TabIndex = 12;
			this.labelIncorrectAnswer3.Text = "Incorrect answer 3:";
			// 
			// textBoxIncorrectAnswer4
			// 
			this.textBoxIncorrectAnswer4.Location = new System.Drawing.Point(113, 343);
			this.textBoxIncorrectAnswer4.MaxLength = 64000;
			this.textBoxIncorrectAnswer4.Multiline = true;
			this.textBoxIncorrectAnswer4.Name = "textBoxIncorrectAnswer4";
			this.textBoxIncorrectAnswer4.Size = new System.Drawing.Size(377, 40);
			this.textBoxIncorrectAnswer4.TabIndex = 6;
			this.textBoxIncorrectAnswer4.TextChanged += new System.EventHandler(this.textBoxIncorrectAnswer4_TextChanged);
			// 
			// labelIncorrectAnswer4
			// 
			this.labelIncorrectAnswer4.AutoSize = true;
			this.labelIncorrectAnswer4.ForeColor = System.Drawing.Color.Black;
			this.labelIncorrectAnswer4.Location = new System.Drawing.Point(6, 346);
			this.labelIncorrectAnswer4.Name = "labelIncorrectAnswer4";
			this.labelIncorrectAnswer4.Size = new System.Drawing.Size(98, 13);
			this.labelIncorrectAnswer4.TabIndex = 14;
			this.labelIncorrectAnswer4.Text = "Incorrect answer 4:";
			// 
			// buttonEditLayout
			// 
			this.buttonEditLayout.ForeColor = System.Drawing.Color.Black;
			this.buttonEditLayout.Location = new System.Drawing.Point(18, 507);
			this.buttonEditLayout.Name = "buttonEditLayout";
			this.buttonEditLayout.Size = new System.Drawing.Size(199, 26);
			this.buttonEditLayout.TabIndex = 3;
			this.buttonEditLayout.Text = "Edit Layout";
			this.buttonEditLayout.UseVisualStyleBackColor = true;
			this.buttonEditLayout.Click += new System.EventHandler(this.buttonEditLayout_Click);
			// 
			// buttonGenerateLayout
			// 
			this.buttonGenerateLayout.ForeColor = System.Drawing.Color.Black;
			this.buttonGenerateLayout.Location = new System.Drawing.Point(228, 507);
			this.buttonGenerateLayout.Name = "buttonGenerateLayout";
			this.buttonGenerateLayout.Size = new System.Drawing.Size(187, 26);
			this.buttonGenerateLayout.TabIndex = 4;
			this.buttonGenerateLayout.Text = "Auto Generate Layout";
			this.buttonGenerateLayout.UseVisualStyleBackColor = true;
			this.buttonGenerateLayout.Click += new System.EventHandler(this.buttonGenerateLayout_Click);
			// 
			// MCQInteractionForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Text = "MCQ Interaction";
			this.ClientSize = new System.Drawing.Size(741, 542);
			this.Controls.Add(this.buttonGenerateLayout);
			this.Controls.Add(this.buttonEditLayout);
			this.Controls.Add(this.groupBoxQuestionDetails);
			this.Controls.Add(this.groupBoxQuestions);
			this.Controls.Add(this.groupBoxGeneral);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.ControlBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MCQInteractionForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Load += new System.EventHandler(this.MCQInteractionForm_Load);
			this.groupBoxGeneral.ResumeLayout(false);
			this.groupBoxQuestions.ResumeLayout(false);
			this.groupBoxQuestionDetails.ResumeLayout(false);
			this.groupBoxQuestionDetails.PerformLayout();
			this.ResumeLayout(false);
		}

		#region Properties
		public string InteractionName
		{
			get { return interactionName; }
		}

		/// <summary>
		/// Stays null until the Load handler runs; after OK it holds the pages that CreateMCQData
		/// rebuilt.
		/// </summary>
		public MCQInteractionData InteractionData
		{
			get { return interactionData; }
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Builds the answer box list before any data is loaded, because the selection handler
		/// fired from here already indexes it.
		/// </summary>
		private void MCQInteractionForm_Load( object sender, EventArgs e )
		{
			this.Text = this.Text + " : " + interactionName;

			answerTextBoxes = new List<TextBox>();
			answerTextBoxes.Add( textBoxCorrectAnswer );
			answerTextBoxes.Add( textBoxIncorrectAnswer1 );
			answerTextBoxes.Add( textBoxIncorrectAnswer2 );
			answerTextBoxes.Add( textBoxIncorrectAnswer3 );
			answerTextBoxes.Add( textBoxIncorrectAnswer4 );

			if ( interactionManager.InteractionExists( interactionName ) )
			{
				// The cast assumes that the stored interaction under this name is an MCQ
				// interaction.
				interactionData = (MCQInteractionData)interactionManager.GetInteraction( interactionName );

				checkBoxRandomOrderQuestions.Checked = interactionData.RandomQuestionOrder;
				foreach ( MCQQuestionPageData question in interactionData.Questions )
				{
					listBoxQuestions.Items.Add( question.Name );
					// There is one checkbox for the whole interaction, so it ends up with the
					// value of the last question; CreateMCQData later writes that one value back
					// to every question.
					checkBoxRandomOrderAnswers.Checked = question.RandomAnswerOrder;
					questionData[question.Name] = new MCQQuestionFormData( currentLocaleGuid, localisedStringTable,
						question.QuestionTextGuid, question.AnswerTextGuids );
				}

				// Setting the index fires listBoxQuestions_SelectedIndexChanged, which fills the
				// detail controls for the first question.
				listBoxQuestions.SelectedIndex = 0;

				// A stored layout is kept as it is; the default layout is only built when none
				// exists.
				if ( interactionData.LayoutData == null )
				{
					CreateDefaultLayout();
				}
			}
			else
			{
				interactionData = new MCQInteractionData();
				// The combo box has no selection yet, so the new question falls back to two
				// answers.
				AddNewQuestion();
				CreateDefaultLayout();
			}

			ValidateDialog();
		}

		/// <summary>
		/// Computes the current answer count minus the selected one. Going from 2 to 4 gives -2, so
		/// two blank answers are added. Going from 4 to 2 gives 2, so two trailing answers are
		/// removed and boxes 2 to 4 are cleared. Those clears fire the TextChanged handlers, whose
		/// Count guards now stop them from writing. When the list selection sets the combo box to
		/// the count it already has, the difference is 0 and only the enabled states change.
		/// </summary>
		private void comboBoxNumberOfAnswers_SelectedIndexChanged( object sender, EventArgs e )
		{
			string q = (string)listBoxQuestions.SelectedItem;
			int numAnswers;
			int.TryParse( (string)comboBoxNumberOfAnswers.SelectedItem, out numAnswers );
			int numAnswersToAdd = questionData[q].NumberOfAnswers - numAnswers;

			if ( numAnswersToAdd < 0 )
			{
				questionData[q].AddAnswers( -numAnswersToAdd, "" );
			}
			else if ( numAnswersToAdd > 0 )
			{
				questionData[q].RemoveAnswers( numAnswersToAdd );
				for ( int number = numAnswers; number < answerTextBoxes.Count; number++ )
				{
					answerTextBoxes[number].Text = "";
				}
			}

			// textBoxIncorrectAnswer1 is never disabled, because the combo box's smallest value is
			// 2.
			textBoxIncorrectAnswer2.Enabled = ( numAnswers >= 3 );
			textBoxIncorrectAnswer3.Enabled = ( numAnswers >= 4 );
			textBoxIncorrectAnswer4.Enabled = ( numAnswers >= 5 );
			ValidateDialog();
		}

		/// <summary>
		/// Removing or moving a list item clears the selection and fires this handler with no
		/// selected item, hence the null check. Setting each box's Text fires its TextChanged
		/// handler, which writes the same value back into the now-selected question.
		/// </summary>
		private void listBoxQuestions_SelectedIndexChanged( object sender, EventArgs e )
		{
			if ( listBoxQuestions.SelectedItem != null )
			{
				string q = (string)listBoxQuestions.SelectedItem;
				MCQQuestionFormData questionData = this.questionData[q];
				textBoxQuestionText.Text = questionData.QuestionText;
				// The combo box items are strings, so the count is formatted as a string to match
				// one of them; this fires comboBoxNumberOfAnswers_SelectedIndexChanged.
				comboBoxNumberOfAnswers.SelectedItem = string.Format( "{0}", questionData.NumberOfAnswers );

				for ( int number = 0; number < answerTextBoxes.Count; number++ )
				{
					if ( number < questionData.NumberOfAnswers )
					{
						answerTextBoxes[number].Text = questionData.AnswerText[number];
					}
					else
					{
						answerTextBoxes[number].Text = "";
					}
				}
				ValidateButtons();
			}
		}

		/// <summary>
		/// Delete needs at least two items, so at least one question always remains. Up is disabled
		/// on the first item and Down on the last, which keeps the move handlers' index arithmetic
		/// in range. These states only refresh when the selection changes.
		/// </summary>
		private void ValidateButtons()
		{
			buttonDelete.Enabled = listBoxQuestions.SelectedIndex != -1 && listBoxQuestions.Items.Count > 1;
			buttonMoveQuestionDown.Enabled = listBoxQuestions.SelectedIndex >= 0 &&
				listBoxQuestions.SelectedIndex < listBoxQuestions.Items.Count - 1;
			buttonMoveQuestionUp.Enabled = listBoxQuestions.SelectedIndex >= 1;
            buttonRename.Enabled = listBoxQuestions.SelectedIndex != -1;
		}

		/// <summary>
		/// Like the answer handlers below, this writes into the entry of the currently selected
		/// question and then re-checks every question for OK.
		/// </summary>
		private void textBoxQuestionText_TextChanged( object sender, EventArgs e )
		{
			string q = (string)listBoxQuestions.SelectedItem;
			questionData[q].QuestionText = textBoxQuestionText.Text;
			ValidateDialog();
		}

		private void textBoxCorrectAnswer_TextChanged( object sender, EventArgs e )
		{
			string q = (string)listBoxQuestions.SelectedItem;
			// Indexes 0 and 1 always exist, because each question has at least two answers.
			questionData[q].AnswerText[0] = textBoxCorrectAnswer.Text;
			ValidateDialog();
		}

		private void textBoxIncorrectAnswer1_TextChanged( object sender, EventArgs e )
		{
			string q = (string)listBoxQuestions.SelectedItem;
			questionData[q].AnswerText[1] = textBoxIncorrectAnswer1.Text;
			ValidateDialog();
		}

		private void textBoxIncorrectAnswer2_TextChanged( object sender, EventArgs e )
		{
			string q = (string)listBoxQuestions.SelectedItem;
			// The guard matters when the combo box lowers the answer count: clearing this box then
			// fires this handler after the list has already been shortened.
			if ( questionData[q].AnswerText.Count >= 3 )
			{
				questionData[q].AnswerText[2] = textBoxIncorrectAnswer2.Text;
				ValidateDialog();
			}
		}

		private void textBoxIncorrectAnswer3_TextChanged( object sender, EventArgs e )
		{
			string q = (string)listBoxQuestions.SelectedItem;
			if ( questionData[q].AnswerText.Count >= 4 )
			{
				questionData[q].AnswerText[3] = textBoxIncorrectAnswer3.Text;
				ValidateDialog();
			}
		}

		private void textBoxIncorrectAnswer4_TextChanged( object sender, EventArgs e )
		{
			string q = (string)listBoxQuestions.SelectedItem;
			if ( questionData[q].AnswerText.Count >= 5 )
			{
				questionData[q].AnswerText[4] = textBoxIncorrectAnswer4.Text;
				ValidateDialog();
			}
		}
		#endregion

		#region Button Clicks

		/// <summary>
		/// CreateMCQData writes every question's strings into the table before the deleted
		/// questions' strings are removed, and setting DialogResult closes the modal dialog.
		/// </summary>
		private void buttonOK_Click( object sender, EventArgs e )
		{
			CreateMCQData();
			foreach ( MCQQuestionFormData deletedQuestion in deletedQuestions )
				deletedQuestion.UnregisterAllStrings();
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Create the necessary data structure for the page information of this interaction.
		/// </summary>
		private void CreateMCQData()
		{
			// We save max answers to interactionData to remove some unnecessary information from the XML.
			int maxAnswers = 0;

			// The pages are rebuilt from scratch in list box order, so moving questions up or down
			// changes the saved order.
			interactionData.Questions.Clear();

			foreach ( string q in listBoxQuestions.Items )
			{
				MCQQuestionFormData questionData = this.questionData[q];
				for ( int answerNumber = 0; answerNumber < questionData.AnswerText.Count; answerNumber++ )
				{
					// Only an exactly empty answer is replaced, with a single space. OK rejects
					// blank answers, but the layout buttons also call this method regardless of
					// validation.
					questionData.AnswerText[answerNumber] = CorrectNullString( questionData.AnswerText[answerNumber] );
				}
				questionData.UpdateStringTable();
				MCQQuestionPageData q2 = new MCQQuestionPageData( q, 1, questionData.QuestionTextGuid,
					questionData.AnswerTextGuids, questionData.NumberOfAnswers );
				// Every page receives the same random-answer flag from the single checkbox.
				q2.RandomAnswerOrder = checkBoxRandomOrderAnswers.Checked;
				interactionData.Questions.Add( q2 );

				// For questions with 2, 5 and 3 answers, MaxAnswers ends up as 5.
				maxAnswers = Math.Max( maxAnswers, questionData.NumberOfAnswers );
			}

			interactionData.MaxAnswers = maxAnswers;
			interactionData.RandomQuestionOrder = checkBoxRandomOrderQuestions.Checked;
		}

		/// <summary>
		/// Without layout changes Cancel closes at once; otherwise it closes only if the user
		/// answers Yes.
		/// </summary>
		private void buttonCancel_Click( object sender, EventArgs e )
		{
			bool cancel = true;
			if ( layoutChanged )
			{
				DialogResult dr = MessageBox.Show( "The layout has been changed, if you cancel changes will be lost. Do you still want to cancel?",
					"Continue?", MessageBoxButtons.YesNo );
				cancel = ( dr == DialogResult.Yes );
			}

			if ( cancel )
			{
				DialogResult = DialogResult.Cancel;
			}
		}

		private void buttonAdd_Click( object sender, EventArgs e )
		{
			AddNewQuestion();
		}

		/// <summary>
		/// Picks the lowest unused name of the form QuestionN, so with Question1 and Question3
		/// present the new one is Question2. Selecting the new item loads its empty fields into the
		/// detail controls.
		/// </summary>
		private void AddNewQuestion()
		{
			int i = 1;
			string q = string.Format( "Question{0}", i );
			while ( listBoxQuestions.Items.Contains( q ) )
			{
				i++;
				q = string.Format( "Question{0}", i );
			}

			// We create as many empty answers as specified by the user. There is a minimum of two anyway.
			int numAnswers = 2;
			// TryParse sets the out value to 0 on failure, which overwrites the initial 2; the
			// check below restores it.
			int.TryParse( (string)comboBoxNumberOfAnswers.SelectedItem, out numAnswers );
			if ( numAnswers < 2 )
			{
				numAnswers = 2;
			}
			questionData[q] = new MCQQuestionFormData( currentLocaleGuid, localisedStringTable, numAnswers );
			listBoxQuestions.Items.Add( q );
			listBoxQuestions.SelectedItem = q;
		}

		/// <summary>
		/// The question is removed from the dictionary first. The RemoveAt below clears the
		/// selection, and the handler it fires then does nothing.
		/// </summary>
		private void buttonDelete_Click( object sender, EventArgs e )
		{
			string name = (string)listBoxQuestions.SelectedItem;
			// The question's strings are removed from the table only when the dialog is confirmed
			// with OK.
			deletedQuestions.Add( questionData[name] );
			questionData.Remove( name );
			int originalIndex = listBoxQuestions.SelectedIndex;

			// Deleting the last of three items (index 2) selects index 1. For any other item the
			// same index stays selected, and it now holds the next question.
			if ( originalIndex == listBoxQuestions.Items.Count - 1 )
			{
				originalIndex--;
			}

			listBoxQuestions.Items.RemoveAt( listBoxQuestions.SelectedIndex );
			listBoxQuestions.SelectedIndex = originalIndex;
		}

		/// <summary>
		/// The dictionary is keyed by name, so only the list box changes. The final selection
		/// reloads the fields, and the button is only enabled from index 1 upward, so selected - 1
		/// is never negative.
		/// </summary>
		private void buttonMoveQuestionUp_Click( object sender, EventArgs e )
		{
			int selected;
			string str = (string)listBoxQuestions.SelectedItem;
			selected = listBoxQuestions.SelectedIndex;
			listBoxQuestions.Items.RemoveAt( selected );
			listBoxQuestions.Items.Insert( selected - 1, str );
			listBoxQuestions.SelectedIndex = ( selected - 1 );
		}

		/// <summary>
		/// Mirrors the move up; the button is disabled on the last item, so selected + 1 stays
		/// within the list.
		/// </summary>
		private void buttonMoveQuestionDown_Click( object sender, EventArgs e )
		{
			int selected;
			string str = (string)listBoxQuestions.SelectedItem;
			selected = listBoxQuestions.SelectedIndex;
			listBoxQuestions.Items.RemoveAt( selected );
			listBoxQuestions.Items.Insert( selected + 1, str );
			listBoxQuestions.SelectedIndex = ( selected + 1 );
		}

		/// <summary>
		/// Every other question name is passed to RenameForm together with the current name.
		/// </summary>
		private void buttonRename_Click( object sender, EventArgs e )
		{
			string name = (string)listBoxQuestions.SelectedItem;
			List<string> names = new List<string>();
			foreach ( string s in listBoxQuestions.Items )
			{
				if ( s != name )
				{
					names.Add( s );
				}
			}

			using ( RenameForm form = new RenameForm( "Rename Question", "Question Name:", name, names, false ) )
			{
				if ( form.ShowDialog() == DialogResult.OK )
				{
					if ( form.NameChanged )
					{
						// The entry is copied under the new key before the list box changes,
						// because selecting the renamed item looks up the new name; the old key is
						// removed only afterwards.
						questionData[form.NewText] = questionData[name];
						int selected = listBoxQuestions.SelectedIndex;
						listBoxQuestions.Items.RemoveAt( selected );
						listBoxQuestions.Items.Insert( selected, form.NewText );
						listBoxQuestions.SelectedIndex = selected;
						questionData.Remove( name );
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// The input must not be null, because Equals is called on it.
		/// </summary>
		private static string CorrectNullString( string str )
		{
			if ( str.Equals( "" ) ) return " ";
			else return str;
		}

		/// <summary>
		/// Only the space character counts as whitespace here. With allowBlank false, "  " and "?"
		/// fail because neither contains a letter or digit; with allowSpace false, "a b" fails.
		/// </summary>
		private bool IsTextValid( string text, bool allowBlank, bool allowSpace )
		{
			bool atleastOneLetterOrNumber = false;
			bool whitespaceFound = false;

			foreach ( char c in text )
			{
				if ( c == ' ' ) whitespaceFound = true;
				if ( char.IsLetterOrDigit( c ) ) { atleastOneLetterOrNumber = true; }
			}

			if ( !( atleastOneLetterOrNumber || allowBlank ) ) return false;

			if ( !allowSpace ) return ( !whitespaceFound );

			return true;
		}

		/// <summary>
		/// Checks every question, not only the selected one. One question text or answer without a
		/// letter or digit leaves validated false, because the ternary never turns false back to
		/// true; with no questions OK is enabled.
		/// </summary>
		private void ValidateDialog()
		{
			bool validated = true;

			if ( questionData.Count > 0 )
			{
				foreach ( KeyValuePair<string, MCQQuestionFormData> kvp in questionData )
				{
					validated = IsTextValid( kvp.Value.QuestionText, false, true ) ? validated : false;
					foreach ( string str in kvp.Value.AnswerText )
					{
						validated = IsTextValid( str, false, true ) ? validated : false;
					}
				}
			}
			else
			{
				validated = true;
			}
			buttonOK.Enabled = ( validated );
		}

		#region Layout Drawing

		private void buttonEditLayout_Click( object sender, EventArgs e )
		{
			// The pages are rebuilt first so that interactionData reflects the current questions
			// before the layout editor opens.
			CreateMCQData();
			LayoutEditorForm form = new LayoutEditorForm( InteractionName, interactionData.LayoutData,
				LayoutEditorForm.UserControls.MCQ );
			if ( form.ShowDialog() == DialogResult.OK )
			{
				layoutChanged = true;
			}
		}

		/// <summary>
		/// The layout stores the file-data form of a control rather than the control object.
		/// </summary>
		private void AddLayoutControl( LayoutFileData layout, LayoutControl layoutControl )
		{
			layout.LayoutControls.Add( layoutControl.GetFileData() );
		}

		/// <summary>
		/// Create a default layout
		/// </summary>
		private void CreateDefaultLayout()
		{
			// The temporary LayoutFile only supplies a fresh data object. Controls are added at
			// placeholder positions, and AutoGenerateLayout then assigns their real bounds.
			LayoutFile tempFile = new LayoutFile();
			LayoutFileData layout = tempFile.Data;
			// Dictionary.Add throws if a key is already present, so this must only run while
			// ControlIDs lacks these keys; Load calls it only for a new interaction or one with no
			// layout data.
			Dictionary<string, Guid> controlIDs = interactionData.ControlIDs;

			AddDefaultBackgroundToLayout( layout, controlIDs );
			AddDefaultQuestionTextToLayout( layout, controlIDs );
			AddDefaultThumbnailToLayout( layout, controlIDs );
			AddDefaultDisplayNameToLayout( layout, controlIDs );

			// Five button and text pairs are created, keyed Button1 to Button5 and ButtonText1 to
			// ButtonText5, matching the combo box's largest answer count.
			for ( int i = 1; i <= 5; i++ )
			{
				AddButtonToLayout( layout, controlIDs, i );
				AddButtonTextToLayout( layout, controlIDs, i );
			}

			interactionData.LayoutData = layout;
			AutoGenerateLayout( interactionData.LayoutData, interactionData.ControlIDs );
		}

		private void AddDefaultBackgroundToLayout( LayoutFileData layout, Dictionary<string, Guid> controlIDs )
		{
			Guid uid = Guid.NewGuid();
			LayoutImage layoutImage = new LayoutImage( uid, "Background", true );
			// The default background image is found under the application's startup directory.
			layoutImage.ImagePathName = Path.Combine( Application.StartupPath, "Textures", "Common", "DefaultMCQ.dds" );
			layoutImage.Location = new Point( 0, 230 );
			layoutImage.Size = new Size( 1024, 512 );
			AddLayoutControl( layout, layoutImage );
			controlIDs.Add( "Background", uid );
		}

		private void AddButtonTextToLayout( LayoutFileData layout, Dictionary<string, Guid> controlIDs, int buttonNumber )
		{
			Guid uid = Guid.NewGuid();
			// The key prefix "ButtonText" is what AutoGenerateLayout uses to tell button texts
			// apart from buttons.
			LayoutTextBox layoutTextBox = new LayoutTextBox( uid, "ButtonText" + buttonNumber,
				true, "Button " + buttonNumber + " Text" );
			layoutTextBox.Location = new Point( 0, 0 );
			layoutTextBox.Size = new Size( 200, 50 );
			AddLayoutControl( layout, layoutTextBox );
			controlIDs.Add( "ButtonText" + buttonNumber, uid );
		}

		private void AddButtonToLayout( LayoutFileData layout, Dictionary<string, Guid> controlIDs, int buttonNumber )
		{
			Guid uid = Guid.NewGuid();
			LayoutButton layoutButton = new LayoutButton( uid, "Button" + buttonNumber, true );
			layoutButton.Location = new Point( 0, 0 );
			layoutButton.Size = new Size( 960, 45 );
			layoutButton.ImagePathName = Path.Combine( Application.StartupPath, "Textures", "Common", "MCQButton.dds" );
			layoutButton.HighlightedImagePathName = Path.Combine( Application.StartupPath, "Textures", "Common", "MCQButtonHighlight.dds" );
			AddLayoutControl( layout, layoutButton );
			controlIDs.Add( "Button" + buttonNumber, uid );
		}

		private void AddDefaultQuestionTextToLayout( LayoutFileData layout, Dictionary<string, Guid> controlIDs )
		{
			Guid uid = Guid.NewGuid();
			LayoutTextBox layoutTextBox = new LayoutTextBox( uid, "QuestionText", true, "QuestionText" );
			layoutTextBox.Location = new Point( 0, 0 );
			layoutTextBox.Size = new Size( 200, 50 );
			AddLayoutControl( layout, layoutTextBox );
			controlIDs.Add( "QuestionText", uid );
		}

		private void AddDefaultThumbnailToLayout( LayoutFileData layout, Dictionary<string, Guid> controlIDs )
		{
			Guid uid = Guid.NewGuid();
			LayoutThumbnail layoutThumbnail = new LayoutThumbnail( uid, "Thumbnail", true );
			layoutThumbnail.Location = new Point( 0, 230 );
			layoutThumbnail.Size = new Size( 64, 64 );
			AddLayoutControl( layout, layoutThumbnail );
			controlIDs.Add( "Thumbnail", uid );
		}

		private void AddDefaultDisplayNameToLayout( LayoutFileData layout, Dictionary<string, Guid> controlIDs )
		{
			Guid uid = Guid.NewGuid();
			LayoutThumbnailName layoutThumbnailName = new LayoutThumbnailName( uid, "DisplayName", true );
			layoutThumbnailName.Location = new Point( 0, 0 );
			layoutThumbnailName.Size = new Size( 200, 50 );
			AddLayoutControl( layout, layoutThumbnailName );
			controlIDs.Add( "DisplayName", uid );
		}

		/// <summary>
		/// This method and the ones below rebuild editable layout controls from stored file data,
		/// so that their Bounds can be changed and GetFileData exported again.
		/// </summary>
		private LayoutControl CreateThumbnailNameFromFileData( LayoutThumbnailNameFileData thumbnailNameFileData )
		{
			LayoutThumbnailName layoutThumbnailName;
			layoutThumbnailName = new LayoutThumbnailName( thumbnailNameFileData.UID,
				thumbnailNameFileData.Name, thumbnailNameFileData.Mandatory );
			layoutThumbnailName.Bounds = thumbnailNameFileData.Bounds;
			layoutThumbnailName.Shadow = thumbnailNameFileData.Shadow;
			layoutThumbnailName.Font = thumbnailNameFileData.Font;
			layoutThumbnailName.Color = thumbnailNameFileData.Color;
			return layoutThumbnailName;
		}

		private LayoutControl CreateThumbnailFromFileData( LayoutThumbnailFileData thumbnailFileData )
		{
			LayoutThumbnail layoutThumbnail = new LayoutThumbnail( thumbnailFileData.UID, thumbnailFileData.Name,
				thumbnailFileData.Mandatory );
			layoutThumbnail.Bounds = thumbnailFileData.Bounds;
			return layoutThumbnail;
		}

		private LayoutControl CreateImageFromFileData( LayoutImageFileData imageFileData )
		{
			LayoutImage layoutImage = new LayoutImage( imageFileData.UID, imageFileData.Name,
				imageFileData.Mandatory );
			// An empty stored path stays empty; any other path is prefixed with the startup
			// directory by plain string concatenation.
			if ( imageFileData.ImagePathName == "" )
			{
				layoutImage.ImagePathName = "";
			}
			else
			{
				layoutImage.ImagePathName = Application.StartupPath + imageFileData.ImagePathName;
			}
			layoutImage.Bounds = imageFileData.Bounds;
			return layoutImage;
		}

		private LayoutControl CreateButtonFromFileData( LayoutButtonFileData buttonFileData )
		{
			LayoutButton layoutButton = new LayoutButton( buttonFileData.UID,
				buttonFileData.Name, buttonFileData.Mandatory );
			layoutButton.Bounds = buttonFileData.Bounds;
			// Unlike images, both button image paths are always prefixed, even when empty.
			layoutButton.ImagePathName = Application.StartupPath + buttonFileData.ImagePathName;
			layoutButton.HighlightedImagePathName = Application.StartupPath + buttonFileData.HighlightImagePathName;
			return layoutButton;
		}

		private LayoutControl CreateTextBoxFromFileData( LayoutTextBoxFileData textBoxFileData )
		{
			LayoutTextBox layoutTextBox = new LayoutTextBox( textBoxFileData.UID, textBoxFileData.Name,
				textBoxFileData.Mandatory, textBoxFileData.DisplayName );
			layoutTextBox.Bounds = textBoxFileData.Bounds;
			layoutTextBox.Shadow = textBoxFileData.Shadow;
			layoutTextBox.Font = textBoxFileData.Font;
			layoutTextBox.Color = textBoxFileData.Color;
			return layoutTextBox;
		}
		#endregion

		/// <summary>
		/// Rewrites the bounds of the existing registered controls; it does not create any missing
		/// ones.
		/// </summary>
		private void buttonGenerateLayout_Click( object sender, EventArgs e )
		{
			DialogResult dr = MessageBox.Show( "This will replace your current layout, Do you want to continue?",
				"Continue?", MessageBoxButtons.YesNo );
			if ( dr != DialogResult.Yes )
			{
				return;
			}
			CreateMCQData();
			AutoGenerateLayout( interactionData.LayoutData, interactionData.ControlIDs );
		}

		/// <summary>
		/// Indexes the layout's controls by UID, then takes out each control registered in
		/// ControlIDs, so whatever is left in uids is unregistered and is appended unchanged at the
		/// end. Every GUID in ControlIDs must exist in the layout, or the lookup throws. The
		/// thumbnail, display name, question text and background keys must all be present, or their
		/// Bounds assignment meets null.
		/// </summary>
		private void AutoGenerateLayout( LayoutFileData layoutData, Dictionary<string, Guid> controlIDs )
		{
			Dictionary<string, LayoutControl> buttons = new Dictionary<string, LayoutControl>();
			Dictionary<string, LayoutControl> buttonTexts = new Dictionary<string, LayoutControl>();
			LayoutControl thumbnail = null;
			LayoutControl displayName = null;
			LayoutControl questionText = null;
			LayoutControl background = null;
			Dictionary<Guid, LayoutControlFileData> uids = new Dictionary<Guid, LayoutControlFileData>();

			foreach ( LayoutControlFileData control in layoutData.LayoutControls )
			{
				// Dictionary.Add throws if two controls share a UID.
				uids.Add( control.UID, control );
			}

			foreach ( KeyValuePair<string, Guid> pair in controlIDs )
			{
				LayoutControlFileData controlData = uids[pair.Value];
				uids.Remove( pair.Value );
				// ButtonText must be tested before Button, because "ButtonText1" also starts with
				// "Button".
				if ( pair.Key.StartsWith( "ButtonText" ) )
				{
					LayoutTextBox textBox = (LayoutTextBox)CreateTextBoxFromFileData( (LayoutTextBoxFileData)controlData );
					buttonTexts.Add( pair.Key, textBox );
				}
				else if ( pair.Key.StartsWith( "Button" ) )
				{
					LayoutButton button = (LayoutButton)CreateButtonFromFileData( (LayoutButtonFileData)controlData );
					buttons.Add( pair.Key, button );
				}
				else if ( pair.Key.StartsWith( "Thumbnail" ) )
				{
					thumbnail = CreateThumbnailFromFileData( (LayoutThumbnailFileData)controlData );
				}
				else if ( pair.Key.StartsWith( "DisplayName" ) )
				{
					displayName = CreateThumbnailNameFromFileData( (LayoutThumbnailNameFileData)controlData );
				}
				else if ( pair.Key.StartsWith( "QuestionText" ) )
				{
					questionText = CreateTextBoxFromFileData( (LayoutTextBoxFileData)controlData );
				}
				else if ( pair.Key.StartsWith( "Background" ) )
				{
					background = CreateImageFromFileData( (LayoutImageFileData)controlData );
				}
			}

			int x = 0;
			int y = 0;

			// With the current constants this gives 138 + (0 - 64) = 74.
			x = displayNameX + ( displayNameWidth / 2 - thumbnailWidth / 2 );
			thumbnail.Bounds = new Rectangle( x, thumbnailY, thumbnailWidth, thumbnailHeight );
			displayName.Bounds = new Rectangle( displayNameX, displayNameY, displayNameWidth, displayNameHeight );

			// The buttons must be numbered from 1 without gaps, since each one is looked up as
			// "Button" + (n + 1). The fifth (n = 4) lands at y = 496 + 47 * 4 = 684.
			for ( int buttonNumber = 0; buttonNumber < buttons.Count; buttonNumber++ )
			{
				LayoutControl button = buttons["Button" + ( buttonNumber + 1 )];
				int width = buttonWidth;
				int height = buttonHeight;
				x = firstButtonX;
				y = firstButtonY + ( buttonGap + buttonHeight ) * buttonNumber;
				button.Bounds = new Rectangle( x, y, width, height );

				LayoutControl buttonText = buttonTexts["ButtonText" + ( buttonNumber + 1 )];
				buttonText.Bounds = new Rectangle( x + buttonTextIndentX, y, width - ( buttonTextIndentX * 2 ),
					height );
			}

			// We set the question text
			questionText.Bounds = new Rectangle( questionTextX, questionTextY, questionTextWidth,
				questionTextHeight );


			// We set the background image
			background.Bounds = new Rectangle( backgroundX, backgroundY, backgroundWidth,
				backgroundHeight );

			// We clear the controls list in the layout data and then add the controls in the expected order
			layoutData.LayoutControls.Clear();
			// The list is rewritten with the background first, then the thumbnail, display name,
			// question text, buttons and button texts.
			layoutData.LayoutControls.Add( background.GetFileData() );
			layoutData.LayoutControls.Add( thumbnail.GetFileData() );
			layoutData.LayoutControls.Add( displayName.GetFileData() );
			layoutData.LayoutControls.Add( questionText.GetFileData() );
			foreach ( KeyValuePair<string, LayoutControl> pair in buttons )
			{
				layoutData.LayoutControls.Add( pair.Value.GetFileData() );
			}

			foreach ( KeyValuePair<string, LayoutControl> pair in buttonTexts )
			{
				layoutData.LayoutControls.Add( pair.Value.GetFileData() );
			}

			// Controls not registered in ControlIDs keep their original file data and go after the
			// registered ones.
			foreach ( KeyValuePair<Guid, LayoutControlFileData> pair in uids )
			{
				layoutData.LayoutControls.Add( pair.Value );
			}

			// The layout has changed so if the user edits the layout and cancels his changes, we have to
			// ask for confirmation
			layoutChanged = true;
		}
	}
}
