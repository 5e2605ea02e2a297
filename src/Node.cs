using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A waypoint circle of a level: animals are placed in it, walk inside it and travel along the
/// links between nodes (NavPath). Its level 0 nodes are the exits that fleeing animals run to.
/// </summary>
public class Node : ListedUnity<Node>
{
    public int regionIndex;
    public int level;
    public float radius = 3f;
    public Node[] neighbours = new Node[0];
    public bool adjustDir;
    // An attack-approach node: an attacking animal first runs to the one nearest the camera.
    public bool isAttackNode;

    private readonly List<Animal> animals = new List<Animal>();

    public List<Animal> AnimalList
    {
        get { return animals; }
    }

    public Node[] Neighbours
    {
        get { return neighbours; }
    }

    public int Level
    {
        get { return level; }
    }

    public bool AdjustDir
    {
        get { return adjustDir; }
    }

    /// <summary>
    /// The distance between the centres for a linked node (listed by either side), otherwise
    /// float.MaxValue, which NavPath reads as "no link".
    /// </summary>
    public float GetTraverseCost(Node other)
    {
        if (other == null || other == this || (Array.IndexOf(neighbours, other) < 0 && Array.IndexOf(other.neighbours, this) < 0))
        {
            return float.MaxValue;
        }
        return VectorXZ.Distance((VectorXZ)transform.position, (VectorXZ)other.transform.position);
    }

    /// <summary>
    /// True when the point lies within scale × radius of the centre.
    /// </summary>
    public bool ContainInside(VectorXZ point, float scale)
    {
        return VectorXZ.Distance(point, (VectorXZ)transform.position) <= radius * scale;
    }

    /// <summary>
    /// A random point of the circle that keeps emptyRadius plus their own empty radius away from
    /// the animals in this node; after ten tries the last point is taken anyway.
    /// </summary>
    public VectorXZ GetRandomEmptyPosition(float emptyRadius)
    {
        VectorXZ point = (VectorXZ)transform.position;
        for (int i = 0; i < 10; i++)
        {
            float angle = UnityEngine.Random.Range(0f, 2f * Mathf.PI);
            float distance = UnityEngine.Random.Range(0f, Mathf.Max(radius - emptyRadius, 0f));
            point = (VectorXZ)(transform.position + new Vector3(Mathf.Cos(angle), 0f, Mathf.Sin(angle)) * distance);
            bool empty = true;
            for (int j = 0; j < animals.Count && empty; j++)
            {
                float space = emptyRadius + animals[j].EmptyRadius;
                empty = VectorXZ.SqrMagnitude((VectorXZ)(animals[j].Position - point.toVector3(0f))) >= space * space;
            }
            if (empty)
            {
                break;
            }
        }
        return point;
    }
}
