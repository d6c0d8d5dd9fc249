/*
 * Declares a Vector3 script variable in one of two ways: as a constant that carries a fixed value,
 * or as a plain declaration without one.
 */
using System;
using Dratavex.Maths;

namespace JalleNix
{
    class Vector3Variable : Variable
    {
        bool isToBeInitialised;
        Vector3 value;

        public Vector3Variable(String name)
            : base(name)
        {
            this.isToBeInitialised = false;
        }

        public Vector3Variable(String name, Vector3 value)
            : base(name)
        {
            this.isToBeInitialised = true;
            this.value = value;
        }

        public override string GetDeclarationScript()
        {
            // The constant form writes the value's string form straight into the declaration, so
            // no separate initialisation step is needed.
            if (isToBeInitialised)
            {
                return String.Format("constant_Vector3 {0} := {1}", this.Name, this.value);
            }
            else
            {
                return String.Format("Vector3 {0}", this.Name);
            }
        }

        public override string GetInitialisationScript()
        {
            // Empty for both forms, because any value is already part of the declaration.
            return "";
        }
    }
}
