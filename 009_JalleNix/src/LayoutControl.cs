/*
 * Models the elements of an editable screen layout and the objects a property grid edits on their
 * behalf. LayoutControl keeps an element's identity, position and size, clamps size to a minimum
 * and raises OnDimensionsChanged after each geometry write. LayoutHudImage adds a picture loaded
 * from a path, drawing, hit-testing and a file-data snapshot. The property-data classes read
 * straight from a control but turn each write into an editor command passed to
 * LayoutEditorForm.TheLayoutEditorForm.DoCommand. GetPropertyData decides which of these wrappers
 * the grid receives.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Dratavex;
using Dratavex.IO;
using Dratavex.Utils;

namespace JalleNix
{
    #region Layout controls

    /// <summary>
    /// Base for layout elements. Size, Width and Height setters clamp to minSize, while Location, X
    /// and Y take any value. Each geometry setter writes first and then notifies listeners.
    /// </summary>
    abstract class LayoutControl
    {
        #region delegate DimensionsChanged()
        public delegate void DimensionsChanged();
        #endregion delegate DimensionsChanged()

        #region event DimensionsChanged
        /// <summary>
        /// Raised with no arguments, so handlers must re-read Location and Size. The null check
        /// before each raise lets a control run with no subscribers.
        /// </summary>
        public event DimensionsChanged OnDimensionsChanged;
        #endregion event DimensionsChanged

        protected const int defaultMinSize = 10;

        /// <summary>
        /// Fixed at construction and exposed read-only through UID; it is carried into the saved
        /// file data.
        /// </summary>
        Guid uid;
        string name;        // human readable name
        bool mandatory;

        Point location;
        Size size;
        /// <summary>
        /// Floor used only when a size is written. Changing MinimumSize later leaves an already
        /// stored smaller size as it is.
        /// </summary>
        Size minSize = new Size(defaultMinSize, defaultMinSize);

        /// <summary>
        /// This field and the two snap flags below are only stored and returned here; no logic in
        /// this class reads them.
        /// </summary>
        Point mouseOffset;
        bool snappedX;
        bool snappedY;

        protected LayoutControl(Guid uid, string name, bool mandatory)
        {
            this.uid = uid;
            this.name = name;
            this.mandatory = mandatory;
        }

        /// <summary>
        /// The class does not implement IDisposable, so owners must call this themselves to release
        /// resources held by subclasses.
        /// </summary>
        public abstract void Dispose();
        public abstract void Draw(Graphics graphics);
        /// <summary>
        /// The point overload tests a single position, and the rectangle overload tests overlap
        /// with an area.
        /// </summary>
        public abstract bool Pick(Point pos);
        public abstract bool Pick(Rectangle rect);

        /// <summary>
        /// The first result is the object shown for editing, and the second is a snapshot used for
        /// saving.
        /// </summary>
        public abstract BaseControlPropertyData GetPropertyData();
        public abstract LayoutControlFileData GetFileData();

        #region Function ToString()

        public override string ToString()
        {
            return name;
        }

        #endregion Function ToString()

        #region Deletion functions

        /// <summary>
        /// Hooks with empty default bodies that subclasses may override to react to deletion and
        /// its reversal.
        /// </summary>
        public virtual void OnDelete()
        {
        }
        public virtual void OnUndelete()
        {
        }

        #endregion Deletion functions

        #region Properties

        public Guid UID
        {
            get
            {
                return uid;
            }
        }

        public String Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public Point Location
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
                if (OnDimensionsChanged != null)
                    OnDimensionsChanged();
            }
        }

        public int X
        {
            get
            {
                return location.X;
            }
            set
            {
                // location is a field, not a property, so this assignment changes the stored Point
                // in place instead of a temporary copy.
                location.X = value;
                if (OnDimensionsChanged != null)
                    OnDimensionsChanged();
            }
        }
        public int Y
        {
            get
            {
                return location.Y;
            }
            set
            {
                location.Y = value;
                if (OnDimensionsChanged != null)
                    OnDimensionsChanged();
            }
        }

        public Size Size
        {
            get
            {
                return size;
            }
            set
            {
                size = value;

                // Each axis is clamped on its own. For example, setting (4, 30) with a 10x10
                // minimum stores (10, 30) and raises the event once.
                if (size.Width < minSize.Width)
                    size.Width = minSize.Width;
                if (size.Height < minSize.Height)
                    size.Height = minSize.Height;

                if (OnDimensionsChanged != null)
                    OnDimensionsChanged();
            }
        }
        public int Width
        {
            get
            {
                return size.Width;
            }
            set
            {
                // Same per-axis clamp as Size: with a 10 minimum, Width = 3 stores 10.
                size.Width = value;
                if (size.Width < minSize.Width)
                    size.Width = minSize.Width;
                if (OnDimensionsChanged != null)
                    OnDimensionsChanged();
            }
        }
        public int Height
        {
            get
            {
                return size.Height;
            }
            set
            {
                size.Height = value;
                if (size.Height < minSize.Height)
                    size.Height = minSize.Height;
                if (OnDimensionsChanged != null)
                    OnDimensionsChanged();
            }
        }

        public Rectangle Bounds
        {
            get
            {
                // A new Rectangle is built on each read, so changing the returned value does not
                // move the control.
                return new Rectangle(Location, Size);
            }
            set
            {
                // Going through the Location and Size setters applies the minimum-size clamp. One
                // Bounds assignment therefore raises OnDimensionsChanged three times: once here,
                // once on the next line and once below.
                Location = value.Location;
                Size = value.Size;
                if (OnDimensionsChanged != null)
                    OnDimensionsChanged();
            }
        }

        public bool Mandatory
        {
            get
            {
                return mandatory;
            }
        }

        public Size MinimumSize
        {
            get
            {
                return minSize;
            }
            set
            {
                minSize = value;
            }
        }

        public Point MouseOffset
        {
            get
            {
                return mouseOffset;
            }
            set
            {
                mouseOffset = value;
            }
        }

        public bool SnappedX
        {
            get
            {
                return snappedX;
            }
            set
            {
                snappedX = value;
            }
        }
        public bool SnappedY
        {
            get
            {
                return snappedY;
            }
            set
            {
                snappedY = value;
            }
        }

        #endregion Properties
    }

    /// <summary>
    /// Image element. Size follows the loaded picture, and an element with no image is drawn as a
    /// plain box.
    /// </summary>
    class LayoutHudImage : LayoutControl
    {
        #region delegate ImageChanged()
        public delegate void ImageChanged();
        #endregion delegate ImageChanged()

        #region event ImageChanged
        public event ImageChanged OnImageChanged;
        #endregion event ImageChanged

        /// <summary>
        /// Owned by this control and released in Dispose.
        /// </summary>
        Image image;
        string imagePathName;

        bool stretchToFit;
        /// <summary>
        /// Only stored here and written into the file data.
        /// </summary>
        bool hideDuringInteraction;

        public LayoutHudImage(Guid uid, string name, bool mandatory)
            : base(uid, name, mandatory)
        {
            // An empty path is the "no image" state that saving, loading and cloning keep.
            imagePathName = "";
        }

        #region dispose

        public override void Dispose()
        {
            if (image != null)
                image.Dispose();
        }

        #endregion dispose

        #region drawing

        public override void Draw(Graphics graphics)
        {
            // Without an image the element is drawn as a white box with a black outline, so it
            // stays visible and can still be picked.
            if (Image == null)
            {
                graphics.FillRectangle(Brushes.White, X, Y, Width, Height);
                graphics.DrawRectangle(Pens.Black, X, Y, Width, Height);
            }
            else
            {
                // Unless stretching is on, the image is tiled across the bounds by the helper.
                // Otherwise it is scaled to fill them.
                if (stretchToFit == false)
                    GraphicsHelper.DrawImageTiled(graphics, Image, X, Y, Width, Height);
                else
                    graphics.DrawImage(Image, X, Y, Width, Height);
            }
        }

        #endregion drawing

        #region picking

        public override bool Pick(Point pos)
        {
            // Rectangle.Contains counts the left and top edges but not the right and bottom ones.
            return Bounds.Contains(pos);
        }

        public override bool Pick(Rectangle rect)
        {
            // IntersectsWith uses strict comparisons, so a rectangle that only touches an edge is
            // not a hit.
            return Bounds.IntersectsWith(rect);
        }

        #endregion picking

        #region property data getters

        public override BaseControlPropertyData GetPropertyData()
        {
            // Mandatory elements get a separate property-data type, so the editable property set
            // depends on the flag fixed at construction.
            if (Mandatory)
                return new MandatoryLayoutHudImagePropertyData(this);
            else
                return new LayoutHudImagePropertyData(this);
        }

        #endregion property data getters

        #region generation of .pk3 data

        public override LayoutControlFileData GetFileData()
        {
            // Copies the current values into a new record; later edits to the control do not
            // change it.
            return new LayoutHudImageFileData(UID, Name, Mandatory, Bounds, ImagePathName, StretchToFit, HideDuringInteraction);
        }

        #endregion generation of .pk3 data

        #region Properties

        public Image Image
        {
            get
            {
                return image;
            }
            set
            {
                image = value;
            }
        }
        public string ImagePathName
        {
            get
            {
                return imagePathName;
            }
            // A non-empty path outside the startup folder is copied in only if the user agrees.
            // Declining returns with path, image and size unchanged. A failed load also keeps the
            // old state. Only a successful load commits path and image, resizes the control and
            // raises OnImageChanged.
            set
            {
                if (value != "")
                {
                    string tmpPathName;
                    // The check is a substring test of the given path against the startup folder
                    // path.
                    if (!value.Contains(Application.StartupPath))
                    {
                        // image path is not below root path
                        DialogResult result = MessageBox.Show("Image path must be below root folder. Would you like to copy it there?", "Image path invalid", MessageBoxButtons.YesNo);
                        if (result == DialogResult.Yes)
                        {
                            // For example, "D:\art\hud.dds" becomes "<startup>\Textures\hud.dds".
                            // GetFreeFilePath then picks the final name, and File.Copy without an
                            // overwrite flag throws if the target already exists.
                            tmpPathName = string.Format("{0}\\Textures\\{1}", Application.StartupPath, Path.GetFileName(value));
                            tmpPathName = FileName.GetFreeFilePath(tmpPathName);
                            File.Copy(value, tmpPathName);
                            value = tmpPathName;
                        }
                        else
                        {
                            return;
                        }
                    }

                    // A null result means the file could not be converted.
                    Image tmpImage = Dratavex.Textures.ImageConverter.ConvertDDSToBitmap(value);
                    if (tmpImage != null)
                    {
                        imagePathName = value;
                        image = tmpImage;
                        // Using the Size setter applies the minimum clamp and raises
                        // OnDimensionsChanged before OnImageChanged.
                        Size = image.Size;
                        if (OnImageChanged != null)
                            OnImageChanged();
                    }
                    else
                        MessageBox.Show(string.Format("Failed to load image at {0}", value), "Invalid image file specified");
                }
                else
                {
                    // Clearing the path also drops the image reference. OnImageChanged is not
                    // raised on this branch.
                    imagePathName = value;
                    image = null;
                }
            }
        }

        public bool StretchToFit
        {
            get
            {
                return stretchToFit;
            }
            set
            {
                stretchToFit = value;
            }
        }

        public bool HideDuringInteraction
        {
            get
            {
                return hideDuringInteraction;
            }
            set
            {
                hideDuringInteraction = value;
            }
        }

        #endregion Properties
    }

    #endregion Layout controls

    #region Layout control property data implementation

    /// <summary>
    /// Property-grid wrapper. Getters read from the control, but setters hand a command to the
    /// editor form instead of changing the control directly.
    /// </summary>
    class NonMandatoryControlData : BaseControlPropertyData
    {
        LayoutControl baseControl;

        public NonMandatoryControlData(LayoutControl baseControl)
        {
            this.baseControl = baseControl;
        }

        #region Public properties

        [Category("Design")]
        public string Name
        {
            get
            {
                return baseControl.Name;
            }
            set
            {
                ControlRenameCommand command = new ControlRenameCommand(baseControl, value);
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(command);
            }
        }
        [Category("Layout")]
        public Point Location
        {
            get
            {
                return baseControl.Location;
            }
            set
            {
                // The move command takes a relative offset. For example, a control at (100, 50)
                // set to (120, 40) gives an offset of (20, -10).
                Size offset = new Size(value.X - baseControl.X, value.Y - baseControl.Y);
                ControlMoveCommand command = new ControlMoveCommand(baseControl, offset);
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(command);
            }
        }
        [Category("Layout")]
        public Size Size
        {
            get
            {
                return baseControl.Size;
            }
            set
            {
                // The resize keeps the current X and Y and takes only the width and height from
                // the new value.
                ControlResizeCommand command = new ControlResizeCommand(baseControl, new Rectangle(baseControl.X, baseControl.Y, value.Width, value.Height));
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(command);
            }
        }

        #endregion Public properties
    }

    #region LayoutControl property data implementation

    class LayoutBitmapImagePropertyData : NonMandatoryControlData
    {
        LayoutBitmapImage control;

        public LayoutBitmapImagePropertyData(LayoutBitmapImage control)
            : base(control)
        {
            this.control = control;
        }

        #region Public properties

        [Category("Appearance")]
        [Editor(typeof(BitmapFileNameEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string BackgroundImage
        {
            get
            {
                return control.ImagePathName;
            }
            set
            {
                // The target property is named by string on LayoutBitmapImage, so it has to match
                // the ImagePathName property exactly.
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(control, typeof(LayoutBitmapImage), "ImagePathName", value));
            }
        }

        #endregion Public properties
    }

    #endregion LayoutControl property data implementation

    #endregion Layout control property data implementation
}
