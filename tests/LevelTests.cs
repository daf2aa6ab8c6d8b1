// Level 1 opened from the menu: the start and camera, the stone and metal shots, birds, breakables, points and radar.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test here starts with "click 112 312" or "load FASE001"; the helpers below look objects up
/// by name on each call, so after a reload Find("tiro") already means the new shot.
/// </summary>
public class LevelTests : Play {
	/// <summary>
	/// The script is fetched again on each read; with no Main Camera object, GetComponent is called
	/// on null and throws.
	/// </summary>
	movCam Cam => Find("Main Camera").GetComponent<movCam>();
	estl Estl => Find("Main Camera").GetComponent<estl>();
	/// <summary>
	/// Camera.main searches the MainCamera tag on each read; with no enabled camera there it gives
	/// null and this throws.
	/// </summary>
	float Size => Camera.main.orthographicSize;
	Vector3 At(string name) => Find(name).transform.position;
	/// <summary>
	/// Screen pixels from the bottom left, depth in z. Inside this class Screen names this method,
	/// so the Screen class needs its full name; W below uses the literal 800 / 480, the stub's
	/// screen size.
	/// </summary>
	Vector3 Screen(Vector3 p) => Camera.main.WorldToScreenPoint(p);
	string[] Drawn => GUI.drawn.Select(d => d.content).ToArray();

	/// <summary>
	/// Seven seconds outlast the intro: the first test finds Intro.liberado false one second after
	/// the click and true six seconds later.
	/// </summary>
	void Open() => Do("click 112 312", "wait 7");
	// A hold on empty space above the gun: the camera settles where it points.
	void Settle() => Do("drag 400 300 400 300", "wait 1");
	// Drags from the loaded shot to Cube1 + (dx, dy).
	void Aim(float dx, float dy) {
		// The target is offset from Cube1 in world units before conversion; the power test shows
		// the power as 260 times this offset's length, up to 3500.
		Vector3 a = Screen(At("tiro")), b = Screen(At("Cube1") + new Vector3(dx, dy, 0));
		// Invariant formatting keeps '.' as the decimal mark whatever the current culture, so a
		// ',' cannot split one coordinate into two.
		Do(FormattableString.Invariant($"drag {a.x} {a.y} {b.x} {b.y}"));
	}
	void Until(Func<bool> done) {
		// At most 300 polls of 0.02 s, 6 s in all; on timeout it returns quietly and the assertion
		// after it fails instead.
		for (int i = 0; i < 300 && !done(); i++) Do("wait 0.02");
	}

	[Fact]
	public void LevelOpensWithTheRobotTheCameraIntroAndTheHud() {
		Do("click 112 312", "wait 1");
		Assert.Contains("sound: EntradaSom(Clone)", log);
		Assert.Contains("RevMob: banner fase", log);
		Assert.False(Intro.liberado);
		Assert.True(At("Robo").x < -60);
		Assert.Equal(1 / 6f, Find("Robo").renderer.material.mainTextureScale.x, 3);
		Do("wait 6");
		Assert.True(Intro.liberado);
		Assert.Equal(new Vector3(-25, 25, 5), At("Robo"));
		Assert.Equal("roboSheet", Find("Robo").renderer.material.mainTexture.name);
		Assert.Equal(0.2f, Find("Robo").renderer.material.mainTextureScale.x, 3);
		Assert.InRange(Size, 20, 20.5f);
		// Precision 1 rounds both values to one decimal first, so -5.04 passes and -5.06, rounding
		// to -5.1, fails.
		Assert.Equal(-5, Camera.main.transform.position.x, 1);
		Assert.Equal(At("posTiro"), At("tiro"));
		Assert.Equal("arma", Find("tiro").transform.parent.name);
		Assert.True(Find("ImgArmaPedra").renderer.enabled);
		Assert.False(Find("ImgArmaMetal").renderer.enabled);
		Assert.Equal(new[] { "menu", "LogoTiroMetal", "LogoMisselSimples", "logoMisselTriplo", "0", "logoZoomMenos", "logoZoomMais", "sacaner" }, Drawn);
		float x = Camera.main.transform.position.x;
		// Exact float equality: the planes sit at the camera's x times 0.4, 0.7 and 0.95, so a
		// camera at -5 puts them at -2, -3.5 and -4.75.
		Assert.Equal(new[] { x * 0.4f, x * 0.7f, x * 0.95f }, new[] { At("plano1").x, At("plano2").x, At("plano3").x });
		Do("pinch -100");
		Assert.Equal(25.4f, Size, 3);
		Assert.Contains("RevMob: banner menu", log);
	}

	[Fact]
	public void StoneShotFliesWithDustUntilItHitsAndTheReloadLoadsTheMetalShot() {
		Open();
		Settle();
		Aim(0.99f, 0.11f);
		var shot = Find("tiro");
		Assert.Contains("sound: RaioTiro(Clone)", log);
		Assert.NotNull(Find("raiosArma(Clone)"));
		Assert.NotNull(Find("vacuo(Clone)"));
		Assert.Null(Find("barraForca(Clone)"));
		Assert.Equal(0.05f, shot.rigidbody.mass);
		Assert.Equal(RigidbodyConstraints.FreezePositionZ, shot.rigidbody.constraints & RigidbodyConstraints.FreezePositionZ);
		Do("wait 0.3");
		Assert.InRange(Camera.main.transform.position.x - shot.transform.position.x, -5, 0);
		var dust = GameObject.FindGameObjectsWithTag("poeira");
		// The tag search returns objects in creation order, so the first six puffs alternate
		// scales 1, 0.35, 0.35; with fewer than six, Take yields fewer and the comparison fails
		// too.
		Assert.Equal(new[] { 1, 0.35f, 0.35f, 1, 0.35f, 0.35f }, dust.Take(6).Select(p => p.transform.localScale.x));
		Assert.True(Cam.janelaAberta && Cam.recarregar);
		Assert.Null(shot.GetComponent<tiroSimples>());
		Do("wait 0.2");
		Assert.Equal(dust.Length, GameObject.FindGameObjectsWithTag("poeira").Length);
		Do("click 90 40");
		// shot still refers to the fired object, now renamed Atirado; Find("tiro") gives the newly
		// loaded one.
		Assert.Equal("Atirado", shot.name);
		Assert.NotNull(Find("tiro").GetComponent<balaMetal>());
		Assert.True(Find("ImgArmaMetal").renderer.enabled);
	}

	[Fact]
	public void MetalShotTakesOneMagnetKickOnAClickInFlight() {
		Open();
		Settle();
		Aim(0.99f, 0.11f);
		// The stone shot goes first; the "click 90 40" reload then brings the metal shot, as the
		// test above checks.
		Do("wait 1", "click 90 40", "wait 1");
		Settle();
		var metal = Find("tiro").GetComponent<balaMetal>();
		Assert.False(metal.enabled);
		Aim(0.7f, 0.7f);
		Do("wait 0.1");
		Assert.True(metal.enabled);
		var rb = metal.rigidbody;
		Vector3 v = rb.velocity, p = metal.transform.position + v * 0.02f;
		Do("click 600 300");
		// Takes off one step's drag factor (0.998) and two 0.02 s steps of gravity, leaving the
		// velocity the click added.
		Vector3 kick = rb.velocity - v * 0.998f - Physics.gravity * 0.04f;
		// One 0.02 s step of (-3.5 x its x offset from arma, 27.5 up) on 0.05 of mass.
		Assert.InRange(kick.x + 1.4f * (p.x - At("arma").x), -0.3f, 0.3f);
		// Δv = F / 0.05 × 0.02 = 0.4 F: 27.5 up gives 11, and -3.5 per unit of offset gives the
		// -1.4 above.
		Assert.InRange(kick.y - 11, -0.3f, 0.3f);
		Assert.NotNull(metal.GetComponent<ConstantForce>());
		var wave = Find("OndaIma 1(Clone)");
		Assert.Equal(10, wave.transform.localScale.x);
		Do("wait 0.5");
		// wave still refers to the object; after Destroy it converts to false while not being C#
		// null.
		Assert.False(wave);
		v = rb.velocity;
		Do("click 600 300");
		Assert.Null(Find("OndaIma 1(Clone)"));
		Assert.InRange(rb.velocity.x - v.x * 0.998f, -0.1f, 0.1f);
	}

	[Fact]
	public void BirdHitHardDiesWithPointsSoundAndEffect() {
		Open();
		// a => a uses the Object-to-bool conversion, so null and destroyed targets are not
		// counted.
		Assert.Equal(2, Estl.alvos.Count(a => a));
		Assert.Equal(2, Host.Objects().Count(o => o.name == "alvoZumbi(Clone)"));
		Settle();
		Aim(0.99f, 0.11f);
		Do("wait 0.3");
		Assert.Null(Find("passaro1"));
		Assert.Equal(50, movCam.pontosFase);
		Assert.Contains("sound: somMorte(Clone)", log);
		Assert.NotNull(Find("Morte(Clone)"));
		Assert.NotNull(Find("50pt(Clone)"));
		Assert.Equal(1, Estl.alvos.Count(a => a));
	}

	[Fact]
	public void BreakableHitHardBreaksWithPointsShardsAndSound() {
		Open();
		Settle();
		Aim(0.987f, -0.158f);
		Do("wait 0.4");
		Assert.Null(Find("madeira"));
		Assert.NotNull(Find("passaro1"));
		Assert.Equal(50, movCam.pontosFase);
		Assert.Contains("sound: somQuebrar(Clone)", log);
		Assert.NotNull(Find("estilhaco(Clone)"));
	}

	[Fact]
	public void PointsPopupsShowKnownValuesAndRiseUnderCrescerPtUntilGone() {
		Do("load FASE001", "wait 0.1");
		var known = new[] { 10, 25, 50, 100, 200, 250, 500, 2500, 4000, 5000 };
		// 30 is not in known, and the names below expect no popup for it. Each popup is asked for
		// at x = v / 100, so 2500, index 7, lands at (25, 5, 0).
		foreach (int v in known.Append(30)) Find("Main Camera").GetComponent<mostrarPontos>().mostrarPt(v, new Vector3(v / 100f, 5, 0));
		var shown = Host.Objects().Where(o => o.name.EndsWith("pt(Clone)")).ToArray();
		Assert.Equal(known.Select(v => v + "pt(Clone)"), shown.Select(o => o.name));
		Assert.Equal(new Vector3(25, 5, 0), shown[7].transform.position);
		var crescer = Find("crescerPt").transform;
		Do("wait 0.1");
		Assert.All(shown, o => Assert.Same(crescer, o.transform.parent));
		Assert.True(shown[0].transform.position.y > 5);
		Do("wait 0.6");
		Assert.All(shown, o => Assert.False(o));
		float y = crescer.position.y, z = crescer.position.z;
		Do("wait 0.1");
		Assert.Equal(y, crescer.position.y);
		// crescerPt keeps its height while its z falls by 0.5 over 0.1 s, 0.1 for each 0.02 s
		// frame.
		Assert.Equal(z - 0.5f, crescer.position.z, 3);
	}

	[Fact]
	public void NightRadarTintsThePlanesThenStopsItsParticlesAndGoes() {
		Open();
		Do("click 20 100");
		var radar = Find("radarNoturno(Clone)");
		Assert.Equal(At("posTiro"), radar.transform.position);
		// Read through sharedMaterial, which the stub hands out without making the copy that the
		// material property makes.
		var plano = Find("plano2").renderer.sharedMaterial;
		float low = 2;
		// low starts at 2, above any red checked here, and keeps the lowest red seen until the
		// emitter stops.
		Until(() => { low = Math.Min(low, plano.color.r); return !radar.GetComponent<ParticleEmitter>().emit; });
		Assert.Equal(-1, low, 1);
		Assert.InRange(plano.color.r, 0.13f, 0.16f);
		Assert.Equal(plano.color.r, plano.color.b);
		Until(() => !radar);
		Assert.Null(Find("Main Camera").GetComponent<radar>());
		Assert.InRange(plano.color.r, 1.07f, 1.1f);

		// With no PLANO_1 object left, the radar goes at once and leaves no animation behind.
		foreach (var p in GameObject.FindGameObjectsWithTag("PLANO_1")) p.tag = "Untagged";
		Do("click 20 100", "wait 0.1");
		Assert.Null(Find("radarNoturno(Clone)"));
	}

	[Fact]
	public void PowerGrowsWithTheDistanceToCube1AndStopsAt3500() {
		Open();
		Settle();
		Host.SetMouse(Screen(At("tiro")), true);
		Commands.Frames(2);
		Vector3 pointer = Screen(At("Cube1") + new Vector3(5, 0.5f, 0));
		// 260 × |(5, 0.5)| = 260 × 5.025 ≈ 1306.5, under the 3500 cap.
		float power = 260 * new Vector3(5, 0.5f, 0).magnitude;
		Host.SetMouse(pointer, true);
		Commands.Frames(25);
		var bar = Find("barraForca(Clone)").transform.GetChild(0);
		Assert.True(bar.renderer.enabled);
		// 1306.5 / 3500 ≈ 0.373 of the bar.
		Assert.Equal(power / 3500, bar.localScale.x, 3);
		Color c = bar.renderer.sharedMaterial.color;
		Assert.InRange(c.r, 0.5f, 1);
		Assert.Equal(0, c.g + c.b);
		Host.SetMouse(pointer, false);
		Do("wait 0.04");
		// 0.4 × 1306.5 ≈ 522.6; 0.4 is what one 0.02 s step of a force equal to the power gives on
		// 0.05 of mass.
		Assert.InRange(Find("tiro").rigidbody.velocity.magnitude, power * 0.4f - 2, power * 0.4f);
		Do("wait 1", "click 90 40", "wait 1");
		Settle();
		// An offset of 20 asks for 260 × 20 = 5200, held to 3500; 0.4 × 3500 = 1400.
		Aim(20, 0);
		Do("wait 0.02");
		Assert.InRange(Find("tiro").rigidbody.velocity.magnitude, 1396, 1400);
	}

	[Fact]
	public void APressOffTheShotOrAReleaseWithin04sFiresNothing() {
		Open();
		Do("drag 600 100 640 120", "wait 1");
		Vector3 s = Screen(At("tiro"));
		Do(FormattableString.Invariant($"click {s.x} {s.y}"), "wait 1");
		Assert.Null(Find("tiro").rigidbody);
		Assert.DoesNotContain("sound: RaioTiro(Clone)", log);
	}

	[Fact]
	public void ImpactsHurtBirdsLoweringTheirThresholdsAndWearBreakables() {
		Do("load FASE001", "wait 0.1");
		// Each Hit sets a 1 × 1 box with a body at (x, y) moving along x at the given speed, lets
		// 0.1 s pass, then only queues its removal, as the stub's Destroy does.
		void Hit(float x, float y, float speed) {
			var b = Scenes.Obj("bala", x, y);
			Scenes.Box(b, 1, 1);
			Scenes.Body(b, false).velocity = new Vector3(speed, 0, 0);
			Do("wait 0.1");
			UnityEngine.Object.Destroy(b);
		}
		var bird = Find("passaro2").GetComponent<passarosZumbis>();
		float Row() => bird.transform.GetChild(0).renderer.material.mainTextureOffset.y;
		Hit(22, 16, 30);
		Assert.Equal(2 / 3f, Row(), 3);
		Hit(22, 16, 40);
		Assert.Equal(1 / 3f, Row(), 3);
		Assert.Equal(30, bird.ferirMedio);
		Hit(22, 16, 35);
		Assert.Equal(0, Row(), 3);
		Assert.Equal(30, bird.ferirGrave);
		Assert.Equal(2, log.Count(l => l == "sound: somMorte(Clone)"));
		Hit(22, 16, 35);
		Assert.False(bird);
		// 50 for the bird; the broken wood below brings it to 100.
		Assert.Equal(50, movCam.pontosFase);

		var wood = Find("madeira").GetComponent<materialQuebrar>();
		Hit(16, 6, 35);
		Assert.Equal("madeira1", wood.renderer.material.mainTexture.name);
		Hit(16, 6, 45);
		Assert.Equal("madeira2", wood.renderer.material.mainTexture.name);
		wood.som = null;
		Hit(16, 6, 50.5f);
		Assert.False(wood);
		Assert.Contains("madeira - sem som", log);
		Assert.Equal(100, movCam.pontosFase);
	}

	[Fact]
	public void HeldPressesDragTheCameraOnlyWithinItsBounds() {
		Open();
		void Hold(string at, int times) {
			for (int i = 0; i < times; i++) Do("drag " + at + " " + at, "wait 1");
		}
		// Half the view width: Size times the 800 by 480 aspect.
		float W() => Size * 800 / 480;
		Vector3 Cam() => Camera.main.transform.position;
		Hold("790 470", 6);
		// Drag points are pixels from the bottom left, like the Screen points Aim passes, so 790
		// 470 is the top right; the right and top edges stop at these bounds.
		Assert.InRange(Cam().x + W(), 145, 150);
		Assert.InRange(Cam().y + Size, 75, 80);
		Hold("790 10", 3);
		Assert.InRange(Cam().y - Size, -10, -5);
		Hold("120 470", 8);
		Assert.InRange(Cam().x - W(), -50, -45);
		Assert.Null(Find("tiro").rigidbody);
	}

	[Fact]
	public void PinchAndZoomButtonsStopAtTheZoomLimits() {
		Open();
		Do("pinch 800");
		Assert.InRange(Size, 12, 13);
		// A button step may pass a limit; past it, the button does nothing more.
		Do("click 20 20", "wait 1");
		float past = Size;
		Do("click 20 20", "wait 1");
		Assert.Equal(past, Size);
		Do("click 20 60", "wait 1", "click 20 60", "wait 1", "pinch -100", "pinch -100", "pinch -100", "pinch -100");
		Assert.InRange(Size, 34, 35);
		Do("click 20 60", "wait 1");
		past = Size;
		Do("click 20 60", "wait 1");
		Assert.Equal(past, Size);
	}

	[Fact]
	public void ZoomInClicksInARowStopWithinAStepOfTheMinimum() {
		Open();
		Do(Enumerable.Repeat("click 20 20", 6).Append("wait 3").ToArray());
		// Six clicks in a row may pass zoomMinimo, but by less than 3.9.
		Assert.InRange(Size, Cam.zoomMinimo - 3.9f, Cam.zoomMinimo);
	}

	[Fact]
	public void NextShotLoadsByATapNearTheGunAndByTheCameraReturning() {
		Open();
		Settle();
		Aim(0.05f, -1);
		Until(() => Cam.janelaAberta);
		Do("drag 400 300 400 300");
		Assert.NotNull(Find("tiro").GetComponent<balaMetal>());
		Assert.NotNull(Find("Atirado"));
		Settle();
		Aim(0.05f, -1);
		Until(() => Cam.janelaAberta);
		Do("wait 0.5");
		Assert.NotNull(Find("tiro").GetComponent<balaMetal>());
		// At most four holds at the top left, ending early once tiro no longer has balaMetal.
		for (int i = 0; i < 4 && Find("tiro").GetComponent<balaMetal>(); i++) Do("drag 120 470 120 470", "wait 1");
		Assert.True(Camera.main.transform.position.x < -14);
		Assert.Equal(2, Estl.contTiro);
		Assert.False(Find("ImgArmaPedra").renderer.enabled || Find("ImgArmaMetal").renderer.enabled);
	}

	[Fact]
	public void RobotIsHappyThenAngryWhenShotsLandAtTheLeftEdge() {
		Do("click 112 312");
		var tiros = Find("ConfigFases").GetComponent<DadosFases>().tiros;
		tiros[1] = tiros[2] = 0;
		Do("wait 7");
		var robo = Find("Robo").renderer.material;
		// The first landing shows nothing (the shown count starts level with contTiro); the second is happy (estl
		// counted its 9 target slots at start, 2 birds at the load), the third angry (nothing fell since).
		foreach (float row in new[] { -1, 0, 0.25f }) {
			Settle();
			Aim(-0.3f, 0);
			Until(() => Cam.janelaAberta);
			if (row >= 0) Assert.Equal(row, robo.mainTextureOffset.y);
			Do("wait 0.5", "click 90 40", "wait 1");
		}
	}
}
