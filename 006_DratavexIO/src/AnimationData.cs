using System;
using System.Windows.Forms;

namespace Dratavex.IO
{
    /// <summary>
    /// Contains the data relating to an instance of an animation.
    /// </summary>
    [Serializable]
    public class AnimationData
    {
        private string animationFilePath;
        private string animationName;

        public string AnimationFilePath
        {
            get { return animationFilePath; }
            set { animationFilePath = value; }
        }

        public string AnimationName
        {
            get { return animationName; }
            set { animationName = value; }
        }
    }
}
