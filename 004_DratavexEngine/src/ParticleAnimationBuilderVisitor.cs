using Dratavex.Maths;

namespace Dratavex.Engine
{
    /// <summary>
    /// Event visitor that keeps the native timeline it was given; this class does not own or free
    /// that timeline.
    /// </summary>
    class ParticleAnimationBuilderVisitor : Dratavex.Particles.IEventVisitor
    {
        unsafe public ParticleAnimationBuilderVisitor(std.NativeTimeline *timeline)
        {
            timeline_ = timeline;
        }

        unsafe private std.NativeTimeline *timeline_;
    }
}
