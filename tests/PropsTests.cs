// Level props that no scene of the example holds: each is built on its own objects in the open level, to the right of
// the level's layout, and driven by the host's frames.
using System.Linq;
using UnityEngine;
using Xunit;

public abstract class PropsTests : Play {
	/// <summary>
	/// Every props test opens level 1 and lets five frames pass before building anything.
	/// </summary>
	protected PropsTests() => Do("load FASE001", "wait 0.1");

	/// <summary>
	/// A new object with a box collider 2 deep, made a trigger when asked.
	/// </summary>
	protected static GameObject Thing(string name, float x, float y, float w = 1, float h = 1, bool trigger = false) {
		var go = Scenes.Obj(name, x, y);
		Scenes.Box(go, w, h, 2, trigger);
		return go;
	}

	// A kinematic body: the tests move it by hand; its velocity still counts in a collision.
	protected static GameObject Mover(string name, float x, float y) {
		var go = Thing(name, x, y);
		Scenes.Body(go, true);
		return go;
	}

	/// <summary>
	/// The move is one jump, and the wait runs the frames that report the overlap. A later MoveTo
	/// to somewhere else is how a test makes the object leave.
	/// </summary>
	protected void MoveTo(GameObject go, GameObject place, string wait = "wait 0.02") {
		go.transform.position = place.transform.position;
		Do(wait);
	}

	/// <summary>
	/// Counts by exact name over every object the host holds, clones included.
	/// </summary>
	protected static int Count(string name) => Host.Objects().Count(o => o.name == name);

	/// <summary>
	/// A distance under 0.001 passes. Vector2 values convert to Vector3 with z 0 through Unity's
	/// implicit conversion.
	/// </summary>
	protected static void Near(Vector3 expected, Vector3 actual) =>
		Assert.True((expected - actual).magnitude < 1e-3f, $"expected {expected}, got {actual}");
}

public class WaterPropsTests : PropsTests {
	// A pond: a trigger child, carried by a kinematic body, reports what comes in to its parent.
	F11SensorAfogamento Pond() {
		var lago = Scenes.Obj("lago", 100, 0);
		lago.AddComponent<F11MatarPassaroAfogado>();
		var f11 = lago.AddComponent<F11SensorAfogamento>();
		var sensor = Scenes.Obj("sensor", 0, 0, 0, lago);
		Scenes.Box(sensor, 6, 6, 2, true);
		Scenes.Body(sensor, true);
		sensor.AddComponent<SensorAfogamento>();
		f11.passaro = Scenes.Bird("afogado", 100, 20).gameObject;
		f11.madeira = Thing("tabua", 110, 20);
		return f11;
	}

	[Fact]
	public void TheBirdDrownsOnlyOnceTheWoodIsInToo() {
		var f11 = Pond();
		// Another object in the pond sets neither flag. The bird alone stays alive, and the
		// board's arrival then destroys it and leaves one Morte clone.
		MoveTo(Thing("pato", 120, 20), f11.gameObject);
		Assert.False(f11.passaroOK || f11.madeiraOk);
		MoveTo(f11.passaro, f11.gameObject);
		Assert.True(f11.passaro);
		MoveTo(f11.madeira, f11.gameObject);
		Assert.False(f11.passaro);
		Assert.Equal(1, Count("Morte(Clone)"));
	}

	[Fact]
	public void TheWoodMayComeInFirst() {
		var f11 = Pond();
		// The board coming in first sets madeiraOk and spares the bird, which then dies on coming
		// in.
		MoveTo(f11.madeira, f11.gameObject);
		Assert.True(f11.madeiraOk && f11.passaro);
		MoveTo(f11.passaro, f11.gameObject);
		Assert.False(f11.passaro);
	}

	[Fact]
	public void WaterDestroysTheHittersParent() {
		var agua = Thing("agua", 100, 0, 10, 2);
		agua.AddComponent<aguaDestroy>();
		var barco = Scenes.Obj("barco", 100, 20);
		Scenes.Body(barco, true);
		var casco = Scenes.Obj("casco", 0, 0, 0, barco);
		Scenes.Box(casco, 2, 2);
		// The collider belongs to casco, yet its parent barco is the one destroyed, and the water
		// stays.
		MoveTo(barco, agua);
		Assert.False(barco);
		Assert.True(agua);
	}

	[Fact]
	public void TheWaterfallReachesTheFillerFillsUpTo23_8AndPushesWhatIsInIt() {
		var queda = Thing("cachoeira", 110, 20, 1, 1, true);
		var c = queda.AddComponent<cachoeira>();
		var agua = Scenes.Obj("agua", 0, 0, 0, queda);
		agua.transform.localScale = new Vector3(1, 1, 0.09784003f);
		Scenes.Art(agua, "cachoeira");
		// ptIni is at y 30 and the filler's top at 16, since its box is 2 high at y 15. The fall
		// is centred between them, at y 23.
		c.ptIni = Scenes.Obj("ptIni", 100, 30);
		c.ptFim = Scenes.Obj("ptFim", 100, 0);
		c.encher = Thing("encher", 100, 15, 4, 2);
		var reservatorio = Scenes.Obj("reservatorioAux", 130, 23.7f);
		reservatorio.transform.rotation = Quaternion.Euler(90, 0, 0); // lying flat: its local -Z is up
		c.zumbi = Scenes.Obj("zumbi", 140, 0);
		// Five frames move reservatorioAux from 23.7 to 23.9 and lift zumbi by 0.2. Five more
		// frames move neither, while the water texture scrolls to -0.13.
		Do("wait 0.1");
		// The ray meets the filler's top 14 below ptIni.
		Near(new Vector3(1.5f, 13, 4), queda.transform.localScale);
		Near(new Vector3(110, 23, 0), queda.transform.position);
		Near(new Vector3(130, 23.9f, 0), reservatorio.transform.position);
		Near(new Vector3(140, 0.2f, 0), c.zumbi.transform.position);
		Near(new Vector2(1, 4), agua.renderer.material.mainTextureScale);
		Do("wait 0.1");
		Near(new Vector3(130, 23.9f, 0), reservatorio.transform.position);
		Near(new Vector3(140, 0.2f, 0), c.zumbi.transform.position);
		Near(new Vector2(1, -0.13f), agua.renderer.material.mainTextureOffset);

		// A body inside the fall gets a constant force of -8, -15, and loses it the frame after it
		// leaves.
		var tronco = Mover("tronco", 150, 23);
		MoveTo(tronco, queda);
		Assert.Equal(new Vector3(-8, -15, 0), tronco.GetComponent<ConstantForce>().force);
		tronco.transform.position = new Vector3(150, 23, 0);
		Do("wait 0.02");
		Assert.False(tronco.GetComponent<ConstantForce>());
	}

	[Fact]
	public void WavesScrollEveryFifthFrame() {
		// Nothing moves over the first ten frames of 0.02 seconds. The eleventh shifts the offset
		// by -0.0045 on x.
		var onda = Scenes.Obj("onda", 100, 0);
		var r = Scenes.Art(onda, "onda");
		onda.AddComponent<movOndaAgua>();
		Do("wait 0.12");
		Near(new Vector2(0, 1), r.material.mainTextureOffset);
		Do("wait 0.08");
		Near(new Vector2(0, 1), r.material.mainTextureOffset);
		Do("wait 0.02");
		Near(new Vector2(-0.0045f, 1), r.material.mainTextureOffset);
	}
}

public class MachinePropsTests : PropsTests {
	[Fact]
	public void TheElevatorRunsWhileSomethingStaysInItsTrigger() {
		var e = Thing("botao", 100, 0, 2, 2, true).AddComponent<ElevadorFase51>();
		e.elevador = Scenes.Obj("elevador", 110, 0);
		e.elevador.AddComponent<F21Guindaste>();
		e.Engrenagem = Scenes.Obj("engrenagem", 120, 0);
		e.corda = Scenes.Obj("corda", 130, 0);
		Scenes.Art(e.corda, "corda");
		// The red emitter is switched off below, so its turning on shows the run.
		var red = Scenes.Obj("setaRed", 140, 0).AddComponent<ParticleEmitter>();
		var green = Scenes.Obj("setaGreen", 150, 0).AddComponent<ParticleEmitter>();
		(e.setaRed, e.setaGreen, red.emit) = (red.gameObject, green.gameObject, false);
		var carga = Mover("carga", 100, 20);
		// Four stays move the elevator 0.06 each, 0.24 in all. They turn the gear 1 degree each
		// and scroll the rope 0.006 each, to 0.024.
		MoveTo(carga, e.gameObject, "wait 0.1"); // enters, then stays four steps
		Assert.True(red.emit && !green.emit);
		Near(new Vector3(110.24f, 0, 0), e.elevador.transform.position);
		Near(Quaternion.Euler(0, 4, 0) * Vector3.forward, e.Engrenagem.transform.rotation * Vector3.forward);
		Near(new Vector2(1, 0.024f), e.corda.renderer.material.mainTextureOffset);
		// Moving the load out onto the rope stops the run: red goes off, green goes on, and the
		// elevator stays at 110.24.
		MoveTo(carga, e.corda);
		Assert.True(!red.emit && green.emit);
		Near(new Vector3(110.24f, 0, 0), e.elevador.transform.position);
	}

	[Fact]
	public void GearsTurnAtTheirRate() {
		var g = Scenes.Obj("engrenagem", 100, 0).AddComponent<F55RotacionarEngrenagens>();
		// Five frames turn the gear -7.5 degrees about z, -1.5 a frame.
		Do("wait 0.1");
		Near(Quaternion.Euler(0, 0, -7.5f) * new Vector3(1, 0, 0), g.transform.rotation * new Vector3(1, 0, 0));
	}

	[Fact]
	public void AToothPastTheEndIsRebornAtNascerWithItsSpeedAndLimit() {
		// The prefab's own speed of 1 and limit of 99 aren't what the clone gets. It is given
		// speed 18, limit 45 and nascer 45.
		var prefab = Host.Prefab(Scenes.Obj("Dente", 0, 0));
		var p = prefab.AddComponent<F63MovDentes>();
		(p.velocidade, p.posXmax) = (1, 99);
		var dente = Scenes.Obj("dente", 44, 3).AddComponent<F63MovDentes>();
		(dente.Dente, dente.nascer) = (prefab, -10);
		// At 0.36 a frame, 18 a second, two frames take the tooth from 44 to 44.72. The third
		// would reach 45.08, past 45, so it is destroyed and a clone appears at x -10, keeping y
		// 3.
		Do("wait 0.04");
		Near(new Vector3(44.72f, 3, 0), dente.transform.position);
		Do("wait 0.02");
		Assert.False(dente);
		var novo = GameObject.Find("Dente(Clone)").GetComponent<F63MovDentes>();
		Near(new Vector3(-10, 3, 0), novo.transform.position);
		Assert.Equal((18f, 45f, 45f), (novo.velocidade, novo.posXmax, novo.nascer));
		Do("wait 0.02");
		// The clone moves the same 0.36 a frame.
		Near(new Vector3(-9.64f, 3, 0), novo.transform.position);
	}

	[Fact]
	public void TheWindmillIsKickedThenKeptTurningByTheSmallTorque() {
		var moinho = Scenes.Obj("moinho", 100, 0);
		var rb = Scenes.Body(moinho, false);
		rb.angularDrag = 0;
		moinho.AddComponent<girarMoinho>();
		// The first frame kicks the spin to -12 about z. The test then zeroes it, so the steps
		// that follow start below 2.
		Do("wait 0.02");
		Near(new Vector3(0, 0, -12), rb.angularVelocity);
		rb.angularVelocity = Vector3.zero;
		// Below 2 it gets both pushes once (-1.16 x 0.02), then only the small one (-0.16 x 0.02) each step.
		Do("wait 0.1");
		Near(new Vector3(0, 0, -0.0328f), rb.angularVelocity);
	}

	[Fact]
	public void AWheelTurnsItsModelByRpmAndBrakesAtThree() {
		var eixo = Scenes.Obj("eixo", 100, 30);
		Scenes.Body(eixo, false).velocity = new Vector3(Mathf.PI, 0, 0); // radius 0.5: 60 rpm
		var wheel = eixo.AddComponent<WheelCollider>();
		eixo.AddComponent<freioRodas>();
		var a = eixo.AddComponent<animaRoda>();
		a.roda = Scenes.Obj("roda", 100, 30);
		// At 60 rpm the model turns 360 degrees a second, so 36 in 0.1 seconds. The brake torque
		// is then 3.
		Do("wait 0.1");
		Assert.Equal(3, wheel.brakeTorque);
		Near(Quaternion.Euler(0, 36, 0) * Vector3.forward, a.roda.transform.rotation * Vector3.forward);
	}

	[Fact]
	public void FixJointGoesOnceItsJointIsGone() {
		var tabua = Scenes.Obj("tabua", 100, 0);
		var junta = tabua.AddComponent<FixedJoint>();
		var fix = tabua.AddComponent<FixJoint>();
		// FixJoint stays while the FixedJoint exists, and is gone within two frames of its
		// removal.
		Do("wait 0.02");
		Assert.True(fix);
		Object.Destroy(junta);
		Do("wait 0.04");
		Assert.False(fix);
	}

	[Fact]
	public void TheArrowEasesItsTipTowardTheNextPoint() {
		var seta = Scenes.Obj("seta", 100, 0).AddComponent<setaApontar>();
		seta.proximoPt = Scenes.Obj("pt", 110, 0);
		// The first frame turns the arrow 13 percent of the 90 degrees toward the point, 11.7.
		// After 2 seconds its up axis lies along +x.
		Do("wait 0.02");
		Near(Quaternion.Euler(0, 0, -90 * 0.13f) * Vector3.up, seta.transform.rotation * Vector3.up);
		Do("wait 2");
		Near(new Vector3(1, 0, 0), seta.transform.rotation * Vector3.up);
	}
}

public class FallingPropsTests : PropsTests {
	[Fact]
	public void TheAbyssMakesRocksAndSwallowsOnlyThem() {
		var pedra = Thing("Pedra", 120, 30);
		// Pedra falls under gravity and serves as the prefab that fonte spawns.
		Scenes.Body(pedra, false).useGravity = true;
		var fonte = Thing("fonte", 100, 10, 2, 2, true).AddComponent<F76abismo>();
		fonte.pedra = Host.Prefab(pedra);
		var fundo = Thing("fundo", 120, 20, 4, 4, true).AddComponent<F76abismo>();
		fundo.destruir = true;
		var galho = Mover("galho", 100, 30);
		// The branch entering fonte spawns a Pedra clone at the prefab's place, 120, 30.
		MoveTo(galho, fonte.gameObject);
		var rocha = GameObject.Find("Pedra(Clone)");
		Near(new Vector3(120, 30, 0), rocha.transform.position);
		// fundo destroys only the rock. The branch sits in it too and survives, and no Pedra clone
		// is left.
		MoveTo(galho, fundo.gameObject, "wait 1.5"); // the rock falls through fundo meanwhile
		Assert.False(rocha);
		Assert.True(galho);
		Assert.Equal(0, Count("Pedra(Clone)"));
	}

	GalhosArvores Branch(string name, float x) {
		var folhas = Host.Prefab(Scenes.Obj("folhas", 0, 0));
		folhas.AddComponent<ParticleEmitter>();
		var g = Thing(name, x, 10, 4, 1).AddComponent<GalhosArvores>();
		g.folhas = folhas;
		return g;
	}

	// Strikes the branch and goes back, two frames.
	void Strike(GameObject hitter, Component galho) {
		// Entering and leaving take one frame each, so each call is one separate hit.
		var away = hitter.transform.position;
		MoveTo(hitter, galho.gameObject);
		hitter.transform.position = away;
		Do("wait 0.02");
	}

	[Fact]
	public void AFastHitDropsFourLeavesLoudly() {
		var galho = Branch("galho", 100);
		var pedra = Mover("pedra", 100, 30);
		// At speed 50 the hit drops 4 leaves, 20 units toward -z of the branch, and plays the
		// sound at 0.7.
		pedra.rigidbody.velocity = new Vector3(0, -50, 0);
		Strike(pedra, galho);
		var folhas = GameObject.Find("folhas(Clone)");
		Near(new Vector3(100, 10, -20), folhas.transform.position);
		Assert.Equal(4, folhas.GetComponent<ParticleEmitter>().maxEmission);
		Assert.Contains("sound: somGalho(Clone)", log);
		Assert.Equal(0.7f, GameObject.Find("somGalho(Clone)").GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void ASlowHitDropsTwoLeavesThenFourHitsAreSilent() {
		var galho = Branch("galho", 100);
		var pedra = Mover("pedra", 100, 30);
		// At speed 10 the hit drops 2 leaves at volume 0.25. The next four strikes drop nothing,
		// and the one after them drops leaves again.
		pedra.rigidbody.velocity = new Vector3(0, -10, 0);
		Strike(pedra, galho);
		Assert.Equal(2, GameObject.Find("folhas(Clone)").GetComponent<ParticleEmitter>().maxEmission);
		Assert.Equal(0.25f, GameObject.Find("somGalho(Clone)").GetComponent<AudioSource>().volume);
		for (int k = 0; k < 4; k++) Strike(pedra, galho);
		Assert.Equal(1, Count("folhas(Clone)"));
		Strike(pedra, galho);
		Assert.Equal(2, Count("folhas(Clone)"));
	}

	[Fact]
	public void BranchesOnBranchesDropTwoLeavesQuietlyWithNoCooldown() {
		var galho = Branch("galho", 100);
		var outro = Branch("outro", 100);
		outro.transform.position = new Vector3(100, 30, 0);
		// A kinematic branch striking a branch sets both off each time, 2 leaves each at volume
		// 0.1, with no silent strikes between. Two strikes times two branches give 4 clones.
		Scenes.Body(outro.gameObject, true);
		Strike(outro.gameObject, galho);
		Strike(outro.gameObject, galho);
		Assert.Equal(4, Count("folhas(Clone)")); // two each time from each branch
		Assert.All(Host.Objects().Where(o => o.name == "folhas(Clone)"), f => Assert.Equal(2, f.GetComponent<ParticleEmitter>().maxEmission));
		Assert.All(Host.Objects().Where(o => o.name == "somGalho(Clone)"), s => Assert.Equal(0.1f, s.GetComponent<AudioSource>().volume));
	}

	[Fact]
	public void BreakablesSlideAndComeBackBelowTheEnd() {
		var m = Scenes.Obj("tabua", 100, 20).AddComponent<MoverMateriaisQuebradicos>();
		(m.Xtrans, m.Ytrans, m.posInicio, m.posFim) = (5, -10, new Vector3(100, 20, 0), new Vector3(0, 19.5f, 0));
		// Each frame moves the board by Xtrans and Ytrans times 0.02, so +0.1 and -0.2. Three
		// frames reach 100.3, 19.4, below posFim's 19.5, so the next frame puts it back at
		// posInicio.
		Do("wait 0.06");
		Near(new Vector3(100.3f, 19.4f, 0), m.transform.position);
		Do("wait 0.02");
		Near(new Vector3(100, 20, 0), m.transform.position);
	}
}
