/*
 * At start, creates a hidden object whose mesh is a single triangle with all three corners at the
 * origin, rendered with the badMats materials.
 */
using UnityEngine;

public class MeshBatchingFix : MonoBehaviour
{	
	private GameObject go;
	private Mesh m;
	
	public Material[] badMats;
	
	/// <summary>
	/// All three vertices coincide, so the triangle has zero area and covers no pixels.
	/// </summary>
	private Vector3[] zeroVerts = new Vector3[]{new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 0f)};
	private int[] triArry = new int[]{0, 1, 2};

	void Start()
	{ 
		m = new Mesh(); 
		m.vertices = zeroVerts; 
		m.triangles = triArry; 

		go = new GameObject("Invisible Triangle");
		go.AddComponent("MeshFilter");
		go.AddComponent("MeshRenderer");
		
		MeshFilter mf = go.GetComponent<MeshFilter>();
		mf.mesh = m;
		
		MeshRenderer mr = go.GetComponent<MeshRenderer>();
		mr.bounds.SetMinMax(new Vector3(-10000f, -10000f, -10000f), new Vector3(10000f, 10000f, 10000f));
		m.bounds = new Bounds(Vector3.zero, new Vector3(20000f, 20000f, 20000f));
		mr.sharedMaterials = badMats;
	}
}
