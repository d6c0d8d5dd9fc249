/*
 * Represents a named script variable that holds a particle animation ID. It declares an integer
 * and initialises it from GetParticleAnimation, passing the stored animation name inside double
 * quotes.
 */
using System;
using System.Runtime.CompilerServices;

namespace JalleNix
{
	class ParticleAnimationIDVariable : Variable
	{
		private string particleAnimationName;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ParticleAnimationIDVariable(string name, string particleAnimationName) : 
            base(name)
		{
			this.particleAnimationName = particleAnimationName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string GetDeclarationScript()
		{
			return String.Format("integer {0}", Name);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string GetInitialisationScript()
		{
			// For example, name "fx" with animation "Smoke" yields fx := GetParticleAnimation(
			// "Smoke" ).
			return String.Format("{0} := GetParticleAnimation( \"{1}\" )", Name, particleAnimationName);
		}
	}
}
