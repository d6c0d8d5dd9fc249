using System;
using System.Runtime.Serialization;
using Dratavex.Maths;
using Dratavex.Utils;

namespace Dratavex.IO
{
    [Serializable]
    public class LayoutAdvancedImageFileData : LayoutControlFileData, ISerializable
    {
        public string ImagePathName
        {
            get { return imagePathName; }
        }

        public string HighlightImagePathName
        {
            get { return highlightImagePathName; }
        }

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
