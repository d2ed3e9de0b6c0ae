/*
 * Builds each level by creating GameObjects through the small helpers below and setting the
 * behaviours' public fields by hand, with positions chosen so that boxes and rays line up.
 * MainMenu connects a menu tgGame to its popups, its sound controls and six level buttons.
 * Operation connects a GameManager, a second tgGame, the touch controls and the draggable items.
 * When a builder runs inside Engine.LoadLevel, Awake is held back until the builder returns, so
 * every field set after AddComponent is already in place when the behaviours wake.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The example's levels, built in code in place of Unity's scene files, with the objects and
/// inspector values of shared/JOBS.md. Sprites and materials are blank placeholders.
/// </summary>
public static class Levels {

	/// <summary>
	/// Each GameObject registers itself with Engine when it is built, so everything made here is
	/// destroyed by the next level load. Inactive objects are still found by
	/// Resources.FindObjectsOfTypeAll, but not by GameObject.Find.
	/// </summary>
	static GameObject Obj (string name, float x = 0f, float y = 0f, float z = 0f, bool active = true) {
		var g = new GameObject (name);
		g.transform.position = new Vector3 (x, y, z);
		g.SetActive (active);
		return g;
	}

	static T Add<T> (string name, float x = 0f, float y = 0f, float z = 0f) where T : Component, new() {
		return Obj (name, x, y, z).AddComponent<T> ();
	}

	/// <summary>name1 … nameN.</summary>
	static GameObject[] Row (string name, int count) {
		// Numbering starts at one: Row ("StarOn", 3) gives StarOn1, StarOn2 and StarOn3.
		var row = new GameObject[count];
		for (int i = 0; i < count; i++) {
			row [i] = Obj (name + (i + 1));
		}
		return row;
	}

	/// <summary>An item: layer 0, with Rigidbody and BoxCollider.</summary>
	static GameObject Item (string name, float x, float y, bool active = true) {
		var g = Obj (name, x, y, 0f, active);
		// The Rigidbody is what lets Physics.Step report this item's overlaps, since it skips
		// every pair in which neither box has one.
		g.AddComponent<Rigidbody> ();
		g.AddComponent<BoxCollider> ();
		return g;
	}

	static Camera MainCamera () {
		// With its identity rotation and z at -10, the camera looks along +z at the rest of the
		// scene. The tag is what Camera.main looks for.
		var cam = Add<Camera> ("Main Camera", 0f, 0f, -10f);
		cam.gameObject.tag = "MainCamera";
		return cam;
	}

	static tgGame Flow (string name) {
		var flow = Add<tgGame> (name);
		// These names must match levels registered with Engine.AddLevel, because
		// Application.LoadLevel (string) looks them up there and only logs a miss.
		flow.strSceneMainMenu = "MainMenu";
		flow.strSceneGame = "Game";
		flow.levelMax = 6;
		return flow;
	}

	public static void MainMenu () {
		MainCamera ();
		var menu = Flow ("Menu");
		menu.popupMainMenu = Obj ("MainMenuPopup");
		// Only the main popup starts active; the other three start hidden and are also handed to
		// showHide below.
		menu.popupLevels = Obj ("LevelsPopup", active: false);
		menu.popupOptions = Obj ("OptionsPopup", active: false);
		menu.popupShop = Obj ("ShopPopup", active: false);
		menu.imgSoundBtn = Add<Image> ("SoundButton");
		menu.spSoundOn = new Sprite { name = "SoundOn" };
		menu.spSoundOff = new Sprite { name = "SoundOff" };
		menu.sliderSound = Add<Slider> ("SoundSlider");
		menu.sliderSound.value = 1f;
		menu.levelBtns = new tgLevelBtn[6];
		for (int n = 1; n <= 6; n++) {
			var btn = menu.levelBtns [n - 1] = Add<tgLevelBtn> ("Level" + n);
			btn.nLevel = n;
			btn.text = Add<Text> ("Level" + n + "Text");
			btn.imgBtn = new Sprite { name = "LevelButton" };
			btn.imgBtnLocked = new Sprite { name = "LevelButtonLocked" };
			btn.stars = Row ("Level" + n + "Star", 3);
			btn.starsLocked = Row ("Level" + n + "Empty", 3);
			// Image and Button go on the button's own object, beside tgLevelBtn, so a GetComponent
			// called from it finds them.
			btn.gameObject.AddComponent<Image> ();
			btn.gameObject.AddComponent<Button> ();
		}
		var showHide = Add<tgShowHide> ("ShowHide");
		showHide.menu = new [] { menu.popupLevels, menu.popupOptions, menu.popupShop };
		showHide.btn1 = Obj ("BackButton");
		showHide.btn2 = Obj ("HomeButton");
		showHide.img = Add<Image> ("Background");
		var urls = Add<ShowHideUrls> ("Urls");
		urls.menu = new [] { menu.popupMainMenu };
		urls.btn1 = Obj ("UrlButton1");
		urls.btn2 = Obj ("UrlButton2");
		Add<Worldmap> ("Worldmap");
		Add<FpsCounter> ("Fps");
	}

	/// <summary>Levels 1 and 2, alike but for GameManager.CurrentScene.</summary>
	public static void Operation (int scene) {
		var gm = Add<GameManager> ("GameManager");
		gm.CurrentScene = scene;
		gm.panelWin = Obj ("PanelWin", active: false);
		gm.panelLose = Obj ("PanelLose", active: false);
		gm.panelPause = Obj ("PanelPause", active: false);
		gm.panelGame = Obj ("PanelGame");
		gm.stars = new Sprite[4];
		for (int i = 0; i < 4; i++) {
			gm.stars [i] = new Sprite { name = "Stars" + i };
		}
		gm.starPanel = Add<Image> ("StarPanel");
		gm.GravityText = Obj ("GravityText");
		gm.RecordText = Add<Text> ("RecordText");
		gm.RewardMoneyText = Add<Text> ("RewardMoneyText");
		gm.gameTimeText = Add<Text> ("GameTimeText");
		gm.bloodLevelText = Add<Text> ("BloodLevelText");
		gm.bloodLevelDeltaText = Add<Text> ("BloodLevelDeltaText");
		gm.cam = MainCamera ();
		// Seventeen spawn points sit along y = -4, from x = -8 (i = 0) to x = 8 (i = 16). Each
		// spawnable item starts inactive at x = 0.
		gm.SpawnPoints = new Transform[17];
		gm.ObjectsToSpawn = new GameObject[17];
		for (int i = 0; i < 17; i++) {
			gm.SpawnPoints [i] = Obj ("Spawn" + i, i - 8f, -4f).transform;
			gm.ObjectsToSpawn [i] = Item ("Item" + i, 0f, -4f, false);
		}
		Add<MissionController> ("missionController");
		Add<LANRIDORFlurry> ("Analytics");
		foreach (string sound in new [] { "sndDeath", "ambient_hospital", "breath", "monster_near" }) {
			Add<AudioSource> (sound);
		}

		var flow = Flow ("GameFlow");
		flow.isDebugMode = true;
		flow.healthBar = Add<tgBar> ("HealthBar");
		// tgBar.Upd reads GetComponent<Image> from its own object, so the Image must sit here.
		flow.healthBar.gameObject.AddComponent<Image> ();
		flow.popupPause = Obj ("PausePopup", active: false);
		flow.popupWin = Obj ("WinPopup", active: false);
		flow.popupLose = Obj ("LosePopup", active: false);
		flow.starsOn = Row ("StarOn", 3);
		flow.starsOff = Row ("StarOff", 3);

		// The touch controls: taps on the Table (layer 8) place the Cross and the VerticalPlane
		// (layer 9), on which dragged items follow the touch.
		var controls = Add<Controls_Multitouch_new> ("Controls");
		controls.cross = Add<CrossRotating> ("Cross", 0f, 0f, 1.5f).gameObject;
		controls.VerticalPlane = Obj ("VerticalPlane");
		controls.VerticalPlane.layer = 9;
		controls.VerticalPlane.AddComponent<MeshRenderer> ();
		// The plane spans z -0.05 to 0.05. The table's box is 1 deep at z 2, so it spans 1.5 to
		// 2.5, and the Cross at z 1.5 sits on its front face.
		controls.VerticalPlane.AddComponent<BoxCollider> ().size = new Vector3 (40f, 40f, 0.1f);
		controls.LinesToCross = new LineRenderer[11];
		controls.Springs = new ConfigurableJoint[11];
		for (int i = 0; i < 11; i++) {
			controls.LinesToCross [i] = Add<LineRenderer> ("Line" + i);
			// Physics.Step moves a joint's connected body to the joint's position, once
			// connectedBody is set and is not kinematic.
			controls.Springs [i] = Add<ConfigurableJoint> ("Spring" + i);
		}
		var table = Obj ("Table", 0f, 0f, 2f);
		table.layer = 8;
		table.AddComponent<BoxCollider> ().size = new Vector3 (40f, 40f, 1f);

		Item ("Scalpel", -4f, 2f).AddComponent<RotatingConstant> ();
		var history = Item ("MedicalHistory", -2f, 2f);
		history.tag = "MedicalHistory";
		history.AddComponent<RotatingConstant> ();
		// The Organ starts at (0, 2) and its spot is at (-2, -2). They are about 4.47 apart,
		// beyond the 0.5 tolerance, so inCorrectPosition starts false.
		Item ("Organ", 0f, 2f).AddComponent<Rotator> ().correctSpot = Obj ("OrganSpot", -2f, -2f).transform;
		Item ("Instrument", 2f, 2f).AddComponent<InstrumentToTop> ();
		var burger = Item ("Burger", 4f, 2f).AddComponent<BurgerExplosion> ();
		burger.gameObject.AddComponent<MeshRenderer> ();
		burger.Fitil = Obj ("Fitil", active: false);
		burger.ExplosionSphere = Obj ("ExplosionSphere", active: false);
		burger.ExplosionParticles = Obj ("ExplosionParticles", active: false);
		var patient = Obj ("Patient", 2f, -1f);
		patient.tag = "person";
		// The Patient has no Rigidbody, so Physics.Step reports its box (x 0.5 to 3.5, y -1.5 to
		// -0.5) only against items, which have one.
		patient.AddComponent<BoxCollider> ().size = new Vector3 (3f, 1f, 1f);

		var doorTrigger = Obj ("DoorTrigger", -7f, -1f);
		// The trigger box spans x -7.5 to -6.5. It gets OnTriggerEnter once each time an item
		// begins to overlap it, not on every step.
		doorTrigger.AddComponent<BoxCollider> ().isTrigger = true;
		var doors = doorTrigger.AddComponent<DoorManager> ();
		doors.door1 = Add<Door> ("Door1", -8f, 0f);
		doors.door2 = Add<Door> ("Door2", -6f, 0f);

		var chest = Add<ChestColliderController> ("ChestCollider", 6f, -1f);
		chest.MinX = -1f;
		chest.MaxX = 1f;
		chest.Bone = Obj ("ChestBone").transform;
		var skull = Obj ("Skull", 6f, 3f);
		skull.AddComponent<Rigidbody> ().isKinematic = true;
		var hair = skull.AddComponent<HairIsNotKinematicAnymore> ();
		hair.Hair_rb = new [] { Obj ("Hair1").AddComponent<Rigidbody> (), Obj ("Hair2").AddComponent<Rigidbody> () };
		hair.Hair_rb [0].isKinematic = true;

		Add<AmazingWind> ("Wind");
		Add<Destroyer> ("Smoke").life = 1f;
		Add<ElectricSawRotating> ("Saw");
		Add<BillboardLaub> ("Billboard", -6f, 3f);
		var grid = Add<GridColorizator> ("Grid");
		grid.meshRenderer = grid.gameObject.AddComponent<MeshRenderer> ();
		Add<Timer30> ("Timers").gameObject.AddComponent<tgTG> ();
	}
}
