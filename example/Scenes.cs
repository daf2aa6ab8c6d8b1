// The host's part: builds the game's scenes and prefabs in code, as the editor would have saved them, and registers
// them. Art is a blank texture named after its path.
using System.Collections.Generic;
using UnityEngine;

public static class Scenes {
	static readonly Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
	static GameObject poeira, morte, somMorte, estilhaco, somQuebrar, cadeado, ledVerde;

	public static Texture2D Tex(string name) {
		if (!textures.TryGetValue(name, out var t)) textures[name] = t = new Texture2D(1, 1) { name = name };
		return t;
	}

	public static GameObject Obj(string name, float x, float y, float z = 0, GameObject parent = null, string tag = "Untagged") {
		var go = new GameObject(name) { tag = tag };
		if (parent) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static Renderer Art(GameObject go, string texture) {
		var r = go.AddComponent<Renderer>();
		r.sharedMaterial = new Material { mainTexture = Tex(texture) };
		return r;
	}

	public static BoxCollider Box(GameObject go, float w, float h, float d = 2, bool trigger = false) {
		var b = go.AddComponent<BoxCollider>();
		b.size = new Vector3(w, h, d);
		b.isTrigger = trigger;
		return b;
	}

	public static Rigidbody Body(GameObject go, bool kinematic) {
		var rb = go.AddComponent<Rigidbody>();
		rb.isKinematic = kinematic;
		rb.useGravity = false;
		return rb;
	}

	static AudioSource Sound(GameObject go, bool playOnAwake) {
		var a = go.AddComponent<AudioSource>();
		a.playOnAwake = playOnAwake;
		return a;
	}

	static GameObject Asset(string path, GameObject go) {
		Host.RegisterResource(path, go);
		return go;
	}

	static GameObject Picture(string name) {
		var go = new GameObject(name);
		Art(go, name);
		return Host.Prefab(go);
	}

	public static void Register() {
		Prefabs();
		Host.RegisterLevel("menu", 0, Menu);
		for (int n = 1; n <= 56; n++) Host.RegisterLevel("FASE0" + n.ToString().PadLeft(2, '0'), n, Level);
		Host.RegisterLevel("FimJogo1", 57, () => new GameObject("FimJogo").AddComponent<FimJogo1>());
		Host.RegisterLevel("comercial", 58, Commercial);
	}

	// What the scripts load from Resources, and the prefabs that the scenes' inspectors hand them.
	static void Prefabs() {
		foreach (var name in new[] { "logoZoomMais", "logoZoomMenos", "sacaner", "BTRecarregar", "menu", "reiniciar", "logoMisselTriplo",
			"LogoMisselSimples", "LogoTiroMetal", "logoTiroPedra", "loading1", "loading2", "loading3", "menuInterFases", "menuResumeFase",
			"menuProximaFase", "LedRed", "logoRecMemoria" })
			Host.RegisterResource(name, Tex(name));
		Host.RegisterResource("berlin-sans-fb-demi-bold", new Font { name = "berlin-sans-fb-demi-bold" });
		foreach (var name in new[] { "EntradaSom", "RockMenu", "NaoPassaFase", "RaioTiro", "somMisselExpl", "somMisselLoc" })
			Sound(Asset("sons/" + name, new GameObject(name)), true);
		Sound(Asset("sons/somGalho", new GameObject("somGalho")), false);
		foreach (var name in new[] { "raiosArma", "raiosArmaAzul", "vacuo", "alvoZumbi", "misselAlvoAtivo", "misselAlvoStandyBy" })
			Asset("prefabs/" + name, Picture(name));
		Asset("explosaoMissel", Picture("explosaoMissel"));
		foreach (var pts in new[] { 10, 25, 40, 50, 80, 100, 200, 250, 500, 2500, 4000, 5000 }) {
			var p = Picture(pts + "pt");
			p.AddComponent<movPontos>();
			Asset("prefabs/pontos/" + pts + "pt", p);
		}
		var barra = new GameObject("barraForca");
		Art(Obj("barra", 0, 0, 0, barra), "barraForca").enabled = false;
		Asset("prefabs/barraForca", barra);
		var onda = new GameObject("OndaIma 1");
		onda.AddComponent<lookTeste>();
		Art(Obj("onda", 0, 0, 0, onda), "ondaIma");
		Asset("prefabs/OndaIma 1", onda);
		var radar = Asset("prefabs/radarNoturno", Picture("radarNoturno"));
		radar.AddComponent<ParticleEmitter>();
		var tela = Asset("prefabs/TelaLoading", new GameObject("TelaLoading"));
		tela.transform.position = new Vector3(0.5f, 0.5f, 0);
		var telaTexture = tela.AddComponent<GUITexture>();
		telaTexture.texture = Tex("TelaLoading");
		telaTexture.pixelInset = new Rect(-Screen.width / 2, -Screen.height / 2, Screen.width, Screen.height);

		poeira = Picture("poeira");
		morte = Picture("Morte");
		estilhaco = Picture("estilhaco");
		cadeado = Picture("cadeado");
		ledVerde = Picture("LedVerde");
		ledVerde.tag = "LED";
		somMorte = Host.Prefab(new GameObject("somMorte"));
		Sound(somMorte, false);
		somQuebrar = Host.Prefab(new GameObject("somQuebrar"));
		Sound(somQuebrar, true);

		Asset("projeteis/Pedra", Shot("Pedra", "pedra"));
		Asset("projeteis/TiroMetal", Shot("TiroMetal", "tiroMetal")).AddComponent<balaMetal>();
		Asset("projeteis/missel", Missile());
		Asset("projeteis/MisselTriplo", TripleMissile());
	}

	// A stone or metal shot: half size, its capsule, the shot and dust scripts, and its flight sound as first child.
	static GameObject Shot(string name, string texture) {
		var go = new GameObject(name);
		go.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		Art(go, texture);
		var capsule = go.AddComponent<CapsuleCollider>();
		capsule.radius = 3;
		go.AddComponent<tiroSimples>();
		go.AddComponent<contPoeira>().poeira = poeira;
		go.AddComponent<tiroPoeira>();
		Sound(Obj("somVoo", 0, 0, 0, go), false);
		return Host.Prefab(go);
	}

	// A waypoint named by its number: its trigger, light and sensor, the handle that a press drags, the arrow, the sparkles.
	// It is turned half about X, the pose that a release in the open gives it (Quaternion(360,0,0,0)), so its handle
	// faces the camera and its arrow shows above it.
	static GameObject Waypoint(string name, float x, float y, GameObject parent) {
		var pt = Obj(name, x, y, 0, parent);
		pt.transform.localRotation = new Quaternion(1, 0, 0, 0);
		Box(pt, 2, 2, 2, true);
		pt.AddComponent<Light>();
		pt.AddComponent<sensor>();
		var handle = Obj("manipulador", 0, 0, 3, pt);
		Art(handle, "manipulador");
		Box(handle, 2.5f, 2.5f, 1, true);
		Art(Obj("seta", 0, -1.5f, 0, pt), "seta");
		var sparkles = Obj("SparkleParticles", 0, 0, 0, Obj("alvo", 0, 0, 0, pt));
		sparkles.AddComponent<ParticleEmitter>();
		sparkles.AddComponent<ParticleAnimator>();
		return pt;
	}

	// The missile that a press launches: a kinematic body with its fire and smoke as the first child's children.
	public static GameObject Launcher(GameObject parent) {
		var m = Obj("Missel", 0, 0, 0, parent);
		Art(m, "missel");
		Box(m, 2, 3, 2);
		Body(m, true);
		var fogo = Obj("fogo", 0, -1.5f, 0, m);
		Obj("fumaca", 0, 0, 0, fogo).AddComponent<ParticleEmitter>();
		Obj("chama", 0, 0, 0, fogo).AddComponent<ParticleEmitter>();
		return m;
	}

	static GameObject Missile() {
		var root = new GameObject("missel");
		var m = Launcher(root);
		var p = m.AddComponent<posicionarPontos>();
		var r = m.AddComponent<rotation>();
		r.enabled = false;
		r.somExplosao = (GameObject)Resources.Load("sons/somMisselExpl");
		p.pt1 = Waypoint("1", 10, 8, root);
		p.pt2 = Waypoint("2", 17, 12, root);
		p.pt3 = Waypoint("3", 24, 8, root);
		p.pt4 = Waypoint("4", 31, 12, root);
		p.pt5 = Waypoint("5", 38, 8, root);
		p.pt5.GetComponent<sensor>().ultimo = true;
		p.start = Obj("start", 0, 3, 0, root);
		Art(p.start, "start");
		p.cadeado = cadeado;
		return Host.Prefab(root);
	}

	static GameObject TripleMissile() {
		var root = new GameObject("MisselTriplo");
		var lead = Launcher(root);
		var p = lead.AddComponent<posicionarPontosTriplo>();
		var r = lead.AddComponent<rotation>();
		r.enabled = false;
		r.explodir = false;
		var girar = Obj("girar", 0, 0, 0, root).AddComponent<MisselTriploGirar>();
		girar.missel = lead;
		girar.p1 = Obj("p1", 0, 3, 0, girar.gameObject);
		girar.p2 = Obj("p2", 0, -1.5f, 2.6f, girar.gameObject);
		girar.p3 = Obj("p3", 0, -1.5f, -2.6f, girar.gameObject);
		p.missel3Girar = girar.gameObject;
		p.pt1 = Waypoint("1", 10, 8, root);
		p.pt2 = Waypoint("2", 17, 12, root);
		p.pt3 = Waypoint("3", 24, 8, root);
		p.pt4 = Waypoint("4", 31, 12, root);
		p.pt4.GetComponent<sensor>().ultimo = true;
		p.pt5_1 = Waypoint("pt5_1", 36, 4, root);
		p.pt5_2 = Waypoint("pt5_2", 38, 10, root);
		p.pt5_3 = Waypoint("pt5_3", 40, 16, root);
		var subs = new GameObject[3];
		var targets = new[] { p.pt5_1, p.pt5_2, p.pt5_3 };
		var anchors = new[] { girar.p1, girar.p2, girar.p3 };
		for (int k = 0; k < 3; k++) {
			// Each sits at its anchor from the start, clear of the lead's box.
			Vector3 a = anchors[k].transform.localPosition;
			var sub = Obj("Missel", a.x, a.y, a.z, Obj("MisselT" + (k + 1), 0, 0, 0, root));
			Art(sub, "misselTriplo");
			Box(sub, 1.5f, 1.5f, 1.5f);
			Body(sub, true);
			var t = sub.AddComponent<rotationTriplo>();
			t.ptSeguir = targets[k];
			t.idLiberar = k;
			subs[k] = sub;
		}
		p.M_1 = r.M1 = girar.missel1 = subs[0];
		p.M_2 = r.M2 = girar.missel2 = subs[1];
		p.M_3 = r.M3 = girar.missel3 = subs[2];
		p.exM_1 = p.pt5_1.transform.GetChild(0).gameObject;
		p.exM_2 = p.pt5_2.transform.GetChild(0).gameObject;
		p.exM_3 = p.pt5_3.transform.GetChild(0).gameObject;
		p.s_1 = p.pt5_1;
		p.s_2 = p.pt5_2;
		p.s_3 = p.pt5_3;
		p.start = Obj("start", 0, 3, 0, root);
		Art(p.start, "start");
		p.cadeado = cadeado;
		var fim = root.AddComponent<MisselTriploFim>();
		fim.missel1 = subs[0];
		fim.missel2 = subs[1];
		fim.missel3 = subs[2];
		return Host.Prefab(root);
	}

	// Four pages of fourteen levels; the camera moves between the pages' anchors.
	static void Menu() {
		var cam = Obj("Main Camera", 0, 0, -10, null, "MainCamera");
		cam.AddComponent<Camera>().orthographicSize = 10;
		cam.AddComponent<iniciaPublicidade>();
		var m = cam.AddComponent<menu>();
		m.LedVerde = ledVerde;
		m.somAbreFase = Sound(Obj("somAbreFase", 0, 0, 0), false);
		m.somNavegar = Sound(Obj("somNavegar", 0, 0, 0), false);
		m.somFaseBloq = Sound(Obj("somFaseBloq", 0, 0, 0), false);
		m.screenLoading = Obj("loading", 0.5f, 0.5f);
		m.screenLoading.AddComponent<GUITexture>().texture = Tex("loading");
		m.sair = Obj("sair", 14, 8);
		Art(m.sair, "sair");
		Box(m.sair, 3, 2);
		var total = Obj("PontosTotais", -12, 8);
		total.AddComponent<TextMesh>();
		for (int page = 0; page < 4; page++) {
			Obj("alvo" + page, page * 40, 0, -10);
			for (int k = 0; k < 4; k++) {
				var control = Obj(k.ToString(), page * 40 - 4.5f + k * 3, -8, 0, null, "controls");
				Art(control, "pagina" + k);
				Box(control, 2, 2);
			}
			for (int i = 0; i < 14; i++) {
				var button = Obj((page * 14 + i + 1).ToString(), page * 40 - 12 + i % 7 * 4, i < 7 ? 3 : -3, 0, null, "botao");
				Art(button, "botao");
				Box(button, 3, 3);
				for (int led = 0; led < 3; led++) Art(Obj("led" + led, led - 1, 2, 0, button, "LED"), "led");
			}
		}
	}

	// One layout for every level: the gun at the left, two birds, a breakable and a loose crate within reach.
	static void Level() {
		var cam = Obj("Main Camera", 20, 35, -10, null, "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<estl>();
		var mc = cam.AddComponent<movCam>();
		cam.AddComponent<mostrarPontos>();
		var config = Obj("ConfigFases", 0, 0).AddComponent<DadosFases>();
		config.tiros = new[] { 0, 1, 2, 3 };
		config.Xmin = -50; config.Xmax = 150; config.Ymin = -10; config.Ymax = 80;
		config.zoomMin = 12; config.ZoomMax = 35; config.ZoomMed = 20;
		config.Leds3 = 1; config.Leds2 = 2;
		var arma = Obj("arma", -5, 10);
		arma.transform.rotation = Quaternion.Euler(0, 90, 0);
		Obj("posTiro", 0, 0, 0, arma).transform.localRotation = Quaternion.Euler(0, -90, 0);
		Art(Obj("ImgArmaPedra", 0, 0, 0, arma), "ImgArmaPedra").enabled = false;
		Art(Obj("ImgArmaMetal", 0, 0, 0, arma), "ImgArmaMetal").enabled = false;
		Obj("Cube1", -5, 10);
		var robo = Obj("Robo", -25, 25, 5);
		Art(robo, "roboEntrada");
		var intro = robo.AddComponent<Intro>();
		intro.colunas = 6;
		intro.TCtextura = Tex("roboSheet");
		Obj("crescerPt", 0, 0, -2).AddComponent<PtsCrescer>();
		mc.plano1 = Obj("plano1", 0, 30, 20, null, "PLANO_1");
		mc.plano2 = Obj("plano2", 0, 30, 30, null, "PLANO_1");
		mc.plano3 = Obj("plano3", 0, 30, 40, null, "PLANO_1");
		foreach (var plano in new[] { mc.plano1, mc.plano2, mc.plano3 }) Art(plano, plano.name);
		Bird("passaro1", 14, 12);
		Bird("passaro2", 26, 16);
		Breakable("madeira", 20, 6);
		var caixa = Obj("caixa", 23, 1);
		Art(caixa, "caixa");
		Box(caixa, 3, 3);
		Body(caixa, false).drag = 2;
		var chao = Obj("chao", 0, -5);
		Box(chao, 100000, 4);
	}

	// Targets are 6 deep, so the triple missile's riders, up to 3 off the plane, still strike them.
	public static passarosZumbis Bird(string name, float x, float y) {
		var go = Obj(name, x, y);
		Box(go, 4, 4, 6);
		Art(Obj("sprite", 0, 0, 0, go), "passaroZumbi");
		var bird = go.AddComponent<passarosZumbis>();
		bird.tempos = new[] { 0.3f, 0.3f, 0.3f, 0.3f };
		bird.Morte = morte;
		bird.somMorte = somMorte;
		return bird;
	}

	public static materialQuebrar Breakable(string name, float x, float y) {
		var go = Obj(name, x, y);
		Art(go, name + "0");
		Box(go, 3, 6, 6);
		var m = go.AddComponent<materialQuebrar>();
		m.texturas = new Texture[] { Tex(name + "0"), Tex(name + "1"), Tex(name + "2") };
		m.estilhaco = estilhaco;
		m.som = somQuebrar.GetComponent<AudioSource>();
		return m;
	}

	// Two planes carrying missiles: the first one's flies into a breakable with a bird behind it, the second's blows up in
	// the air over a kinematic crate.
	static void Commercial() {
		var cam = Obj("Main Camera", 30, 10, -10, null, "MainCamera");
		cam.AddComponent<Camera>().orthographicSize = 20;
		cam.AddComponent<estl>().enabled = false;
		cam.AddComponent<movCam>().enabled = false;
		cam.AddComponent<mostrarPontos>();
		Obj("crescerPt", 0, 0, -2);
		Breakable("muro", 40, 5);
		Bird("passaro", 44, 5);
		var alvo = Obj("alvo", 50, 5);
		Plane("aviao1", 0, 5, 0.5f, alvo, 30);
		var fisica = Obj("fisica", 32, 14, 0, null, "fisica");
		Art(fisica, "caixa");
		Box(fisica, 3, 3);
		Body(fisica, true).useGravity = true;
		Plane("aviao2", 0, 20, 1, Obj("ceu", 30, 40), 0.3f);
	}

	static void Plane(string name, float x, float y, float tempParar, GameObject alvo, float tempoExplosao) {
		var plane = Obj(name, x, y);
		Art(plane, "aviao");
		var slide = plane.AddComponent<ComercialSBgames>();
		slide.parar = true;
		slide.tempParar = tempParar;
		slide.velocidade = 10;
		var m = Launcher(plane);
		m.transform.localPosition = new Vector3(0, -1.5f, 0);
		// A missile flies along its Y: this one points the way the plane goes.
		m.transform.localRotation = Quaternion.Euler(0, 0, -90);
		var missel = m.AddComponent<comercialMissel>();
		missel.enabled = false;
		missel.alvo = alvo;
		missel.tempoExplosao = tempoExplosao;
		missel.exposao = (GameObject)Resources.Load("explosaoMissel");
		slide.missel = m;
	}
}
