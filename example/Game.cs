// The game's start: it does the engine's part, building the three scenes from the game's classes
// with placeholder art, and plays the commands typed on standard input (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game {
	/// <summary>
	/// Length of each engine frame in seconds.
	/// </summary>
	public const float Step = 0.02f;

	/// <summary>
	/// Plays standard input line by line until it ends. PlayerPrefs reach their file only through
	/// the Save after the loop, so a run stopped early keeps none of its changes.
	/// </summary>
	public static void Main () {
		Start ();
		for (string line; (line = Console.ReadLine ()) != null;) Do (line);
		PlayerPrefs.Save ();
	}

	public static void Start () {
		// List order fixes the scene indexes: Menu 0, Gameplay 1, Config 2. Each entry holds the
		// builder run on load, not objects already built.
		Engine.scenes = new () { ("Menu", Menu), ("Gameplay", Gameplay), ("Config", Config) };
		// Index 0 builds the Menu scene and wakes its scripts. Their Start and Update wait for the
		// first wait command.
		Application.LoadLevel (0);
	}

	public static void Do (string line) {
		// Words are split on runs of spaces. Blank lines, and lines whose first word begins with
		// #, do nothing.
		var w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith ("#")) return;
		// Any failure inside a command, such as a missing word, a number that won't parse or an
		// object that isn't active, is printed as the command word and the message, and the next
		// line still runs.
		try {
			switch (w[0]) {
			case "load":
				Application.LoadLevel (w[1]);
				break;
			case "wait":
				// "wait 4.1" plays Math.Round(4.1 / 0.02) = 205 frames. A value under half a step,
				// or a negative one, plays none.
				for (var n = Math.Round (double.Parse (w[1], CultureInfo.InvariantCulture) / Step); n > 0; n--) Engine.Frame (Step);
				break;
			case "click":
				// The third word is the method and the optional fourth its argument, null when
				// absent. "click GameController VerificarRecord 5" reaches each component on that
				// object and its parents that has the method, with "5" converted to the
				// parameter's type.
				Get (w[1]).SendMessageUpwards (w[2], w.ElementAtOrDefault (3));
				break;
			case "hit":
				// Acts as a collision: the first object and its parents get OnTriggerEnter2D with
				// the second object's Collider2D, or null if it has none.
				Get (w[1]).SendMessageUpwards ("OnTriggerEnter2D", Get (w[2]).GetComponent<Collider2D> ());
				break;
			case "show":
				// Prints one line per active object: its name and position, then its text if the
				// Text is enabled, the sprite name if it has an Image, and the clip while its
				// source is playing.
				foreach (var g in Engine.Live) Console.WriteLine (g.name + " " + g.transform.position
					+ (g.GetComponent<Text> () is Text t && t.enabled ? " text \"" + t.text + "\"" : "")
					+ (g.GetComponent<Image> () is Image i ? " image " + i.sprite?.name : "")
					+ (g.GetComponent<AudioSource> () is AudioSource a && a.isPlaying ? " plays " + a.clip.name : ""));
				break;
			default:
				Console.WriteLine ("Unknown command: " + line);
				break;
			}
		} catch (Exception e) {
			Console.WriteLine (w[0] + ": " + e.Message);
		}
	}

	/// <summary>
	/// Finds only active objects. The ArgumentException ends up in the message that Do prints.
	/// </summary>
	static GameObject Get (string name) => GameObject.Find (name) ?? throw new ArgumentException ("no active object " + name);

	/// <summary>
	/// Objects join the scene as they are made. x and y are world coordinates, kept as they are
	/// under a parent, and an inactive parent hides its children from Find and from the frame loop.
	/// </summary>
	static GameObject O (string name, GameObject parent = null, bool active = true, float x = 0, float y = 0) {
		var g = new GameObject (name);
		g.transform.position = new Vector3 (x, y, 0);
		g.transform.SetParent (parent?.transform);
		g.SetActive (active);
		return g;
	}

	static Text T (string name, GameObject parent = null) => O (name, parent).AddComponent<Text> ();
	static AudioSource A (string name, GameObject parent) => O (name, parent).AddComponent<AudioSource> ();
	/// <summary>
	/// Clips carry no sound. Their length in seconds decides how long a source playing them reports
	/// isPlaying.
	/// </summary>
	static AudioClip Clip (string name, float length) => new () { name = name, length = length };

	// A prefab that moves left (or right) at speed and is removed timeDestroy seconds later.
	static GameObject Model (string name, string tag = "Untagged", float speed = 4, ModelDestroy.dir dir = ModelDestroy.dir.left) {
		var g = O (name);
		g.tag = tag;
		var m = g.AddComponent<ModelDestroy> ();
		(m.speed, m.timeDestroy, m.direcao) = (speed, 5, dir);
		g.AddComponent<Collider2D> ();
		// Once taken out of the scene, the model itself is never woken or updated; only the copies
		// made by Instantiate move and expire.
		return Engine.Prefab (g);
	}

	static void Menu () {
		var mc = O ("MenuController").AddComponent<MenuController> ();
		// Hidden until a menu button shows it. DisableForm below gets the same object, so either
		// script can hide it.
		mc.formApoio = O ("formApoio", active: false);
		mc.AudioList = O ("AudioList").AddComponent<AudioListener> ();
		O ("Data").AddComponent<Data> ().recordText = T ("recordText");
		O ("Tutorial").AddComponent<Tutorial> ().formTutorial1 = O ("formTutorial1");
		O ("GameService").AddComponent<GameService> ();
		var ads = O ("MyAds").AddComponent<MyAds> ();
		ads.formAds = O ("formAds", active: false);
		ads.ImageBackground = O ("ImageBackground", ads.formAds).AddComponent<Image> ();
		// Two ads, whose sprite names and links are built from ad1 and ad2.
		foreach (var n in new[] { "ad1", "ad2" }) ads.lista.Add (new item { imagem = new Sprite { name = n }, link = "https://example.com/" + n });
		O ("DisableForm").AddComponent<DisableForm> ().form = mc.formApoio;
		O ("VisitLink").AddComponent<VisitLink> ();
	}

	static void Gameplay () {
		// Every gameplay script sits on this one object, so a single "click GameController"
		// reaches whichever of them has the method.
		var s = O ("GameController");
		s.tag = "Script";
		var gc = s.AddComponent<GameController> ();
		var cs = s.AddComponent<ControlScene> ();
		var tc = s.AddComponent<TouchControll> ();
		s.AddComponent<GameService> ();
		s.AddComponent<Data> ();
		var sp = s.AddComponent<SpwnSpecial> ();
		var tu = s.AddComponent<Tutorial> ();
		(cs.tc, cs.gc, cs.audio, cs.audioTrilhas) = (tc, gc, A ("audio", s), A ("audioTrilhas", s));
		(cs.dougla, cs.corre, cs.trilhaSonora1) = (Clip ("dougla", 2), Clip ("corre", 1), Clip ("trilhaSonora1", 600));
		(gc.saidaEffects, gc.coinCollected) = (A ("saidaEffects", s), Clip ("coinCollected", 0.5f));
		(tc.saidaSons, tc.sonsDePulo) = (A ("saidaSons", s), new[] { Clip ("jump1", 0.3f), Clip ("jump2", 0.3f) });
		// Four spawn points at x 10 and y 1.5, 0.5, -0.5 and -1.5. The same array is shared by the
		// controller, the special spawner and the tutorial.
		gc.spawns = sp.spawns = tu.spawns = Enumerable.Range (0, 4).Select (i => O ("spawn" + i, x: 10, y: 1.5f - i)).ToArray ();
		// The players start on lane 0 of each pair: Player1 at y 1.5 and Player2 at y -0.5.
		tc.cimaLanes = new[] { O ("cimaLane0", x: -5, y: 1.5f), O ("cimaLane1", x: -5, y: 0.5f) };
		tc.baixoLanes = new[] { O ("baixoLane0", x: -5, y: -0.5f), O ("baixoLane1", x: -5, y: -1.5f) };
		(gc.timeSpawn, gc.timeNextLevel, gc.timeSpawnSpecialItem, tc.tempoDisable) = (1.5f, 5, 8, 0.5f);
		gc.prefabs = new[] { Model ("Obstacle", "Dead"), Model ("Coin", "Coin") };
		gc.specialModels = new[] { Model ("Special", "Special") };
		(sp.text, tu.textModel) = (Model ("text", speed: 0), Model ("textModel", speed: 0));
		gc.coinCollect = Model ("coinCollect", speed: 0);
		var bullet = Model ("bullet", speed: 10, dir: ModelDestroy.dir.right);
		// Each player gets its own gun child, inactive at first, with a bullet spawn at x -4 and
		// the player's height. The bullet prefab is shared by both guns.
		GameObject Player (string name, float y) {
			var p = O (name, x: -5, y: y);
			p.AddComponent<PlayerBehaviour> ().gc = gc;
			p.AddComponent<Collider2D> ();
			var gun = O ("gun", p, false).AddComponent<GunSpecial> ();
			(gun.bullet, gun.spawn) = (bullet, O ("spawn", gun.gameObject, x: -4, y: y));
			var inv = p.AddComponent<SpecialInventory> ();
			(inv.gc, inv.itens) = (gc, new[] { gun.gameObject });
			return p;
		}
		(tc.Player1, tc.Player2) = (Player ("Player1", 1.5f), Player ("Player2", -0.5f));
		// ColGameDestroy and the collider sit on the same object at x -8, the one the hit command
		// names.
		O ("Destroyer", x: -8).AddComponent<ColGameDestroy> ().gameObject.AddComponent<Collider2D> ();
		gc.formGameplay = O ("formGameplay");
		(gc.labelTime, gc.labelCoin) = (T ("labelTime", gc.formGameplay), T ("labelCoin", gc.formGameplay));
		(tc.btnJumpCima, tc.btnJumpBaixo) = (O ("btnJumpCima", gc.formGameplay), O ("btnJumpBaixo", gc.formGameplay));
		gc.formGameOver = O ("formGameOver", active: false);
		(gc.pontosObtidos, gc.moedasObtidas) = (T ("pontosObtidos", gc.formGameOver), T ("moedasObtidas", gc.formGameOver));
		gc.labelSpecial = T ("LabelSpecialOb");
		// The label's object is kept in its own field and starts hidden.
		gc.LabelSpecialOb = gc.labelSpecial.gameObject;
		gc.LabelSpecialOb.SetActive (false);
		O ("DayAndNight").AddComponent<DayAndNight> ().chuva = O ("chuva");
		var ground = O ("ModelTexMove");
		ground.AddComponent<Renderer> ();
		ground.AddComponent<ModelTexMove> ().speed = 0.5f;
		O ("Bike").AddComponent<Bike> ().speed = 360;
	}

	static void Config () {
		var g = O ("Marketplace");
		g.tag = "GameController";
		// The shop starts with 100 coins.
		var m = g.AddComponent<Marketplace> ();
		(m.moedas, m.canvas, m.moedasText) = (100, O ("canvas"), T ("moedasText"));
		(m.formComprado, m.formPoucoDinheiro) = (O ("formComprado", active: false), O ("formPoucoDinheiro", active: false));
		var slot = O ("itemSlot");
		var mi = slot.AddComponent<MarketItem> ();
		(mi.name, mi.value, mi.icon) = (T ("name", slot), T ("value", slot), O ("icon", slot).AddComponent<Image> ());
		(mi.buttonBuy, mi.textBuy) = (O ("buttonBuy", slot), O ("textBuy", slot));
		// The slot and its five children become a prefab, copied once per shop item. Instantiate
		// points each copy's fields at that copy's own children.
		m.itemSlot = Engine.Prefab (slot);
		// Each icon is a sprite named after its item.
		itemConfig Item (string name, int value) => new () { name = name, value = value, icon = new Sprite { name = name } };
		m.loja.AddRange (new[] { Item ("Rider", 50), Item ("Truck", 80), Item ("Beach", 200) });
		// Gives this scene a MenuController, whose buttons the tests use to leave the shop.
		O ("MenuController").AddComponent<MenuController> ();
	}
}
