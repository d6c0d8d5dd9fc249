using System;

using System.Windows.Forms;
using System.Drawing.Design;

namespace JalleNix
{
  /// <summary>
  /// Property-grid editor that opens a file dialog restricted to JPEG files and returns the chosen
  /// path.
  /// </summary>
  internal class BitmapFileNameEditor : UITypeEditor
  {
    public BitmapFileNameEditor()
      : base()
    {
    }

    static string customFilter = "Image files(*.jpg)|*.jpg";

    // Displays the UI for value selection.
    public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
    {
      // Uses the Modal property to indicate that
      // our editor will use the value of the Value property.
      return UITypeEditorEditStyle.Modal;
    }

    // Displays the UI.
    public override object EditValue(System.ComponentModel.ITypeDescriptorContext context,
        IServiceProvider provider, object value)
    {
      object theValue = null;
      using (OpenFileDialog ofd = new OpenFileDialog())
      {
        ofd.Filter = customFilter;
        ofd.FileName = (String)value;
        // With no current path, start browsing in the Textures folder beside the executable.
        if (ofd.FileName.Length == 0)
        {
          ofd.InitialDirectory = System.IO.Path.Combine(Application.StartupPath, "Textures") + System.IO.Path.DirectorySeparatorChar;
        }
        if (ofd.ShowDialog() == DialogResult.OK)
        {
          // On cancel the incoming value is returned unchanged.
          value = ofd.FileName;
        }
        // Restores the working directory, since browsing in the dialog can change it and later
        // relative paths would resolve elsewhere.
        System.IO.Directory.SetCurrentDirectory(Application.StartupPath);
        theValue = value;
      }
      return theValue;
    }
  }
}
