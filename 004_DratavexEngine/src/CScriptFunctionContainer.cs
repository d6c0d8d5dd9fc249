/*
 * An empty class with no members, fields or behaviour of its own.
 */
namespace Dratavex.Engine
{
    public class CScriptFunctionContainer
    {
    }
}
