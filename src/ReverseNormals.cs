/*
 * Turns this object's mesh inside out once at start, then gives the altered mesh to its
 * MeshCollider so collisions match the flipped surfaces.
 */
using UnityEngine;
[RequireComponent(typeof(MeshFilter))]
public class ReverseNormals : MonoBehaviour {

	void Start () {
			MeshFilter filter = GetComponent(typeof(MeshFilter)) as MeshFilter;
			if (filter!=null) {
			Mesh mesh = filter.mesh;
			
			Vector3[] normals = mesh.normals;
			for (int i=0;i<normals.Length;i++)
			normals[i] = -normals[i];
			mesh.normals = normals;
			
			 for (int m = 0; m < mesh.subMeshCount; m++) {
			int[] triangles = mesh.GetTriangles(m);
			for (int i = 0; i < triangles.Length; i+=3) {
			  // Swapping two indices of a triangle reverses its winding order, so culling shows
			  // the other face.
			  int temp = triangles[i + 0];
			  triangles[i + 0] = triangles[i + 1];
			  triangles[i + 1] = temp;
			}
			mesh.SetTriangles(triangles, m);
			
			}
			
		}
		GetComponent<MeshCollider>().sharedMesh = filter.mesh;
	}
}
