/*
 * Holds an animation entry with a numeric transform type, a name and a source string, all assigned
 * by the constructor through the properties. The setters are private, so once the object is built
 * the values can change only from code inside the class.
 */
using System;
using System.Runtime.CompilerServices;

namespace Dratavex.Utils.Selrovel
{
    public partial class AnimationClass
    {
        private uint transformType;
        private string name, source;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AnimationClass(uint transformType, String name, string source)
        {
            // No checks are made, so null or empty strings are stored as given.
            TransformType = transformType;
            Name = name;
            Source = source;
        }

        public uint TransformType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return transformType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { transformType = value; }
        }

        public String Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return name; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { name = value; }
        }

        public string Source
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return source; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { source = value; }
        }
    }
}
