// Stand-in for the SpriteManager library: only what LinkedSpriteManager uses. A manager holds the sprites' vertex,
// UV, colour and triangle arrays for its mesh; a sprite writes its four corners, moved by its transform, into them.
using System.Collections;
using UnityEngine;

public class SpriteManager : MonoBehaviour {
	public ArrayList activeBlocks = new ArrayList();
	public ArrayList activeBillboards = new ArrayList();
	public Vector3[] vertices = new Vector3[0];
	public Vector2[] UVs = new Vector2[0];
	public Color[] colors = new Color[0];
	public int[] triIndices = new int[0];
	public Mesh mesh = new Mesh();
	public bool vertCountChanged, uvsChanged, colorsChanged, updateBounds, autoUpdateBounds;
}

public class Sprite {
	public SpriteManager manager;
	public Transform clientTransform;
	// Indices of the four corners in the manager's vertices, and the corners in the sprite's own space.
	public int mv1, mv2, mv3, mv4;
	public Vector3 v1, v2, v3, v4;

	public void Transform() {
		manager.vertices[mv1] = clientTransform.TransformPoint(v1);
		manager.vertices[mv2] = clientTransform.TransformPoint(v2);
		manager.vertices[mv3] = clientTransform.TransformPoint(v3);
		manager.vertices[mv4] = clientTransform.TransformPoint(v4);
	}
}
