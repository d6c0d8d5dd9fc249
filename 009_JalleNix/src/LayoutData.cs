using System.Collections.Generic;

namespace JalleNix
{
  /// <summary>
  /// Holds a collection of data for each entity within a progress bar layout
  /// </summary>
  public class LayoutData
  {
    private string                  name;
    /// <summary>
    /// Starts as an empty list so a new layout can be filled without a null check.
    /// </summary>
    private List<LayoutEntityData>  entityData = new List<LayoutEntityData>();

    /// <summary>
    /// The name for the progress bar layout
    /// </summary>
    public string Name
    {
      get { return name; }
      set { name = value; }
    }

    /// <summary>
    /// The data for each entity within the layout
    /// </summary>
    public List<LayoutEntityData> EntityData
    {
      get { return entityData; }
      // Replaces the whole list, so callers holding the old list no longer see this layout's
      // entities.
      set { entityData = value; }
    }
  }
}
