/*
 * Wraps a native scene node and reads its name, reference count, parent and children through
 * NativeHelpers on every access, with no cached tree. Parent and Children build fresh wrappers
 * through RawNodeToManagedNode, which hands flagged nodes to EntityContainer so that entities come
 * back as their own wrapper type. The Move methods find this node's position among its parent's
 * children by name, then ask the parent to reorder that index natively.
 */
using System;
using System.Collections.Generic;

namespace Dratavex.Engine
{
    public partial class Node
    {
        private unsafe dratavex.Node* _rawNode;

        //
        // Constructor
        //
        public unsafe Node(dratavex.Node* rawNode)
        {
            _rawNode = rawNode;
        }

        /// <summary>
        /// Returns null at a root, so IsFirstChild, IsLastChild and the Move methods, which use
        /// Parent without checking it, need a node that has a parent.
        /// </summary>
        public unsafe Node Parent
        {
            get
            {
                var parent = NativeHelpers.GetNodeParent(_rawNode);
                if (parent != null)
                {
                    return RawNodeToManagedNode(parent);
                }
                return null;
            }
        }



        // Property Getters
        public unsafe string Name { get { return new string(NativeHelpers.GetNodeName(_rawNode)); } }
        public unsafe UInt32 ReferenceCount { get { return (uint)NativeHelpers.GetNodeReferenceCount(_rawNode); } }
        /// <summary>
        /// Wraps each native child in the parent's order; a new list is built on every read.
        /// </summary>
        public unsafe List<Node> Children
        {
            get
            {
                List<Node> children = new List<Node>();
                int childCount = NativeHelpers.GetNodeChildCount(_rawNode);
                for (int index = 0; index < childCount; ++index)
                {
                    children.Add(RawNodeToManagedNode(NativeHelpers.GetNodeChild(_rawNode, index)));
                }
                return children;
            }
        }
        /// <summary>
        /// Compares by name, not by pointer. It is true for any child whose name equals the first
        /// sibling's, so with duplicate names more than one child reports true.
        /// </summary>
        public Boolean IsFirstChild
        {
            get
            {
                string firstChildName = null;
                List<Node> parentsChildren = Parent.Children;
                firstChildName = parentsChildren[0].Name;

                return (Name == firstChildName);
            }
        }
        public Boolean IsLastChild 
        {
            get
            {
                string lastChildName = null;
                List<Node> parentsChildren = Parent.Children;
                lastChildName = parentsChildren[parentsChildren.Count - 1].Name;

                return (Name == lastChildName);
            }
        }





        // movement methods
        public void MoveToTop()
        {
            // GetNodeIndex matches by name, so among same-named siblings the index is that of the
            // first one.
            int nodeIndex = GetNodeIndex();
            Parent.MoveChildToTop(nodeIndex);
        }
        public void MoveUp()
        {
            int nodeIndex = GetNodeIndex();
            Parent.MoveChildUp(nodeIndex);
        }


        public void MoveDown()
        {
            int nodeIndex = GetNodeIndex();
            Parent.MoveChildDown(nodeIndex);
        }
        public void MoveToBottom()
        {
            int nodeIndex = GetNodeIndex();
            Parent.MoveChildToBottom(nodeIndex);
        }

        /// <summary>
        /// The index is a position in this node's child list as Children returns it. The reorder
        /// happens natively and shows on the next Children read, since that list is rebuilt each
        /// time.
        /// </summary>
        public unsafe void MoveChildToTop(int index)
        {
            NativeHelpers.NodeMoveChildToTop(_rawNode, index);
        }

        public unsafe void MoveChildUp(int index)
        {
            NativeHelpers.NodeMoveChildUp(_rawNode, index);
        }
        public unsafe void MoveChildDown(int index)
        {
            NativeHelpers.NodeMoveChildDown(_rawNode, index);
        }
        public unsafe void MoveChildToBottom(int index)
        {
            NativeHelpers.NodeMoveChildToBottom(_rawNode, index);
        }

        //
        // ToString
        //
        public override string ToString()
        {
            return Name;
        }

        unsafe public dratavex.Node* GetRawNode() { return _rawNode; }


        //
        // Private Methods
        //

        // wraps a native node: entities get the wrapper of their own kind
        private static unsafe Node RawNodeToManagedNode(dratavex.Node* rawNode)
        {
            // Flagged raw nodes are treated as entities: the pointer is cast to Entity and
            // EntityContainer supplies the managed reference, so the result can be a Node subclass
            // rather than a plain Node.
            if (NativeHelpers.IsNodeFlagged(rawNode))
            {
                return EntityContainer.GetManagedReferenceFromRawEntity((dratavex.Entity*)rawNode);
            }
            // Unflagged nodes get a new wrapper on each call, so two reads of one native node give
            // different Node objects.
            return new Node(rawNode);
        }

        // returns index of this node within it's parents child list
        private int GetNodeIndex()
        {
            Node child = null;
            List<Node> parentsChildren = Parent.Children;
            // Example: with siblings A, B, C and this node named B, the loop passes A at 0,
            // matches at 1 and returns 1; with no name match it returns -1.
            int index = 0;
            foreach (Node currentChild in parentsChildren)
            {
                child = currentChild;
                if (child.Name == Name)
                {
                    return index;
                }
                index++;
            }

            return -1;
        }
    }
}
