/*
 * Builds one textured quad every frame for each entry in Model_LevelHost's listOfSortedObjects
 * whose layer matches this layer. Init replaces the 2048 default texture size with the size of the
 * material's main texture. That size converts each sprite's pixel rectangle into UVs.
 */
using UnityEngine;
namespace LorvoTix.BattleTime.Gameplay{
	public class GameLayer_Objects : GameLayer{
		private float			textureH = 2048.0f;
		private float			textureW = 2048.0f;
		public override void Init(){
			base.Init();
			textureH = _meshRenderer.sharedMaterial.mainTexture.height;
			textureW = _meshRenderer.sharedMaterial.mainTexture.width;
		}
		
		public override void Free(){
			base.Free();
		}
		
		private void UpdateMesh(){
			mesh.Clear();
			
			// A missing list gives an empty mesh, and an empty list also logs a warning.
			if(Model_LevelHost.instance.listOfSortedObjects==null) return;
			int count = Model_LevelHost.instance.listOfSortedObjects.Length;
			if(count==0){Debug.LogWarning("GameLayer_Objects::InitMesh listOfSortedObjects is empty");return;}

			Vector3[] vertices = new Vector3[count*4];
			Vector2[] uvs = new Vector2[count*4];
			Color32[] colors = new Color32[count*4];
			int[] triangles = new int[count*6];

			for(int i=0; i<count; i++){
				Model_LevelItem item = Model_LevelHost.instance.listOfSortedObjects[i];
				// Skipped entries keep zeroed vertices, so their triangles collapse to a point and
				// draw nothing while indices stay aligned with the list.
				if(item.sprite==null) continue;
				if(item.layer!=layer) continue;
				
				float w = item.sprite.width/2;
				float h = item.sprite.height/2;
				// The centre moves by half the padding difference: paddingRight 10 and paddingLeft
				// 2 shift x left by 4.
				float x = item.position.x-(item.sprite.paddingRight-item.sprite.paddingLeft)/2;
				float y = item.position.y-(item.sprite.paddingTop-item.sprite.paddingBottom)/2;
				// Depth follows y: y 384 gives depth 50, and y -384 gives -50.
				float depth = item.position.y/7.68f;

				vertices[i*4+0] = new Vector3(x-w, y-h, depth);
				vertices[i*4+1] = new Vector3(x-w, y+h, depth);
				vertices[i*4+2] = new Vector3(x+w, y+h, depth);
				vertices[i*4+3] = new Vector3(x+w, y-h, depth);
				
				colors[i*4+0] = item.color;
				colors[i*4+1] = item.color;
				colors[i*4+2] = item.color;
				colors[i*4+3] = item.color;

				Rect uvRect = new Rect(item.sprite.x/textureW, item.sprite.y/textureH, item.sprite.width/textureW, item.sprite.height/textureH); 
				// V is flipped because sprite y counts from the texture top: y 0 and height 256 on
				// a 2048 texture give v 0.875 at the bottom edge and 1 at the top.
				uvs[i*4+0] = new Vector2(uvRect.xMin, 1.0f-uvRect.yMax);
				uvs[i*4+1] = new Vector2(uvRect.xMin, 1.0f-uvRect.yMin);
				uvs[i*4+2] = new Vector2(uvRect.xMax, 1.0f-uvRect.yMin);
				uvs[i*4+3] = new Vector2(uvRect.xMax, 1.0f-uvRect.yMax);

				triangles[i*6+0] = i*4+0;
				triangles[i*6+1] = i*4+1;
				triangles[i*6+2] = i*4+2;
				triangles[i*6+3] = i*4+0;
				triangles[i*6+4] = i*4+2;
				triangles[i*6+5] = i*4+3;
			}

			mesh.vertices = vertices;
			mesh.colors32 = colors;
			mesh.uv = uvs;
			mesh.triangles = triangles;
		}
		
		protected void Update(){
			UpdateMesh();
		}
	}
}
