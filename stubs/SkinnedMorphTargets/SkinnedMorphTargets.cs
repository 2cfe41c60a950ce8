// Stands in for SkinnedMorphTargets, the morph target component: each weight adds its share of a target mesh's offset to the object's mesh.
using UnityEngine;

public class SkinnedMorphTargets : MonoBehaviour
{
	public Mesh[] morphTargets = new Mesh[0];
	public float[] blendWeights;
	Vector3[] baseVertices;

	void Awake()
	{
		if (blendWeights == null)
			blendWeights = new float[morphTargets.Length];
	}

	void Update()
	{
		MeshFilter filter = (MeshFilter)GetComponent(typeof(MeshFilter));
		if (filter == null || filter.mesh == null)
			return;
		if (baseVertices == null)
			baseVertices = filter.mesh.vertices;
		Vector3[] vertices = (Vector3[])baseVertices.Clone();
		for (int i = 0; i < morphTargets.Length; i++) {
			Vector3[] target = morphTargets[i].vertices;
			for (int j = 0; j < vertices.Length && j < target.Length; j++)
				vertices[j] += (target[j] - baseVertices[j]) * blendWeights[i];
		}
		filter.mesh.vertices = vertices;
	}
}
