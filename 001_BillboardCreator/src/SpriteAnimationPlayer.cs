/*
 * A control that plays a looping sequence of sprite frames. A WinForms timer ticks every 100 ms
 * and feeds a fixed 0.1 step into Update. While playing, Update adds up time, moves to the next
 * frame once the current frame's Length is used up, and then repaints. OnPaint draws only the
 * current frame, stretched over the control. Play, Pause and ResetPlayback only change the state
 * that Update and OnPaint read.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.ComponentModel;

namespace BillboardCreator
{
    public class SpriteAnimationPlayer : Control
    {
        /// <summary>
        /// A frame draws itself into a given rectangle and says how long it stays shown. Length is
        /// compared with time that grows by 0.1 per 100 ms tick, so it reads as seconds.
        /// </summary>
        public interface ISpriteFrame
        {
            void Draw(Graphics gfx, int x, int y, int width, int height);
            float Length
            {
                get;
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public SpriteAnimationPlayer()
        {
            InitializeComponent();

            // Painted only in OnPaint, into a back buffer, so the frames do not flicker.
            SetControlStyle(this, ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            Frames = new List<ISpriteFrame>();
            playState = PlayState.Paused;

            // One tick every 100 ms, matching the 0.1 step of updateTimer_Tick.
            updateTimer = new Timer(components);
            updateTimer.Interval = 100;
            updateTimer.Tick += new EventHandler(updateTimer_Tick);
            // The timer runs for the control's whole life. Pausing works because Update ignores
            // ticks, not because the timer stops.
            StartTimer(updateTimer);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            if (GetFrameCount(Frames) <= 0)
                return;

            // Width - 1 and Height - 1 keep the right and bottom edges of the drawn rectangle
            // inside the control.
            Frames[currentFrameIndex].Draw(pe.Graphics, 0, 0, Width - 1, Height - 1);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void updateTimer_Tick(object sender, EventArgs e)
        {
            Update(0.1f);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void Update(float timeStep)
        {
            // While paused, time does not grow, so after Play the current frame continues where it
            // stopped.
            if (playState == PlayState.Playing)
            {
                if (Frames.Count > 0)
                {
                    time += timeStep;
                    ISpriteFrame currentFrame = Frames[currentFrameIndex];
                    if (time >= currentFrame.Length)
                    {
                        // Wraps to 0 after the last frame so playback loops; with 3 frames, index
                        // 2 goes to 0.
                        currentFrameIndex = (currentFrameIndex + 1) % Frames.Count;

                        // Subtracting instead of zeroing carries the overshoot: with Length 0.25,
                        // time reaches 0.3 on the third tick, the frame advances and 0.05 carries
                        // over. At most one frame advances per call.
                        time -= currentFrame.Length;
                        // Refresh repaints at once, and only a frame change triggers it.
                        RefreshControl(this);
                    }
                }
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void Play()
        {
            playState = PlayState.Playing;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void Pause()
        {
            playState = PlayState.Paused;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public void ResetPlayback()
        {
            if (AlwaysTrue())
            {
                currentFrameIndex = 0;
                time = 0.0f;
                // Leaves the control paused on frame 0; Play must be called to start again, and no
                // repaint is asked for here.
                playState = PlayState.Paused;
            }
        }

        /// <summary>
        /// The list is created once in the constructor and callers change it in place; the private
        /// setter keeps the reference fixed.
        /// </summary>
        public List<ISpriteFrame> Frames
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                return frames;
            }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            private set
            {
                frames = value;
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (AlwaysTrue())
            {
                // components holds the update timer, so disposing it also disposes the timer.
                if (disposing && (components != null))
                    components.Dispose();

                base.Dispose(disposing);
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        private enum PlayState
        {
            Playing,
            Paused
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static void SetControlStyle(object e, ControlStyles x, bool y)
        {
            ((SpriteAnimationPlayer)e).SetStyle(x, y);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static void StartTimer(object e)
        {
            ((Timer)e).Start();
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static bool AlwaysTrue() {
            return true;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static bool AlwaysFalse() {
            return false;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static int GetFrameCount(object e) {
            return ((List<SpriteAnimationPlayer.ISpriteFrame>)e).Count;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static void RefreshControl(object e) {
            ((Control)e).Refresh();
        }


        /// <summary>
        /// Written only by Play, Pause and ResetPlayback, and read by Update.
        /// </summary>
        PlayState playState;
        int currentFrameIndex;
        /// <summary>
        /// Seconds spent so far on the current frame, kept below its Length except for the carried
        /// overshoot.
        /// </summary>
        float time;
        Timer updateTimer;
        System.ComponentModel.IContainer components;
        List<ISpriteFrame> frames;
    }
}
