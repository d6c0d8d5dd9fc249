using System;
using System.Collections.Generic;

namespace JalleNix
{
  /// <summary>
  /// Form to ease selection of geometry or character model resources.
  /// </summary>
  public partial class ModelPropertyForm : Dratavex.Theme.Form
  {
    #region Private Types
    /// <summary>
    /// Wraps a ListBox-friendly wrapper around a character asset.
    /// </summary>
    class CharacterFileItem
    {
      /// <summary>
      /// Holds a repository character file. ToString supplies the text the ListBox displays.
      /// </summary>
      internal CharacterFileItem(Dratavex.IO.CharacterFile file)
      {
        this.file = file;
      }

      /// <summary>
      /// Returns a string that represents this item's name.
      /// </summary>
      /// <returns>name string</returns>
      public override string ToString()
      {
        return file.Name;
      }

      /// <summary>
      /// Gets the character file data.
      /// </summary>
      /// <value>A character file.</value>
      public Dratavex.IO.CharacterFile File
      {
        get
        {
          return file;
        }
      }

      private Dratavex.IO.CharacterFile file;
    }

    /// <summary>
    /// Wraps a ListBox-friendly wrapper around a compiled character asset.
    /// </summary>
    partial class CompiledCharacterFileItem
    {
      internal CompiledCharacterFileItem(string pathName)
      {
        this.compiledFile = Dratavex.IO.CompiledCharacterFile.LoadHeader(pathName);
        this.pathName = pathName;
      }

      /// <summary>
      /// Returns a string that represents this item's name.
      /// </summary>
      /// <returns>name string</returns>
      public override string ToString()
      {
        return compiledFile.Name;
      }

      /// <summary>
      /// Gets the compiled character file data.
      /// </summary>
      /// <value>A compiled character file.</value>
      public Dratavex.IO.CompiledCharacterFile File
      {
        get
        {
          return compiledFile;
        }
      }

      /// <summary>
      /// Gets the file path
      /// </summary>
      /// <value>The path to the file to which this points.</value>
      /// <remarks>May be unresolved</remarks>
      public string PathName
      {
        get
        {
          return pathName;
        }
      }

      private Dratavex.IO.CompiledCharacterFile compiledFile;
      private string pathName;
    }

    /// <summary>
    /// Wraps a ListBox-friendly wrapper around an object asset.
    /// </summary>
    class ObjectFileItem
    {
      /// <summary>
      /// Holds a repository object file. ToString supplies the list text.
      /// </summary>
      internal ObjectFileItem(Dratavex.IO.ObjectFile file)
      {
        this.file = file;
      }

      /// <summary>
      /// Returns a string that represents this item's name.
      /// </summary>
      /// <returns>name string</returns>
      public override string ToString()
      {
        return file.Name;
      }

      /// <summary>
      /// Gets the object file data.
      /// </summary>
      /// <value>An object file.</value>
      public Dratavex.IO.ObjectFile File
      {
        get
        {
          return file;
        }
      }

      private Dratavex.IO.ObjectFile file;
    }


    /// <summary>
    /// Wraps a ListBox-friendly wrapper around a compiled object asset.
    /// </summary>
    partial class CompiledObjectFileItem
    {
      internal CompiledObjectFileItem(string pathName)
      {
        this.compiledFile = Dratavex.IO.CompiledObjectFile.LoadHeader(pathName);
        this.pathName = pathName;
      }

      /// <summary>
      /// Returns a string that represents this item's name.
      /// </summary>
      /// <returns>name string</returns>
      public override string ToString()
      {
        return compiledFile.Name;
      }

      /// <summary>
      /// Gets the compiled object file data.
      /// </summary>
      /// <value>A compiled object file.</value>
      public Dratavex.IO.CompiledObjectFile File
      {
        get
        {
          return compiledFile;
        }
      }

      /// <summary>
      /// Gets the file path
      /// </summary>
      /// <value>The path to the file to which this points.</value>
      /// <remarks>May be unresolved</remarks>
      public string PathName
      {
        get
        {
          return pathName;
        }
      }

      private Dratavex.IO.CompiledObjectFile compiledFile;
      private string pathName;
    }

    #endregion
    #region Private Methods
    /// <summary>
    /// Called during first form load to initialize interior window panels.
    /// </summary>
    private void ModelPropertyForm_Load(object sender, EventArgs e)
    {
      // Fills the list according to the model type. The previous selection is matched while items
      // are added, and OK is enabled to match. Any other model type leaves the list empty.
      if (property.TypeModel == ModelProperty.ModelType.Character)
      {
        groupBoxModels.Text = "Available character models";

        // no way to list them separately, so just list both character file types!
        listBoxModels.Items.Clear();
        // GetFiles throws if the Characters folder under the startup path does not exist; nothing
        // here catches that.
        string[] files = System.IO.Directory.GetFiles(
          System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Characters") + System.IO.Path.DirectorySeparatorChar,
          "*.compiledcharacter",
          System.IO.SearchOption.AllDirectories);
        foreach (string file in files)
        {
          CompiledCharacterFileItem cfile =
            new CompiledCharacterFileItem(file);
          listBoxModels.Items.Add(cfile);
          // Case-insensitive match of the full disk path against the startup directory joined with
          // the stored relative path. This is how the previous choice is found again;
          // AssetFilePath removes the same prefix, so the two must stay in step.
          if (String.Compare(file,
            System.Windows.Forms.Application.StartupPath + '\\' +
              previousModelFilePath, true) == 0)
          {
            listBoxModels.SelectedItem = cfile;
          }
        }

        // and now the ones in the repository
        foreach (Dratavex.IO.CharacterFile file in
          AssetManager.Instance.CharacterFiles)
        {
          CharacterFileItem cfile =
            new CharacterFileItem(file);
          listBoxModels.Items.Add(cfile);
          // Repository files are compared by their FilePath, so the previous selection can match
          // either a compiled file on disk or a repository entry. If both match, the later one
          // wins.
          if (String.Compare(file.FilePath,
            System.Windows.Forms.Application.StartupPath + '\\' +
              previousModelFilePath, true) == 0)
          {
            listBoxModels.SelectedItem = cfile;
          }
        }

        // Sorting is turned on only after every item is added, so items appear in insertion order
        // until this point. SelectedItem holds an object reference, so the selection found above
        // survives the re-sort.
        listBoxModels.Sorted = true;
      }
      else if (property.TypeModel == ModelProperty.ModelType.Object)
      {
        // list compiled objects
        string[] files = System.IO.Directory.GetFiles(
          System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Objects") + System.IO.Path.DirectorySeparatorChar,
          "*.compiledobject",
          System.IO.SearchOption.AllDirectories);
        foreach (string file in files)
        {
          // A compiled object that fails to construct is reported as a warning and skipped, so one
          // bad file does not stop the rest of the list from loading. Unlike this branch, the
          // character branch has no such guard.
          try
          {
            CompiledObjectFileItem cfile =
              new CompiledObjectFileItem(file);
            listBoxModels.Items.Add(cfile);
            if (String.Compare(file,
              System.Windows.Forms.Application.StartupPath + '\\' +
                previousModelFilePath, true) == 0)
            {
              listBoxModels.SelectedItem = cfile;
            }
          }
          catch
          {
            string message = string.Format(
                "Unexpected error during load of compiled object at {0}",
                file);
            MainForm.ErrorReport.AddWarning(
              "Compiled object load failed",
              message);
          }
        }

        // now list objects
        foreach (Dratavex.IO.ObjectFile file in
          AssetManager.Instance.ObjectFiles)
        {
          ObjectFileItem cfile =
            new ObjectFileItem(file);
          listBoxModels.Items.Add(cfile);
          if (String.Compare(file.FilePath,
            System.Windows.Forms.Application.StartupPath + '\\' +
              previousModelFilePath, true) == 0)
          {
            listBoxModels.SelectedItem = cfile;
          }
        }

        listBoxModels.Sorted = true;
      }

      // validate
      ValidateForm();
    }
    #endregion
    #region Public Properties
    /// <summary>
    /// Gets the asset name.
    /// </summary>
    /// <value>A string value.</value>
    public string AssetName
    {
      get
      {
        // Reads the cached assetItem, not the live list selection. Returns "{None}" when nothing
        // has been selected yet or the model type is neither character nor object.
        string assetName;

        if (property.TypeModel == ModelProperty.ModelType.Character)
        {
          if (assetItem is CharacterFileItem)
          {
            CharacterFileItem characterFileItem =
              (CharacterFileItem)assetItem;
            assetName = characterFileItem.File.Name;
          }
          else if (assetItem is CompiledCharacterFileItem)
          {
            CompiledCharacterFileItem compiledCharacterFileItem =
              (CompiledCharacterFileItem)assetItem;
            assetName = compiledCharacterFileItem.File.Name;
          }
          else
          {
            assetName = "{None}";
          }
        }
        else if (property.TypeModel == ModelProperty.ModelType.Object)
        {
          if (assetItem is ObjectFileItem)
          {
            ObjectFileItem objectFileItem = (ObjectFileItem)assetItem;
            assetName = objectFileItem.File.Name;
          }
          else if (assetItem is CompiledObjectFileItem)
          {
            CompiledObjectFileItem compiledObjectFileItem =
              (CompiledObjectFileItem)assetItem;
            assetName = compiledObjectFileItem.File.Name;
          }
          else
          {
            assetName = "{None}";
          }
        }
        else
        {
          assetName = "{None}";
        }

        return assetName;
      }
    }

    /// <summary>
    /// Gets the asset file path.
    /// </summary>
    /// <value>A valid or empty file name.</value>
    public string AssetFilePath
    {
      get
      {
        // Returns an empty string when there is no selection, so the Replace below is always
        // called on a non-null string.
        string assetFilePath;

        if (property.TypeModel == ModelProperty.ModelType.Character)
        {
          if (assetItem is CharacterFileItem)
          {
            CharacterFileItem cfile = (CharacterFileItem)assetItem;
            assetFilePath = cfile.File.FilePath;
          }
          else if (assetItem is CompiledCharacterFileItem)
          {
            CompiledCharacterFileItem ccfile =
              (CompiledCharacterFileItem)assetItem;
            assetFilePath = ccfile.PathName;
          }
          else
          {
            assetFilePath = "";
          }
        }
        else if (property.TypeModel == ModelProperty.ModelType.Object)
        {
          if (assetItem is ObjectFileItem)
          {
            ObjectFileItem ofile = (ObjectFileItem)assetItem;
            assetFilePath = ofile.File.FilePath;
          }
          else if (assetItem is CompiledObjectFileItem)
          {
            CompiledObjectFileItem ccfile =
              (CompiledObjectFileItem)assetItem;
            assetFilePath = ccfile.PathName;
          }
          else
          {
            assetFilePath = "";
          }
        }
        else
        {
          assetFilePath = "";
        }

        // attempt to relativize
        assetFilePath = assetFilePath.Replace(
          System.Windows.Forms.Application.StartupPath + System.IO.Path.DirectorySeparatorChar, "");

        return assetFilePath;
      }
    }

    /// <summary>
    /// Gets the compiled asset GUID
    /// </summary>
    /// <value>A GUID.</value>
    public Guid AssetGuid
    {
      get
      {
        Guid guid;

        if (property.TypeModel == ModelProperty.ModelType.Character)
        {
          // Only compiled items carry an asset GUID. Repository character files always yield
          // Guid.Empty.
          if (assetItem is CompiledCharacterFileItem)
          {
            CompiledCharacterFileItem item =
              ((CompiledCharacterFileItem)assetItem);
            guid = item.File.AssetGuid;
          }
          else
          {
            guid = Guid.Empty;
          }
        }
        else if (property.TypeModel == ModelProperty.ModelType.Object &&
          assetItem is CompiledObjectFileItem)
        {
          CompiledObjectFileItem item =
            ((CompiledObjectFileItem)assetItem);
          guid = item.File.AssetGuid;
        }
        else
        {
          guid = Guid.Empty;
        }

        return guid;
      }
    }
    #endregion
    #region Event Handlers

    /// <summary>
    /// Called when the OK button is clicked
    /// </summary>
    private void buttonOK_Click(object sender, EventArgs e)
    {
      // Setting DialogResult on a modal form closes it with this result.
      DialogResult = System.Windows.Forms.DialogResult.OK;
    }

    /// <summary>
    /// Called when the cancel button is clicked
    /// </summary>
    private void buttonCancel_Click(object sender, EventArgs e)
    {
      // Closes the modal form with Cancel. ControlBox is off, so this button and OK are the only
      // ways to close.
      DialogResult = System.Windows.Forms.DialogResult.Cancel;
    }

    /// <summary>
    /// Validates the form's inputs.
    /// </summary>
    private void ValidateForm()
    {
      // OK stays disabled until some entry is selected, so a dialog accepted with OK always has a
      // list selection.
      buttonOK.Enabled = listBoxModels.SelectedIndex >= 0;
    }

    private void listBoxModels_SelectedIndexChanged(object sender, EventArgs e)
    {
      // validate
      ValidateForm();

      // update thumbnail image
      if (listBoxModels.SelectedIndex < 0)
      {
        pictureBoxThumbnail.Image = null;
        textBoxDescription.Text = "";
      }
      else if (property.TypeModel == ModelProperty.ModelType.Character)
      {
        if (listBoxModels.SelectedItem is CharacterFileItem)
        {
          CharacterFileItem cfile =
            (CharacterFileItem)listBoxModels.SelectedItem;

          // The thumbnail bytes are copied into a stream, decoded, and the stream disposed right
          // after decoding.
          System.IO.MemoryStream memoryStream =
            new System.IO.MemoryStream(cfile.File.ThumbnailData);

          try
          {
            using (System.Drawing.Image image = System.Drawing.Image.FromStream(memoryStream))
            {
              pictureBoxThumbnail.Image = new System.Drawing.Bitmap(image);
            }
          }
          finally
          {
            if (memoryStream != null) { memoryStream.Dispose(); }
          }

          textBoxDescription.Text = cfile.File.Description;
          // assetItem is only set here and in the sibling branches, so it always matches the most
          // recent valid selection for the current model type.
          assetItem = cfile;
        }
        else if (listBoxModels.SelectedItem is CompiledCharacterFileItem)
        {
          CompiledCharacterFileItem ccfile =
            (CompiledCharacterFileItem)listBoxModels.SelectedItem;
          // A compiled item supplies a ready image, so no stream is needed here.
          pictureBoxThumbnail.Image = ccfile.File.ThumbnailImage;
          textBoxDescription.Text = ccfile.File.Description;
          assetItem = ccfile;
        }
      }
      else if (property.TypeModel == ModelProperty.ModelType.Object)
      {
        // must be a compiled object
        if (listBoxModels.SelectedItem is ObjectFileItem)
        {
          ObjectFileItem ofile =
            (ObjectFileItem)listBoxModels.SelectedItem;

          System.IO.MemoryStream memoryStream =
            new System.IO.MemoryStream(ofile.File.ThumbnailData);

          try
          {
            using (System.Drawing.Image image = System.Drawing.Image.FromStream(memoryStream))
            {
              pictureBoxThumbnail.Image = new System.Drawing.Bitmap(image);
            }
          }
          finally
          {
            if (memoryStream != null) { memoryStream.Dispose(); }
          } 

          textBoxDescription.Text = ofile.File.Description;
          assetItem = ofile;
        }
        else if (listBoxModels.SelectedItem is CompiledObjectFileItem)
        {
          CompiledObjectFileItem ccfile =
            (CompiledObjectFileItem)listBoxModels.SelectedItem;
          pictureBoxThumbnail.Image = ccfile.File.ThumbnailImage;
          textBoxDescription.Text = ccfile.File.Description;
          assetItem = ccfile;
        }
      }
    }
    #endregion
    #region Object Members
    /// <summary>
    /// Window panel to hold all components.
    /// </summary>
    private Dratavex.Theme.Panel PanelMain;
    /// <summary>
    /// OK button
    /// </summary>
    private Dratavex.Theme.Button buttonOK;
    /// <summary>
    /// Cancel button
    /// </summary>
    private Dratavex.Theme.Button buttonCancel;
    /// <summary>
    /// Group box containing a thumbnail picture
    /// </summary>
    private Dratavex.Theme.GroupBox groupBoxThumbnail;
    /// <summary>
    /// Holds the image of the thumbnail
    /// </summary>
    private System.Windows.Forms.PictureBox pictureBoxThumbnail;
    /// <summary>
    /// Group box containing a description
    /// </summary>
    private Dratavex.Theme.GroupBox groupBoxDecsription;
    /// <summary>
    /// Text box showing the object description
    /// </summary>
    private Dratavex.Theme.TextBox textBoxDescription;
    /// <summary>
    /// Group box containing a list of available models
    /// </summary>
    private Dratavex.Theme.GroupBox groupBoxModels;
    /// <summary>
    /// List box with object files available for selection
    /// </summary>
    private System.Windows.Forms.ListBox listBoxModels;
    /// <summary>
    /// Object containing all properties of the model
    /// </summary>
    private ModelProperty property;

    public ModelPropertyForm(ModelProperty property)
    {
      InitializeComponent();
      this.property = property;
    }
    /// <summary>
    /// Path to the previously selected model
    /// </summary>
    private string previousModelFilePath;
    /// <summary>
    /// Currently selected asset item
    /// </summary>
    private object assetItem;
    /// <summary>
    /// Service container which cleans up all managed resources
    /// </summary>
    private System.ComponentModel.IContainer components;
    #endregion
  }
}
