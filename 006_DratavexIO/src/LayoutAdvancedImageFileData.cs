/*
 * Describes one image-based layout control for saving. The base LayoutControlFileData keeps the
 * uid, name, mandatory flag and bounds; this class adds a normal and a highlight image path,
 * texture coordinate arrays for each, width and height arrays, and a UseTextureCoords flag. The
 * public constructor passes the shared values to the base and stores the rest. GetObjectData
 * writes every value, the inherited ones included, under string keys with a version number, and
 * the private constructor reads them back by the same keys and sets the inherited fields directly.
 */
using System;
using System.Runtime.Serialization;
using Dratavex.Maths;
using Dratavex.Utils;

namespace Dratavex.IO
{
    [Serializable]
    public class LayoutAdvancedImageFileData : LayoutControlFileData, ISerializable
    {
        /// <summary>
        /// The two image paths have no setters, so only the constructors assign them.
        /// </summary>
        public string ImagePathName
        {
            get { return imagePathName; }
        }

        public string HighlightImagePathName
        {
            get { return highlightImagePathName; }
        }

        /// <summary>
        /// The getter returns the stored array itself and the setter keeps the given one, so
        /// changing an element through either side changes this object's data.
        /// </summary>
        public float[] TextureCoords
        {
            get { return textureCoords; }
            set { textureCoords = value; }
        }

        public float[] HighLightTextureCoords
        {
            get { return highlightTextureCoords; }
            set { highlightTextureCoords = value; }
        }

        public float[] Widths
        {
            get { return widths; }
            set { widths = value; }
        }

        public float[] Heights
        {
            get { return heights; }
            set { heights = value; }
        }

        public bool UseTextureCoords
        {
            get { return useTextureCoords; }
            set { useTextureCoords = value; }
        }

        /// <summary>
        /// The method is public rather than explicit, so it can also be called directly. Every key
        /// must match the private constructor, and "versionNumber" takes the current value of the
        /// static field.
        /// </summary>
        public void GetObjectData(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("versionNumber", currentVersionNumber);
            info.AddValue("uid", uid);
            info.AddValue("name", name);
            info.AddValue("mandatory", mandatory);
            info.AddValue("bounds", bounds);
            info.AddValue("widths", widths);
            info.AddValue("heights", heights);
            info.AddValue("useTextureCoords", useTextureCoords);
            info.AddValue("imagePathName", imagePathName);
            info.AddValue("highlightImagePathName", highlightImagePathName);
            info.AddValue("textureCoords", textureCoords);
            info.AddValue("highlightTextureCoords", highlightTextureCoords);
        }

        /// <summary>
        /// The arrays are stored by reference, without being copied and without any length check,
        /// and null is accepted for any of them.
        /// </summary>
        public LayoutAdvancedImageFileData(Guid uid, string name, bool mandatory, System.Drawing.Rectangle bounds, bool useTextureCoords, string imagePathName, string highlightImagePathName, float[] textureCoords, float[] highlightTextureCoords, float[] widths, float[] heights)
            : base(uid, name, mandatory, bounds)
        {
            this.useTextureCoords = useTextureCoords;
            this.imagePathName = imagePathName;
            this.highlightImagePathName = highlightImagePathName;
            this.textureCoords = textureCoords;
            this.highlightTextureCoords = highlightTextureCoords;
            this.widths = widths;
            this.heights = heights;
        }

        /// <summary>
        /// The formatter uses this when reading back. With no explicit base call, the base class's
        /// parameterless constructor runs first, and then uid, name, mandatory and bounds are
        /// overwritten from the stored values.
        /// </summary>
        private LayoutAdvancedImageFileData(SerializationInfo info, StreamingContext context)
        {
            uid = (Guid)info.GetValue("uid", typeof(Guid));
            name = info.GetString("name");
            mandatory = info.GetBoolean("mandatory");
            bounds = (System.Drawing.Rectangle)info.GetValue("bounds", typeof(System.Drawing.Rectangle));
            widths = (float[])info.GetValue("widths", typeof(float[]));
            heights = (float[])info.GetValue("heights", typeof(float[]));
            useTextureCoords = info.GetBoolean("useTextureCoords");
            imagePathName = info.GetString("imagePathName");
            highlightImagePathName = info.GetString("highlightImagePathName");
            textureCoords = (float[])info.GetValue("textureCoords", typeof(float[]));
            highlightTextureCoords = (float[])info.GetValue("highlightTextureCoords", typeof(float[]));
        }

        /// <summary>
        /// The field is static and not readonly, so every instance shares it, and any change
        /// affects all later saves.
        /// </summary>
        private static int currentVersionNumber = 2;
        private bool useTextureCoords;
        private string imagePathName;
        private string highlightImagePathName;
        private float[] textureCoords;
        private float[] highlightTextureCoords;
        private float[] widths;
        private float[] heights;
    }
}
