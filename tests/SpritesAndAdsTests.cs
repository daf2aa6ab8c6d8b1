/*
 * Runs a live scene through Play's Do commands and checks two things. First, a LinkedSpriteManager
 * on the camera builds its mesh from sprite transforms, with a billboard turned to follow the
 * camera. Second, RevMob lines are written to log as play moves through a click, a wait and
 * Escape.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class SpritesAndAdsTests : Play {
	[Fact]
	public void LinkedSpritesFollowTheirTransformsAndUploadTheMesh() {
		var camera = Find("Main Camera");
		var manager = camera.AddComponent<LinkedSpriteManager>();
		manager.vertices = new Vector3[8];
		manager.UVs = new Vector2[8];
		manager.triIndices = new[] { 0, 1, 2, 4, 5, 6 };
		manager.vertCountChanged = true;
		var moved = Scenes.Obj("linked", 2, 3);
		moved.transform.localScale = new Vector3(2, 2, 2);
		var corners = new[] { new Vector3(-1, -1, 0), new Vector3(-1, 1, 0), new Vector3(1, 1, 0), new Vector3(1, -1, 0) };
		manager.activeBlocks.Add(new Sprite { manager = manager, clientTransform = moved.transform, mv1 = 0, mv2 = 1, mv3 = 2, mv4 = 3, v1 = corners[0], v2 = corners[1], v3 = corners[2], v4 = corners[3] });
		var billboard = Scenes.Obj("billboard", 10, 0);
		manager.activeBillboards.Add(new Sprite { manager = manager, clientTransform = billboard.transform, mv1 = 4, mv2 = 5, mv3 = 6, mv4 = 7, v1 = corners[0], v2 = corners[1], v3 = corners[2], v4 = corners[3] });
		camera.transform.rotation = Quaternion.Euler(0, 0, 90);

		Do("wait 0.02");

		// Corner (-1, -1) scaled by 2 and moved to (2, 3) gives (0, 1, 0); corner (1, 1) gives (4,
		// 5, 0).
		Assert.Equal(new Vector3(0, 1, 0), manager.mesh.vertices[0]);
		Assert.Equal(new Vector3(4, 5, 0), manager.mesh.vertices[2]);
		// The billboard's corner (-1, -1) is turned with the camera, a quarter turn, and added to its position.
		Assert.Equal(new Vector3(11, -1, 0), manager.mesh.vertices[4]);
		Assert.Equal(manager.triIndices, manager.mesh.triangles);
		// The flag is expected to be false again once the triangles have been uploaded.
		Assert.False(manager.vertCountChanged);

		manager.UVs = new[] { new Vector2(0.5f, 0.5f) };
		manager.uvsChanged = true;
		manager.updateBounds = true;
		manager.colors = new Color[8];
		// With only the position reset, vertex 0 becomes the scaled corner alone, (-2, -2, 0).
		moved.transform.position = new Vector3(0, 0, 0);
		Do("wait 0.02");

		Assert.Equal(new Vector3(-2, -2, 0), manager.mesh.vertices[0]);
		Assert.Equal(manager.UVs, manager.mesh.uv);
		// The mesh must hold its own colors array, not the manager's reference.
		Assert.NotSame(manager.colors, manager.mesh.colors);
		// Setting updateBounds is expected to cause exactly one bounds recalculation.
		Assert.Equal(1, manager.mesh.boundsRecalculated);
	}

	[Fact]
	public void AdsShowAtTheMenuInALevelAndBetweenLevels() {
		Assert.Contains("RevMob: fullscreen ad for app app", log);
		Do("click 112 312", "wait 7.5");
		Assert.Contains("RevMob: banner fase", log);
		// One fullscreen ad at the start plus one after the click and wait make two.
		Assert.Equal(2, log.FindAll(l => l.StartsWith("RevMob: fullscreen")).Count);
		Assert.Contains("RevMob: banner menu", log);
		// Clearing the log makes the last check depend only on what Escape produces.
		log.Clear();
		Do("key Escape", "wait 1");
		Assert.Contains("RevMob: banner menu", log);
	}
}
