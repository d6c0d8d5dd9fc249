/*
 * Declares a node border type whose enum names the four sides plus Unknown.
 */
namespace Dratavex.IO
{
    public partial class LogicNodeBorder
    {
        public LogicNodeBorder()
        {
        }

        public enum Border
        {
            Top,
            Right,
            Bottom,
            Left,
            Unknown
        }
    }
}
