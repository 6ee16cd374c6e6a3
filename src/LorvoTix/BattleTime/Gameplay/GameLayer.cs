/*
 * Base for the gameplay mesh layers. Init finds or adds the MeshFilter and MeshRenderer, gives the
 * filter a fresh dynamic mesh named LayerMesh and keeps it in mesh for subclasses to rebuild. Free
 * destroys the renderer's material and the filter's mesh.
 */
using UnityEngine;
namespace LorvoTix.BattleTime.Gameplay{
	[RequireComponent(typeof(MeshFilter)), RequireComponent(typeof(MeshRenderer))]
	public class GameLayer : MonoBehaviour{
		public int layer;
		public Mesh mesh;
		protected MeshFilter	_meshFilter;
		protected MeshRenderer	_meshRenderer;
		
		public virtual void Init(){
			_meshFilter = gameObject.GetComponent<MeshFilter>();
			if(!_meshFilter) _meshFilter = gameObject.AddComponent<MeshFilter>();
			_meshRenderer = gameObject.GetComponent<MeshRenderer>();
			if(!_meshRenderer) _meshRenderer = gameObject.AddComponent<MeshRenderer>();
			_meshFilter.mesh = new Mesh();
			mesh = _meshFilter.sharedMesh;
			mesh.name = "LayerMesh";
			mesh.MarkDynamic();
		}
		
		public virtual void Free(){
			NGUITools.Destroy(_meshRenderer.material);
			NGUITools.Destroy(_meshFilter.mesh);
		}
	}
}
