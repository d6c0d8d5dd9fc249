/*
 * Describes a script variable that holds an animation ID. It is declared as an integer with the
 * variable's name and is initialised by calling LoadSkinMeshAnimation on the stored animation
 * path.
 */
using System;

namespace JalleNix
{
    class AnimationIDVariable : Variable
    {
        private string animationName;
        private string animationPathName;

        public AnimationIDVariable(string name, string animationPathName)
            : base(name)
        {
            animationName = name;
            this.animationPathName = animationPathName;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        public override string GetDeclarationScript()
        {
            return string.Format("integer {0}", Name);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string GetInitialisationScript()
        {
            // Every ".anim" in the path is removed and backslashes become forward slashes, so
            // Anims\Walk.anim is loaded as "Anims/Walk".
            return string.Format("{0} := LoadSkinMeshAnimation( \"{1}\" )", Name, animationPathName.Replace(".anim", "").Replace('\\', '/'));
        }



    }
}
