/*
 * Draws one quad over the ground, rebuilt every frame in Update, spanning x from -768 to 768 (1.2
 * map widths) and the full map height. Its UVs cover the whole texture.
 */
using UnityEngine;
namespace LorvoTix.BattleTime.Gameplay{
	public class GameLayer_GroundOverlay : GameLayer{
		/// <summary>
		/// Loads Textures/LevelMask_&lt;value&gt; into _MaskTex only when the renderer exists and
		/// the texture loads; otherwise the material is left as it is.
		/// </summary>
		public string maskTexture		{set{
			if(_meshRenderer){
				Texture2D texture = Resources.Load<Texture2D>("Textures/LevelMask_"+value);
				if(texture) _meshRenderer.sharedMaterial.SetTexture("_MaskTex", texture);
			}
		}}
		/// <summary>
		/// Needs Init to have run first, because _meshRenderer is used here without a check.
		/// </summary>
		public Vector2 maskTextureScale	{set{_meshRenderer.sharedMaterial.SetTextureScale("_MaskTex", value);}}
		
		public override void Init(){
			base.Init();
		}
		
		public override void Free(){
			base.Free();
		}
		
		private void UpdateMesh(){
			mesh.Clear();

			int count = 1;

			Vector3[] vertices = new Vector3[count*4];
			Vector2[] uvs = new Vector2[count*4];
			Color32[] colors = new Color32[count*4];
			int[] triangles = new int[count*6];

			int mapWW = 1280;
			int mapHH = 768;
			float x0 = -mapWW*0.6f;
			float x1 = mapWW*0.6f;

			float y0 = -mapHH*0.5f;
			float y1 = mapHH*0.5f;

			vertices[0] = new Vector3(x0, y0, 0);
			vertices[1] = new Vector3(x0, y1, 0);
			vertices[2] = new Vector3(x1, y1, 0);
			vertices[3] = new Vector3(x1, y0, 0);

			uvs[0] = new Vector2(0, 0);
			uvs[1] = new Vector2(0, 1);
			uvs[2] = new Vector2(1, 1);
			uvs[3] = new Vector2(1, 0);

			for(int i=0; i<count*4; i++) colors[i] = new Color32(255, 255, 255, 255);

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
