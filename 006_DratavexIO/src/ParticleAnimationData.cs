/*
 * Pairs a particle animation's name with the path of its file. The class is marked Serializable
 * but does not implement ISerializable, so its two fields are saved by default field-by-field
 * serialization.
 */
using System;
using Dratavex.Resource;
using System.Runtime.CompilerServices;

namespace Dratavex.IO
{
    [Serializable]
    public class ParticleAnimationData
    {
        private string particleAnimationFilePath;
        private string particleAnimationName;

        /// <summary>
        /// Neither argument is checked, and both properties can be reassigned later through their
        /// setters.
        /// </summary>
        public ParticleAnimationData(string particleAnimationName, string particleAnimationFilePath)
        {
            this.particleAnimationName = particleAnimationName;
            this.particleAnimationFilePath = particleAnimationFilePath;
        }

        public string ParticleAnimationFilePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return particleAnimationFilePath; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { particleAnimationFilePath = value; }
        }

        public string ParticleAnimationName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return particleAnimationName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { particleAnimationName = value; }
        }
    }
}
