namespace Dratavex.IO
{
    public partial class LogicNodeBorder
    {
        public LogicNodeBorder()
        {
            InitializeInstance(this);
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
