namespace Dratavex.Engine
{
    using System;

    /// <summary>
    /// An ApplicationException subclass that carries only a message string.
    /// </summary>
    public class MaterialException : ApplicationException
    {
        public MaterialException(string str) :
            base(str)
        {
        }

    }
}
