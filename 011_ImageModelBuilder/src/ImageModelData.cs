using System;

namespace ImageModelBuilder
{
    /// <summary>
    /// The image model being edited: its name and the DDS bytes of its image.
    /// </summary>
    [Serializable]
    public class ImageModelData
    {
        private string pathName;
        private string name;
        private byte[] imageData;

        public ImageModelData(string pathName, string name)
        {
            this.pathName = pathName;
            this.name = name;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public byte[] ImageData
        {
            get { return imageData; }
            set { imageData = value; }
        }
    }
}
