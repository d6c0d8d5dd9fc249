namespace JalleNix
{
    /// <summary>
    /// Holds the identifier variable generated for one video.
    /// </summary>
    class VideoVariables
    {
        public Variable VideoIDVar;
        public VideoVariables(Variable VideoIDVar)
        {
            this.VideoIDVar = VideoIDVar;
        }
    }
}
