/*
 * Draws the ground as three quads cut from one texture, a 128-wide strip on each side and a middle
 * strip, and rebuilds them every frame in Update. The levelTexture setter loads
 * Textures/Level_<value> into _MainTex.
 */
using UnityEngine;
namespace LorvoTix.BattleTime.Gameplay{
	public class GameLayer_Ground : GameLayer{
		public string levelTexture		{set{
			if(_meshRenderer){
				Texture2D texture = Resources.Load<Texture2D>("Textures/Level_"+value);
				// If the texture does not load, the current one stays; setting this before Init,
				// while _meshRenderer is unset, does nothing.
				if(texture) _meshRenderer.sharedMaterial.SetTexture("_MainTex", texture);
			}
		}}
		/// <summary>
		/// The LowPoly edition's ground slot (two per texture, plain and flipped): loads Level_&lt;slot&gt;.
		/// </summary>
		public int mapAtlas				{set{levelTexture = value.ToString();}}
		
		public override void Init(){
			base.Init();
		}
		
		public override void Free(){
			base.Free();
		}
		
		private void UpdateMesh(){
			mesh.Clear();

			int count = 3;

			Vector3[] vertices = new Vector3[count*4];
			Vector2[] uvs = new Vector2[count*4];
			Color32[] colors = new Color32[count*4];
			int[] triangles = new int[count*6];

			int mapWW = 1280;
			int mapHH = 768;
			int sideWW = 128;

			// With a 1280 by 768 map, the x edges are -640, -512, 512 and 640, so the middle strip
			// is 1024 wide, and the y edges are -384 and 384.
			float x0 = -mapWW/2;
			float x1 = x0+sideWW;
			float x3 = mapWW/2;
			float x2 = x3-sideWW;

			float y0 = -mapHH/2;
			float y1 = mapHH/2;

			vertices[0] = new Vector3(x0, y0, 0);
			vertices[1] = new Vector3(x0, y1, 0);
			vertices[2] = new Vector3(x1, y1, 0);
			vertices[3] = new Vector3(x1, y0, 0);

			vertices[4] = new Vector3(x1, y0, 0);
			vertices[5] = new Vector3(x1, y1, 0);
			vertices[6] = new Vector3(x2, y1, 0);
			vertices[7] = new Vector3(x2, y0, 0);

			vertices[8] = new Vector3(x2, y0, 0);
			vertices[9] = new Vector3(x2, y1, 0);
			vertices[10] = new Vector3(x3, y1, 0);
			vertices[11] = new Vector3(x3, y0, 0);

			float u0 = 0;
			float u1 = 0.75f;
			float u2 = 1;

			float v0 = 0;
			float v1 = 0.125f;
			float v2 = 0.875f;
			float v3 = 1;

			// The side strips read the texture turned a quarter: going up the left strip, u runs
			// from 0 to 0.75 while its width spans v 0.125 to 0. The right strip uses v 1 to
			// 0.875, and the middle strip takes the full u width over v 0.125 to 0.875.
			uvs[0] = new Vector2(u0, v1);
			uvs[1] = new Vector2(u1, v1);
			uvs[2] = new Vector2(u1, v0);
			uvs[3] = new Vector2(u0, v0);

			uvs[4] = new Vector2(u0, v1);
			uvs[5] = new Vector2(u0, v2);
			uvs[6] = new Vector2(u2, v2);
			uvs[7] = new Vector2(u2, v1);

			uvs[8] = new Vector2(u0, v3);
			uvs[9] = new Vector2(u1, v3);
			uvs[10] = new Vector2(u1, v2);
			uvs[11] = new Vector2(u0, v2);

			for(int i=0; i<count*4; i++) colors[i] = new Color32(255, 255, 255, 255);

			// Quad i uses vertices 4i to 4i+3 as the triangles (0,1,2) and (0,2,3).
			for(int i=0; i<count; i++){
				triangles[i*6+0] = i*4+0;
				triangles[i*6+1] = i*4+1;
				triangles[i*6+2] = i*4+2;
				triangles[i*6+3] = i*4+0;
				triangles[i*6+4] = i*4+2;
				triangles[i*6+5] = i*4+3;
			}

			mesh.vertices = vertices;
			mesh.uv = uvs;
			mesh.colors32 = colors;
			mesh.triangles = triangles;
		}

		protected void Update(){
			UpdateMesh();
		}
	}
}
