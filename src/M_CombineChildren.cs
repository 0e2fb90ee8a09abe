using UnityEngine;
using System.Collections;

[AddComponentMenu("Mesh/Combine Children")]
public class M_CombineChildren : MonoBehaviour {
	/**
		This script combines child meshes into a single mesh based on
		their material.
		
		It is useful as a performance optimization, since it reduces the
		number of draw calls needed.
	*/

	/// This option lets you specify whether the script adds a mesh collider to the
	/// combined child meshes.
	public bool addMeshCollider = false;
	
	[ContextMenu("Combine Now on Childs")]
	public void  CallCombineOnAllChilds (){
		M_CombineChildren[] combines;
		combines = gameObject.GetComponentsInChildren<M_CombineChildren>();
		for (int i=0;i<combines.Length;i++){
			if(combines[i] != this)
			combines[i].Combine();
		}
	}
	
	[ContextMenu("Combine Now")]
	public void  Combine (){
		Component[] filters = GetComponentsInChildren (typeof(MeshFilter));
		// Child transforms are brought into this object's local space, so the combined mesh
		// renders in place under this transform.
		Matrix4x4 myTransform = transform.worldToLocalMatrix;
		System.Collections.Hashtable combines = new System.Collections.Hashtable();
		
		// Combine all children meshes
		for (int i=0;i<filters.Length;i++){
			MeshFilter filter = (MeshFilter)filters[i];
			Renderer curRenderer = filters[i].renderer;
			TelsaliaMeshCombineUtility.MeshInstance instance;
			instance = new TelsaliaMeshCombineUtility.MeshInstance();
			instance.mesh = filter.sharedMesh;
			
			if (curRenderer != null && curRenderer.enabled && instance.mesh != null)
			{
				instance.transform = myTransform * filter.transform.localToWorldMatrix;
				Material[] materials = curRenderer.sharedMaterials;
				for (int m=0;m<materials.Length;m++)
				{
					// Clamps the submesh index so a renderer with more materials than submeshes
					// reuses the last submesh; for example 3 materials on 2 submeshes give indices
					// 0, 1, 1.
					instance.subMeshIndex = System.Math.Min(m, instance.mesh.subMeshCount - 1);
					
					// Groups instances by material; each key becomes one combined mesh and one
					// draw call.
					System.Collections.ArrayList objects = (System.Collections.ArrayList)combines[materials[m]];
					if (objects != null)
				    {
						objects.Add(instance);
				    } 
				    else 
				    {
						objects = new System.Collections.ArrayList ();
						objects.Add (instance);
						combines.Add (materials[m], objects);
				    }
				}
			    
			    // The source renderer is disabled only when its mesh was queued, so children with
			    // no mesh or a disabled renderer stay as they are.
			    curRenderer.enabled = false;
			}
		}
			
		foreach (DictionaryEntry de in combines){
			System.Collections.ArrayList combineList = (System.Collections.ArrayList)de.Value;
			
			TelsaliaMeshCombineUtility.MeshInstance[] combineArr = (TelsaliaMeshCombineUtility.MeshInstance[])combineList.ToArray(typeof(TelsaliaMeshCombineUtility.MeshInstance));
			
			// With a single material the result goes onto this object itself; with several, each
			// material gets its own child object.
			if(combines.Count == 1){
				// If there are no other meshes attached to this gameObject
				// then combine the meshes with this gameObject - otherwise create a new child
				if (GetComponent(typeof(MeshFilter))==null)
					gameObject.AddComponent(typeof(MeshFilter));

				if (!GetComponent("MeshRenderer"))
					gameObject.AddComponent ("MeshRenderer");

				MeshFilter meshFilter = (MeshFilter)GetComponent(typeof(MeshFilter));
				// In play mode .mesh is assigned, while in the editor sharedMesh is set directly.
				if(Application.isPlaying)
					meshFilter.mesh = TelsaliaMeshCombineUtility.Combine(combineArr, true);
				else
					meshFilter.sharedMesh = TelsaliaMeshCombineUtility.Combine(combineArr, true);
				
				renderer.material = (Material)de.Key;
				renderer.enabled = true;
				
				if(addMeshCollider)
					gameObject.AddComponent<MeshCollider>();
				
				renderer.castShadows = true;
				renderer.receiveShadows = true;
			}
			else{
				// Create GameObjects for combined meshes as children of this GameObject
				GameObject go = new GameObject("Combined mesh");
				go.layer = gameObject.layer;
				go.transform.parent = transform;
			    go.transform.localScale = Vector3.one;
				go.transform.localRotation = Quaternion.identity;
				go.transform.localPosition = Vector3.zero;
				go.AddComponent(typeof(MeshFilter));
				go.AddComponent("MeshRenderer");
				go.renderer.material = (Material)de.Key;
				
				MeshFilter filter = (MeshFilter)go.GetComponent(typeof(MeshFilter));
				if(Application.isPlaying)
					filter.mesh = TelsaliaMeshCombineUtility.Combine(combineArr, true);
				else
					filter.sharedMesh = TelsaliaMeshCombineUtility.Combine(combineArr, true);
				
				go.renderer.castShadows = true;
				go.renderer.receiveShadows = true;
				
				if(addMeshCollider)
					go.AddComponent<MeshCollider>();
			}	
		}
	}
}
