using UnityEngine;
using System.Collections;

/// <summary>
/// Merges child meshes into one mesh per shared material and hides the original renderers.
/// </summary>
[AddComponentMenu("Mesh/Combine Children")]
public class CombineChildren : MonoBehaviour {
	/// This script combines all child meshes into one, thus reducing drawcalls.
	
	/// Meshes are combined per material - if there is just one material used in all children, you will end up with only one mesh.
	/// If you have multiple materials, you will get one mesh per material.
	
	/// Finally: Don't use this script if you use Progressive Meshes

    public bool generateTriangleStrips = true;
	
	
	void  Start () {
		Component[] filters  = GetComponentsInChildren( typeof(MeshFilter) );
		// This matrix times each child's local-to-world matrix puts child vertices into this
		// object's local space.
		Matrix4x4 myTransform  = transform.worldToLocalMatrix;
		Hashtable materialToMesh  = new Hashtable();

		for (int i=0;i<filters.Length;i++)
		{
			MeshFilter filter  = (MeshFilter)filters[i];
			Renderer curRenderer  = filters[i].renderer;
			MeshCombineUtility.MeshInstance instance  = new MeshCombineUtility.MeshInstance ();
			instance.mesh = filter.sharedMesh;

			if (curRenderer != null && curRenderer.enabled && instance.mesh != null) {
				instance.transform = myTransform * filter.transform.localToWorldMatrix;

				Material[] materials  = curRenderer.sharedMaterials;
				for (int m=0;m<materials.Length;m++)
				{
					// Materials beyond the mesh's submesh count reuse its last submesh. For
					// example, 3 materials on 2 submeshes map index 2 to submesh 1.
					instance.subMeshIndex =  System.Math.Min(m, instance.mesh.subMeshCount - 1);
					
					// Keys are material references, so distinct materials with equal settings
					// still produce separate meshes.
					ArrayList objects  = (ArrayList)materialToMesh[materials[m]];
					if (objects != null)
					{
						objects.Add(instance);
					}
					else
					{
						objects  = new ArrayList ();
						objects.Add(instance);
						materialToMesh.Add(materials[m], objects);
					}
				}
				
				// Disabled so the source meshes are not drawn again beside the combined one.
				curRenderer.enabled = false;
			}
		}		
		
		foreach (DictionaryEntry de in materialToMesh)
		{
			ArrayList elements  = (ArrayList)de.Value;
			MeshCombineUtility.MeshInstance[] instances  = (MeshCombineUtility.MeshInstance[])elements.ToArray(typeof(MeshCombineUtility.MeshInstance));
			
			// We have a maximum of one material, so just attach the mesh to our own game object
			if (materialToMesh.Count == 1)
			{
				// Make sure we have a mesh filter & renderer
				if (GetComponent(typeof(MeshFilter)) == null)
					gameObject.AddComponent(typeof(MeshFilter));
				// The filter list was gathered earlier, so components added here are not counted
				// as sources.
				if (!GetComponent("MeshRenderer"))
					gameObject.AddComponent("MeshRenderer");
				
				MeshFilter filter  = (MeshFilter)GetComponent(typeof(MeshFilter));
				filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
				renderer.material = (Material)de.Key;
				renderer.enabled = true;
			}
			// We have multiple materials to take care of, build one mesh / gameobject for each material
			// and parent it to this object
			else
			{
				GameObject go  = new GameObject ("Combined mesh");
				go.transform.parent = transform;
                // Identity local transform, because the combined vertices are already in this
                // object's local space.
                go.transform.localScale = Vector3.one;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localPosition = Vector3.zero;
				go.AddComponent(typeof(MeshFilter));
				go.AddComponent("MeshRenderer");
				go.renderer.material = (Material)de.Key;
				MeshFilter filter  = (MeshFilter)go.GetComponent(typeof(MeshFilter));
				filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
			}
		}
	}	
}
