/*
 * Describes a script variable holding a video ID, declared as an integer and initialised by
 * calling GetVideo with the stored video name.
 */
using System;

namespace JalleNix
{
    class VideoIDVariable : Variable
    {
        private string videoName;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        public VideoIDVariable(string varName, string videoName)
            : base(varName)
        {
            this.videoName = videoName;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string GetDeclarationScript()
        {
            return string.Format("integer {0}", Name);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string GetInitialisationScript()
        {
            // Backslashes become forward slashes, so Clips\Intro.avi is passed as
            // "Clips/Intro.avi"; unlike animation paths, the extension is kept.
            return string.Format("{0} := GetVideo( \"{1}\" )", Name, videoName.Replace("\\", "/"));
        }
    }

}
