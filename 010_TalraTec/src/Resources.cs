/*
 * Loads the wire cursors and marker images once, in the static constructor, from resources
 * embedded in the assembly, and exposes them through static properties. Each marker comes from one
 * image drawn for the top border; Turned makes a turned copy for every other border, and the
 * indexers keep one image per NodeBorder. Dispose releases all of it a single time, raises
 * ResourcesDisposed, then nulls the properties and drops subscribers, with nothing reloaded
 * afterwards.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace TalraTec
{
    public static partial class Resources
    {
        public delegate void ResourcesDisposedEventHandler();
        public static event ResourcesDisposedEventHandler ResourcesDisposed;

        /// <summary>
        /// This flag guards Dispose, so a second call does nothing.
        /// </summary>
        private static bool disposed_;

        public static void OnResourcesDisposed()
        {
            if (ResourcesDisposed != null) ResourcesDisposed();
        }

        public static Cursor CreateWireCursor { get; private set; }
        public static Cursor MoveWireCursor { get; private set; }

        public static CreationMarkerImageIndexer CreationMarkerImage { get; private set; }

        public partial class CreationMarkerImageIndexer : IDisposable
        {
            /// <summary>
            /// The field is static, so all instances share one array: each constructor overwrites
            /// it and Dispose nulls it for every instance.
            /// </summary>
            private static EnumArray<Image, NodeBorder> creation_markers_ = new EnumArray<Image, NodeBorder>();

            /// <summary>
            /// The image is drawn for the top border; the other borders get turned copies of it.
            /// </summary>
            public CreationMarkerImageIndexer(Image image)
            {
                // The top entry is the source image itself, so disposing the entries also disposes
                // the bitmap passed in.
                foreach (var border in EnumHelper.Enumerate<NodeBorder>())
                    creation_markers_[border] = Turned(image, border);
            }

            /// <summary>
            /// The finalizer path only drops the array; the images are disposed only by an explicit
            /// Dispose call.
            /// </summary>
            ~CreationMarkerImageIndexer() { Dispose(false); }

            public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }

            private void Dispose(bool disposing)
            {
                if (creation_markers_ != null)
                {
                    if (disposing)
                        foreach (var border in EnumHelper.Enumerate<NodeBorder>())
                            creation_markers_[border].Dispose();
                    // Null marks the work done, so later calls skip it.
                    creation_markers_ = null;
                }
            }

            public Image this[NodeBorder border] { get { return creation_markers_[border]; } }
        }

        public static ContactMarkerImageIndexer ContactMarkerImage { get; private set; }

        public partial class ContactMarkerImageIndexer : IDisposable
        {
            private static EnumArray<Image, NodeBorder> wire_contact_markers_ = new EnumArray<Image, NodeBorder>();

            public ContactMarkerImageIndexer(Image image)
            {
                foreach (var border in EnumHelper.Enumerate<NodeBorder>())
                    wire_contact_markers_[border] = Turned(image, border);
            }

            ~ContactMarkerImageIndexer() { Dispose(false); }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            private void Dispose(bool disposing)
            {
                if (wire_contact_markers_ != null)
                {
                    if (disposing)
                        foreach (var border in EnumHelper.Enumerate<NodeBorder>())
                            wire_contact_markers_[border].Dispose();
                    wire_contact_markers_ = null;
                }
            }

            public Image this[NodeBorder border] { get { return wire_contact_markers_[border]; } }
        }

        /// <summary>
        /// An image drawn for the top border, turned to face outward from the given border. The top
        /// border keeps the image itself; the others get turned copies.
        /// </summary>
        private static Image Turned(Image image, NodeBorder border)
        {
            if (border == NodeBorder.Top)
                return image;
            // Each border rotates its own clone, so the source stays unturned for the next border
            // and turns never stack.
            Image copy = (Image)image.Clone();
            switch (border)
            {
                // RotateFlipType turns clockwise, so Bottom turns 180°, Left 270° and Right 90°. A
                // border with no case here would get an unturned copy.
                case NodeBorder.Bottom: copy.RotateFlip(RotateFlipType.Rotate180FlipNone); break;
                case NodeBorder.Left: copy.RotateFlip(RotateFlipType.Rotate270FlipNone); break;
                case NodeBorder.Right: copy.RotateFlip(RotateFlipType.Rotate90FlipNone); break;
            }
            return copy;
        }

        static Resources()
        {
            disposed_ = false;
            // GetManifestResourceStream matches these names case-sensitively against the
            // assembly's embedded resources.
            CreateWireCursor = new Cursor(typeof(Resources).Assembly.GetManifestResourceStream("TalraTec.Resources.CreateWire.cur"));
            MoveWireCursor = new Cursor(typeof(Resources).Assembly.GetManifestResourceStream("TalraTec.Resources.MoveWire.cur"));
            // These streams are never closed; GDI+ needs a Bitmap's source stream to stay open for
            // the bitmap's lifetime.
            CreationMarkerImage = new CreationMarkerImageIndexer(new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("TalraTec.Resources.PossibleWireStartIcon.png")));
            ContactMarkerImage = new ContactMarkerImageIndexer(new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("TalraTec.Resources.WireStartIcon.png")));
        }

        public static void Dispose()
        {
            if (!disposed_)
            {
                CreateWireCursor.Dispose();
                MoveWireCursor.Dispose();
                CreationMarkerImage.Dispose();
                ContactMarkerImage.Dispose();
                // The event is raised after the objects are disposed but before the properties are
                // nulled, so handlers still see the disposed instances.
                OnResourcesDisposed();
                CreateWireCursor = null;
                MoveWireCursor = null;
                CreationMarkerImage = null;
                ContactMarkerImage = null;
                // Dropping the subscribers releases them, and the flag then makes later calls a
                // no-op.
                ResourcesDisposed = null;
                disposed_ = true;
            }
        }
    }
}
