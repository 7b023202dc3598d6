/*
 * Builds the object sets of the menu and fight scenes and hands back the parts Program reads. Each
 * script goes on an object made by Inactive, so AddComponent doesn't wake it; its fields are
 * filled first, and Activate then wakes the objects in the listed order, so every Awake finds its
 * fields set. BuildMenu replaces UFE.config through Configure, and BuildFight writes the chosen
 * fighters, both ControlsScripts and both controllers into UFE's static fields.
 */
using UnityEngine;

/// <summary>
/// Builds the objects that the menu and fight scenes hold, as the engine loads a scene: each
/// script's object inactive, its fields set, then activated.
/// </summary>
public static class Scenes {

	public class Menu {
		public Selector selector;
		public AudioSource audio;
		public UILabel bestScore;
		public GameObject plane;
		public UIPopupList languages;
	}

	public class Fight {
		public ControlsScript p1Controls;
		public ControlsScript p2Controls;
		public AbstractInputController p1Input;
		public AbstractInputController p2Input;
		public NGameMenu menu;
		public GUICtrl gui;
		public InputInterface input;
		public Joystick joystick;
		public SimpleAI ai;
	}

	/// <summary>
	/// The fight engine's config: fighters (life 1000, gauge 100) and stages, each with a prefab.
	/// </summary>
	public static GlobalInfo Configure (int fighters = 3, int stages = 2) {
		GlobalInfo config = new GlobalInfo();
		// The round length from which Program counts its timer events down.
		config.roundOptions.timer = 60f;
		config.characters = new CharacterInfoUFE[fighters];
		for (int i = 0; i < fighters; i++) {
			GameObject prefab = new GameObject();
			prefab.AddComponent<Animator>();
			prefab.AddComponent<HitBoxesScript>();
			config.characters[i] = new CharacterInfoUFE { lifePoints = 1000f, maxGaugePoints = 100f, characterPrefab = prefab };
		}
		config.stages = new StageOptions[stages];
		for (int i = 0; i < stages; i++) {
			config.stages[i] = new StageOptions { prefab = new GameObject() };
		}
		// Scripts reach the config through UFE.config; each call replaces it, so a reference taken
		// before keeps the old instance.
		UFE.config = config;
		return config;
	}

	public static Menu BuildMenu (int fighters = 3, int stages = 2) {
		// Program compares against this name to tell whether a level was asked for.
		Application.loadedLevelName = "menu";
		Configure(fighters, stages);
		Menu m = new Menu();
		GameObject sound = Inactive();
		// SoundPlayer's Awake fetches the AudioSource with GetComponent, so both go on one object.
		m.audio = sound.AddComponent<AudioSource>();
		sound.AddComponent<SoundPlayer>().click = new AudioClip();
		GameObject nMenu = Inactive();
		nMenu.AddComponent<NMenu>();
		GameObject picker = Inactive();
		m.selector = picker.AddComponent<Selector>();
		m.selector.globalInf = UFE.config;
		m.selector.point = Point(new Vector3(-2f, 0f, 0f));
		m.selector.pointProt = Point(new Vector3(2f, 0f, 0f));
		m.selector.anCtrlr = new RuntimeAnimatorController();
		m.selector.allButtons = new GameObject();
		m.selector.locButton = Widget<UISprite>();
		m.selector.charButton = Widget<UISprite>();
		m.selector.nextButton = Widget<UISprite>();
		m.selector.previousButton = Widget<UISprite>();
		GameObject score = Inactive();
		m.bestScore = score.AddComponent<UILabel>();
		score.AddComponent<BScore>();
		GameObject skip = Inactive();
		m.plane = new GameObject();
		skip.AddComponent<SkipMenu>().plane = m.plane;
		GameObject ads = Inactive();
		ads.AddComponent<PodpisVMenu>();
		GameObject language = Inactive();
		language.AddComponent<LanguageSelection>();
		// GetComponent finds a UIPopupList only if one came with LanguageSelection, as through a
		// RequireComponent attribute, which AddComponent adds first; otherwise languages is null.
		m.languages = language.GetComponent<UIPopupList>();
		// Wakes in this order, so SoundPlayer's Awake, which sets SoundPlayer.Instance, runs
		// before any Awake on the later objects.
		Activate(sound, nMenu, picker, score, skip, ads, language);
		return m;
	}

	/// <summary>
	/// Places the two fighters three units apart, each with its controller, as the fight engine
	/// does, and builds the fight scene's HUD, input, AI and logger.
	/// </summary>
	public static Fight BuildFight (CharacterInfoUFE player1, CharacterInfoUFE player2) {
		Application.loadedLevelName = "FNgame";
		UFE.config.player1Character = player1;
		UFE.config.player2Character = player2;
		// Both fighters start full, e.g. life 1000 and gauge 100. When both players hold the same
		// CharacterInfoUFE, they are one object, so damage to one shows on the other.
		foreach (CharacterInfoUFE c in new CharacterInfoUFE[] { player1, player2 }) {
			c.currentLifePoints = c.lifePoints;
			c.currentGaugePoints = c.maxGaugePoints;
		}
		Fight f = new Fight();
		// Kept in Fight and in UFE's static fields, which GetPlayer1ControlsScript and the other
		// getters return.
		f.p1Controls = UFE.p1ControlsScript = Fighter(-1.5f);
		f.p2Controls = UFE.p2ControlsScript = Fighter(1.5f);
		f.p1Input = UFE.p1Controller = Controller("P1");
		f.p2Input = UFE.p2Controller = Controller("P2");

		GameObject menu = Inactive();
		f.menu = menu.AddComponent<NGameMenu>();
		// NGameMenu.OnLost calls SetActive on this, so a null here would throw there.
		f.menu.pauseButton = new GameObject();
		GameObject hud = Inactive();
		f.gui = hud.AddComponent<GUICtrl>();
		f.gui.p1HPBar = Widget<UISlider>();
		f.gui.p1GaugeBar = Widget<UISlider>();
		f.gui.p2HPBar = Widget<UISlider>();
		f.gui.p2GaugeBar = Widget<UISlider>();
		f.gui.p1win1Txtr = Widget<UISprite>();
		f.gui.p1win2Txtr = Widget<UISprite>();
		f.gui.p2win1Txtr = Widget<UISprite>();
		f.gui.p2win2Txtr = Widget<UISprite>();
		foreach (UISprite marker in new UISprite[] { f.gui.p1win1Txtr, f.gui.p1win2Txtr, f.gui.p2win1Txtr, f.gui.p2win2Txtr }) {
			marker.enabled = false;
		}
		f.gui.tmr = Widget<UILabel>();
		f.gui.buttons = Inactive();
		f.gui.boosterButton = new GameObject();
		f.gui.guide = Widget<UISprite>();
		f.gui.guide.gameObject.SetActive(false);
		// WinLabel starts active, unlike MenuButton and PuaceCounteiner; Program reads its
		// activeSelf as the win screen being shown.
		f.gui.WinLabel = new GameObject();
		f.gui.MenuButton = Inactive();
		f.gui.PuaceCounteiner = Inactive();
		GameObject controls = Inactive();
		f.input = controls.AddComponent<InputInterface>();
		f.input.joystickThreshold = 0.3f;
		f.joystick = controls.AddComponent<Joystick>();
		f.joystick.backgroundTexture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
		f.joystick.foregroundTexture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
		f.joystick.fireButtonTexture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
		GameObject computer = Inactive();
		f.ai = computer.AddComponent<SimpleAI>();
		// The fighters start 3 units apart, beyond this 2.
		f.ai.attackDistance = 2f;
		GameObject log = Inactive();
		log.AddComponent<FcknLogger>();
		Activate(menu, hud, controls, computer, log);
		return f;
	}

	static ControlsScript Fighter (float x) {
		GameObject fighter = new GameObject();
		fighter.transform.position = new Vector3(x, 0f, 0f);
		fighter.AddComponent<PhysicsScript>();
		return fighter.AddComponent<ControlsScript>();
	}

	/// <summary>
	/// Buttons 1 to 6 and Start, and both axes, each with its input.
	/// </summary>
	static AbstractInputController Controller (string player) {
		AbstractInputController c = new AbstractInputController();
		c.horizontalAxis = new InputReferences { inputButtonName = "Horizontal" };
		c.verticalAxis = new InputReferences { inputButtonName = "Vertical" };
		// The dictionary keys on InputReferences by reference, as it doesn't override Equals, so
		// lookups need these objects, e.g. c.horizontalAxis, not a new one named Horizontal.
		c.inputs[c.horizontalAxis] = new InputEvents();
		c.inputs[c.verticalAxis] = new InputEvents();
		foreach (string button in new string[] { "Button1", "Button2", "Button3", "Button4", "Button5", "Button6", "Start" }) {
			// Names run P1Button1 to P1Button6, then P1Start; buttons[0] is Button1.
			InputReferences r = new InputReferences { inputButtonName = player + button };
			c.buttons.Add(r);
			c.inputs[r] = new InputEvents();
		}
		return c;
	}

	public static GameObject Inactive () {
		GameObject go = new GameObject();
		// Components added while it is inactive don't wake until Activate.
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// The object is active, so a script added here wakes at once.
	/// </summary>
	public static T Widget<T> () where T : Component {
		return new GameObject().AddComponent<T>();
	}

	static Transform Point (Vector3 position) {
		Transform t = new GameObject().transform;
		t.position = position;
		return t;
	}

	public static void Activate (params GameObject[] objects) {
		foreach (GameObject go in objects) go.SetActive(true);
	}
}
