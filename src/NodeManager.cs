using System.Collections.Generic;

/// <summary>
/// Looks up the nodes of the loaded level by region, level and name.
/// </summary>
public class NodeManager : Singleton<NodeManager>
{
    public Node[] GetRegionIndexNodes(int regionIndex)
    {
        return GetLevelNodes(regionIndex, -1);
    }

    /// <summary>
    /// The nodes of the region whose level (Node.Level) is the given one; a negative level
    /// (LevelData.placeNodeLevel unset) takes every node of the region.
    /// </summary>
    public Node[] GetLevelNodes(int regionIndex, int level)
    {
        List<Node> result = new List<Node>();
        List<Node> nodes = ListedUnity<Node>.List;
        for (int i = 0; i < nodes.Count; i++)
        {
            if (nodes[i].regionIndex == regionIndex && (level < 0 || nodes[i].Level == level))
            {
                result.Add(nodes[i]);
            }
        }
        return result.ToArray();
    }

    public Node GetLevelNode(int regionIndex, string nodeName)
    {
        Node[] nodes = GetRegionIndexNodes(regionIndex);
        for (int i = 0; i < nodes.Length; i++)
        {
            if (nodes[i].name == nodeName)
            {
                return nodes[i];
            }
        }
        return null;
    }
}
