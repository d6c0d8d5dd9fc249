using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Dratavex.IO;
using Dratavex.Resource;
using Dratavex.Maths;
using TalraTec;
using System.Drawing;
using JalleNix.Properties;
using System.Reflection;

namespace JalleNix
{
    /// <summary>
    /// The database associated with each mod file that contains data for
    /// the logic nodes and wires currently displayed.
    /// </summary>
    [Serializable]
    public class LogicDatabase : Canvas, ISerializable
    {
        /// <summary>
        /// Version number stored in the database file.
        /// </summary>
        private const uint currentVersion = 2;


        /// <summary>
        /// List of wire data that has not been loaded.
        /// </summary>
        private List<LogicWireSaveData> _wire_data;

        /// <summary>
        /// List of node data that has not been loaded.
        /// </summary>
        private List<LogicNodeSaveData> _node_data;

        /// <summary>
        /// Gets the unloaded node data.
        /// </summary>
        /// <value>Data about unloaded nodes.</value>
        public IEnumerable<LogicNodeSaveData> NodeData
        {
            get { return _node_data; }
        }

        /// <summary>
        /// List of comment data that has not been loaded.
        /// </summary>
        private List<LogicCommentSaveData> _comment_data;

        /// <summary>
        /// Denotes whether or not references to game entities should be validated on load. This should be set
        /// to true in all situations unless nodes are being cloned. When the user clones a group of nodes, the
        /// references to entities may not yet exist so checking this might cause problems.
        /// </summary>
        /// <value>True if we are to validate references on load.</value>
        public bool ValidateReferencesOnLoad { get; set; }

        /// <summary>
        /// Manager for interactions used on this canvas
        /// </summary>
        /// <value>The interaction manager.</value>
        public InteractionManager InteractionManager { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        /// <summary>
        /// A context used for resource paths
        /// </summary>
        /// <value>The context of the logic</value>
        public LogicData.Context LogicContext { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// Colour and theme manager
        /// </summary>
        private NodeColourManager _colour_manager;
        /// <summary>
        /// Gets the node colour manager.
        /// </summary>
        /// <value>The node colour manager.</value>
        public NodeColourManager NodeColourManager { get { return _colour_manager; } [MethodImpl(MethodImplOptions.NoInlining)] private set { _colour_manager = value; }
        }

        /// <summary>
        /// The list of nodes connected to the start node. This is only used to identify nodes that are not
        /// connected to the start node.
        /// </summary>
        private List<LogicNode> _connectedNodes;

        /// <summary>
        /// Gets the list of connected nodes.
        /// </summary>
        /// <value>The list of connected nodes.</value>
        public List<LogicNode> ConnectedNodes { get { return _connectedNodes; } [MethodImpl(MethodImplOptions.NoInlining)] private set { _connectedNodes = value; }
        }

        /// <summary>
        /// Creates an empty database for the given context.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LogicDatabase(InteractionManager interactionManager, NodeColourManager nodeColourManager, LogicData.Context logicContext)
        {
            InteractionManager = interactionManager;
            NodeColourManager = nodeColourManager;
            LogicContext = logicContext;
            ValidateReferencesOnLoad = true;
        }

        /// <summary>
        /// Runs only when loading from a serialized stream. The managers come from the main form,
        /// not the stream, so the main form must exist before any database is loaded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private LogicDatabase(SerializationInfo info, StreamingContext context)
        {
            InteractionManager = MainForm.TheMainForm.InteractionManager;
            NodeColourManager = MainForm.TheMainForm.NodeColourManager;
            ValidateReferencesOnLoad = true;

            LogicContext = (LogicData.Context)info.GetValue("logicContext", typeof(LogicData.Context));

            // Get the version of the mod when this database file was created
            uint version = 0;

            // Files from before versioning have no "version" entry. Reading a missing entry
            // throws, so version stays 0 and the old format is assumed.
            try
            {
                // Version information does not exist in the first mod
                version = info.GetUInt32("version");
            }
            catch (Exception) { }

            // Version 1 and later store the canvas centre directly. Version 0 stored the top-left
            // corner, which is converted below.
            if (version >= 1)
            {
                Centre = (CanvasPoint)info.GetValue("canvasCentre", typeof(CanvasPoint));
            }
            else
            {
                // Worked example for a version 0 file: a saved top-left of (100, 50) gives a
                // centre of (575, 390).
                Point canvasTopLeft = (Point)info.GetValue("canvasTopLeft", typeof(Point));

                // 475 & 340 are the relative distances to the canvas centre from the old canvas top left
                Centre = new CanvasPoint(canvasTopLeft.X + 475, canvasTopLeft.Y + 340);
            }

            Zoom = info.GetInt32("zoomLevel");

            // Nodes are kept only as save data here, not built. Call CreateNodesFromNodeData to
            // turn them into live nodes.
            _wire_data = (List<LogicWireSaveData>)info.GetValue("wireCollection", typeof(List<LogicWireSaveData>));
            _node_data = new List<LogicNodeSaveData>();

            // Node entries are keyed "node0" to "node{n-1}". These keys must match what
            // GetObjectData writes.
            int nodeCount = info.GetInt32("nodeCount");

            for (int i = 0; i < nodeCount; i++)
            {
                _node_data.Add((LogicNodeSaveData)info.GetValue("node" + i, typeof(LogicNodeSaveData)));
            }

            // Comments start as an empty list so older files still load with no comments, and the
            // null checks elsewhere still treat the data as present.
            _comment_data = new List<LogicCommentSaveData>();

            // Only version 2 and later files contain comment entries.
            if (version >= 2)
            {
                int commentCount = info.GetInt32("commentCount");

                for (int i = 0; i < commentCount; i++)
                {
                    _comment_data.Add((LogicCommentSaveData)info.GetValue("comment" + i, typeof(LogicCommentSaveData)));
                }
            }
        }

        /// <summary>
        /// Creates the nodes from node data/reference validation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateNodesFromNodeData()
        {
            // After the first successful call, all three lists are null, so calling again does
            // nothing.
            if ((_node_data != null) && (_wire_data != null) && _comment_data != null)
            {
                // Passing false here also builds the contents of nested group nodes, so the whole
                // tree under this database is created in one call.
                Canvas temp_canvas = LogicDatabase.CreateCanvasFromSaveData(
                    this, _node_data, _wire_data, _comment_data, false);
                // The temporary canvas only assembles the nodes, wires and comments. Everything is
                // then moved into this database.
                temp_canvas.MoveNodesAndComments(this);
                            
                // Clearing the save data also makes GetObjectData save the live nodes instead of
                // this data.
                _node_data = null;
                _wire_data = null;
                _comment_data = null;
            }
        }

        /// <summary>
        /// Whether or not the logic tree contains nodes of the specified type. Recursively searches
        /// group nodes.
        /// </summary>
        /// <param name="type">Node type.</param>
        /// <returns>True if nodes of the specified type are found.</returns>

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ContainsNodesOfTypeRecursive(Type type)
        {
            // Only the exact type matches. Subclasses of the given type are not counted.
            foreach (Node node in Nodes)
            {
                if (node.GetType() == type)
                {
                    return true;
                }

                if (node is LogicGroupNode)
                {                    
                    if (((LogicGroupNode)node).DataManager.ContainsNodesOfTypeRecursive(type))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Get a list of nodes of a given type. Recursively searches group nodes.
        /// </summary>
        /// <param name="type">Node type.</param>
        /// <param name="nodesOfType">Nodes of given type.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetNodesOfTypeRecursive(Type type, ref List<LogicNode> nodesOfType)
        {
            // Nodes inside a group are added before the group node itself. BuildConnectedNodeList
            // relies on this depth-first order when it takes the first start node found.
            foreach (LogicNode node in Nodes)
            {
                if (node is LogicGroupNode)
                {
                    LogicGroupNode g = (LogicGroupNode)node;

                    g.DataManager.GetNodesOfTypeRecursive(type, ref nodesOfType);
                }

                if (node.GetType() == type)
                {
                    nodesOfType.Add(node);
                }
            }
        }

        /// <summary>
        /// Searches connected nodes for those of the specified type.
        /// </summary>
        /// <typeparam name="Type">Type for which to search.</typeparam>
        /// <returns>A list of nodes of the specified type.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<Type> ConnectedNodesOfType<Type>() where Type : class
        {
            // The list is built once and then cached. It is not rebuilt here when nodes or wires
            // change, so call BuildConnectedNodeList again after edits.
            if (ConnectedNodes == null)
            {
                BuildConnectedNodeList();
            }

            foreach (LogicNode node in ConnectedNodes)
            {
                Type type = node as Type;

                if (type != null)
                {
                    yield return type;
                }
            }
        }

        /// <summary>
        /// Moves the nodes from the child database into the current database, removing empty group nodes in the process.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FlattenOneLevel()
        {
            // Need to identify all of the nodes as being inside a group as removing them will cause
            // the iterators to break
            List<Node> selected_nodes = new List<Node>(NodesWhere(delegate(Node node) { return node is LogicGroupNode; }));
            // Only one level is flattened. Group nodes inside a child database become ordinary
            // group nodes in this database.
            foreach (LogicGroupNode group_node in selected_nodes)
            {
                LogicDatabase child_database = group_node.DataManager;
                // We need to unhook the start and end nodes in the child and try to hook them up in the
                // parent
                GroupLogicStartNode child_start = null;
                GroupLogicEndNode child_end = null;

                // A child database may hold at most one group start node and one group end node. A
                // second one of either aborts the flatten with an exception.
                foreach (Node node in child_database.Nodes)
                {
                    if (node is GroupLogicStartNode)
                    {
                        if (child_start != null)
                        {
                            throw new InvalidOperationException("Group node has more than one start node");
                        }

                        child_start = (GroupLogicStartNode)node;
                    }

                    if (node is GroupLogicEndNode)
                    {
                        if (child_end != null)
                        {
                            throw new InvalidOperationException("Group node has more than one end node");
                        }

                        child_end = (GroupLogicEndNode)node;
                    }
                }
                                
                // The child nodes must be moved in first, so that the start and end markers are on
                // this canvas before wires are retargeted onto them.
                child_database.MoveNodes(this);
                
                                
                if (child_start != null)
                {
                    // Transfer input nodes (children of the start node) into the parent canvas
                    // Need to loop over copy as the set target will remove stuff from the original collection
                    foreach (LogicWire wire in new List<Wire>(group_node.IncomingWires))
                    {
                        SetWireTarget(wire, child_start.GetAnyCreationMarker());
                    }
                }

                if (child_end != null)
                {
                    // Transfer output nodes
                    // Need to loop over copy as the set target will remove stuff from the original collection
                    foreach (LogicWire wire in new List<Wire>(group_node.OutgoingWires))
                    {
                        SetWireSource(wire, child_end.GetAnyCreationMarker());
                    }
                }
            }

            // The group nodes are removed only after every group has been processed, so removing
            // them does not disturb the list being walked.
            RemoveNodes(selected_nodes);
        }

        /// <summary>
        /// Saves the data about the database in a manner suitable for 
        /// serialization/deserialization.
        /// </summary>
        /// <param name="context">Context of the serialization.</param>
        /// <param name="info">Serialization data storage.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // This list is written only when the database holds live nodes. It is built every time
            // regardless.
            List<LogicWireSaveData> l = new List<LogicWireSaveData>();

            foreach (LogicWire wire in Wires)
            {
                // Each wire stores its ends as indices into Nodes. The node order written below
                // must therefore match the order used here.
                l.Add(wire.BuildSaveData(Nodes));
            }

            info.AddValue("version", currentVersion);
            info.AddValue("logicContext", LogicContext);
            info.AddValue("canvasCentre", Centre);
            info.AddValue("zoomLevel", Zoom);

            // If the nodes were never created, the loaded save data is written back unchanged.
            // This lets an unexpanded database, such as one inside a group, round-trip without
            // being built.
            if (_comment_data != null && _node_data != null && _wire_data != null)
            {
                info.AddValue("wireCollection", _wire_data);


                int nodeCount = _node_data.Count;
                info.AddValue("nodeCount", _node_data.Count);

                for (int i = 0; i < nodeCount; i++)
                {
                    info.AddValue("node" + i, _node_data[i]);
                }

                int commentCount = _comment_data.Count;
                info.AddValue("commentCount", _comment_data.Count);

                for (int i = 0; i < commentCount; i++)
                {
                    info.AddValue("comment" + i, _comment_data[i]);
                }
            }
            else
            {
                info.AddValue("wireCollection", l);

                // The keys "nodeCount", "node{i}", "commentCount" and "comment{j}" must match what
                // the deserializing constructor reads.
                int nodeCount = NodeCount;

                info.AddValue("nodeCount", nodeCount);

                for (int i = 0; i < nodeCount; i++)
                {
                    info.AddValue("node" + i,
                        ((LogicNode)NodeAtIndex(i)).BuildSaveData(Wires));
                }

                int commentCount = CommentCount;

                info.AddValue("commentCount", commentCount);

                for (int j = 0; j < commentCount; j++)
                {
                    
                    info.AddValue("comment" + j,
                        ((LogicComment)CommentAtIndex(j)).BuildSaveData());
                    
                }
            }
        }

        /// <summary>
        /// Resets the database.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            // Puts the view back at the origin at zoom 1 before clearing all content.
            Centre = new CanvasPoint(0, 0);
            Zoom = 1;

            Clear();
        }

        /// <summary>
        /// Clones the given node using the existing database as the 
        /// prototype.
        /// </summary>
        /// <param name="sourceNode">Node to clone.</param>
        /// <returns>A clone of the given node.</returns>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LogicNode CloneNode(LogicNode sourceNode)
        {
            // Works by building the node's save data and then creating a new node from it, so only
            // state that goes into the save data is copied.
            LogicNode newNode;

            // Don't attempt to verify entities on clone, it might not have the entities the node
            // is referencing in itself
            ValidateReferencesOnLoad = false;
            // Wire indices in the save data refer to this database's Wires. The new node is not
            // added to any canvas here.
            newNode = CreateFromSaveData(sourceNode.BuildSaveData(Wires));

            // If cloned node is a group node it will have a) not cloned the database in it and b) not 
            // have had database references re-targeted between node and database. We need to clone the database in it
            if (newNode is LogicGroupNode)
            {
                // Creating a group node from save data leaves its child database unbuilt, so its
                // contents are created here.
                LogicGroupNode group_node = (LogicGroupNode)newNode;
                group_node.LogicGroupProperty.LogicDatabase.CreateNodesFromNodeData();
            }

            // Set back to true so that later normal loads validate references again.
            ValidateReferencesOnLoad = true;

            return newNode;
        }

        /// <summary>
        /// Ensures that all of the references to entities made by logic nodes are still 
        /// valid.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ValidateAllPropertyReferences()
        {
            foreach (LogicNode node in Nodes)
            {
                node.ValidateAllPropertyReferences();
            }
        }

        /// <summary>
        /// Ensures that references to game counter are valid.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ValidateAllCounterPropertyReferences()
        {
            foreach (LogicNode node in Nodes)
            {
                node.ValidateAllCounterPropertyReferences();
            }
        }

        /// <summary>
        /// Ensures that all references to logic variables made by logic nodes are gstill 
        /// valid.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ValidateAllVariablePropertyReferences()
        {
            foreach (LogicNode node in Nodes)
            {
                node.ValidateAllVariablePropertyReferences();
            }
        }

        /// <summary>
        /// Clones the selected nodes.
        /// </summary>
        /// <param name="sourceNodes"></param>
        /// <returns>A list of the cloned nodes.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<Node> CloneNodes(IEnumerable<Node> sourceNodes)
        {
            // Wires are cloned only when both ends are among the selected nodes. Wires to
            // unselected nodes are dropped from the copy.
            List<Node> newNodes = new List<Node>();
            List<Wire> newWires = new List<Wire>();
            List<WireConnections> newWireConnections = new List<WireConnections>();
            Dictionary<Wire, Wire> newLinks = new Dictionary<Wire, Wire>();

                // The clone scheme works in the 
	            // following 2 stages - 
	            // 1. Create all the wires that will link the cloned nodes together. This must 
	            // be done first so that we know which wires each node should be connected to
	            // 2. Create all of the nodes, binding them to the correct wires and creating 
	            // lists of the wires they are connected to

            foreach (LogicWire sourceWire in Wires)
            {
                // As only the selected wires should be cloned, we first check to see if the
                    // wire is between two selected notes
                if (IEnumerableHelper.Contains(sourceNodes, sourceWire.Source) &&
                    IEnumerableHelper.Contains(sourceNodes, sourceWire.Target))
                {
                    // Maps each original wire to its clone. Each selected node can then find the
                    // clone of every wire it used.
                    Wire newWire = CloneWire(sourceWire);

                    // Keep track of the wires that we are copying in a dictionary so 
    	            // that when we copy the nodes we can check to see if the original wire
                        // has already been copied. We also keep track of them in list form
                        // so that we don't have to copy the dictionary to the LogicDatabase
                        // keeping it garbage collected
                    newLinks.Add(sourceWire, newWire);
                    newWires.Add(newWire);
                }
            }

            // Each node is cloned through CloneNode, which also builds the contents of cloned
            // group nodes.
            foreach (LogicNode sourceNode in sourceNodes)
            {
                LogicNode newNode = CloneNode(sourceNode);
                
                newNodes.Add(newNode);

                WireConnections wires = new WireConnections(newNode);
                newWireConnections.Add(wires);

                Wire linkedWire;

                // Now we can perform the actual link to the wire for each contact, we only act
                // if the wire has been linked to a newly cloned wire
                foreach (NodeBorder border in EnumHelper.Enumerate<NodeBorder>())
                {
                    foreach (Wire wire in sourceNode.Wires[border])
                    {                        
                        // Wires that were not cloned are not in newLinks, so the clone has no
                        // contact on that border for them.
                        if(newLinks.TryGetValue(wire, out linkedWire))
                        {
                            // A contact is an Input when the original node was the wire's source,
                            // and an Output otherwise. This matches the rule used when loading
                            // save data.
                            wires[border].Add(new WireConnections.Contact(
                                linkedWire, wire.Source == sourceNode ? 
                                    WireContactType.Source : WireContactType.Target));
                        }
                    }
                }
            }

            // Now we move the nodes and wires into the canvas
            AddNodes(newNodes);
            // Wires can only be added once their nodes are on the canvas, so nodes are added
            // first.
            AddWires(newWireConnections);
            return newNodes;
        }

        /// <summary>
        /// Creates a node from save data.
        /// </summary>
        /// <param name="savedData">Save data for the node.</param>
        /// <returns>A node from the save data.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LogicNode CreateFromSaveData(LogicNodeSaveData savedData)
        {
            // Setup the constructor parameters
            object[] parameters = new object[2];
            // Every node type must have a public constructor taking (LogicDatabase,
            // LogicNodeSaveData). Otherwise GetConstructor returns null and the Invoke call
            // throws.
            parameters[0] = this;

            ConstructorInfo constructorInfo = savedData.NodeType.GetConstructor(
                new Type[] { typeof(LogicDatabase), typeof(LogicNodeSaveData) });

            parameters[1] = savedData;

            return (LogicNode)constructorInfo.Invoke(parameters);
        }

        /// <summary>
        /// Generates comments in this database from save data.
        /// </summary>
        /// <param name="savedData">Data about the comment to create.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LogicComment CreateFromSaveData(LogicCommentSaveData savedData)
        {
            // Only the position, text and size are taken from the save data.
            LogicComment comment = new LogicComment(this, savedData.Position);
            comment.CommentText = savedData.Text;
            comment.Width = savedData.Size.Width;
            comment.Height = savedData.Size.Height;

            return comment;
        }

        /// <summary>
        /// Clones the given wire.
        /// </summary>
        /// <param name="sourceWire">Wire to clone.</param>
        /// <returns>A clone of the given wire.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LogicWire CloneWire(LogicWire sourceWire)
        {
            // The wire's end indices are resolved against this database's Nodes, so the source
            // wire must belong to this database.
            return new LogicWire(this, sourceWire.BuildSaveData(Nodes));
        }
        
        /// <summary>
        /// Renames an interaction on every interaction-using node, recursing into group nodes. Only
        /// names exactly equal to oldInteractionName are changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateInteractionControlNodes(string oldInteractionName, string newInteractionName)
        {
            foreach (Node node in Nodes)
            {
                // Group nodes are checked first, so a group node's own interaction name is never
                // renamed here.
                if (node is LogicGroupNode)
                {
                    LogicGroupNode group = (LogicGroupNode)node;
                    group.DataManager.UpdateInteractionControlNodes(oldInteractionName, newInteractionName);
                }
                else if (node is SetInteractionNode)
                {
                    SetInteractionNode interactionNode = (SetInteractionNode)node;

                    if (interactionNode.InteractionName == oldInteractionName)
                    {
                        interactionNode.InteractionName = newInteractionName;
                    }
                }
                else if (node is StartInteractionNode)
                {
                    StartInteractionNode interactionNode = (StartInteractionNode)node;

                    if (interactionNode.InteractionName == oldInteractionName)
                    {
                        interactionNode.InteractionName = newInteractionName;
                    }
                }
                else if (node is InteractionControlNode)
                {
                    InteractionControlNode interactionNode = (InteractionControlNode)node;

                    if (interactionNode.InteractionName == oldInteractionName)
                    {
                        interactionNode.InteractionName = newInteractionName;
                    }
                }
                else if (node is NonPlayerConversationNode)
                {
                    NonPlayerConversationNode interactionNode = (NonPlayerConversationNode)node;

                    if (interactionNode.InteractionName == oldInteractionName)
                    {
                        interactionNode.InteractionName = newInteractionName;
                    }
                }
                else if (node is DisplayCommunicationNode)
                {
                    DisplayCommunicationNode interactionNode = (DisplayCommunicationNode)node;

                    if (interactionNode.InteractionName == oldInteractionName)
                    {
                        interactionNode.InteractionName = newInteractionName;
                    }
                }
            }
        }

        /// <summary>
        /// Updates the entity references.
        /// </summary>
        /// <param name="oldName">The old name.</param>
        /// <param name="newName">The new name.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateEntityReferences(string oldName, string newName)
        {
            // Renames entity references recursing into groups. In a group node only its child
            // database is searched, not the group node's own properties.
            foreach (LogicNode node in Nodes)
            {
                if (node is LogicGroupNode)
                {
                    LogicGroupNode group = (LogicGroupNode)node;
                    group.DataManager.UpdateEntityReferences(oldName, newName);
                }
                else
                {
                    foreach (NodeProperty prop in node.Properties)
                    {
                        if (prop is EntityProperty)
                        {
                            EntityProperty entityProp = (EntityProperty)prop;

                            if (entityProp.EntityName == oldName)
                            {
                                entityProp.EntityName = newName;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates the variable references for all nodes.
        /// </summary>
        /// <param name="oldName">The old name.</param>
        /// <param name="newName">The new name.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateVariableReferences(string oldName, string newName)
        {
            foreach (LogicNode node in Nodes)
            {
                if (node is LogicGroupNode)
                {
                    LogicGroupNode group = (LogicGroupNode)node;
                    group.DataManager.UpdateVariableReferences(oldName, newName);
                }
                else
                {
                    // The properties are sorted into lists first, and renamed only after the walk
                    // over node.Properties is done.
                    List<VariableProperty> variableProperties = new List<VariableProperty>();
                    List<FloatOrVariableProperty> floatOrVariableProperties = new List<FloatOrVariableProperty>();
                    List<IntOrVariableProperty> intOrVariableProperties = new List<IntOrVariableProperty>();
                    List<TextOrVariableProperty> textOrVariableProperties = new List<TextOrVariableProperty>();

                    foreach (NodeProperty prop in node.Properties)
                    {
                        if (prop is VariableProperty)
                        {
                            variableProperties.Add((VariableProperty)prop);
                        }
                        else if (prop is FloatOrVariableProperty)
                        {
                            floatOrVariableProperties.Add((FloatOrVariableProperty)prop);
                        }
                        else if (prop is IntOrVariableProperty)
                        {
                            intOrVariableProperties.Add((IntOrVariableProperty)prop);
                        }
                        else if (prop is TextOrVariableProperty)
                        {
                            textOrVariableProperties.Add((TextOrVariableProperty)prop);
                        }
                    }

                    // Now we foreach over each of the lists found above, checking for any with
                    // the old name and replacing them with the new name
                    foreach (VariableProperty prop in variableProperties)
                    {
                        if (prop.VariableName == oldName)
                        {
                            prop.VariableName = newName;
                        }
                    }

                    // The "or variable" properties are renamed only while they are in Variable
                    // mode. In other modes the stored variable name is left as it is.
                    foreach (FloatOrVariableProperty prop in floatOrVariableProperties)
                    {
                        if ((prop.ValueMode == FloatOrVariableProperty.Mode.Variable) &&
                            (prop.VariableName == oldName))
                        {
                            prop.VariableName = newName;
                        }
                    }

                    foreach (IntOrVariableProperty prop in intOrVariableProperties)
                    {
                        if ((prop.ValueMode == IntOrVariableProperty.Mode.Variable) &&
                            (prop.VariableName == oldName))
                        {
                            prop.VariableName = newName;
                        }
                    }

                    foreach (TextOrVariableProperty prop in textOrVariableProperties)
                    {
                        if ((prop.VariableName == oldName) &&
                            (prop.ValueMode == TextOrVariableProperty.Mode.Variable))
                        {
                            prop.VariableName = newName;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Call this when the selected entity changes - the nodes will decide what to do about
        /// it
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void VertexAnimationNodesEntityChanged()
        {
            // Passes the change to every StartVertexAnimationNode, including those inside groups.
            foreach (LogicNode node in Nodes)
            {
                if (node is LogicGroupNode)
                {
                    LogicGroupNode group = (LogicGroupNode)node;
                    group.DataManager.VertexAnimationNodesEntityChanged();
                }
                else if (node is StartVertexAnimationNode)
                {
                    StartVertexAnimationNode startNode = (StartVertexAnimationNode)node;
                    startNode.EntityChanged();
                }
            }
        }

        /// <summary>
        /// Checks if the specified interaction name is used by this logic database.
        /// </summary>
        /// <returns><c>true</c>, if interaction used was ised, <c>false</c> otherwise.</returns>
        /// <param name="interactionName">Interaction name.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsInteractionUsed(string interactionName)
        {
            return IsInteractionUsed(interactionName, this);
        }

        /// <summary>
        /// Checks if the specified interaction name is used by the specified logic database.
        /// </summary>
        /// <returns><c>true</c>, if interaction used was ised, <c>false</c> otherwise.</returns>
        /// <param name="interactionName">Interaction name.</param>
        /// <param name="logicDatabase">Logic database.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsInteractionUsed(string interactionName, LogicDatabase logicDatabase)
        {
            // Group nodes are tested last in this chain, so the search stops at the first match
            // found at any depth.
            foreach (LogicNode node in logicDatabase.Nodes)
            {
                if (node is SetInteractionNode)
                {
                    SetInteractionNode interactionNode = (SetInteractionNode)node;

                    if (interactionNode.InteractionName == interactionName)
                    {
                        return true;
                    }
                }
                else if (node is StartInteractionNode)
                {
                    StartInteractionNode interactionNode = (StartInteractionNode)node;

                    if (interactionNode.InteractionName == interactionName)
                    {
                        return true;
                    }
                }
                else if (node is InteractionControlNode)
                {
                    InteractionControlNode interactionNode = (InteractionControlNode)node;

                    if (interactionNode.InteractionName == interactionName)
                    {
                        return true;
                    }
                }
                else if (node is NonPlayerConversationNode)
                {
                    NonPlayerConversationNode interactionNode = (NonPlayerConversationNode)node;

                    if (interactionNode.InteractionName == interactionName)
                    {
                        return true;
                    }
                }
                else if (node is DisplayCommunicationNode)
                {
                    DisplayCommunicationNode interactionNode = (DisplayCommunicationNode)node;

                    if (interactionNode.InteractionName == interactionName)
                    {
                        return true;
                    }
                }
                else if (node is LogicGroupNode)
                {
                    LogicGroupNode groupNode = (LogicGroupNode)node;
                    if (IsInteractionUsed(interactionName, groupNode.DataManager))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FocusOnNode(LogicNode node)
        {
            // Only nodes directly on this canvas are found. A node inside a group leaves the view
            // unchanged.
            foreach (LogicNode currentNode in Nodes)
            {
                if (currentNode == node)
                {
                    // We can only focus on nodes on this canvas
                    Centre = node.Centre;
                    Zoom = 1;
                    break;
                }
            }
        }

        /// <summary>
        /// Builds the connected node list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BuildConnectedNodeList()
        {
            ConnectedNodes = BuildConnectedNodeList(this);
        }

        /// <summary>
        /// Gets the connected node list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<LogicNode> BuildConnectedNodeList(LogicDatabase logicDatabase)
        {
            // Search starts from the first LogicStartNode found anywhere, including inside groups.
            // Any further start nodes are ignored.
            List<LogicNode> connectedNodes = new List<LogicNode>();

            logicDatabase.GetNodesOfTypeRecursive(typeof(LogicStartNode), ref connectedNodes);

            // With no start node, the result is an empty list.
            if (connectedNodes.Count > 0)
            {
                // Should only be one or zero of these
                LogicNode startNode = connectedNodes[0];
                connectedNodes.Clear();

                BuildConnectedNodeList(startNode, connectedNodes);
            }

            return connectedNodes;
        }

        /// <summary>
        /// Gets the connected node list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void BuildConnectedNodeList(LogicNode rootNode, List<LogicNode> connectedNodes)
        {
            // Group start and end nodes are walked through but never added to the list.
            if (!(rootNode is GroupLogicStartNode) && !(rootNode is GroupLogicEndNode))
            {
                // The check against nodes already visited ends the recursion on cycles. Group
                // start and end nodes are not marked as visited, so a cycle made only of them
                // would not end.
                if (!connectedNodes.Contains(rootNode))
                {
                    connectedNodes.Add(rootNode);

                    foreach (LogicNode outgoingNode in rootNode.OutgoingConnections)
                    {
                        BuildConnectedNodeList(outgoingNode, connectedNodes);
                    }
                }
            }
            else
            {
                foreach (LogicNode outgoingNode in rootNode.OutgoingConnections)
                {
                    BuildConnectedNodeList(outgoingNode, connectedNodes);
                }
            }
        }
        
        /// <summary>
        /// Creates the main canvas in this logic database from the given data.
        /// </summary>
        /// <param name="node_data">Nodes to create.</param>
        /// <param name="wire_data">Wires to create.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Canvas CreateCanvasFromSaveData(LogicDatabase database,
            IEnumerable<LogicNodeSaveData> node_data,
            IEnumerable<LogicWireSaveData> wire_data,
            IEnumerable<LogicCommentSaveData> comment_data)
        {
            // Defaults to true, so the contents of group nodes are not loaded unless the context
            // is NotSet.
            return CreateCanvasFromSaveData(
                database, node_data, wire_data, comment_data, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Canvas CreateCanvasFromSaveData(LogicDatabase database,
            IEnumerable<LogicNodeSaveData> node_data,
            IEnumerable<LogicWireSaveData> wire_data,
            IEnumerable<LogicCommentSaveData> comment_data, bool ignoreBranchGroupNodes)
        {
            // Setup the canvas now, and any utility structures
            Canvas canvas = new Canvas();

            // A wire's position in this list is the wire index that node save data refers to.
            List<Wire> wires = new List<Wire>(IEnumerableHelper.Transform<LogicWireSaveData, Wire>(wire_data,
                delegate(LogicWireSaveData data)
                {
                    return new LogicWire(database, data);
                }));

            // Now we associate each of the wires with their nodes
            List<WireConnections> wireConnections = new List<WireConnections>() ;

            // i counts nodes in save order. Wires store start and target node indices in that same
            // order, so node_data must be in the order it was saved.
            int i = 0;
            foreach (LogicNodeSaveData data in node_data)
            {
                LogicNode node = database.CreateFromSaveData(data);

                if (node is LogicGroupNode)
                {
                    // We only load the database contents of group nodes in ChildCanvases
                    if (ignoreBranchGroupNodes == false || database.LogicContext == LogicData.Context.RootLogic)
                    {
                        LogicGroupNode group = (LogicGroupNode)node;
                        group.LogicGroupProperty.LogicDatabase.CreateNodesFromNodeData();
                    }
                }
                
                WireConnections newNode = new WireConnections(node);

                foreach (NodeBorder border in EnumHelper.Enumerate<NodeBorder>())
                {
                    List<WireConnections.Contact> contacts = newNode[border];

                    // Wire connections should not contain a null object instead, the index will be 
                    // -1 when there is no wire connected
                    foreach (int wireIndex in data.IndexConnections[AuthoringToolLogicControl.ConvertBorder(border)])
                    {
                        // An index of -1 means no wire. Any other value outside the wire list
                        // means the data is corrupt and an exception is thrown.
                        if (wireIndex != -1)
                        {
                            if (wireIndex < 0 || wireIndex >= wires.Count)
                            {
                                throw new ApplicationException("Invalid logic save data");
                            }

                            LogicWire wire = (LogicWire)wires[wireIndex];

                            WireContactType type = WireContactType.Source;

                            // If this node is the wire's target, the contact is an Output. If it
                            // is the wire's start, it is an Input. A wire that names neither node
                            // is rejected as invalid data.
                            if (wire.targetNodeIndex == i)
                            {
                                type = WireContactType.Target;
                            }
                            else if (wire.startNodeIndex != i)
                            {
                                throw new SystemException("Invalid data format");
                            }

                            contacts.Add(new WireConnections.Contact(wire, type));
                        }
                    }
                }

                wireConnections.Add(newNode);
                canvas.AddNode(node);

                i++;
            }

            // Wires are added only after every node is on the canvas, because both ends must
            // already exist.
            canvas.AddWires(wireConnections);

            // Create the comments
            foreach (LogicCommentSaveData comment in comment_data)
            {
                
                LogicComment newComment = database.CreateFromSaveData(comment);
                canvas.AddComment(newComment);
            }


            return canvas;
        }
    }
}
