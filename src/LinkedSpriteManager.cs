/*
 * Each LateUpdate rewrites the sprite vertex array and then pushes it into the mesh. UVs, colors
 * and triangles are uploaded only when their flags show a change.
 */
using UnityEngine;

/// <summary>
/// A LinkedSpriteManager adds some functionality to the SpriteManager. In the LinkedSpriteManager the sprites are moved by the transforms they are linked to, and billboard sprites are turned towards the main camera every frame.
/// </summary>
public class LinkedSpriteManager : SpriteManager {
	
	void Start () {
	}
	
	private void TransformSprites() {
			
		for(int i=0;i<activeBlocks.Count;i++) {
			((Sprite)activeBlocks[i]).Transform(); 
		}
			
		if (activeBillboards.Count >0) {
			Transform cameraTransform=Camera.main.transform;
			Vector3 position;
			Sprite sprite;
				for (int i =0;i<activeBillboards.Count;i++) {
					sprite=((Sprite)activeBillboards[i]);
					position=sprite.clientTransform.position;
					// Billboard corners v1 to v4 are offsets rotated by the camera's orientation
					// and added to the sprite's own position, so the quad always faces the camera.
					vertices[sprite.mv1]=position+cameraTransform.TransformDirection(sprite.v1);
					vertices[sprite.mv2]=position+cameraTransform.TransformDirection(sprite.v2);
					vertices[sprite.mv3]=position+cameraTransform.TransformDirection(sprite.v3);
					vertices[sprite.mv4]=position+cameraTransform.TransformDirection(sprite.v4);
				}
			}
	}
	
	void LateUpdate () {
		TransformSprites();
		mesh.vertices=vertices;
		// A change in vertex count uploads every array together, since the triangles index into
		// them, and clears all flags. Bounds are only recalculated in the other branch.
		if(vertCountChanged) {
			mesh.uv=UVs;
			mesh.colors=colors;
			mesh.triangles=triIndices;
			vertCountChanged=false;
			uvsChanged=false;
			colorsChanged=false;
		} else {
			if(uvsChanged) {
				mesh.uv=UVs;
				uvsChanged=false;
			}
			if(colorsChanged) {
				colorsChanged=false;
				mesh.colors=colors;
			}
			if(updateBounds||autoUpdateBounds) {
				mesh.RecalculateBounds();
				updateBounds=false;
			}
		}
	}
}
