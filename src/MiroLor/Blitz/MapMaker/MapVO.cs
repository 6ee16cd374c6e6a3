/*
 * Holds map elements read from level JSON. The MapVO base keeps name, layer and placement.
 * MapVO_Node parses one node with its flags, edge numbers and an optional building, and
 * MapVO_Building carries that building's owner, type, level and population.
 */
namespace MiroLor.Blitz.MapMaker
{
    using System.Collections.Generic;
    using UnityEngine;

    public class MapVO
    {
        public string name;
        public int layer;

        public Vector2 position = Vector2.zero;
        public Vector2 size = Vector2.one;
        public Vector2 scale = Vector2.one;

        public Vector2 screenPosition
        {
            // Offsets from (512, 384) and flips y, so position (100, 50) at scale 1 gives (612,
            // 334).
            get { return new Vector2(512 + position.x * scale.x, 384 - position.y * scale.y); }
        }
    }
    public class MapVO_Node : MapVO
    {
        public int ID;
        public bool safe;
        public bool hidden;
        public List<int> edgeList = new List<int>();
        public MapVO_Building building;


        public void Parse(JSONObject obj)
        {
            ID = (int)obj["ID"].n;
            layer = (int)obj["Layer"].n;

            safe = obj["Safe"].b;
            hidden = obj["Hidden"].b;
            position = new Vector2(obj["Position"][0].n, obj["Position"][1].n);
            size = new Vector2(obj["Size"][0].n, obj["Size"][1].n);

            JSONObject list = obj["Edges"];
            // Each edge number is cast to int and appended; Parse doesn't clear the list, so
            // parsing twice doubles the edges.
            for (int i = 0; i < list.list.Count; i++)
            {
                edgeList.Add((int)list[i].n);
            }

            // building

            JSONObject bld = obj["Building"];
            if(bld)
            {
                building = new MapVO_Building();

                // The building takes the node's ID, layer and position, so it sits on its own
                // node.
                building.nodeID = ID;
                building.layer = layer;
                building.position = position;

                // The building array is read by position in the order owner, type name, level,
                // population. The type string goes through ShadowTools.ToEnum with Town passed as
                // the default.
                building.playerID = (int)bld[0].n;
                building.type = ShadowTools.ToEnum(bld[1].str, MapVO_Building.Type.Town);
                building.level = (int)bld[2].n;
                building.population = (int)bld[3].n;
            }
        }
    }
    public class MapVO_Decor : MapVO
    {
    }
    public class MapVO_Building : MapVO
    {
        public enum Type
        {
            Town,
            Fort,
            Stable,
            Forge,
            Cannon,
            Outpost,

            /// <summary>
            /// Count gives the number of types; it isn't a building type itself.
            /// </summary>
            Count,
        }

        /// <summary>
        /// -1 until Parse links the building to a node.
        /// </summary>
        public int nodeID = -1;
        public int level = 1;
        public int playerID;
        public Type type;
        public float population;
    }
}
