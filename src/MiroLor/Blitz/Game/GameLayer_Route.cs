/*
 * Keeps each undirected edge once, from the node with the lower ID, sizes the buffers to that
 * count, then writes four vertices and two triangles per edge into the mesh.
 */
using UnityEngine;
using LorvoTix.BattleTime.Gameplay;

namespace MiroLor.Blitz.Game
{
    /// <summary>
    /// Route layer: one strip per edge of the level's map, rebuilt every frame like the other layers.
    /// </summary>
    public class GameLayer_Route : GameLayer
    {
        /// <summary>
        /// Strip width in mesh units; each side lies width/2 from the edge line, so 6 gives 3 on
        /// either side.
        /// </summary>
        public float width = 6;

        protected void Update()
        {
            mesh.Clear();
            var nodes = Model_Level.instance.listOfNodes;
            int count = 0;
            foreach (var n in nodes) foreach (var m in n.edges) if (m.ID > n.ID) count++;
            var vertices = new Vector3[count * 4];
            var uvs = new Vector2[count * 4];
            var colors = new Color32[count * 4];
            var triangles = new int[count * 6];
            int i = 0;
            foreach (var n in nodes)
                foreach (var m in n.edges)
                {
                    if (m.ID < n.ID) continue;
                    // side is perpendicular to the edge, normalised and scaled to half the width:
                    // an edge from (0,0) to (10,0) gives side (0,3).
                    Vector2 way = m.position - n.position, side = new Vector2(-way.y, way.x).normalized * (width / 2);
                    vertices[i * 4 + 0] = n.position - side;
                    vertices[i * 4 + 1] = n.position + side;
                    vertices[i * 4 + 2] = m.position + side;
                    vertices[i * 4 + 3] = m.position - side;
                    // The first vertex keeps the default (0,0) uv, so u runs along the edge and v
                    // across it.
                    uvs[i * 4 + 1] = new Vector2(0, 1); uvs[i * 4 + 2] = new Vector2(1, 1); uvs[i * 4 + 3] = new Vector2(1, 0);
                    for (int k = 0; k < 4; k++) colors[i * 4 + k] = new Color32(255, 255, 255, 255);
                    int[] quad = { 0, 1, 2, 0, 2, 3 };
                    for (int k = 0; k < 6; k++) triangles[i * 6 + k] = i * 4 + quad[k];
                    i++;
                }
            mesh.vertices = vertices;
            mesh.uv = uvs;
            mesh.colors32 = colors;
            mesh.triangles = triangles;
        }
    }
}
