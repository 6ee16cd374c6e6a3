using System.Collections.Generic;
using UnityEngine;

namespace MiroLor
{
    /// <summary>
    /// A waypoint of the map; armies walk from node to node along the edges.
    /// </summary>
    public class LevelVO_Node
    {
        public int ID;
        public Vector2 position;
        public List<LevelVO_Node> edges = new List<LevelVO_Node>();
    }
}
