/*
 * Carries a progress bar's texture, orientation and value range alongside the shared layout entity
 * fields. It writes them as a named, brace-delimited block through a hierarchical text writer.
 */
using System;

using Dratavex.Utils;

using System.Windows.Forms;
using System.Drawing;

namespace JalleNix
{
  /// <summary>
  /// Progress bar data
  /// </summary>
  class ProgressBarEntityData : LayoutEntityData
  {
    private string      texturePathName = null;
    private Orientation orientation = Orientation.Horizontal;
    private int         minimum = 0;
    private int         maximum = 100;

    public ProgressBarEntityData(string name, Point translation, Size size, string texturePathName, Orientation orientation, int minimum, int maximum)
      : base(name, translation, size)
    {
      this.texturePathName = texturePathName;
      this.orientation = orientation;
      this.minimum = minimum;
      this.maximum = maximum;
    }

    /// <summary>
    /// Writes the progress bar entity description
    /// </summary>
    public override void WriteData(HierarchicalTextWriter writer)
    {
      writer.WriteLine("ProgressBarEntity2D \"{0}\"", Name);
      writer.WriteLine("{");
      // Contents are nested one level deeper, and the level is lowered again before the closing
      // brace, so later entries return to the outer indentation.
      writer.NestedLevel +=1;
      writer.WriteLine("Translation {0} {1}", Translation.X, Translation.Y);
      writer.WriteLine("Size {0} {1}", Size.Width, Size.Height);

      // Lower-cases the path, removes every "\textures\" segment and switches to forward slashes:
      // "\Textures\Hud\Bar.png" becomes "hud/bar.png". The texture path must not be null here.
      string    path = texturePathName.ToLower().Replace("\\textures\\", "");  
      path = path.Replace('\\', '/');

      writer.WriteLine("Texture \"{0}\"", path);
      // Orientation values other than Horizontal and Vertical write no Orientation line.
      if (orientation == Orientation.Horizontal)
      {
        writer.WriteLine("Orientation Horizontal");
      }
      else if (orientation == Orientation.Vertical)
      {
        writer.WriteLine("Orientation Vertical");
      }
      writer.WriteLine("MinimumValue {0}", minimum);
      writer.WriteLine("MaximumValue {0}", maximum);
      writer.NestedLevel -=1;
      writer.WriteLine("}");
      // A blank line separates this block from the next entity.
      writer.WriteLine("");
    }
  }
}
