using System;
using System.Windows.Forms;
using System.ComponentModel;
using Dratavex.IO;
using Dratavex.Error;
using Dratavex.Resource;
using System.IO;
using System.Runtime.CompilerServices;
using Dratavex.Utils;

namespace JalleNix
{
  /// <summary>
  /// Property for an AuthoredEntity that represents a 3D object or character.
  /// </summary>
  /// <remarks>
  /// This contains the actual shape of the entity displayed in the 3d view. We make
  /// it hold its own data, rather than just a reference to the real animated model,
  /// because it makes saving the scene much easier, and the hit to memory isn't too
  /// bad.
  /// It also contains the filepath, assetName and Guid of the model it was made from, to
  /// help with versioning.
  /// </remarks>
  [Serializable]
  public class ModelProperty : NodeProperty
  {
    public enum ModelType
    {
      Object,
      Character,
    };

    public delegate void ModelChanged(string oldAssetFilePath, string newAssetFilePath);

    // Event support for changes to the model
    [field: NonSerialized]
    public event ModelChanged OnModelChanged = null;

    #region Fields

    private ModelType modelType;
    private string assetFilePath; // full path to asset folder
    private string assetName; // name of asset (necessary for when the asset file is unavailable)
    private Guid assetGuid;

    #endregion

    /// <summary>
    /// An empty or null path gives the "{None}" name, an empty path and an empty Guid, so the path
    /// is never null after construction.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ModelProperty(string name,
                         ModelType modelType,
                         string assetFilePath)
    {
      base.Name = name;
      propertyName = "Model";
      DisplayInPropertyWindow = false;

      this.modelType = modelType;
      this.assetFilePath = assetFilePath;
      assetGuid = Guid.Empty;

      if (assetFilePath != "" && assetFilePath != null)
      {
        // The asset name is taken from the file name without its extension, for example
        // "C:\assets\crate.mdl" gives "crate".
        assetName = Path.GetFileNameWithoutExtension(assetFilePath);
      }
      else
      {
        assetName = "{None}";
        this.assetFilePath = "";
        assetGuid = Guid.Empty;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override DialogResult Edit()
    {
      using (ModelPropertyForm form = new ModelPropertyForm(this))
      {
        if (form.ShowDialog() == DialogResult.OK)
        {
          // Only an OK result changes state; a cancelled dialog leaves every field untouched.
          assetName = form.AssetName;
          assetGuid = form.AssetGuid;

          if (OnModelChanged != null)
          {
            // Raised before assetFilePath is assigned, so handlers reading AssetFilePath still see
            // the old path alongside the new one.
            OnModelChanged(assetFilePath, form.AssetFilePath);
          }

          assetFilePath = form.AssetFilePath;

          return DialogResult.OK;
        }
      }

      return DialogResult.Cancel;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateAsset(string newAssetName, string newAssetFilePath, Guid newAssetGuid)
    {
      // Replaces all three identity fields at once, with no event and no check of the path.
      assetName = newAssetName;

      assetFilePath = newAssetFilePath;
      assetGuid = newAssetGuid;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void RemoveDeadReferences()
    {
      // Clears the name and Guid of a missing file but keeps assetFilePath, so the stale path can
      // still be read.
      if (AssetFilePath == null || File.Exists(AssetFilePath) == false)
      {
        assetName = "{None}";
        assetGuid = Guid.Empty;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string ToString()
    {
      // The displayed text is the asset name, which is "{None}" when there is no asset.
      return assetName;
    }

    #region Public Members

    public ModelType TypeModel
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return modelType; }
    }

    public string AssetFilePath
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return assetFilePath; }
    }
    public string AssetName
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return assetName; }
    }
    public Guid AssetGuid
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return assetGuid; }
    }

    #endregion
  }
}
