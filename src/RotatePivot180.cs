/*
 * On Awake, turns every vertex of this object's mesh 180 degrees about its local up axis and
 * recalculates normals.
 */
using UnityEngine;

public class RotatePivot180 : MonoBehaviour {

	private Quaternion Rotation;
	
	void Awake () {

		Rotation = Quaternion.AngleAxis(180, Vector3.up);
		
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		Vector3[] vertices = mesh.vertices;
		
		for (var i = 0; i < vertices.Length; i ++)
		{
			vertices[i] = Rotation * vertices[i];
			mesh.vertices = vertices;
			mesh.RecalculateNormals();
		}

	}	
}
