/*
 * An ApplicationException subclass that carries only a message string.
 */
using System;

namespace Dratavex.Engine
{
    public class ParticleAnimationException : ApplicationException
    {
        public ParticleAnimationException(string str) :
            base(str)
        {
        }
    }
}
