/*
 * Drives the game through Game.Do exactly as typed commands would, then checks scene objects,
 * script fields, saved prefs and what the Play Games platform recorded. Each test gets a new class
 * instance. Its field puts in a fresh PlayGamesPlatform, and its constructor wipes PlayerPrefs and
 * loads the menu, so every test starts in the Menu scene with Awake run but no frame played. Time
 * passes only through wait commands, counted in frames of Game.Step. All tests share static engine
 * state and the console, which is why parallel runs are turned off.
 */
using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Plays the game from its start, as a player does, through the start's commands.
public class GameTests {
	/// <summary>
	/// Field initializers run before the constructor, so this platform is in place before
	/// Game.Start wakes the menu, and achievements and scores from earlier tests are gone.
	/// </summary>
	PlayGamesPlatform playGames = PlayGamesPlatform.Instance = new ();

	public GameTests () {
		// Clears prefs in memory only. Nothing here calls Save, so the file is left as it was.
		PlayerPrefs.DeleteAll ();
		// Loads Menu with Awake done. Start waits for the first frame, which is why several tests
		// begin with a wait 0.1.
		Game.Start ();
	}

	/// <summary>
	/// Returns everything the commands printed, including the error lines from Do.
	/// </summary>
	static string Play (params string[] lines) {
		var console = Console.Out;
		var output = new StringWriter ();
		Console.SetOut (output);
		foreach (var line in lines) Game.Do (line);
		Console.SetOut (console);
		return output.ToString ();
	}

	/// <summary>
	/// Unlike Game.Get, a missing or inactive object gives null rather than an exception.
	/// </summary>
	static GameObject F (string name) => GameObject.Find (name);
	static T C<T> (string name) => F (name).GetComponent<T> ();
	/// <summary>
	/// Looked up anew on each use, so after a reload they name the new scene's components.
	/// </summary>
	static GameController Gc => C<GameController> ("GameController");
	static TouchControll Tc => C<TouchControll> ("GameController");
	static ControlScene Cs => C<ControlScene> ("GameController");

	// Starts a run past its intro, then plays on until an object of that name is on screen.
	static GameObject RunUntil (string name, string wait = "wait 4.1") {
		Play ("load Gameplay", wait);
		for (var i = 0; i < 300 && F (name) == null; i++) Play ("wait 0.1");
		return F (name);
	}

	[Fact]
	public void MenuNavigation () {
		var menu = C<MenuController> ("MenuController");
		Play ("click MenuController SetStartForm");
		Assert.True (menu.formApoio.activeSelf);
		Play ("click MenuController SetFalseForm");
		Assert.False (menu.formApoio.activeSelf);
		Play ("click MenuController SetStartForm", "click DisableForm Disable", "click MenuController Mute");
		Assert.False (menu.formApoio.activeSelf || menu.AudioList.enabled);
		var output = Play ("click MenuController btnMaisJogos", "click MenuController OpenYoutubeRato https://v/1", "click VisitLink OpenThisLink https://v/2");
		Assert.Equal (new[] { "https://play.google.com/store/apps/developer?id=Example%20Dev&hl=pt-br", "https://v/1", "https://v/2" }, output.Split ('\n', StringSplitOptions.RemoveEmptyEntries).Select (l => l.Replace ("OpenURL ", "")));
		// Each button is clicked from a freshly loaded Config scene. btnRank and btnMenu both land
		// on Menu.
		foreach (var (button, scene) in new[] { ("btnPlay", "Gameplay"), ("btnConfig", "Config"), ("btnRank", "Menu"), ("btnMenu", "Menu") }) {
			Play ("load Config", "click MenuController " + button);
			Assert.Equal (scene, Application.loadedLevelName);
		}
	}

	[Fact]
	public void TopRecord () {
		Play ("wait 0.1");
		Assert.True (PlayerPrefs.HasKey ("record"));
		// The first frame's Start creates the record key with 0.
		Assert.Equal (0, PlayerPrefs.GetInt ("record"));
		PlayerPrefs.SetInt ("record", 42);
		Play ("load Menu", "wait 0.1");
		// A record set after that frame shows once Menu is reloaded and started.
		Assert.Equal ("Top record: 42", C<Text> ("recordText").text);
	}

	[Fact]
	public void Tutorial () {
		Play ("wait 0.1");
		Assert.NotNull (F ("formTutorial1"));
		Play ("click Tutorial Close");
		Assert.Null (F ("formTutorial1"));
		Play ("load Gameplay", "wait 0.02");
		var texts = Engine.Live.Where (g => g.name == "textModel(Clone)").Select (g => g.transform.position);
		// One 0.02 s frame is enough for the textModel copies to stand on the first two spawn
		// points.
		Assert.Equal (Gc.spawns.Take (2).Select (s => s.transform.position), texts);
	}

	[Fact]
	public void TutorialFlagShowsItOnTheFirstMenuVisitOnly () {
		Play ("wait 0.1", "load Menu", "wait 0.1");
		// The first visit's frame alone, without closing the form, keeps it from showing again.
		Assert.Null (F ("formTutorial1"));
	}

	[Fact]
	public void HouseAds () {
		var ads = C<MyAds> ("MyAds");
		Play ("wait 4.9");
		Assert.False (ads.formAds.activeSelf);
		Play ("wait 0.2");
		Assert.True (ads.formAds.activeSelf);
		// Sprite and link shown come from the same list entry.
		var ad = ads.lista.Single (a => a.link == ads.linkGet);
		Assert.Same (ad.imagem, ads.ImageBackground.sprite);
		Assert.Equal ("OpenURL " + ad.link, Play ("click MyAds AcessLink").Trim ());
		Play ("click MyAds FecharForm");
		Assert.False (ads.formAds.activeSelf);
	}

	[Fact]
	public void AdsWaitGrowsByFourSecondsAfterEachShowing () {
		var ads = C<MyAds> ("MyAds");
		// The first showing comes near 5 s and the next between 13.9 and 14.1 s of total time, 9 s
		// later: the earlier 5 s wait plus 4.
		Play ("wait 5.1", "click MyAds FecharForm", "wait 8.8");
		Assert.False (ads.formAds.activeSelf);
		Play ("wait 0.2");
		Assert.True (ads.formAds.activeSelf);
	}

	[Fact]
	public void PlayGames () {
		PlayerPrefs.SetInt ("record", 7);
		Play ("wait 0.1");
		// A record of 7 is sent as a score on the first frame, and the first-play achievement is
		// unlocked.
		Assert.Equal (7, playGames.scores["YOUR_LEADERBOARD_ID"]);
		Assert.Contains ("YOUR_ACHIEVEMENT_ID_FIRST_PLAY", playGames.achievements);
		// More than 39 s into the run, the score-100 achievement has come but game over has not.
		RunUntil ("Obstacle(Clone)", "wait 39");
		Assert.Contains ("YOUR_ACHIEVEMENT_ID_SCORE_100", playGames.achievements);
		Assert.DoesNotContain ("YOUR_ACHIEVEMENT_ID_GAME_OVER", playGames.achievements);
		Play ("hit Player1 Obstacle(Clone)");
		Assert.Contains ("YOUR_ACHIEVEMENT_ID_GAME_OVER", playGames.achievements);
		var output = Play ("click GameController AbrirRank", "click GameController AbrirConquistas");
		Assert.Contains ("Leaderboard YOUR_LEADERBOARD_ID: 7", output);
		Assert.Contains ("YOUR_ACHIEVEMENT_ID_SCORE_100", output);
	}

	[Fact]
	public void AchievementsDroppedWhenSignInFails () {
		// Sign-in fails, so the platform keeps nothing, even after a direct PegarConquista.
		playGames.signInWorks = false;
		Play ("wait 0.1", "click GameService PegarConquista x");
		Assert.Empty (playGames.achievements);
		Assert.Empty (playGames.scores);
	}

	[Fact]
	public void StartOfRun () {
		Play ("load Gameplay", "wait 0.1");
		// dougla plays at start and corre by 2.1 s. The soundtrack, gameStart and both jump
		// buttons come only by 4.1 s.
		Assert.Equal ("dougla", Cs.audio.clip.name);
		Assert.True (Cs.audio.isPlaying);
		Assert.False (Tc.btnJumpCima.activeSelf || Tc.btnJumpBaixo.activeSelf);
		Play ("wait 2");
		Assert.Equal ("corre", Cs.audio.clip.name);
		Assert.False (Gc.gameStart || Cs.audioTrilhas.isPlaying);
		Play ("wait 2");
		Assert.True (Cs.audioTrilhas.isPlaying && Gc.gameStart && Tc.btnJumpCima.activeSelf && Tc.btnJumpBaixo.activeSelf);
	}

	[Fact]
	public void ScoreAndSpawning () {
		Play ("load Gameplay", "wait 10");
		var gc = Gc;
		// This is about 6 s of run after the 4 s intro. timeSpawn has dropped by 0.1 from the 1.5
		// set in Game.Gameplay.
		Assert.InRange (gc.timeInGame, 15, 18);
		Assert.Equal (1.4, gc.timeSpawn, 3);
		var spawned = Engine.Live.Where (g => g.name is "Obstacle(Clone)" or "Coin(Clone)").ToList ();
		Assert.NotEmpty (spawned);
		Assert.All (spawned, g => Assert.Contains (g.transform.position.y, gc.spawns.Select (s => s.transform.position.y)));
		Assert.Equal (gc.timeInGame.ToString (), gc.labelTime.text);
		Assert.Equal (gc.moedas.ToString (), gc.labelCoin.text);
	}

	[Fact]
	public void SpawnIntervalStopsDroppingAt07 () {
		Play ("load Gameplay", "wait 60");
		// After 60 s the interval sits near 0.7 rather than dropping further.
		Assert.InRange (Gc.timeSpawn, 0.65f, 0.75f);
	}

	[Fact]
	public void LaneJumps () {
		// Both jumps run in one batch with no frame between: each player moves to lane 1 of its
		// pair and the buttons hide.
		Play ("load Gameplay", "wait 4.1", "click GameController JumpCima", "click GameController JumpBaixo");
		var tc = Tc;
		Assert.Equal (tc.cimaLanes[1].transform.position, tc.Player1.transform.position);
		Assert.Equal (tc.baixoLanes[1].transform.position, tc.Player2.transform.position);
		Assert.False (tc.btnJumpCima.activeSelf || tc.btnJumpBaixo.activeSelf);
		Assert.True (tc.saidaSons.isPlaying);
		Assert.Contains (tc.saidaSons.clip, tc.sonsDePulo);
		// 0.52 s is past tempoDisable's 0.5 s, so the buttons are back, and a second JumpBaixo
		// takes Player2 back to lane 0.
		Play ("wait 0.52", "click GameController JumpBaixo");
		Assert.True (tc.btnJumpCima.activeSelf);
		Assert.Equal (tc.baixoLanes[0].transform.position, tc.Player2.transform.position);
	}

	[Fact]
	public void CoinPickup () {
		var coin = RunUntil ("Coin(Clone)");
		var (gc, score, coins) = (Gc, Gc.timeInGame, Gc.moedas);
		Play ("hit Player1 Coin(Clone)");
		Assert.DoesNotContain (coin, Engine.Live);
		// A coin adds 3 to 5 coins and 3 to 8 points, plays coinCollected and leaves a coinCollect
		// effect.
		Assert.InRange (gc.moedas - coins, 3, 5);
		Assert.InRange (gc.timeInGame - score, 3, 8);
		Assert.True (gc.saidaEffects.isPlaying);
		Assert.Same (gc.coinCollected, gc.saidaEffects.clip);
		Assert.NotNull (F ("coinCollect(Clone)"));
	}

	[Fact]
	public void DodgedObstacle () {
		var obstacle = RunUntil ("Obstacle(Clone)");
		var (gc, score, coins) = (Gc, Gc.timeInGame, Gc.moedas);
		// Hitting the Destroyer counts as a dodge: the obstacle goes, and coins and score still
		// rise.
		Play ("hit Destroyer Obstacle(Clone)");
		Assert.DoesNotContain (obstacle, Engine.Live);
		Assert.InRange (gc.moedas - coins, 2, 9);
		Assert.InRange (gc.timeInGame - score, 3, 8);
	}

	[Fact]
	public void Crash () {
		// A menu frame first creates the record key, which VerificarRecord needs before it saves
		// anything.
		Play ("wait 0.1");
		RunUntil ("Obstacle(Clone)");
		Play ("hit Player1 Obstacle(Clone)");
		var gc = Gc;
		Assert.True (gc.formGameOver.activeSelf);
		Assert.False (gc.formGameplay.activeSelf || gc.gameStart || Tc.btnJumpCima.activeSelf || Tc.btnJumpBaixo.activeSelf || Cs.audioTrilhas.isPlaying);
		Assert.Equal (gc.timeInGame.ToString (), gc.pontosObtidos.text);
		Assert.Equal (gc.moedas.ToString (), gc.moedasObtidas.text);
		Assert.True (gc.timeInGame > 0);
		// With the key at 0, the first positive score becomes the record.
		Assert.Equal (gc.timeInGame, PlayerPrefs.GetInt ("record"));
	}

	[Fact]
	public void RecordSavedOnlyWhenHigherAndOnlyWhenItsKeyExists () {
		// Loaded without a menu frame, the key was never made, so VerificarRecord writes nothing.
		Play ("load Gameplay", "click GameController VerificarRecord 5");
		Assert.False (PlayerPrefs.HasKey ("record"));
		PlayerPrefs.SetInt ("record", 50);
		Play ("click GameController VerificarRecord 40");
		Assert.Equal (50, PlayerPrefs.GetInt ("record"));
		Play ("click GameController VerificarRecord 60");
		Assert.Equal (60, PlayerPrefs.GetInt ("record"));
	}

	[Fact]
	public void AfterGameOver () {
		RunUntil ("Obstacle(Clone)");
		// Restaurar brings back the gameplay form, buttons and soundtrack at once, but gameStart
		// waits about 5 s again.
		Play ("hit Player1 Obstacle(Clone)", "click GameController Restaurar");
		var gc = Gc;
		Assert.True (gc.formGameplay.activeSelf && Tc.btnJumpCima.activeSelf && Tc.btnJumpBaixo.activeSelf && Cs.audioTrilhas.isPlaying);
		Assert.False (gc.formGameOver.activeSelf);
		Play ("wait 4.9");
		Assert.False (gc.gameStart);
		Play ("wait 0.2");
		Assert.True (gc.gameStart);
		// Both buttons reload Gameplay, which gives a new GameController.
		foreach (var button in new[] { "Restart", "Reiniciar" }) {
			var before = Gc;
			Play ("click GameController " + button);
			Assert.NotSame (before, Gc);
			Assert.Equal ("Gameplay", Application.loadedLevelName);
		}
		Play ("click GameController VoltarMenu");
		Assert.Equal ("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void Specials () {
		RunUntil ("Special(Clone)");
		var (gc, gun) = (Gc, F ("Player1").GetComponent<SpecialInventory> ().itens[0]);
		// Hitting a special turns on Player1's gun and a countdown label, which reads 9 after 1.1
		// s with 4 to 6 bullets out. All of it is off 9 s later.
		Play ("hit Player1 Special(Clone)", "wait 1.1");
		Assert.True (gun.activeSelf && gc.LabelSpecialOb.activeSelf);
		Assert.Equal ("9", gc.labelSpecial.text);
		Assert.InRange (Engine.Live.Count (g => g.name == "bullet(Clone)"), 4, 6);
		Assert.NotNull (F ("text(Clone)"));
		Play ("wait 9");
		Assert.False (gun.activeSelf || gc.LabelSpecialOb.activeSelf);
	}

	[Fact]
	public void SpecialSpawningHeldDuringSpecialAndCountdownResetAfter () {
		RunUntil ("Special(Clone)");
		// During the special the spawn countdown stays at 0. A second after it ends, timeSpe is 10
		// and the countdown runs again.
		Play ("hit Player1 Special(Clone)", "wait 9.5");
		Assert.Equal (0, Gc.cronometroSpecial);
		Play ("wait 1");
		Assert.Equal (10, Gc.timeSpe);
		Assert.True (Gc.cronometroSpecial > 0);
	}

	[Fact]
	public void Scenery () {
		var obstacle = RunUntil ("Obstacle(Clone)");
		var x = obstacle.transform.position.x;
		Play ("wait 0.5");
		Assert.True (obstacle.transform.position.x < x);
		Assert.True (C<Renderer> ("ModelTexMove").material.mainTextureOffset.x > 0);
		Assert.True (F ("Bike").transform.rotation.z < 0);
		// At 0.5 + 4.6 = 5.1 s after it was first seen, past the 5 s timeDestroy, the obstacle is
		// gone.
		Play ("wait 4.6");
		Assert.DoesNotContain (obstacle, Engine.Live);
		// In a fresh run chuva is not active at 34.9 s, is active at 57.8 s and is gone again by
		// 58.1 s.
		Play ("load Gameplay", "wait 34.9");
		Assert.Null (F ("chuva"));
		Play ("wait 22.9");
		Assert.NotNull (F ("chuva"));
		Play ("wait 0.3");
		Assert.Null (F ("chuva"));
	}

	[Fact]
	public void Shop () {
		Play ("load Config", "wait 0.1");
		var shop = C<Marketplace> ("Marketplace");
		var slots = Engine.Live.Where (g => g.name == "itemSlot(Clone)").Select (g => g.GetComponent<MarketItem> ()).ToArray ();
		// Each slot shows its item's name, "R$ " with the value, and the icon, in shop order.
		Assert.Equal (shop.loja.Select (i => (i.name, "R$ " + i.value, i.icon)), slots.Select (s => (s.name.text, s.value.text, s.icon.sprite)));
		Assert.All (slots, s => Assert.True (s.buttonBuy.activeSelf && !s.textBuy.activeSelf));
		Assert.Equal ("R$ 100", shop.moedasText.text);
		// Buying the first item leaves 100 - 50 = R$ 50. The item's name becomes a PlayerPrefs
		// key, and its slot shows textBuy in place of the button.
		Play ("click buttonBuy BuyItem", "wait 0.1");
		Assert.Equal ("R$ 50", shop.moedasText.text);
		Assert.True (PlayerPrefs.HasKey (shop.loja[0].name) && slots[0].textBuy.activeSelf && !slots[0].buttonBuy.activeSelf && shop.formComprado.activeSelf);
		// Find now reaches the second slot's button, since the first is hidden. 80 is more than
		// the 50 left, so the low-money form shows and nothing is spent.
		Play ("click buttonBuy BuyItem");
		Assert.True (shop.formPoucoDinheiro.activeSelf && !PlayerPrefs.HasKey (shop.loja[1].name));
		Assert.Equal (50, shop.moedas);
		Play ("load Config");
		// Set between the load and the first frame, so the shop's Start sees it and the saved
		// purchase is wiped.
		C<Marketplace> ("Marketplace").deleteAllKeys = true;
		Play ("wait 0.1");
		Assert.False (PlayerPrefs.HasKey (shop.loja[0].name));
	}

	[Fact]
	public void PurchaseKeptAcrossAReloadOfTheShop () {
		// The new shop reads the bought item's key and shows that slot as bought.
		Play ("load Config", "wait 0.1", "click buttonBuy BuyItem", "load Config", "wait 0.1");
		var slot = C<MarketItem> ("itemSlot(Clone)");
		Assert.True (slot.textBuy.activeSelf && !slot.buttonBuy.activeSelf);
	}
}
