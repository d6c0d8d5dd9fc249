/*
 * Captures a logic node's names and type, its event and action names, its NodeProperty list, a
 * version number, a drawing position and colour, and lists of integer connection indices keyed by
 * border. Values are set once through the public constructor and read through getters; only
 * VersionNumber can change afterwards. GetObjectData and the private deserialization constructor
 * must stay in step. Both use the same keys, flatten the properties into numbered entries and
 * store each of the four border lists under its own key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dratavex.IO;
using System.Runtime.Serialization;
using System.Drawing;
using System.Collections;
using System.Runtime.CompilerServices;

namespace Dratavex.IO
{
    [Serializable]
    public class LogicNodeSaveData : ISerializable
    {
        private string name;
        private string nodeName;

        private Type nodeType;

        private List<string> events;
        private List<string> actions;
        private List<NodeProperty> properties;

        private int versionNumber;

        private Point pos;
        private Color backColor;

        /// <summary>
        /// Initialised here so the deserialization constructor, which chains to no other
        /// constructor, has a dictionary to fill. The public constructor replaces it with the
        /// caller's dictionary.
        /// </summary>
        private Dictionary<LogicNodeBorder.Border, List<int>> indexConnections = new Dictionary<LogicNodeBorder.Border, List<int>>();

        /// <summary>
        /// Stores every argument as given, and keeps the connections dictionary by reference.
        /// GetObjectData later looks up Top, Left, Right and Bottom in that dictionary, so a
        /// missing border throws KeyNotFoundException when saving.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LogicNodeSaveData(string name, string nodeName, Type nodeType, List<string> events,
            List<string> actions, List<NodeProperty> properties, int versionNumber, Point pos, Color backColor, Dictionary<LogicNodeBorder.Border, List<int>> connections)
        {
            this.name = name;
            this.nodeName = nodeName;
            this.nodeType = nodeType;
            this.events = events;
            this.actions = actions;
            this.properties = properties;
            this.versionNumber = versionNumber;

            this.pos = pos;
            this.backColor = backColor;

            this.indexConnections = connections;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("name", name);
            // nodeName is stored under the key "typeName", and the loading constructor reads that
            // same key, so the two must be renamed together.
            info.AddValue("typeName", nodeName);
            info.AddValue("nodeType", nodeType);
            info.AddValue("events", events);
            info.AddValue("actions", actions);

            // Properties are flattened into a count followed by one entry per index. For example,
            // three properties become numProperties=3, property0, property1 and property2, each
            // serialized as its own object.
            info.AddValue("numProperties", properties.Count);
            for (int i=0; i<properties.Count; ++i)
            {
                string propertyName = string.Format("property{0}", i);
                info.AddValue(propertyName, properties[i]);
            }

            info.AddValue("versionNumber", versionNumber);

            info.AddValue("pos", pos);
            info.AddValue("backColor", backColor);

            // Only these four borders are saved, so any other key in the dictionary is dropped.
            info.AddValue("topConnections", indexConnections[LogicNodeBorder.Border.Top]);
            info.AddValue("leftConnections", indexConnections[LogicNodeBorder.Border.Left]);
            info.AddValue("rightConnections", indexConnections[LogicNodeBorder.Border.Right]);
            info.AddValue("bottomConnections", indexConnections[LogicNodeBorder.Border.Bottom]);
        }

        private LogicNodeSaveData(SerializationInfo info, StreamingContext context)
        {
            name = info.GetString("name");
            nodeName = info.GetString("typeName");
            nodeType = (Type)info.GetValue("nodeType", typeof(Type));
            events = (List<string>)info.GetValue("events", typeof(List<string>));
            actions = (List<string>)info.GetValue("actions", typeof(List<string>));

            // Rebuilds the list by reading property0 through property{numProperties-1}. A count of
            // zero gives an empty list rather than null.
            int numProperties = info.GetInt32("numProperties");
            properties = new List<NodeProperty>();
            for (int i=0; i<numProperties; ++i)
            {
                string propertyName = string.Format("property{0}", i);
                properties.Add((NodeProperty)info.GetValue(propertyName, typeof(NodeProperty)));
            }

            versionNumber = info.GetInt32("versionNumber");

            pos = (Point)info.GetValue("pos", typeof(Point));
            backColor = (Color)info.GetValue("backColor", typeof(Color));

            // Fills the dictionary made by the field initializer, so after loading it holds
            // exactly the four border keys.
            indexConnections[LogicNodeBorder.Border.Top] = (List<int>)info.GetValue("topConnections", typeof(List<int>));
            indexConnections[LogicNodeBorder.Border.Left] = (List<int>)info.GetValue("leftConnections", typeof(List<int>));
            indexConnections[LogicNodeBorder.Border.Right] = (List<int>)info.GetValue("rightConnections", typeof(List<int>));
            indexConnections[LogicNodeBorder.Border.Bottom] = (List<int>)info.GetValue("bottomConnections", typeof(List<int>));
        }

        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return name;
            }
        }

        public string NodeName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return nodeName;
            }
        }

        public Type NodeType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return nodeType;
            }
        }

        public List<string> Events
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return events; }
        }

        public List<string> Actions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return actions; }
        }

        public List<NodeProperty> Properties
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return properties; }
        }

        public int VersionNumber
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return versionNumber; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { versionNumber = value; }
        }

        public Point Pos
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return pos;
            }
        }

        public Color BackColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return backColor;
            }
        }

        public Dictionary<LogicNodeBorder.Border, List<int>> IndexConnections
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return indexConnections;
            }
        }

        /// <summary>
        /// Lazily yields, in list order, the properties that are instances of the requested
        /// NodeProperty subtype and skips the rest. The type parameter is named Type, so inside
        /// this method that name means the parameter and not System.Type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<Type> GetPropertiesOfType<Type>() where Type : NodeProperty
        {
            foreach (NodeProperty p in properties)
            {
                Type t = p as Type;
                if (t != null)
                    yield return t;
            }
        }
    }
}
