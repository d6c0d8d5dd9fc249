namespace Dratavex.Engine
{
    using System;

    /// <summary>
    /// An ApplicationException subclass holding only a message; Engine throws it when native
    /// creation fails.
    /// </summary>
    public class EngineException : ApplicationException
    {
        public EngineException(string str) :
            base(str)
        {
        }

    }
}
