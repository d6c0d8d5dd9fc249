/*
 * Wraps the native particle system taken from a World and emits one particle per call, from a
 * billboard, an animation, a lifespan and a start position. Only raw pointers and the position's
 * X, Y and Z reach the native call.
 */
using Dratavex.Maths;
using static Dratavex.Engine.NativeMethods;

namespace Dratavex.Engine
{
    public class ParticleSystem
    {
        unsafe public ParticleSystem(dratavex.ParticleSystem *b)
        {
            particleSystem_ = b;
        }

        public void CreateParticle(Billboard billboard, ParticleAnimation animation, float lifespan, 
                                   Position position)
        {
            unsafe
            {
                Effect_CreateParticleConst(particleSystem_, billboard.GetRawBillboard(), 
                            animation.GetRawParticleAnimation(), lifespan, position.X, position.Y, position.Z);
            }
        }

        unsafe private dratavex.ParticleSystem *particleSystem_;
    }
}
