namespace Dratavex.Engine
{
    using System;

    /// <summary>
    /// An ApplicationException subclass that carries only a message string.
    /// </summary>
    public class TextureException : ApplicationException
    {
        public TextureException(string str) :
            base(str)
        {
        }

    }
}
