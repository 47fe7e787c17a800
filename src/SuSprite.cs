using UnityEngine;

/// <summary>
/// A single quad cut from an atlas or font sheet, centred on its transform. The mesh is kept as
/// its corners and their UVs, built at Start and on each UpdateMesh call.
/// </summary>
public class SuSprite : MonoBehaviour {

	public Vector2 size;
	public Vector2 minUV;
	public Vector2 maxUV;
	public Vector2[] vertices;
	public Vector2[] uvs;

	void Start() {
		UpdateMeshVertices();
		UpdateMeshUVs();
	}

	public void UpdateMeshUVs() {
		uvs = new Vector2[] { minUV, new Vector2(minUV.x, maxUV.y), maxUV, new Vector2(maxUV.x, minUV.y) };
	}

	public void UpdateMeshVertices() {
		float x = size.x / 2, y = size.y / 2;
		vertices = new Vector2[] { new Vector2(-x, -y), new Vector2(-x, y), new Vector2(x, y), new Vector2(x, -y) };
	}
}
