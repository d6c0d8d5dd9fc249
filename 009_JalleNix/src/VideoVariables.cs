namespace JalleNix
{
    /// <summary>
    /// The script variables of a registered video: only its identifier, fixed at construction.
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
