/*
 * Exposes a HUD progress bar's settings to a property grid. Each getter reads the control
 * directly. Each setter instead wraps the new value in a SetObjectPropertyCommand and passes it to
 * the single editor form's DoCommand, so changes go through the command mechanism rather than
 * writing the control itself.
 */
using Dratavex.Utils;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Windows.Forms;

namespace JalleNix
{
  class LayoutHudProgressBarPropertyData : NonMandatoryControlData
  {
    LayoutHudProgressBar control;

    public LayoutHudProgressBarPropertyData(LayoutHudProgressBar control)
      : base(control)
    {
      this.control = control;
    }

    /// <summary>
    /// Category attributes group the properties in the grid, and Editor attributes swap in custom
    /// pickers for the file and variable names.
    /// </summary>
    [Category("Appearance")]
    [Editor(typeof(DDSFileNameEditor), typeof(UITypeEditor))]
    public string BackgroundImage
    {
      get { return control.ImagePathName; }
      set
      {
        LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(control, typeof(LayoutHudProgressBar), "ImagePathName", value));
      }
    }

    [Category("Data")]
    public Orientation Orientation
    {
      get { return control.Orientation; }
      set
      {
        LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(control, typeof(LayoutHudProgressBar), "Orientation", value));
      }
    }

    [Category("Data")]
    public int Minimum
    {
      get { return control.Minimum; }
      set
      {
        // Minimum must stay strictly below Maximum: with Maximum 100, 99 is accepted, but 100 is
        // rejected with a message and the control is unchanged.
        if (value < Maximum)
        {
          LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(control, typeof(LayoutHudProgressBar), "Minimum", value));
        }
        else
        {
          MessageBox.Show("Minimum value must be less than maximum value");
        }
      }
    }

    [Category("Data")]
    public int Maximum
    {
      get { return control.Maximum; }
      set
      {
        // The mirror check keeps Maximum strictly above Minimum, so equal values are refused here
        // as well.
        if (value > Minimum)
        {
          LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(control, typeof(LayoutHudProgressBar), "Maximum", value));
        }
        else
        {
          MessageBox.Show("Maximum value must be greater than minimum value");
        }
      }
    }

    [Category("Data")]
    [Editor(typeof(VariableNameRefEditor), typeof(UITypeEditor))]
    public string VariableName
    {
      get { return control.VariableName; }
      set
      {
        // The target property is named by a string, so renaming the control's property requires
        // updating this string too.
        LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(control, typeof(LayoutHudProgressBar), "VariableName", value));
      }
    }

    [Category("Behaviour")]
    public bool HideDuringInteraction
    {
      get { return control.HideDuringInteraction; }
      set
      {
        LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(control, typeof(LayoutHudProgressBar), "HideDuringInteraction", value));
      }
    }
  }
}
