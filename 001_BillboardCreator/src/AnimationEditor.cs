/*
 * Runs a Windows Forms dialog that edits one animation's name, frame order and per-frame lengths
 * in seconds, and previews its playback. The dialog keeps Animation's frame list and
 * framesControl's items in the same order, so one selected index addresses both. Frames come from
 * image files: each file is added to the shared frame bank and its ID is appended to the
 * animation. A 100 ms timer drives the preview, stepping through frames by their lengths and
 * moving the control's selection. Edits go straight into the passed Animation as they happen, and
 * each one ends in ValidateForm, which enables buttons for the current selection and enables OK
 * only while the name is valid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

using Dratavex.IO;
using Dratavex.Utils;

using BillboardCreator.Properties;

namespace BillboardCreator
{
  public class AnimationEditor : Form
  {
    enum PlayState
    {
      Play,
      Pause,
    }

    AnimationsBank animationsBank;
    FrameBank frameBank;
    System.Windows.Forms.Timer updateTimer;

    /// <summary>
    /// Sum of all frame lengths in seconds, recomputed by CalculateTotalLength.
    /// buttonSetTotalLength_Click overwrites it with the entered value.
    /// </summary>
    float totalLength = 0;

    PlayState playState;
    /// <summary>
    /// Seconds spent so far on the frame being previewed; the surplus past a frame's length carries
    /// into the next frame.
    /// </summary>
    float time = 0;
    /// <summary>
    /// Index into Animation.Frames of the frame being previewed. It wraps to 0 past the end and is
    /// reset by RemoveFrame so it stays below Frames.Count.
    /// </summary>
    int currentFrameIndex = 0;
    // The name the animation had when the editor opened; the bank still holds it under that name.
    string originalName;

    internal Animation Animation { get; private set; }
    internal FrameBank FrameBank { get { return frameBank; } }

    /// <summary>
    /// Edits the given animation; new frames go into the given frame bank. The name is checked
    /// against the animations in animationsBank.
    /// </summary>
    internal AnimationEditor(AnimationsBank animationsBank, FrameBank frameBank, Animation animation)
    {
      InitializeComponent();

      this.animationsBank = animationsBank;
      this.frameBank = frameBank;
      this.Animation = animation;
      originalName = animation.Name;

      // Preview playback: one tick every 100 ms, matching the 0.1 s step of updateTimer_Tick.
      components = new System.ComponentModel.Container();
      updateTimer = new System.Windows.Forms.Timer(components);
      updateTimer.Interval = 100;
      updateTimer.Tick += new EventHandler(updateTimer_Tick);
      playState = PlayState.Pause;
      updateTimer.Start();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Designer Code

    private System.ComponentModel.IContainer components;
    private FramesViewControl framesControl;
    private System.Windows.Forms.Button buttonAdd;
    private System.Windows.Forms.Button buttonRemove;
    private System.Windows.Forms.Label labelName;
    private System.Windows.Forms.TextBox textBoxName;
    private System.Windows.Forms.Label labelWarning;
    private System.Windows.Forms.Button buttonOK;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Button buttonMoveLeft;
    private System.Windows.Forms.Button buttonMoveRight;
    private System.Windows.Forms.Button buttonMoveToFront;
    private System.Windows.Forms.Button buttonMoveToBack;
    private System.Windows.Forms.TextBox textBoxFrameLength;
    private System.Windows.Forms.Label labelFrameLength;
    private System.Windows.Forms.Label labelTotalLength;
    private System.Windows.Forms.Label labelFrameCount;
    private System.Windows.Forms.Label labelSeconds;
    private System.Windows.Forms.Button buttonEdit;
    private System.Windows.Forms.Button buttonSetTotalLength;
    private System.Windows.Forms.Button buttonPlay;
    private System.Windows.Forms.Button buttonAddSpriteSheet;

    #endregion


    void InitializeComponent()
    {
      this.buttonAdd = new System.Windows.Forms.Button();
      this.buttonRemove = new System.Windows.Forms.Button();
      this.labelName = new System.Windows.Forms.Label();
      this.textBoxName = new System.Windows.Forms.TextBox();
      this.labelWarning = new System.Windows.Forms.Label();
      this.buttonOK = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.buttonMoveLeft = new System.Windows.Forms.Button();
      this.buttonMoveRight = new System.Windows.Forms.Button();
      this.buttonMoveToFront = new System.Windows.Forms.Button();
      this.buttonMoveToBack = new System.Windows.Forms.Button();
      this.textBoxFrameLength = new System.Windows.Forms.TextBox();
      this.labelFrameLength = new System.Windows.Forms.Label();
      this.labelTotalLength = new System.Windows.Forms.Label();
      this.labelFrameCount = new System.Windows.Forms.Label();
      this.labelSeconds = new System.Windows.Forms.Label();
      this.buttonEdit = new System.Windows.Forms.Button();
      this.buttonSetTotalLength = new System.Windows.Forms.Button();
      this.buttonPlay = new System.Windows.Forms.Button();
      this.buttonAddSpriteSheet = new System.Windows.Forms.Button();
      this.framesControl = new BillboardCreator.FramesViewControl();
      this.SuspendLayout();
      this.buttonAdd.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.buttonAdd.Location = new System.Drawing.Point(786, 38);
      this.buttonAdd.Name = "buttonAdd";
      this.buttonAdd.Size = new System.Drawing.Size(75, 23);
      this.buttonAdd.TabIndex = 2;
      this.buttonAdd.Text = "Add";
      this.buttonAdd.UseVisualStyleBackColor = true;
      this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
      this.buttonRemove.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.buttonRemove.Location = new System.Drawing.Point(786, 67);
      this.buttonRemove.Name = "buttonRemove";
      this.buttonRemove.Size = new System.Drawing.Size(75, 23);
      this.buttonRemove.TabIndex = 3;
      this.buttonRemove.Text = "Remove";
      this.buttonRemove.UseVisualStyleBackColor = true;
      this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
      this.labelName.AutoSize = true;
      this.labelName.Location = new System.Drawing.Point(12, 15);
      this.labelName.Name = "labelName";
      this.labelName.Size = new System.Drawing.Size(38, 13);
      this.labelName.TabIndex = 4;
      this.labelName.Text = "Name:";
      this.textBoxName.Location = new System.Drawing.Point(56, 12);
      this.textBoxName.Name = "textBoxName";
      this.textBoxName.Size = new System.Drawing.Size(245, 20);
      this.textBoxName.TabIndex = 5;
      this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
      this.labelWarning.AutoSize = true;
      this.labelWarning.Location = new System.Drawing.Point(344, 15);
      this.labelWarning.Name = "labelWarning";
      this.labelWarning.Size = new System.Drawing.Size(47, 13);
      this.labelWarning.TabIndex = 6;
      this.labelWarning.Text = "Warning";
      this.buttonOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.buttonOK.Location = new System.Drawing.Point(705, 272);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new System.Drawing.Size(75, 23);
      this.buttonOK.TabIndex = 7;
      this.buttonOK.Text = "OK";
      this.buttonOK.UseVisualStyleBackColor = true;
      this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
      this.buttonCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.buttonCancel.Location = new System.Drawing.Point(786, 272);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(75, 23);
      this.buttonCancel.TabIndex = 8;
      this.buttonCancel.Text = "Cancel";
      this.buttonCancel.UseVisualStyleBackColor = true;
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      this.buttonMoveLeft.Location = new System.Drawing.Point(93, 272);
      this.buttonMoveLeft.Name = "buttonMoveLeft";
      this.buttonMoveLeft.Size = new System.Drawing.Size(75, 23);
      this.buttonMoveLeft.TabIndex = 9;
      this.buttonMoveLeft.Text = "<";
      this.buttonMoveLeft.UseVisualStyleBackColor = true;
      this.buttonMoveLeft.Click += new System.EventHandler(this.buttonMoveLeft_Click);
      this.buttonMoveRight.Location = new System.Drawing.Point(174, 272);
      this.buttonMoveRight.Name = "buttonMoveRight";
      this.buttonMoveRight.Size = new System.Drawing.Size(75, 23);
      this.buttonMoveRight.TabIndex = 10;
      this.buttonMoveRight.Text = ">";
      this.buttonMoveRight.UseVisualStyleBackColor = true;
      this.buttonMoveRight.Click += new System.EventHandler(this.buttonMoveRight_Click);
      this.buttonMoveToFront.Location = new System.Drawing.Point(12, 272);
      this.buttonMoveToFront.Name = "buttonMoveToFront";
      this.buttonMoveToFront.Size = new System.Drawing.Size(75, 23);
      this.buttonMoveToFront.TabIndex = 11;
      this.buttonMoveToFront.Text = "<<";
      this.buttonMoveToFront.UseVisualStyleBackColor = true;
      this.buttonMoveToFront.Click += new System.EventHandler(this.buttonMoveToFront_Click);
      this.buttonMoveToBack.Location = new System.Drawing.Point(255, 272);
      this.buttonMoveToBack.Name = "buttonMoveToBack";
      this.buttonMoveToBack.Size = new System.Drawing.Size(75, 23);
      this.buttonMoveToBack.TabIndex = 12;
      this.buttonMoveToBack.Text = ">>";
      this.buttonMoveToBack.UseVisualStyleBackColor = true;
      this.buttonMoveToBack.Click += new System.EventHandler(this.buttonMoveToBack_Click);
      this.textBoxFrameLength.Location = new System.Drawing.Point(93, 184);
      this.textBoxFrameLength.Name = "textBoxFrameLength";
      this.textBoxFrameLength.Size = new System.Drawing.Size(100, 20);
      this.textBoxFrameLength.TabIndex = 13;
      this.textBoxFrameLength.TextChanged += new System.EventHandler(this.textBoxFrameLength_TextChanged);
      this.labelFrameLength.AutoSize = true;
      this.labelFrameLength.Location = new System.Drawing.Point(12, 187);
      this.labelFrameLength.Name = "labelFrameLength";
      this.labelFrameLength.Size = new System.Drawing.Size(75, 13);
      this.labelFrameLength.TabIndex = 14;
      this.labelFrameLength.Text = "Frame Length:";
      this.labelTotalLength.AutoSize = true;
      this.labelTotalLength.Location = new System.Drawing.Point(672, 189);
      this.labelTotalLength.Name = "labelTotalLength";
      this.labelTotalLength.Size = new System.Drawing.Size(70, 13);
      this.labelTotalLength.TabIndex = 15;
      this.labelTotalLength.Text = "Total Length:";
      this.labelFrameCount.AutoSize = true;
      this.labelFrameCount.Location = new System.Drawing.Point(672, 223);
      this.labelFrameCount.Name = "labelFrameCount";
      this.labelFrameCount.Size = new System.Drawing.Size(70, 13);
      this.labelFrameCount.TabIndex = 16;
      this.labelFrameCount.Text = "Frame Count:";
      this.labelSeconds.AutoSize = true;
      this.labelSeconds.Location = new System.Drawing.Point(199, 187);
      this.labelSeconds.Name = "labelSeconds";
      this.labelSeconds.Size = new System.Drawing.Size(47, 13);
      this.labelSeconds.TabIndex = 17;
      this.labelSeconds.Text = "seconds";
      this.buttonEdit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.buttonEdit.Location = new System.Drawing.Point(551, 272);
      this.buttonEdit.Name = "buttonEdit";
      this.buttonEdit.Size = new System.Drawing.Size(75, 23);
      this.buttonEdit.TabIndex = 18;
      this.buttonEdit.Text = "Edit";
      this.buttonEdit.UseVisualStyleBackColor = true;
      this.buttonEdit.Visible = false;
      this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
      this.buttonSetTotalLength.Location = new System.Drawing.Point(591, 184);
      this.buttonSetTotalLength.Name = "buttonSetTotalLength";
      this.buttonSetTotalLength.Size = new System.Drawing.Size(75, 23);
      this.buttonSetTotalLength.TabIndex = 19;
      this.buttonSetTotalLength.Text = "Change";
      this.buttonSetTotalLength.UseVisualStyleBackColor = true;
      this.buttonSetTotalLength.Click += new System.EventHandler(this.buttonSetTotalLength_Click);
      this.buttonPlay.Location = new System.Drawing.Point(268, 184);
      this.buttonPlay.Name = "buttonPlay";
      this.buttonPlay.Size = new System.Drawing.Size(75, 23);
      this.buttonPlay.TabIndex = 20;
      this.buttonPlay.Text = "Play";
      this.buttonPlay.UseVisualStyleBackColor = true;
      this.buttonPlay.Click += new System.EventHandler(this.buttonPlay_Click);
      this.buttonAddSpriteSheet.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.buttonAddSpriteSheet.Location = new System.Drawing.Point(470, 272);
      this.buttonAddSpriteSheet.Name = "buttonAddSpriteSheet";
      this.buttonAddSpriteSheet.Size = new System.Drawing.Size(75, 23);
      this.buttonAddSpriteSheet.TabIndex = 21;
      this.buttonAddSpriteSheet.Text = "Add Sprite Sheet";
      this.buttonAddSpriteSheet.UseVisualStyleBackColor = true;
      this.buttonAddSpriteSheet.Visible = false;
      this.buttonAddSpriteSheet.Click += new System.EventHandler(this.buttonAddSpriteSheet_Click);
      this.framesControl.AllowHorizontalMovement = true;
      this.framesControl.AllowVerticalMovement = false;
      this.framesControl.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.framesControl.BackColor = System.Drawing.Color.White;
      this.framesControl.BaseFrameHeight = 100;
      this.framesControl.BaseFrameWidth = 100;
      this.framesControl.FrameFlow = BillboardCreator.FramesViewControl.FlowMode.Vertical;
      this.framesControl.ItemGap = 20;
      this.framesControl.Location = new System.Drawing.Point(12, 38);
      this.framesControl.MaxColumns = 1;
      this.framesControl.MaxRows = 1;
      this.framesControl.Name = "framesControl";
      this.framesControl.Size = new System.Drawing.Size(768, 140);
      this.framesControl.TabIndex = 1;
      this.framesControl.Text = "framesControl";
      this.framesControl.SelectedIndex = -1;
      this.framesControl.FrameChangedEvent += new FrameChangedHandler(this.framesControl_FrameChangedEvent);
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(873, 307);
      this.Controls.Add(this.buttonAddSpriteSheet);
      this.Controls.Add(this.buttonPlay);
      this.Controls.Add(this.buttonSetTotalLength);
      this.Controls.Add(this.buttonEdit);
      this.Controls.Add(this.labelSeconds);
      this.Controls.Add(this.labelFrameCount);
      this.Controls.Add(this.labelTotalLength);
      this.Controls.Add(this.labelFrameLength);
      this.Controls.Add(this.textBoxFrameLength);
      this.Controls.Add(this.buttonMoveToBack);
      this.Controls.Add(this.buttonMoveToFront);
      this.Controls.Add(this.buttonMoveRight);
      this.Controls.Add(this.buttonMoveLeft);
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.labelWarning);
      this.Controls.Add(this.textBoxName);
      this.Controls.Add(this.labelName);
      this.Controls.Add(this.buttonRemove);
      this.Controls.Add(this.buttonAdd);
      this.Controls.Add(this.framesControl);
      this.FormBorderStyle = FormBorderStyle.FixedSingle;
      this.Name = "AnimationEditor";
      this.Text = "AnimationEditor";
      this.Load += new System.EventHandler(this.AnimationEditor_Load);
      this.ShowIcon = false;
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #region Event Handlers

    /// <summary>
    /// Uses a fixed 0.1 s step rather than measured elapsed time, so preview speed follows the
    /// number of ticks.
    /// </summary>
    void updateTimer_Tick(object sender, EventArgs e)
    {
      UpdateFramesControl(0.1f);
    }

    /// <summary>
    /// Fills the control from the animation's frame IDs, looked up in the bank, in the same order
    /// so indices line up. Setting textBoxName raises TextChanged, which validates the name.
    /// </summary>
    void AnimationEditor_Load(object sender, EventArgs e)
    {
      textBoxName.Text = this.Animation.Name;

      foreach (var frame in Animation.Frames)
      {
        FrameBankFrame fframe = frameBank[frame.FrameID];
        framesControl.Items.Add(fframe);
      }
      framesControl.Refresh();

      UpdateAnimationInfoLabels();

      ValidateForm();
    }

    #region Buttons


    void buttonOK_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.OK;
    }

    void buttonCancel_Click(object sender, EventArgs e)
    {
      this.DialogResult = DialogResult.Cancel;
    }

    void buttonAdd_Click(object sender, EventArgs e)
    {
      AddFrame();
    }

    void buttonEdit_Click(object sender, EventArgs e)
    {
      EditFrame();
    }

    void buttonRemove_Click(object sender, EventArgs e)
    {
      RemoveFrame();
    }

    void buttonMoveToFront_Click(object sender, EventArgs e)
    {
      MoveFrameToFront();
    }

    void buttonMoveLeft_Click(object sender, EventArgs e)
    {
      MoveFrameLeft();
    }

    void buttonMoveRight_Click(object sender, EventArgs e)
    {
      MoveFrameRight();
    }

    void buttonMoveToBack_Click(object sender, EventArgs e)
    {
      MoveFrameToBack();
    }

    void buttonSetTotalLength_Click(object sender, EventArgs e)
    {
      string message;
      message = @"Enter the total length for the animation";

      CalculateTotalLength();

      using (UpdateValueForm form = new UpdateValueForm(message, totalLength, 1000, 0))
      {
        if (form.ShowDialog() == DialogResult.OK)
        {
          totalLength = form.Value;
          // Spreads the entered total evenly, e.g. 6 s over 4 frames sets every frame to 1.5 s.
          // With no frames the loop has nothing to set.
          float newLength = totalLength / Animation.Frames.Count();

          // Adjust all frames lengths
          foreach (var frame in Animation.Frames)
          {
            frame.Length = newLength;
          }

          // Rewriting the length box raises its TextChanged, which stores the same value back into
          // the selected frame.
          UpdateFrameInfo();
          UpdateAnimationInfoLabels();
        }
      }
    }

    void buttonPlay_Click(object sender, EventArgs e)
    {
      PlayPauseToggle();
    }

    #endregion

    void buttonAddSpriteSheet_Click(object sender, EventArgs e)
    {
      
    }

    /// <summary>
    /// Copies the name into the animation only when it is valid, so an invalid entry leaves the
    /// last valid name in place.
    /// </summary>
    void textBoxName_TextChanged(object sender, EventArgs e)
    {
      if (ValidateName())
      {
        Animation.Name = textBoxName.Text;
      }
      ValidateForm();
    }

    /// <summary>
    /// Acts only while a frame is selected. Text that does not parse turns the box red and leaves
    /// the frame's length unchanged.
    /// </summary>
    void textBoxFrameLength_TextChanged(object sender, EventArgs e)
    {
      float length;

      if (framesControl.SelectedIndex >= 0)
      {
        if (float.TryParse(textBoxFrameLength.Text, out length))
        {
          textBoxFrameLength.BackColor = Color.White;
          this.Animation[framesControl.SelectedIndex].Length = length;
          UpdateAnimationInfoLabels();
        }
        else
          textBoxFrameLength.BackColor = Color.Red;
      }
    }

    private void framesControl_FrameChangedEvent(object sender, FrameEventArgs e)
    {
      UpdateFrameInfo();
      ValidateForm();
    }

    /// <summary>
    /// Advances at most one frame per tick, keeping the surplus time. Example with 0.25 s frames:
    /// after three ticks time is about 0.3, so the preview moves on and 0.05 s carries over. A
    /// frame shorter than 0.1 s still shows for a whole tick.
    /// </summary>
    private void UpdateFramesControl(float timeStep)
    {
      framesControl.Update(timeStep);

      if (playState == PlayState.Play && Animation.Frames.Count > 0)
      {
        time += timeStep;
        var frame = Animation.Frames[currentFrameIndex];
        if (time >= frame.Length)
        {
          // Next Frame
          currentFrameIndex = (currentFrameIndex + 1) % Animation.Frames.Count;
          time -= frame.Length;
          framesControl.SelectedIndex = currentFrameIndex;
          framesControl.Refresh();
        }
      }
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Each chosen file is added to the bank, and its ID is appended to the animation with a length
    /// of 1 second and to the control. The directory of the first file is remembered for the next
    /// browse.
    /// </summary>
    void AddFrame()
    {
      IEnumerable<string> files;
      FrameBankFrame framebankframe;


      if (FileBrowser.OpenBrowseForMultipleImageFiles(Settings.Default.LastTextureDir, out files))
      {
        Settings.Default.LastTextureDir = Path.GetDirectoryName(files.First());

        foreach (var file in files)
        {
          framebankframe = frameBank.AddFrame(file);
          Animation.AddFrame(framebankframe.ID, 1f);

          framesControl.Items.Add(framebankframe);
          framesControl.Refresh();
        }

        UpdateAnimationInfoLabels();
      }

      ValidateForm();
    }

    void EditFrame()
    {
      string data = "";

      FileBrowser.OpenBrowseForImageFile(Settings.Default.LastTextureDir, ref data);
    }

    /// <summary>
    /// Removes the frame at the same index from the animation and from the control so the two stay
    /// aligned. The frame bank is not changed here.
    /// </summary>
    void RemoveFrame()
    {
      DialogResult result;

      result = MessageBox.Show(@"Are you sure you want to remove selected frame from current animation?",
                               @"Remove Frame", MessageBoxButtons.YesNo);

      if (result == DialogResult.No)
        return;

      Animation.RemoveFrame(framesControl.SelectedIndex);
      // Playback that was on the removed last frame goes on from the first, as it does at the end.
      if (currentFrameIndex >= Animation.Frames.Count)
        currentFrameIndex = 0;

      framesControl.Items.RemoveAt(framesControl.SelectedIndex);
      // Set again so a selection left past the last frame is dropped (the setter makes it -1).
      framesControl.SelectedIndex = framesControl.SelectedIndex;
      framesControl.Refresh();

      UpdateAnimationInfoLabels();

      ValidateForm();
    }

    /// <summary>
    /// Swaps the selected frame with the one before it in both lists. ValidateForm enables this
    /// only when SelectedIndex &gt; 0, so the index - 1 is in range.
    /// </summary>
    void MoveFrameLeft()
    {
      Animation.SwapFrames(framesControl.SelectedIndex - 1, framesControl.SelectedIndex);

      framesControl.SwapFrames(framesControl.SelectedIndex - 1, framesControl.SelectedIndex);

      framesControl.Refresh();
      ValidateForm();
    }
    /// <summary>
    /// Swaps the selected frame with the one after it in both lists. It is enabled only when a
    /// frame is selected and is not the last.
    /// </summary>
    void MoveFrameRight()
    {
      Animation.SwapFrames(framesControl.SelectedIndex + 1, framesControl.SelectedIndex);

      framesControl.SwapFrames(framesControl.SelectedIndex + 1, framesControl.SelectedIndex);

      framesControl.Refresh();
      ValidateForm();
    }


    /// <summary>
    /// Applies the same move to the animation and to the control, keeping their orders equal.
    /// </summary>
    void MoveFrameToFront()
    {
      Animation.MoveToFront(framesControl.SelectedIndex);
      framesControl.MoveToFront(framesControl.SelectedIndex);

      framesControl.Refresh();
      ValidateForm();
    }
    void MoveFrameToBack()
    {
      Animation.MoveToBack(framesControl.SelectedIndex);
      framesControl.MoveToBack(framesControl.SelectedIndex);

      framesControl.Refresh();
      ValidateForm();
    }

    /// <summary>
    /// Example: frames of 0.5, 1 and 1.5 seconds give totalLength = 3.
    /// </summary>
    void CalculateTotalLength()
    {
      totalLength = 0;
      foreach (var frame in Animation.Frames)
      {
        totalLength += frame.Length;
      }
    }
    #endregion

    #region Ui Updaters
    void UpdateAnimationInfoLabels()
    {
      CalculateTotalLength();

      labelFrameCount.Text = @"Frame Count: " + Animation.Frames.Count.ToString();

      labelTotalLength.Text = string.Format(@"Total Length: {0} seconds", totalLength);
    }

    /// <summary>
    /// Scrolls to the selected frame and shows its length. With nothing selected the box keeps its
    /// old text.
    /// </summary>
    void UpdateFrameInfo()
    {
      if (framesControl.SelectedIndex >= 0)
      {
        framesControl.FocusOnFrame(framesControl.SelectedIndex);
        textBoxFrameLength.Text = this.Animation[framesControl.SelectedIndex].Length.ToString();
      }
    }

    /// <summary>
    /// Pausing keeps time and currentFrameIndex. Playing restarts from the selected frame, or the
    /// first if none is selected, but time is not reset, so any leftover time counts toward that
    /// frame.
    /// </summary>
    void PlayPauseToggle()
    {
      if (playState == PlayState.Play)
      {
        playState = PlayState.Pause;
        buttonPlay.Text = @"Play";
        return;
      }

      if (framesControl.SelectedIndex >= 0)
        currentFrameIndex = framesControl.SelectedIndex;
      else
        currentFrameIndex = 0;

      playState = PlayState.Play;
      buttonPlay.Text = @"Pause";
    }

    void AddSpriteSheet()
    {
      string file;
      file = "";

      if (FileBrowser.OpenBrowseForImageFile(Settings.Default.LastTextureDir, ref file))
      {
        Settings.Default.LastTextureDir = Path.GetDirectoryName(file);
      }
    }

    /// <summary>
    /// Also sets labelWarning, to an empty string or to the reason the name fails. The animation's
    /// own original name is allowed, because the bank still holds it under that name.
    /// </summary>
    bool ValidateName()
    {
      string error;
      labelWarning.Text = "";

      // Name has to be unique
      if (textBoxName.Text != originalName && animationsBank.Animations.ContainsKey(textBoxName.Text))
      {
        labelWarning.Text = @"Animation with specified name already exists";
        return false;
      }

      // Name has to follow certain rules
      error = "";

      if (StringValidator.IsValidEntityName(textBoxName.Text, ref error))
        labelWarning.Text = "";
      else
      {
        labelWarning.Text = error;
        return false;
      }

      return true;
    }

    /// <summary>
    /// Example with 3 frames and index 2 selected: Remove and both left moves are enabled, while
    /// both right moves are disabled because 2 &lt; 3 - 1 is false. With nothing selected (-1), all
    /// of them are disabled.
    /// </summary>
    void ValidateForm()
    {
      buttonRemove.Enabled = framesControl.Items.Count > 0 && framesControl.SelectedIndex < framesControl.Items.Count && framesControl.SelectedIndex >= 0;

      buttonMoveLeft.Enabled = framesControl.SelectedIndex > 0;
      buttonMoveRight.Enabled = framesControl.SelectedIndex >= 0 && framesControl.SelectedIndex < framesControl.Items.Count - 1;

      buttonMoveToFront.Enabled = (framesControl.SelectedIndex > 0);
      buttonMoveToBack.Enabled = framesControl.SelectedIndex >= 0 && framesControl.SelectedIndex < framesControl.Items.Count - 1;

      textBoxFrameLength.Enabled = (framesControl.SelectedIndex >= 0);

      // Runs ValidateName again so OK follows the current text; this also refreshes the warning
      // label.
      buttonOK.Enabled = ValidateName();
    }
    #endregion
  }
}
