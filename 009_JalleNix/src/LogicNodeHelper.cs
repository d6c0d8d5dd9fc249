/*
 * Flattens a nested logic graph into one list by walking into group nodes, either as saved data or
 * as live nodes. Each pair of overloads works the same way: the scene or database overload creates
 * an empty list and passes it to the recursive overload. The recursive overload walks depth-first,
 * adding a node before descending into it. As a result, a group's inner nodes appear directly
 * after the group itself. Group save data is expected to hold its LogicGroupProperty at
 * Properties[0].
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TalraTec;
using System.Xml.Serialization;
using Dratavex.IO;
using Dratavex.Resource;
using Dratavex.Utils;
using Dratavex.Error;

namespace JalleNix
{
	public class LogicNodeHelper
	{	
		/// <summary>
		/// Returns all node data of the given type recursively in a single list
		/// </summary>
		/// <param name="sceneFile"></param>
		/// <param name="type"></param>
		public static IEnumerable<LogicNodeSaveData>	GetNodeSaveDataOfTypeRecursive(SceneFile	sceneFile,	System.Type	type)
		{
			List<LogicNodeSaveData>	result	=	new	List<LogicNodeSaveData>();
			GetNodeSaveDataOfTypeRecursive(sceneFile.NodeData,	result,	type);
			return result;
		}

		public static void	GetNodeSaveDataOfTypeRecursive(IEnumerable<LogicNodeSaveData> sourceData,	ICollection<LogicNodeSaveData>	targetData,	System.Type	type)
		{
			// A null source list adds nothing and ends this branch of the walk.
			if	(sourceData	==	null)
			{
				return;
			}
			foreach	(LogicNodeSaveData	nodeData	in	sourceData)
			{
				// Type equality is exact, so nodes whose type derives from the requested type are
				// not collected.
				if	(nodeData.NodeType	==	type)
				{
					targetData.Add(nodeData);
				}
				// This check is separate from the match above, so asking for LogicGroupNode
				// collects both outer and nested groups.
				if	(nodeData.NodeType	==	typeof(LogicGroupNode))
				{
					// The cast throws InvalidCastException if the first property is not a
					// LogicGroupProperty.
					LogicGroupProperty	groupProperty	=	(LogicGroupProperty)nodeData.Properties[0];
					GetNodeSaveDataOfTypeRecursive(groupProperty.LogicDatabase.NodeData,	targetData,	type);
				}
			}
		}


		/// <summary>
		/// Returns all node data recursively in a single, list
		/// </summary>
		/// <param name="sceneFile"></param>
		public static IEnumerable<LogicNodeSaveData>	GetNodeSaveDataRecursive(SceneFile	sceneFile)
		{
			List<LogicNodeSaveData>	result	=	new	List<LogicNodeSaveData>();
			GetNodeSaveDataRecursive(sceneFile.NodeData,	result);
			return result;
		}

		public static void	GetNodeSaveDataRecursive(IEnumerable<LogicNodeSaveData> sourceData,	ICollection<LogicNodeSaveData>	targetData)
		{
			foreach	(LogicNodeSaveData	nodeData	in	sourceData)
			{
				targetData.Add(nodeData);
				if	(nodeData.NodeType	==	typeof(LogicGroupNode))
				{
					LogicGroupProperty	groupProperty	=	(LogicGroupProperty)nodeData.Properties[0];
					GetNodeSaveDataRecursive(groupProperty.LogicDatabase.NodeData,	targetData);
				}
			}
		}


		/// <summary>
		/// Returns all nodes recursively in a single, list
		/// </summary>
		/// <param name="logicDatabase"></param>
		public static IEnumerable<LogicNode>	GetNodesRecursive(LogicDatabase	logicDatabase)
		{
			List<LogicNode>	result	=	new	List<LogicNode>();
			GetNodesRecursive(logicDatabase.Nodes,	result);
			return result;
		}

		public static void	GetNodesRecursive(IEnumerable<Node>	sourceNodes,	ICollection<LogicNode>	targetNodes)
		{
			foreach	(Node	node	in	sourceNodes)
			{
				// Every Node is cast to LogicNode, so any other Node type throws here.
				targetNodes.Add((LogicNode)node);
				if (node	is	LogicGroupNode)
				{
					LogicGroupNode	groupNode	=	(LogicGroupNode)node;
					// For live nodes, a group's children come from its DataManager rather than
					// from saved data.
					GetNodesRecursive(groupNode.DataManager.Nodes,	targetNodes);
				}
			}
		}
	}
}
