/*
 * Static queries over nodes: the bounding rectangle enclosing a set of nodes and that rectangle's
 * centre, and whether one node can be reached from another by following outgoing wires. The public
 * IsReachable creates a fresh visited set, which the private overload shares through every level
 * of its recursion.
 */
using System.Collections.Generic;

namespace TalraTec
{
    public static class NodeHelper
    {
        public static CanvasRectangle GetNodesBounds(IEnumerable<Node> nodes)
        {
            // The first node's bounds seed the union, so the default rectangle never widens the
            // result. With no nodes, the default CanvasRectangle is returned unchanged.
            bool first = true;
            CanvasRectangle bounds = new CanvasRectangle();
            foreach (Node node in nodes)
            {
                if (first)
                {
                    bounds = node.Bounds;
                }
                else
                {
                    bounds = CanvasRectangle.Union(bounds, node.Bounds);
                }
                first = false;
            }
            return bounds;
        }

        public static CanvasPoint GetNodesCentre(IEnumerable<Node> nodes)
        {
            // For an empty sequence, this is the centre of the default rectangle.
            return GetNodesBounds(nodes).Centre;
        }

        /// <summary>
        /// Depth-first search that follows outgoing wires from start and counts start itself as
        /// reachable. It keeps a visited set, so each node is searched at most once.
        /// </summary>
        public static bool IsReachable(Node node, Node start)
        {
            return IsReachable(node, start, new HashSet<Node>());
        }

        private static bool IsReachable(Node node, Node start, HashSet<Node> visited)
        {
            // The match test comes before start is marked visited, so node == start succeeds at
            // once.
            if (node == start)
            {
                return true;
            }
            if (!visited.Add(start))
            {
                return false;
            }
            foreach (Wire wire in start.OutgoingWires)
            {
                if (IsReachable(node, wire.Target, visited))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
