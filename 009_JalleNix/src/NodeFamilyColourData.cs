using System.Collections.Generic;

namespace JalleNix
{
    /// <summary>
    /// Holds a hue and the node list for one node family.
    /// </summary>
    class NodeFamilyColourData
    {
        private double hue;
        public double Hue
        {
            get { return hue; }
            set { hue = value; }
        }

        private List<string> nodes;
        public List<string> Nodes
        {
            get { return nodes; }
            set { nodes = value; }
        }
    }
}
