/*
 * Loads a level for the map maker. The constructor reads the text asset LevelsJSON/<name> from
 * Resources, parses it into a JSONObject and passes it to FromJSON, which turns each top-level
 * entry keyed Node into a MapVO_Node appended to listOfNodes. A missing asset logs a warning and
 * leaves the lists empty.
 */
namespace MiroLor.Blitz.MapMaker
{
    using System.Collections.Generic;
    using UnityEngine;

    public class Model_Map
    {
        public List<MapVO_Node> listOfNodes = new List<MapVO_Node>();
        public List<MapVO_Decor> listOfDecors = new List<MapVO_Decor>();
        public List<MapVO_Building> listOfBuildings = new List<MapVO_Building>();


        public Model_Map(string name)
        {
            LoadMap(name);
        }


        public void FromJSON(JSONObject obj)
        {
            // Input that isn't a JSON object is ignored. Entries are appended, so a second call
            // adds the nodes again.
            if (obj.type != JSONObject.Type.OBJECT) return;

            for (int i = 0; i < obj.list.Count; i++)
            {
                string key = obj.keys[i];
                JSONObject item = obj.list[i];

                // Nodes

                if (key == "Node")
                {
                    MapVO_Node n = new MapVO_Node();
                    n.Parse(item);
                    listOfNodes.Add(n);
                }

                // Decors

                if (key == "Decor")
                {
                }
            }
        }
        public void ToJSON(string levelName)
        {
        }

        private void Clear()
        {
        }
        private void LoadMap(string name)
        {
            TextAsset ta = Resources.Load("LevelsJSON/" + name) as TextAsset;
            if (!ta)
            {
                ShadowDebug.LogWarning("Model_Map::LoadMap failed, <" + name + "> level not found!");
                return;
            }

            JSONObject obj = new JSONObject(ta.text);
            FromJSON(obj);
        }
    }
}
