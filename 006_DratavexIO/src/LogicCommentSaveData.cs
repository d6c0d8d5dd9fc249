/*
 * Holds a comment's text, position and size as read-only values, and saves and restores them
 * through custom serialization by named keys, with a version number written alongside.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;


namespace Dratavex.IO
{
    [Serializable]
    public class LogicCommentSaveData : ISerializable
    {
        static int currentVersion = 1;

        private String text;
        private Point position;
        private Size size;

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("version", currentVersion);
            info.AddValue("text", text);

            info.AddValue("position", position);
            info.AddValue("size", size);
        }

        public LogicCommentSaveData(String text, Point position, Size size)
        {
            this.text = text;
            this.position = position;
            this.size = size;
        }

        /// <summary>
        /// Restores the three fields by the same keys that GetObjectData writes, and ignores the
        /// "version" entry; renaming any key stops previously saved data from loading.
        /// </summary>
        private LogicCommentSaveData(SerializationInfo info, StreamingContext context)
        {
            text = info.GetString("text");
            position = (Point)info.GetValue("position", typeof(Point));
            size = (Size)info.GetValue("size", typeof(Size));
        }

        public String Text { get { return text; } }
        public Point Position { get { return position; } }
        public Size Size { get { return size; } }

    }
}
