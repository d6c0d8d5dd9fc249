/*
 * An ApplicationException subclass that carries only a message string.
 */
namespace Dratavex.Engine
{
    using System;

    public class BillboardException : ApplicationException
    {
        public BillboardException(string str) :
            base(str)
        {
        }

    }
}
