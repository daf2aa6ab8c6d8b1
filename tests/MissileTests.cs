// Jobs 5, 6, 7 and 16: the guided, triple, M4 and commercial missiles, and the waypoint and rider rules they rest on.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MissileTests : Play {
	/// <summary>
	/// Looked up again on every use, so it follows whatever Main Camera holds at that moment.
	/// </summary>
	static movCam Cam => Find("Main Camera").GetComponent<movCam>();

	// Level 1 from the menu: the stone and the metal shot fired into the ground, each reloaded, so the third shot, the
	// guided missile, sits at the gun; then the view zoomed out three steps, so every waypoint shows.
	void ThirdShot(bool zoom = true) {
		Do("click 112 312", "wait 7", "drag 400 300 400 300", "drag 333 49 333 10", "wait 1", "click 90 40", "wait 1",
			"drag 400 235 400 190", "wait 1", "click 90 40", "wait 1");
		// Pass false to keep the default view.
		if (zoom) Do("click 22 60", "click 22 60", "click 22 60", "wait 2");
	}

	// Frames until the object is gone, collecting what the probe reads each frame.
	List<T> Until<T>(GameObject go, System.Func<T> probe, float seconds = 8) {
		var seen = new List<T>();
		// The loop stops once go is destroyed, which its bool test reports as false, or after
		// seconds / 0.02 frames, 400 for the default 8. Each probe is read before its frame, so
		// the first value comes before any frame runs.
		for (int f = 0; go && f < seconds / 0.02f; f++) {
			seen.Add(probe());
			Do("wait 0.02");
		}
		return seen;
	}

	[Fact]
	public void GuidedMissileFollowsTheDraggedWaypointsAndTheMemoryButtonRestoresThem() {
		ThirdShot();
		var pt1 = Find("1");
		Vector3 start = pt1.transform.position;
		// With nothing saved yet, the memory button adds no ultimosPts, moves no point and draws
		// no logoRecMemoria.
		Do("click 30 360");
		Assert.Null(Find("Main Camera").GetComponent<ultimosPts>());
		Assert.Equal(start, pt1.transform.position);
		Assert.DoesNotContain(GUI.drawn, d => d.content.Contains("logoRecMemoria"));

		// Released by the left bound: turned to point inward, sparkles off; released in the open: back, sparkles on.
		var sparkles = pt1.transform.FindChild("alvo").FindChild("SparkleParticles").GetComponent<ParticleEmitter>();
		// Dropped near screen x 10, waypoint 1 lands within 4 units of Cam.Xmin and logs "ponta".
		// Its arrow moves from 1.5 above it to 1.5 to its right.
		Do("drag 422 215 10 215");
		Assert.True(Logged("ponta"));
		var arrow = pt1.transform.FindChild("seta");
		Assert.True(pt1.transform.position.x < Cam.Xmin + 4);
		Assert.Equal(pt1.transform.position + new Vector3(1.5f, 0, 0), arrow.position);
		Assert.False(sparkles.emit);
		Do("drag 10 215 422 215");
		Assert.Equal(start.x, pt1.transform.position.x, 0);
		Assert.Equal(pt1.transform.position + new Vector3(0, 1.5f, 0), arrow.position);
		Assert.True(sparkles.emit);

		Do("wait 1");
		Vector3 view = Cam.transform.position;
		// Dragging waypoints leaves the camera where it was.
		Do("drag 638 215 538 165", "drag 584 245 519 199", "drag 530 215 491 227", "drag 476 245 461 230");
		Assert.Equal(view, Cam.transform.position);
		Vector3[] placed = "12345".Select(n => Find(n.ToString()).transform.position).ToArray();

		var missile = Find("tiro").transform.FindChild("Missel").gameObject;
		var flight = missile.GetComponent<rotation>();
		// Launching at 345 153 stores all five placed points in a new ultimosPts, enables the
		// flight, sets waypoint 1 blinking, adds five cadeado clones and puts the active marker on
		// waypoint 1.
		Do("click 345 153");
		var saved = Find("Main Camera").GetComponent<ultimosPts>();
		Assert.Equal(placed, new[] { saved.pt1, saved.pt2, saved.pt3, saved.pt4, saved.pt5 });
		Assert.True(flight.enabled && pt1.GetComponent<sensor>().piscar);
		Assert.Equal(5, Host.Objects().Count(o => o.name == "cadeado(Clone)"));
		Assert.Equal(placed[0], Find("misselAlvoAtivo").transform.position);
		Assert.NotNull(Find("misselAlvoStandyBy4"));

		// Distinct keeps first-seen order, so the step index must rise through 1 to 5 in order,
		// with none skipped.
		var steps = Until(missile, () => flight.i);
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, steps.Distinct());
		Assert.Null(Find("5"));
		Assert.Null(Find("misselAlvoAtivo"));
		Assert.Null(Find("madeira"));
		Assert.True(Logged("somMisselExpl") && Logged("somQuebrar"));
		// One frame after the blast the camera target is the alvoMissel object.
		Do("wait 0.02");
		Assert.Equal(Find("alvoMissel"), Cam.AlvoAtual);

		// The next missile, the triple, takes back the saved points.
		Do("wait 7", "click 30 360");
		Assert.Equal(placed.Take(4), "1234".Select(n => Find(n.ToString()).transform.position));
	}

	[Fact]
	public void TripleMissileRidersLeaveAtTheLastWaypointAndEachExplodes() {
		ThirdShot(false);
		// The guided missile is fired off unaimed with a click. After seven seconds the triple is
		// at the gun, and its seven waypoints are dragged with the view zoomed out.
		Do("click 400 233", "wait 7", "click 22 60", "click 22 60", "click 22 60", "wait 2",
			"drag 422 215 407 230", "drag 476 245 453 260", "drag 530 215 492 261", "drag 584 245 522 230",
			"drag 622 184 476 146", "drag 638 230 446 338", "drag 653 276 545 76");
		var cluster = Find("tiro");
		var fim = cluster.GetComponent<MisselTriploFim>();
		var riders = new[] { fim.missel1, fim.missel2, fim.missel3 }.Select(m => m.GetComponent<rotationTriplo>()).ToArray();
		var girar = cluster.transform.FindChild("girar").GetComponent<MisselTriploGirar>();
		log.Clear();
		// Launching sets girar, and the riders start on the girar points p1 and p3.
		Do("click 345 153", "wait 0.2");
		Assert.True(girar.girar);
		Assert.Equal(girar.p1.transform.position, riders[0].transform.position);
		Assert.Equal(girar.p3.transform.position, riders[2].transform.position);

		// Each frame counts the riders still present with seguir set. Some frame must show all
		// three, and the cluster must be gone by the end.
		var leaving = Until(cluster, () => riders.Count(r => r && r.seguir), 10);
		Assert.Contains(3, leaving);
		Assert.False(cluster);
		Assert.Null(Find("passaro1"));
		Assert.Null(Find("madeira"));
		// Of the matching log lines, these four must come in exactly this order, the first two
		// with a trailing space.
		Assert.Equal(new[] { "transferido 2 ", "transferido 2 ", "exsplodiu", "ultimo" },
			log.Where(l => l.StartsWith("trans") || l == "exsplodiu" || l == "ultimo"));
		// Each of the three riders plays its own blast.
		Assert.Equal(3, log.Count(l => l == "sound: somMisselExpl(Clone)"));
		Assert.True(Cam.alvoExplodiu);
		// Last picks the newest alvoMissel, since an earlier one may still exist.
		Assert.Equal(Host.Objects().Last(o => o.name == "alvoMissel"), Cam.AlvoAtual);
	}

	// The M4 missile has no scene: the host's part builds it and waypoints 0 to 2, the last one last, with a board past it.
	[Fact]
	public void M4MissileTakesEachWaypointsNumberAndExplodes() {
		Do("load FASE001");
		var root = Scenes.Obj("M4", 200, 60);
		var m = Scenes.Launcher(root);
		// Not kinematic, so the flight script's forces move it.
		m.rigidbody.isKinematic = false;
		var fogo = m.transform.GetChild(0);
		var wps = Enumerable.Range(0, 3).Select(n => {
			// Waypoints sit at local y 7, 17 and 27 under the root at y 60, so at world 67, 77 and
			// 87, with the board at 92 beyond the last.
			var wp = Scenes.Obj(n.ToString(), 0, 7 + n * 10, 0, root);
			Scenes.Box(wp, 2, 2, 2, true);
			wp.AddComponent<Light>();
			Scenes.Art(Scenes.Obj("seta", 0, 1.5f, 0, wp), "seta");
			return wp.AddComponent<sensorM4>();
		}).ToArray();
		wps[2].ultimo = true;
		var board = Scenes.Breakable("tabua", 200, 92);
		var flight = m.AddComponent<rotationM4>();
		flight.alvos = wps.Select(w => w.gameObject).ToArray();

		// Reads waypoint 1's light until waypoint 1 is gone, for at most a second, 50 frames.
		var lights = Until(wps[1].gameObject, () => wps[1].GetComponent<Light>().intensity, 1);
		// Passing waypoint 1 sets the step to 2 and sets waypoint 2 blinking in red.
		Assert.Equal(2, flight.i);
		Assert.True(wps[2].piscar);
		Assert.Equal(new Color(.78f, .058f, .086f, 1), wps[2].GetComponent<Light>().color);
		// The light rose to about 8 and had fallen again before the waypoint went.
		Assert.InRange(lights.Max(), 7.9f, 8.1f);
		Assert.True(lights.Last() < lights.Max());
		// After the last waypoint the missile breaks the board and goes with its root. The fogo
		// child is unparented and its emitter stopped.
		Do("wait 0.6");
		Assert.False(board);
		Assert.False(root);
		Assert.False(fogo.transform.parent);
		Assert.False(fogo.transform.GetChild(0).GetComponent<ParticleEmitter>().emit);
		Assert.False(Logged("Exception"));

		// Out of time: it explodes where it is and pushes a body near it.
		var late = Scenes.Obj("tarde", 0, 0, 0, Scenes.Obj("M4b", 300, 60));
		Scenes.Box(late, 2, 3);
		var near = Scenes.Body(Scenes.Obj("caixa", 303, 60), false);
		Scenes.Box(near.gameObject, 1, 1);
		late.AddComponent<rotationM4>();
		Do("wait 0.02");
		// Setting fim to now runs out the flight's time on the next frame.
		late.GetComponent<rotationM4>().fim = System.DateTime.Now;
		Do("wait 0.04");
		Assert.False(late);
		// The box 3 units to the right is pushed away, toward positive x.
		Assert.True(near.velocity.x > 0);
	}

	[Fact]
	public void CommercialPlanesReleaseMissilesThatBlowUpOnTimeAndOnImpact() {
		Do("load comercial", "wait 0.4");
		GameObject plane1 = Find("aviao1"), plane2 = Find("aviao2"), fisica = Find("fisica");
		var missile2 = plane2.transform.GetChild(0).GetComponent<comercialMissel>();
		// After 0.4 seconds plane 1 is at x 4, to the whole unit, with its missile still off. By
		// 0.6 seconds its ComercialSBgames is gone.
		Assert.Equal(4, plane1.transform.position.x, 0);
		Assert.False(plane1.transform.GetChild(0).GetComponent<comercialMissel>().enabled);
		Do("wait 0.2");
		Assert.Null(plane1.GetComponent<ComercialSBgames>());
		Do("wait 0.5");
		Assert.True(Logged("exlpodir"));
		Assert.Contains(Host.Objects(), o => o.name == "explosaoMissel(Clone)");
		Assert.Null(Find("muro"));
		Assert.False(plane1);
		// Plane 1's blast destroys muro and the plane, and leaves a kinematic alvoMissel as the
		// camera target.
		var marker = Find("alvoMissel");
		Assert.True(marker.rigidbody.isKinematic);
		Assert.Equal(marker, Find("Main Camera").GetComponent<movCam>().AlvoAtual);
		// fisica stays kinematic while missile2 lives. After 0.6 seconds more, missile2 is gone,
		// plane 2 remains and fisica is released at a speed above 100.
		Assert.True(fisica.rigidbody.isKinematic && missile2);
		Do("wait 0.6");
		Assert.False(missile2);
		Assert.True(plane2);
		Assert.False(fisica.rigidbody.isKinematic);
		Assert.True(fisica.rigidbody.velocity.magnitude > 100);
	}

	// A missile of the host's part: a kinematic box; its flight script, if any, left off.
	static GameObject Missile(GameObject parent, float size = 2) {
		// Kinematic, so the tests place it by hand while the waypoint triggers still register it.
		var m = Scenes.Obj("Missel", 0, 0, 0, parent);
		Scenes.Box(m, size, size);
		Scenes.Body(m, true);
		return m;
	}

	[Fact]
	public void PassedWaypointHandsOnItsNumberPlusOneAndTheLastReleasesTheRiders() {
		Do("load FASE001");
		var path = Scenes.Obj("trajeto", 200, 60);
		var pts = new[] { "1", "2" }.Select(n => {
			// Waypoints at local y 10 and 20. manipulador is child 0 and seta is child 1, the
			// child whose scale is checked later.
			var wp = Scenes.Obj(n, 0, int.Parse(n) * 10, 0, path);
			Scenes.Box(wp, 2, 2, 2, true);
			wp.AddComponent<Light>();
			Scenes.Art(Scenes.Obj("manipulador", 0, 0, 0, wp), "m");
			Scenes.Art(Scenes.Obj("seta", 0, 1, 0, wp), "s");
			return wp.AddComponent<sensor>();
		}).ToArray();
		pts[1].ultimo = true;
		// The markers that the waypoint moves and destroys are made by hand here.
		Scenes.Obj("misselAlvoAtivo", 0, 0);
		var standBy = Scenes.Obj("misselAlvoStandyBy1", 0, 0);
		var stranger = Missile(Scenes.Obj("outro", 200, 60)).AddComponent<rotation>();
		var flight = Missile(path).AddComponent<rotation>();
		// Both flights are off, so only the waypoints react, to positions set by hand.
		stranger.enabled = flight.enabled = false;
		var riders = new rotationTriplo[3];
		for (int k = 0; k < 3; k++) (riders[k] = Scenes.Obj("M" + k, 0, 0).AddComponent<rotationTriplo>()).enabled = false;
		flight.M1 = riders[0].gameObject;
		flight.M2 = riders[1].gameObject;
		flight.M3 = riders[2].gameObject;

		// Only a missile of the waypoint's own path sets it off.
		stranger.transform.position = pts[0].transform.position;
		Do("wait 0.02");
		Assert.True(pts[0]);
		Assert.Equal(1, stranger.i);
		// The path's own missile destroys waypoint 1 and misselAlvoStandyBy1, and steps to 2. It
		// sets waypoint 2 blinking red with its seta at 0.7 and moves the active marker there, and
		// the riders don't follow yet.
		flight.transform.position = pts[0].transform.position;
		Do("wait 0.02");
		Assert.False(pts[0]);
		Assert.False(standBy);
		Assert.Equal(2, flight.i);
		Assert.True(pts[1].piscar);
		Assert.Equal(new Color(.78f, .058f, .086f, 1), pts[1].GetComponent<Light>().color);
		Assert.Equal(new Vector3(.7f, .7f, .7f), pts[1].transform.GetChild(1).localScale);
		Assert.Equal(pts[1].transform.position, Find("misselAlvoAtivo").transform.position);
		Assert.DoesNotContain(riders, r => r.seguir);

		// The last waypoint destroys itself and the active marker, and sets seguir on every rider.
		flight.transform.position = pts[1].transform.position;
		Do("wait 0.02");
		Assert.False(pts[1]);
		Assert.Null(Find("misselAlvoAtivo"));
		Assert.All(riders, r => Assert.True(r.seguir));

		// The lead blowing up while a rider still flies hands the camera no marker.
		flight.M3 = null;
		// A tempoVida of -1 makes the lead blow up on its first enabled frame.
		flight.tempoVida = -1;
		flight.enabled = true;
		Do("wait 0.02");
		Assert.False(flight);
		Assert.Null(Find("alvoMissel"));
	}

	[Fact]
	public void RidersIgnoreEachOtherAndTheCameraGoesToTheFirstSlotStillFlying() {
		Do("load FASE001");
		var riders = new rotationTriplo[3];
		// Riders sit under holders named MisselT1 to MisselT3 at y 60, 65 and 70, with idLiberar 0
		// to 2.
		for (int k = 0; k < 3; k++) (riders[k] = Missile(Scenes.Obj("MisselT" + (k + 1), 200, 60 + k * 5), 1.5f).AddComponent<rotationTriplo>()).idLiberar = k;
		var targets = new Component[] { Scenes.Bird("ave", 250, 60), Scenes.Breakable("tabua", 300, 60), Scenes.Bird("ave2", 350, 60) };
		Do("wait 0.02");
		// Two riders overlapping destroy neither.
		riders[1].transform.position = riders[0].transform.position;
		Do("wait 0.02");
		Assert.True(riders[0] && riders[1]);

		// Slot 1 strikes first: the camera goes to slot 0; slot 0 next: to slot 2; slot 2 last: the marker.
		int[] order = { 1, 0, 2 };
		for (int s = 0; s < 3; s++) {
			var r = riders[order[s]];
			// Each rider is put on its own target and is gone a frame later, and the camera moves
			// to the next rider in the order.
			r.transform.position = targets[s].transform.position;
			Do("wait 0.02");
			Assert.False(r);
			if (s < 2) Assert.Equal(riders[order[s + 1]].gameObject, Cam.AlvoAtual);
		}
		Assert.All(targets, t => Assert.False(t));
		// MisselT1's holder remains, while MisselT3's, whose rider struck last, is gone.
		Assert.True(Find("MisselT1") && !Find("MisselT3"));
		Assert.True(Cam.alvoExplodiu);
		Assert.Equal(Find("alvoMissel"), Cam.AlvoAtual);
		Assert.True(Logged("transferido 1") && Logged("transferido 3") && Logged("ultimo"));
	}
}
