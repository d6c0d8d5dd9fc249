/*
 * Exception carrying only a message, thrown by ScriptParser when a script's braces are
 * inconsistent.
 */
namespace Dratavex.Utils
{
    using System;
    using System.Runtime.CompilerServices;

    public class ScriptParsingException : Exception
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ScriptParsingException(string message)
            : base(message)
        {

        }
    }
}
