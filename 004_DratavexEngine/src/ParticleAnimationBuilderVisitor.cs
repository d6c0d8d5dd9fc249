/*
 * Turns each particle animation event into a call that appends a matching event to a native
 * timeline, with one Visit overload per event type. Ranges are passed as low and high pairs, and
 * the number of pairs depends on the type. End and ResetTranslation pass none. Damping, Gravity,
 * SpeedMultiplier and Wait pass one pair. Colour, translation and velocity events pass several.
 * Events are appended in the order Visit is called, so the caller's traversal order becomes the
 * timeline's order. The visitor holds only the timeline pointer it was given and never frees it.
 */
using Dratavex.Maths;

namespace Dratavex.Engine
{
    class ParticleAnimationBuilderVisitor : Dratavex.Particles.IEventVisitor
    {
        /// <summary>
        /// The timeline must outlive the visitor, because each Visit writes straight into it.
        /// </summary>
        unsafe public ParticleAnimationBuilderVisitor(std.NativeTimeline *timeline)
        {
            timeline_ = timeline;
        }

        unsafe public void Visit(Dratavex.Particles.Event_Alpha animationEvent)
        {
            // Alpha passes a value range followed by a duration range, the same layout used by
            // AngularSpeed, Rotate, Rotation, Scale, Speed and Transparency.
            NativeMethods.Timeline_AddEvent(timeline_, dratavex.ParticleAnimationEvent.Type.Alpha, animationEvent.Alpha.Low, animationEvent.Alpha.High, animationEvent.Duration.Low, animationEvent.Duration.High);
        }

        unsafe public void Visit(Dratavex.Particles.Event_AngularSpeed animationEvent)
        {
            NativeMethods.Timeline_AddEvent(timeline_, dratavex.ParticleAnimationEvent.Type.AngularSpeed, animationEvent.AngularSpeed.Low, animationEvent.AngularSpeed.High, animationEvent.Duration.Low, animationEvent.Duration.High);
        }

        unsafe public void Visit(Dratavex.Particles.Event_Billboard animationEvent)
        {
            // The event names its billboard; the timeline keeps the billboard itself.
            NativeMethods.Timeline_AddBillboardEvent(timeline_, animationEvent.BillboardName);
        }

        unsafe public void Visit(Dratavex.Particles.Event_Colour animationEvent)
        {
            // Colour is the only event passing four channel ranges, red, green, blue and alpha,
            // before the duration: ten floats in all. ColourRGB drops the alpha pair and passes
            // eight.
            NativeMethods.Timeline_AddEvent(timeline_, dratavex.ParticleAnimationEvent.Type.Colour, animationEvent.Red.Low, animationEvent.Red.High, animationEvent.Green.Low, animationEvent.Green.High, animationEvent.Blue.Low, animationEvent.Blue.High, animationEvent.Alpha.Low, animationEvent.Alpha.High, animationEvent.Duration.Low, animationEvent.Duration.High);
        }

        unsafe public void Visit(Dratavex.Particles.Event_ColourRGB animationEvent)
        {
            NativeMethods.Timeline_AddEvent(timeline_, dratavex.ParticleAnimationEvent.Type.ColourRGB, animationEvent.Red.Low, animationEvent.Red.High, animationEvent.Green.Low, animationEvent.Green.High, animationEvent.Blue.Low, animationEvent.Blue.High, animationEvent.Duration.Low, animationEvent.Duration.High);
        }

        unsafe public void Visit(Dratavex.Particles.Event_Damping animationEvent)
        {
            // Damping, Gravity and SpeedMultiplier each pass a single range with no duration.
            NativeMethods.Timeline_AddEvent(timeline_, dratavex.ParticleAnimationEvent.Type.Damping, animationEvent.Damping.Low, animationEvent.Damping.High);
        }

        unsafe public void Visit(Dratavex.Particles.Event_End animationEvent)
        {
            // End carries no values; only its type is appended.
            NativeMethods.Timeline_AddEvent(timeline_, dratavex.ParticleAnimationEvent.Type.End);
        }

        unsafe public void Visit(Dratavex.Particles.Event_Gravity animationEvent)
        {
            NativeMethods.Timeline_AddEvent(timeline_, dratavex.ParticleAnimationEvent.Type.Gravity, animationEvent.Gravity.Low, animationEvent.Gravity.High);
        }

        unsafe public void Visit(Dratavex.Particles.Event_ResetTranslation animationEvent)
        {
            // Like End, ResetTranslation appends a bare event type with no values.
            NativeMethods.Timeline_AddEvent(timeline_, dratavex.ParticleAnimationEvent.Type.ResetTranslation);
        }

        unsafe public void Visit(Dratavex.Particles.Event_Rotate animationEvent)
        {
            NativeMethods.Timeline_AddEvent(timeline_, dratavex.ParticleAnimationEvent.Type.Rotate, animationEvent.Angle.Low, animationEvent.Angle.High, animationEvent.Duration.Low, animationEvent.Duration.High);
        }

        unsafe public void Visit(Dratavex.Particles.Event_Rotation animationEvent)
        {
            NativeMethods.Timeline_AddEvent(timeline_, dratavex.ParticleAnimationEvent.Type.Rotation, animationEvent.Angle.Low, animationEvent.Angle.High, animationEvent.Duration.Low, animationEvent.Duration.High);
        }

        unsafe public void Visit(Dratavex.Particles.Event_Scale animationEvent)
        {
            NativeMethods.Timeline_AddEvent(timeline_, dratavex.ParticleAnimationEvent.Type.Scale, animationEvent.Scale.Low, animationEvent.Scale.High, animationEvent.Duration.Low, animationEvent.Duration.High);
        }

        unsafe public void Visit(Dratavex.Particles.Event_Speed animationEvent)
        {
            NativeMethods.Timeline_AddEvent(timeline_, dratavex.ParticleAnimationEvent.Type.Speed, animationEvent.Speed.Low, animationEvent.Speed.High, animationEvent.Duration.Low, animationEvent.Duration.High);
        }

        unsafe public void Visit(Dratavex.Particles.Event_SpeedMultiplier animationEvent)
        {
            NativeMethods.Timeline_AddEvent(timeline_, dratavex.ParticleAnimationEvent.Type.SpeedMultiplier, animationEvent.SpeedMultiplier.Low, animationEvent.SpeedMultiplier.High);
        }

        unsafe public void Visit(Dratavex.Particles.Event_Translation animationEvent)
        {
            // Translation passes X, Y and Z ranges and, unlike the timed events, no duration.
            NativeMethods.Timeline_AddEvent(timeline_, dratavex.ParticleAnimationEvent.Type.Translation, animationEvent.X.Low, animationEvent.X.High, animationEvent.Y.Low, animationEvent.Y.High, animationEvent.Z.Low, animationEvent.Z.High);
        }

        unsafe public void Visit(Dratavex.Particles.Event_Transparency animationEvent)
        {
            NativeMethods.Timeline_AddEvent(timeline_, dratavex.ParticleAnimationEvent.Type.Transparency, animationEvent.Transparency.Low, animationEvent.Transparency.High, animationEvent.Duration.Low, animationEvent.Duration.High);
        }

        unsafe public void Visit(Dratavex.Particles.Event_Velocity animationEvent)
        {
            // Velocity passes pitch, yaw and speed ranges. VelocityRotate has the same pitch and
            // yaw pairs but a duration in place of speed.
            NativeMethods.Timeline_AddEvent(timeline_, dratavex.ParticleAnimationEvent.Type.Velocity, animationEvent.Pitch.Low, animationEvent.Pitch.High, animationEvent.Yaw.Low, animationEvent.Yaw.High, animationEvent.Speed.Low, animationEvent.Speed.High);
        }

        unsafe public void Visit(Dratavex.Particles.Event_VelocityRotate animationEvent)
        {
            NativeMethods.Timeline_AddEvent(timeline_, dratavex.ParticleAnimationEvent.Type.VelocityRotate, animationEvent.Pitch.Low, animationEvent.Pitch.High, animationEvent.Yaw.Low, animationEvent.Yaw.High, animationEvent.Duration.Low, animationEvent.Duration.High);
        }

        unsafe public void Visit(Dratavex.Particles.Event_Wait animationEvent)
        {
            // Wait passes its duration range and nothing else.
            NativeMethods.Timeline_AddEvent(timeline_, dratavex.ParticleAnimationEvent.Type.Wait, animationEvent.Duration.Low, animationEvent.Duration.High);
        }

        /// <summary>
        /// A borrowed pointer, set once in the constructor and read by every Visit.
        /// </summary>
        unsafe private std.NativeTimeline *timeline_;
    }
}
