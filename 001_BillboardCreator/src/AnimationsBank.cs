/*
 * Keeps a set of Animation objects keyed by each animation's Name, with one entry per name.
 * Callers add, remove and look up animations by name, get a dictionary position for a name, and
 * ask for an unused numbered name before adding a new one.
 */
namespace BillboardCreator
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    internal class AnimationsBank : ICloneable
    {

        private Dictionary<string, Animation> animations = new Dictionary<string, Animation>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AnimationsBank()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddAnimation(Animation animation)
        {
            // A name that is already present is ignored silently, so the first animation added
            // under that name stays.
            if (!(this.animations.ContainsKey(animation.Name)))
            {
                this.animations.Add(animation.Name, animation);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Clone()
        {
            AnimationsBank bank;
            
            bank = new AnimationsBank();
            
            // The copy gets its own dictionary, so later adds or removes on one bank don't change
            // the other.
            foreach (var pair in this.animations) 
            {
                bank.AddAnimation(pair.Value);
            }

            return bank;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int IndexOf(string name)
        {
            int num;

            // Starting at -1 and counting up before the compare makes the first key give 0; the
            // index follows the dictionary's enumeration order.
            num = -1;
            foreach (var pair in this.animations)
            {
                num++;
                if (pair.Key == name)
                {
                    return num;
                }
            }
            return -1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetFreeAnimationName(string baseName)
        {
            int num;
            string str;

            // Numbering starts at 1: with "Walk1" and "Walk2" present, "Walk" gives "Walk3".
            num = 1;
            str = string.Concat(baseName, num);
            while (this.animations.ContainsKey(str))
            {
                num = num + 1;
                str = string.Concat(baseName, num);
            }
            return str;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveAnimation(string name)
        {
            this.animations.Remove(name);
        }

        /// <summary>
        /// Callers get the live dictionary, so changes made through it skip AddAnimation's
        /// duplicate check.
        /// </summary>
        public Dictionary<string, Animation> Animations
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.animations;
            }
        }

        public Animation this[string name]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Throws KeyNotFoundException for an unknown name.
                return this.animations[name];
            }
        }
    }
}
