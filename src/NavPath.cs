/*
 * Finds the cheapest route between nodes with a Dijkstra-style search over a flat node list. Cost
 * comes from GetTraverseCost, and float.MaxValue means no direct link. The search settles one node
 * per pass by a linear scan and relaxes all open nodes from it, so each search is quadratic in the
 * node count. It returns the route as an array from the start node to the goal, or null if the
 * goal is never settled. The shorter overloads feed it either every listed Node or the nodes of
 * one region.
 */
using System.Collections.Generic;

public static class NavPath
{
	private static void AddSortList(List<NavPath.PathNode> pathNodes, NavPath.PathNode pathNode)
	{
		for (int i = 0; i < pathNodes.Count; i++)
		{
			if (pathNodes[i].cost < pathNode.cost)
			{
				pathNodes.Insert(i, pathNode);
				return;
			}
		}
		pathNodes.Add(pathNode);
	}

	/// <summary>
	/// Walks parent links twice: once to count the nodes, then to fill the array from the back.
	/// Example: C has parent B, and B has parent A, so the result is [A, B, C].
	/// </summary>
	private static Node[] BulidPath(NavPath.PathNode endNode)
	{
		int count = 0;
		NavPath.PathNode current = endNode;
		while (current != null)
		{
			count++;
			current = current.parent;
		}
		Node[] nodeArray = new Node[count];
		for (NavPath.PathNode entry = endNode; entry != null; entry = entry.parent)
		{
			count--;
			nodeArray[count] = entry.node;
		}
		return nodeArray;
	}

	public static Node[] GetPath(Node startNode, Node endNode)
	{
		return NavPath.GetPath(ListedUnity<Node>.List, startNode, endNode);
	}

	public static Node[] GetPath(Node startNode, int targetId)
	{
		return NavPath.GetPath(ListedUnity<Node>.List, startNode, targetId);
	}

	/// <summary>
	/// Same search as the endNode overload, but it stops at the first settled node whose Level
	/// equals targetId, which is the cheapest one to reach.
	/// </summary>
	public static Node[] GetPath(List<Node> allNodes, Node startNode, int targetId)
	{
		// Dictionary values are 1 for settled and 0 for open. Every other node starts open with
		// its direct cost from the start node and the start as its parent.
		Dictionary<Node, int> settled = new Dictionary<Node, int>();
		List<NavPath.PathNode> pathNodes = new List<NavPath.PathNode>();
		NavPath.PathNode start = new NavPath.PathNode(startNode, 0f, null);
		settled.Add(startNode, 1);
		pathNodes.Add(start);
		for (int i = 0; i < allNodes.Count; i++)
		{
			if (allNodes[i] != startNode)
			{
				float cost = float.MaxValue;
				cost = startNode.GetTraverseCost(allNodes[i]);
				NavPath.PathNode entry = new NavPath.PathNode(allNodes[i], cost, start);
				pathNodes.Add(entry);
				settled.Add(allNodes[i], 0);
			}
		}
		// There is one pass for each node besides the start, so every node can be settled once.
		for (int j = 1; j < allNodes.Count; j++)
		{
			NavPath.PathNode current = null;
			int settledFlag = -1;
			float bestCost = float.MaxValue;
			for (int k = 0; k < allNodes.Count; k++)
			{
				// With <=, the last of several equally cheap open entries is the one chosen.
				if (settled.TryGetValue(pathNodes[k].node, out settledFlag) && settledFlag == 0 && pathNodes[k].cost <= bestCost)
				{
					bestCost = pathNodes[k].cost;
					current = pathNodes[k];
				}
			}
			settled[current.node] = 1;
			// A node reached only at float.MaxValue is unreachable, so it cannot end the search.
			if (current.node.Level == targetId && current.cost < float.MaxValue)
			{
				return NavPath.BulidPath(current);
			}
			for (int l = 0; l < allNodes.Count; l++)
			{
				// Relaxation happens only from a reachable node along a real link, which keeps
				// float.MaxValue from being added to.
				if (settled.TryGetValue(allNodes[l], out settledFlag) && settledFlag == 0 && current.cost < float.MaxValue && current.node.GetTraverseCost(allNodes[l]) < float.MaxValue)
				{
					float newCost = current.cost + current.node.GetTraverseCost(allNodes[l]);
					int index = NavPath.IndexOf(pathNodes, allNodes[l]);
					NavPath.PathNode entry = pathNodes[index];
					if (newCost < entry.cost)
					{
						entry.cost = newCost;
						entry.parent = current;
						// The improved entry moves to the end of the list, so entries are always
						// looked up by node through IndexOf, never by a stored index.
						pathNodes.RemoveAt(index);
						pathNodes.Add(entry);
					}
				}
			}
		}
		// No node with this Level was reached.
		return null;
	}

	public static Node[] GetPath(int regionIndex, Node startNode, Node endNode)
	{
		return NavPath.GetPath(new List<Node>(Singleton<NodeManager>.Instance.GetRegionIndexNodes(regionIndex)), startNode, endNode);
	}

	/// <summary>
	/// The search stops as soon as endNode is settled, because its cost can no longer drop.
	/// </summary>
	public static Node[] GetPath(List<Node> allNodes, Node startNode, Node endNode)
	{
		Dictionary<Node, int> settled = new Dictionary<Node, int>();
		List<NavPath.PathNode> pathNodes = new List<NavPath.PathNode>();
		NavPath.PathNode start = new NavPath.PathNode(startNode, 0f, null);
		settled.Add(startNode, 1);
		pathNodes.Add(start);
		for (int i = 0; i < allNodes.Count; i++)
		{
			if (allNodes[i] != startNode)
			{
				float cost = float.MaxValue;
				cost = startNode.GetTraverseCost(allNodes[i]);
				NavPath.PathNode entry = new NavPath.PathNode(allNodes[i], cost, start);
				pathNodes.Add(entry);
				settled.Add(allNodes[i], 0);
			}
		}
		for (int j = 1; j < allNodes.Count; j++)
		{
			NavPath.PathNode current = null;
			int settledFlag = -1;
			float bestCost = float.MaxValue;
			for (int k = 0; k < allNodes.Count; k++)
			{
				if (settled.TryGetValue(pathNodes[k].node, out settledFlag) && settledFlag == 0 && pathNodes[k].cost <= bestCost)
				{
					bestCost = pathNodes[k].cost;
					current = pathNodes[k];
				}
			}
			settled[current.node] = 1;
			if (current.node == endNode && current.cost < float.MaxValue)
			{
				return NavPath.BulidPath(current);
			}
			for (int l = 0; l < allNodes.Count; l++)
			{
				// An open neighbour's cost drops when going through the current node is cheaper.
				// The entry then moves to the end of the list.
				if (settled.TryGetValue(allNodes[l], out settledFlag) && settledFlag == 0 && current.cost < float.MaxValue && current.node.GetTraverseCost(allNodes[l]) < float.MaxValue)
				{
					float newCost = current.cost + current.node.GetTraverseCost(allNodes[l]);
					int index = NavPath.IndexOf(pathNodes, allNodes[l]);
					NavPath.PathNode entry = pathNodes[index];
					if (newCost < entry.cost)
					{
						entry.cost = newCost;
						entry.parent = current;
						pathNodes.RemoveAt(index);
						pathNodes.Add(entry);
					}
				}
			}
		}
		// endNode is unreachable from startNode through these nodes.
		return null;
	}

	public static Node[] GetPath(int regionIndex, Node startNode, int targetId)
	{
		return NavPath.GetPath(new List<Node>(Singleton<NodeManager>.Instance.GetRegionIndexNodes(regionIndex)), startNode, targetId);
	}

	/// <summary>
	/// Returns -1 if the node has no entry.
	/// </summary>
	private static int IndexOf(List<NavPath.PathNode> pathNodes, Node node)
	{
		for (int i = 0; i < pathNodes.Count; i++)
		{
			if (pathNodes[i].node == node)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Search record for one node: its best known cost and the entry it was reached from.
	/// </summary>
	private class PathNode
	{
		public Node node;

		public float cost;

		public NavPath.PathNode parent;

		public PathNode(Node node, float cost, NavPath.PathNode parent)
		{
			this.node = node;
			this.cost = cost;
			this.parent = parent;
		}
	}
}
