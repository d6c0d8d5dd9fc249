using System.Collections.Generic;

namespace JalleNix
{
    /// <summary>
    /// Holds a hue and the node list for one node family. The hue has no setter, so it stays at its
    /// field value unless set inside the class.
    /// </summary>
    class NodeFamilyColourData
    {
        private double hue;
        public double Hue
        {
            get { return hue; }
        }

        private List<string> nodes;
        public List<string> Nodes
        {
            get { return nodes; }
            set { nodes = value; }
        }
    }
}
