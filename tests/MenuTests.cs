// The menu, the level end, the between-levels menu, the loading screen and the end screen, played through the example.
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play {
	static GameObject Button(int n) => GameObject.FindGameObjectsWithTag("botao").First(b => b.name == n.ToString());
	static bool[] Leds(int n) => Enumerable.Range(0, 3).Select(i => Button(n).transform.GetChild(i).renderer.enabled).ToArray();
	static int Drawn(string texture) => GUI.drawn.Count(d => d.content == texture);
	static int Saved(string key) => PlayerPrefs.GetInt(key, -1);

	// A level from its start (a load, or the restart button of the between-levels menu): a hold on empty space sets the
	// camera, then the first shot goes into the ground.
	void Level(string start) => Do(start, "wait 7", "drag 400 300 400 300", "drag 333 49 333 30", "wait 1");
	// The reload button, shown after the shot's collision, loads the next shot.
	void Reload() => Do("click 90 40", "wait 2");
	void GroundShot() => Do("drag 400 234 400 215", "wait 1");

	void KillBirds() {
		foreach (var n in new[] { "passaro1", "passaro2" })
			if (Find(n)) Find(n).GetComponent<passarosZumbis>().mortePassaro();
		Do("wait 0.02");
	}

	[Fact]
	public void MenuShowsSavedProgressOpensUnlockedLevelsAndQuits() {
		string id = PlayerPrefs.GetString("ID");
		Assert.Matches(@"^\d{1,2}-\d{1,2}-\d{1,2}$", id);
		PlayerPrefs.SetInt("F016LIB", 1);
		PlayerPrefs.SetInt("F016LED", 2);
		PlayerPrefs.SetInt("F001PTS", 40);
		PlayerPrefs.SetInt("F016PTS", 60);
		Do("load menu");
		Assert.Equal(id, PlayerPrefs.GetString("ID"));
		// Levels 1, 16 and 32.
		Assert.Equal(3, Host.Objects().Count(o => o.name == "LedVerde(Clone)"));
		Assert.Equal(new[] { true, true, false }, Leds(16));
		Assert.Equal("100", Find("PontosTotais").GetComponent<TextMesh>().text);

		log.Clear();
		Do("click 304 312", "click 400 240");
		Assert.Equal(new[] { "sound: somFaseBloq" }, log);
		Do("key Escape", "click 736 432");
		Assert.Equal(2, log.Count(l => l == "Application.Quit"));
		Assert.Contains("sair", log);

		Do("click 364 48", "wait 1");
		Assert.Contains("sound: somNavegar", log);
		Assert.Contains("RevMob: banner menu", log);
		Assert.InRange(Camera.main.transform.position.x, 39, 40);
		Do("click 213 312");
		Assert.Contains("sound: somAbreFase", log);
		Assert.Equal("FASE016", Application.loadedLevelName);
	}

	[Fact]
	public void LevelEndsWhenTheLastTargetFallsAtAShotLoad() {
		// Level 1's first shot is dragged far to the right and reloaded, and that reload alone
		// doesn't end the level.
		Do("click 112 312", "wait 7", "drag 400 300 400 300", "drag 333 49 556 72", "wait 0.5", "click 90 40", "wait 2");
		Assert.False(Logged("PASSOU"));
		// The second shot's reload is where the end is checked. Two shots used save 2 LEDs, unlock
		// level 2 and save 100 points.
		Do("drag 400 233 765 304", "wait 0.5", "click 90 40");
		Assert.Equal(1, Saved("F002LIB"));
		Assert.Equal(100, Saved("F001PTS"));
		Assert.Equal(2, Saved("F001LED"));
		Assert.True(Logged("PASSOU"));
		Assert.True(Logged("sound: RockMenu"));
		// One frame later the between-levels menu is drawn with its next-level button and two
		// LedRed textures.
		Do("wait 0.1");
		Assert.Equal(1, Drawn("menuProximaFase"));
		Assert.Equal(2, Drawn("LedRed"));
		Do("click 550 260", "wait 0.1");
		Assert.Equal("FASE002", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void BetweenLevelsMenuPausesResumesRestartsAndGoesToTheMenu() {
		PlayerPrefs.SetInt("F001LED", 3);
		// The button at 30 440 pauses the level: time stops, and the menu shows its resume texture
		// but no next-level button or LEDs, even with F001LED saved.
		Do("click 112 312", "wait 7", "click 30 440", "wait 0.1");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Logged("sound: NaoPassaFase"));
		Assert.Equal(1, Drawn("menuResumeFase"));
		Assert.Equal(0, Drawn("menuProximaFase") + Drawn("LedRed"));
		log.Clear();
		// While paused, 5.1 seconds of waiting logs a fullscreen ad request.
		Do("wait 5.1");
		Assert.Contains("RevMob: fullscreen ad for app app", log);
		// Resuming restores the time scale and removes MenuInterFases from the camera.
		Do("click 250 260");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Camera.main.GetComponent<MenuInterFases>());

		Do("key Escape", "wait 0.1");
		Assert.Equal(0, Time.timeScale);
		Do("key Escape");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("FASE001", Application.loadedLevelName);

		log.Clear();
		// Restart at 450 90 replays the entry sound and unpauses. After the seven-second start,
		// 350 90 in the same menu goes to the menu scene.
		Do("click 30 440", "wait 0.1", "click 450 90");
		Assert.Contains("sound: EntradaSom(Clone)", log);
		Assert.Equal(1, Time.timeScale);
		Do("wait 7", "click 30 440", "wait 0.1", "click 350 90");
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void LoadingScreenSpawnsTelaLoading() {
		LoadGame.iniciaLoading();
		Do("wait 0.02");
		Assert.True(Find("TelaLoading(Clone)").GetComponent<GUITexture>());
	}

	[Fact]
	public void EndScreenOpensTheStoreAndGoesBackToTheMenu() {
		Do("load FimJogo1", "click 50 200");
		Assert.DoesNotContain(log, l => l.StartsWith("Application.OpenURL"));
		Do("click 400 200");
		Assert.Contains(log, l => l.StartsWith("Application.OpenURL https://"));
		Do("click 50 440", "wait 0.1");
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void LedsFollowTheShotsUsedAndAFailureSavesNothing() {
		// Level fires one shot before KillBirds, so a pass on one shot saves 3 LEDs, unlocks level
		// 6 and saves 100 points.
		Level("load FASE005");
		KillBirds();
		Reload();
		Assert.Equal(3, Saved("F005LED"));
		Assert.Equal(1, Saved("F006LIB"));
		Assert.Equal(100, Saved("F005PTS"));

		// Each restart uses one shot more. Two shots give 2 LEDs and three give 1, and F005LED is
		// overwritten each time with the lower value.
		Level("click 450 90");
		Reload();
		GroundShot();
		KillBirds();
		Reload();
		Assert.Equal(2, Saved("F005LED"));

		Level("click 450 90");
		Reload();
		GroundShot();
		Reload();
		// The third shot goes off on a plain click with no drag, and is given 3 seconds.
		Do("click 400 234", "wait 3");
		KillBirds();
		Reload();
		Assert.Equal(1, Saved("F005LED"));

		// All four shots used, all of them stones into the ground, with the birds still up.
		log.Clear();
		Level("click 450 90");
		// Zeroing entries 2 and 3 of tiros before those shots load is what makes all four the
		// stones the comment above names.
		Camera.main.GetComponent<estl>().tiros[2] = 0;
		Camera.main.GetComponent<estl>().tiros[3] = 0;
		// Shot one came from Level, so the loop fires shots two to four.
		for (int shot = 1; shot < 4; shot++) {
			Reload();
			GroundShot();
		}
		// A reload with no shot left and the birds still up ends the level as failed. F005PTS
		// keeps the 100 from the first pass.
		Reload();
		Do("wait 0.1");
		Assert.True(Find("passaro1") && Find("passaro2"));
		Assert.True(Logged("sound: NaoPassaFase"));
		Assert.False(Logged("PASSOU"));
		Assert.Equal(0, Drawn("menuProximaFase") + Drawn("menuResumeFase"));
		Assert.Equal(1, Drawn("LedRed"));
		Assert.Equal(100, Saved("F005PTS"));
	}

	[Fact]
	public void OnlyLevelsOneAndThirtyTwoAndUnlockedOnesBelowLiberarOpen() {
		PlayerPrefs.SetInt("F001LED", 3);
		PlayerPrefs.SetInt("F002LIB", 1);
		PlayerPrefs.SetInt("F002LED", 1);
		PlayerPrefs.SetInt("F003LED", 3);
		Do("load menu");
		// F003LED alone, without F003LIB, shows no LEDs.
		Assert.Equal(new[] { true, true, true }, Leds(1));
		Assert.Equal(new[] { false, true, false }, Leds(2));
		Assert.Equal(new[] { false, false, false }, Leds(3));
		Assert.Equal(new[] { false, false, false }, Leds(32));

		// With liberar at 2 even level 2 stays locked, though F002LIB is 1, since only levels
		// below liberar open. Level 1 opens regardless.
		Camera.main.GetComponent<menu>().liberar = 2;
		Do("click 208 312", "click 304 312");
		Assert.Equal(2, log.Count(l => l == "sound: somFaseBloq"));
		Assert.Equal("menu", Application.loadedLevelName);
		Do("click 112 312");
		Assert.Equal("FASE001", Application.loadedLevelName);

		Do("load menu", "click 436 48", "wait 1", "click 405 312");
		Assert.Equal("FASE032", Application.loadedLevelName);
	}

	[Fact]
	public void LoadingPictureFollowsTheLevelRange() {
		// The picture changes at levels 20 and 40: 19 takes loading1, 20 and 39 take loading2, 40
		// takes loading3.
		foreach (var (level, picture) in new[] { ("FASE019", "loading1"), ("FASE020", "loading2"), ("FASE039", "loading2"), ("FASE040", "loading3") }) {
			Do("load " + level, "key Escape", "wait 0.1");
			MenuInterFases.iniciaLoading();
			var tela = Find("TelaLoading(Clone)").GetComponent<GUITexture>();
			Assert.Equal(picture, tela.texture.name);
			// The inset centres an 800 by 480 rectangle on the screen.
			Assert.Equal(new Rect(-400, -240, 800, 480), tela.pixelInset);
		}
	}
}
