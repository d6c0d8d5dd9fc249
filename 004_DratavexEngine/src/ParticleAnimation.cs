/*
 * Creates a native particle animation from a name and a particles builder, and returns it to the
 * native particle cache when disposed. The disposed_ flag makes the release run once, however
 * often Dispose is called. The class has no finalizer, so a wrapper that is never disposed is
 * never released from here. GetRawParticleAnimation supplies the pointer that ParticleSystem needs
 * to emit particles.
 */
using Dratavex.Maths;
using System;
using static Dratavex.Engine.NativeMethods;

namespace Dratavex.Engine
{
    public class ParticleAnimation : Resource, IDisposable
    {
        unsafe public ParticleAnimation(string name, Dratavex.Particles.Builder builder) :
            base((dratavex.Resource *)ParticleAnimation_Create(name, builder))
        {
        }

        private bool disposed_;

        private void Cleanup()
        {
            unsafe
            {
                ResourceManager_ReleaseParticleAnimation((dratavex.NativeParticleCache *)GetAnimationContainer(), (dratavex.ParticleAnimation *)resource_);
            }
        }

        unsafe public dratavex.ParticleAnimation *GetRawParticleAnimation()
        {
            return (dratavex.ParticleAnimation *)resource_;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && !disposed_)
            {
                disposed_ = true;
                Cleanup();
            }
        }
        #region IDisposable Members

        public void Dispose()
        {
            // do not add code here. Use the Dispose(bool disposing) overload
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
