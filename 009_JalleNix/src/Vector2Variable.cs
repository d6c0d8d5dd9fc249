/*
 * Emits script text for a Vector2 variable; the constructor used decides whether the declaration
 * binds a constant value or only names the type, and initialisation emits nothing.
 */
using System;
using Dratavex.Maths;

namespace JalleNix
{
    internal class Vector2Variable : Variable
    {
        private bool isToBeInitialised;
        private Vector2 value;
        public Vector2Variable(string name)
            : base(name)
        {
            isToBeInitialised = false;
        }

        public Vector2Variable(string name, Vector2 value)
            : base(name)
        {
            isToBeInitialised = true;
            this.value = value;
        }
        public override string GetDeclarationScript()
        {
            // Only the two-argument constructor sets this flag.
            if (isToBeInitialised)
            {
                // The value is written through its string formatting.
                return String.Format("constant_Vector2 {0} := {1}", Name, value);
            }
            else
            {
                return String.Format("Vector2 {0}", Name);
            }
        }
        public override string GetInitialisationScript()
        {
            // Empty because any value is already given in the declaration.
            return "";
        }
    }
}
