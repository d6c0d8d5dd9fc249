namespace Dratavex.Engine
{
    using System;

    /// <summary>
    /// An ApplicationException subclass with a message; World throws it when the native world
    /// cannot be created.
    /// </summary>
    public class WorldException : ApplicationException
    {
        public WorldException(string str) :
            base(str)
        {
        }

    }
}
