/*
 * Runs menus, level progression, win and lose popups, and sound for a level-based game, keeping
 * progress in PlayerPrefs under keys such as levelMax, levelCurrent, levelOpened, levelStarsN,
 * scores and sound. Awake clears the level score and calls PlayerLoadPrefs, which seeds missing
 * keys, applies sound, unlocks levels and then calls LoadL. UI buttons call the btn methods to
 * toggle popups, set levelCurrent and load scenes by name, while Win or WinWithStars record stars
 * and add the score. Time.timeScale serves as the pause flag: pause, shop, win and lose set it to
 * 0, and Update does nothing until it is nonzero again.
 */
using UnityEngine;
using UnityEngine.UI;

public class tgGame : MonoBehaviour {

	[Header("For Debug")]
	public bool isDebugMode;

	[Header("Scenes Name")]
	public string strSceneMainMenu;
	public string strSceneGame;

	[Header("Game Params")]
	[Tooltip("Количество уровней")]
	public int levelMax=6;

	[Tooltip("Количество очков в текущей сцене")]
	public int scoresOnCurrentLevel;

	public tgBar healthBar;


	[Tooltip("Текущее время в сцене")]
	public float ftimer;

	[Header("Popups")]
	public GameObject popupMainMenu;
	public GameObject popupLevels;
	public GameObject popupOptions;
	public GameObject popupPause;
	public GameObject popupWin;
	public GameObject popupLose;
	public GameObject popupShop;

	[Header("Sound Button Image")]
	public Image imgSoundBtn;
	public Sprite spSoundOn;
	public Sprite spSoundOff;
	public Slider sliderSound;

	[Header("Level Buttons")]
	public tgLevelBtn[] levelBtns;

	[Header("Stars")]
	public GameObject[] starsOn;
	public GameObject[] starsOff;

	/// <summary>
	/// Set only by PlayerLoadPrefs when the loaded scene is the main menu; it stays false until
	/// then, so the MainMenuUpd call early in Awake does nothing.
	/// </summary>
	bool isMainMenu;

	int qwe;

	public void PlayerLoadPrefs(){

		if (Application.loadedLevelName == strSceneMainMenu) {
			isMainMenu = true;
			// Only the main menu writes levelMax; other scenes use the stored copy from the last
			// menu load.
			PlayerPrefs.SetInt ("levelMax", levelMax);
		}

		if (PlayerPrefs.HasKey ("sound") == false) {
			PlayerPrefs.SetInt ("sound", 1);
		}

		if (PlayerPrefs.HasKey ("scores") == false) {
			PlayerPrefs.SetInt ("scores", 0);
		}

		if (PlayerPrefs.HasKey ("levelCurrent") == false) {
			PlayerPrefs.SetInt ("levelCurrent", 0);
		}

		if (PlayerPrefs.HasKey ("levelOpened") == false) {
			PlayerPrefs.SetInt ("levelOpened", 1);
		}

		if (PlayerPrefs.HasKey ("levelStars1") == false) {
			PlayerPrefs.SetInt ("levelStars1", 0);
		}

		// Marks every missing level from 1 to levelMax as locked with -1; level 1 already got 0
		// above, so with levelMax 6 a fresh install has levelStars1 = 0 and levelStars2 to
		// levelStars6 = -1.
		for (int i = 1; i <= PlayerPrefs.GetInt ("levelMax"); i++) {
		
			if (PlayerPrefs.HasKey ("levelStars" + i.ToString()) == false) {
				PlayerPrefs.SetInt ("levelStars" + i.ToString(), -1);
			}
		}

		// The stored sound flag picks full volume or silence; only in the main menu is the sound
		// button sprite updated as well.
		if (PlayerPrefs.GetInt ("sound") == 1) {
			if (Application.loadedLevelName == strSceneMainMenu) {
				AudioListener.volume = 1f;
				btnSoundSet (PlayerPrefs.GetInt ("sound"));
			} else {
				AudioListener.volume = 1f;
            }

		} else {
			if (Application.loadedLevelName == strSceneMainMenu) {
				AudioListener.volume = 0f;
				btnSoundSet (PlayerPrefs.GetInt ("sound"));
			} else {
				AudioListener.volume = 0f;
			}
		}

		// Unlock pass: a locked level (below 0) becomes 0 when the level before it has at least
		// one star. With levelStars2 = 2 and levelStars3 = -1, i = 2 sets levelStars3 to 0. At i =
		// 0 the key levelStars0 is never written, so GetInt yields 0 and nothing changes; a newly
		// unlocked level holds 0, so unlocks do not cascade further within one pass.
		for (int i = 0; i < PlayerPrefs.GetInt ("levelMax"); i++) {
			Debug.Log (PlayerPrefs.GetInt("levelStars" + (i+1).ToString()));

			if (PlayerPrefs.GetInt ("levelStars" + (i + 1).ToString ()) < 0 && PlayerPrefs.GetInt ("levelStars" + i.ToString ()) > 0) {
				PlayerPrefs.SetInt ("levelStars" + (i + 1), 0);
			}
		}

		LoadL ();
	}

	public void LoadL(){

		if (isMainMenu == false) {
			// Reads the level number stored by a level button, btnLevel, btnNextLevel or btnStart,
			// and logs it.
			int level = PlayerPrefs.GetInt ("levelCurrent");
			Debug.Log ("<color=yellow><b>Level " + level + " is Loaded</b></color>");
			switch (level) {
			case 1:

				break;
			case 2:

				break;
			case 3:

				break;
			case 4:

				break;
			case 5:

				break;
			case 6:

				break;
			default:

				break;

			}

		} else {

		}
	}

	/// <summary>
	/// Gives button i the stars of level i + 1, where -1 shows it locked; levelBtns must hold at
	/// least levelMax entries.
	/// </summary>
	public void LoadLevelButtons(){
		for (int i = 0; i < levelMax; i++) {
			levelBtns [i].SetStars (PlayerPrefs.GetInt ("levelStars" + (i+1).ToString()));
		}
	}

	public void OpenGameURL(string sURL){

		Application.OpenURL (sURL);

	}

	public void soundPlay(string s){
		// Finds the object by name on every call; the named object must exist in the scene and
		// carry an AudioSource.
		GameObject.Find (s).GetComponent<AudioSource> ().Play ();
	}

	public void btnQuit(){
		Application.Quit ();
	}

	public void btnStart(){
		// Time.timeScale is global and survives scene loads, so every scene-changing button resets
		// it to 1 after a pause, win or lose left it at 0.
		Time.timeScale = 1f;

		// With a single level, start it directly; otherwise open the level selector and refresh
		// its star display.
		if (PlayerPrefs.GetInt ("levelMax") == 1) {
			PlayerPrefs.SetInt ("levelCurrent", 1);
			Application.LoadLevel (strSceneGame);
		} else {
			btnLevelsOnOff (true);
			btnMainMenuOnOff (false);
			LoadLevelButtons ();
		}
	}

	public void btnRestart(){
		Time.timeScale = 1f;
		Application.LoadLevel (strSceneGame);
	}

	public void btnNextLevel(){
		Time.timeScale = 1f;
		// Stops at levelMax, so Next on the last level reloads that same level.
		if (PlayerPrefs.GetInt ("levelCurrent") < levelMax) {
			PlayerPrefs.SetInt ("levelCurrent", PlayerPrefs.GetInt ("levelCurrent") + 1);
		}

		Application.LoadLevel (strSceneGame);
	}

	public void btnLevel(int n){

		Debug.Log ("<color=yellow><b>Level "+n+" is Loaded</b></color>");

		Time.timeScale = 1f;
		PlayerPrefs.SetInt ("levelCurrent", n);
		Application.LoadLevel (strSceneGame);
	}

	public void btnMainMenu(){
		Time.timeScale = 1f;
		Application.LoadLevel (strSceneMainMenu);
	}

	public void btnMainMenuOnOff(bool b){

		if (b) {
			popupMainMenu.SetActive (true);
		} else {
			popupMainMenu.SetActive (false);
		}

	}

	public void btnOptionsOnOff(bool b){
		if (b) {
			popupMainMenu.SetActive (false);
			popupOptions.SetActive (true);
		} else {
			popupMainMenu.SetActive (true);
			popupOptions.SetActive (false);
		}
	}

	public void btnLevelsOnOff(bool b){
		if (b) {
			popupMainMenu.SetActive (false);
			popupLevels.SetActive (true);
		} else {
			popupMainMenu.SetActive (true);
			popupLevels.SetActive (false);
		}
	}

	public void btnPauseOnOff(bool b){
		if (b) {
			// A zero time scale stops Update, so the timer, menu sound sync, health bar and debug
			// keys all halt while paused.
			Time.timeScale = 0f;
			popupPause.SetActive (true);
		} else {
			Time.timeScale = 1f;
			popupPause.SetActive (false);
		}
	}

	public void btnShopOnOff(bool b){
		if (b) {
			Time.timeScale = 0f;
			popupShop.SetActive (true);
		} else {
			Time.timeScale = 1f;
			popupShop.SetActive (false);
		}
	}

		
	/// <summary>
	/// Clamps to the range 1 to 3 before display and storage; for example 0 becomes 1 and 5 becomes
	/// 3.
	/// </summary>
	public void WinWithStars(int stars){

		Time.timeScale = 0f;

		if (stars < 1) {
			stars = 1;
		} else if (stars > 3) {
			stars = 3;
		}

		Debug.Log ("Stars" + stars);

		popupWin.SetActive (true);

		// All six star objects are shown, then the first stars off-icons and the remaining
		// on-icons are hidden; with stars = 2, starsOn[0], starsOn[1] and starsOff[2] stay
		// visible. Both arrays need three elements.
		for (int i = 0; i < 3; i++) {
			starsOff [i].SetActive (true);
		}

		for (int i = 0; i < 3; i++) {
			starsOn [i].SetActive (true);
		}

		for (int i = 0; i < stars; i++) {
			starsOff[i].SetActive (false);
		}

		for (int i = stars; i < 3; i++) {
			starsOn [i].SetActive (false);
		}

		// Stores this result as the current level's stars, replacing any earlier value; the next
		// PlayerLoadPrefs unlock pass reads it to open the following level.
		PlayerPrefs.SetInt ("levelStars" + PlayerPrefs.GetInt ("levelCurrent").ToString(), stars);

		// levelOpened advances only when the highest opened level is won and it is still below
		// levelMax; the level buttons themselves are driven by the levelStars keys.
		if (PlayerPrefs.GetInt ("levelCurrent") == PlayerPrefs.GetInt ("levelOpened") && PlayerPrefs.GetInt ("levelOpened") < PlayerPrefs.GetInt("levelMax")) {
			PlayerPrefs.SetInt ("levelOpened", PlayerPrefs.GetInt ("levelOpened") + 1);
		}

		// Adds this level's score to the running total.
		Save ();
	}

	public void Win(){

		Time.timeScale = 0f;

		int stars=0;

		popupWin.SetActive (true);

		// Stars from score: 300 or more gives 3, 200 to 299 gives 2, anything else gives 1; for
		// example 250 gives 2.
		if (scoresOnCurrentLevel >= 300) {
			stars = 3;
		} else if(scoresOnCurrentLevel >= 200) {
			stars = 2;
		} else { 	
			stars=1;
		}

		for (int i = 0; i < 3; i++) {
			starsOff [i].SetActive (true);
		}

		for (int i = 0; i < 3; i++) {
			starsOn [i].SetActive (true);
		}

		for (int i = 0; i < stars; i++) {
			starsOff[i].SetActive (false);
		}

		for (int i = stars; i < 3; i++) {
			starsOn [i].SetActive (false);
		}

		PlayerPrefs.SetInt ("levelStars" + PlayerPrefs.GetInt ("levelCurrent").ToString(), stars);

		if (PlayerPrefs.GetInt ("levelCurrent") == PlayerPrefs.GetInt ("levelOpened") && PlayerPrefs.GetInt ("levelOpened") < PlayerPrefs.GetInt("levelMax")) {
			PlayerPrefs.SetInt ("levelOpened", PlayerPrefs.GetInt ("levelOpened") + 1);
		}

		Save ();
	}

	public void Lose(){

		// Losing freezes time and shows the popup but records no stars or score.
		Time.timeScale = 0f;

		popupLose.SetActive (true);
	}

	public void Save(){
		// Accumulates rather than replaces, so each call adds scoresOnCurrentLevel again.
		PlayerPrefs.SetInt ("scores", PlayerPrefs.GetInt ("scores") + scoresOnCurrentLevel);
	}

	void Awake(){

		if (Application.loadedLevelName == strSceneMainMenu) {
			Debug.Log ("SNDVOL=" + AudioListener.volume);
			// AudioListener.volume persists across scenes, so the slider starts at whatever volume
			// the previous scene left.
			sliderSound.value = AudioListener.volume;
			MainMenuUpd ();
			// LoadShop in the game asks for the shop to be shown when the menu starts.
			if (PlayerPrefs.GetInt ("ShowShop") == 1) {
				PlayerPrefs.SetInt ("ShowShop", 0);
				btnShopOnOff (true);
			}
		}

		// Reset before PlayerLoadPrefs so Win and Save count only the points earned in this scene.
		scoresOnCurrentLevel = 0;
		PlayerLoadPrefs ();
    }

	void Start(){
	}

	void Update(){

		// A zero time scale, set by pause, shop, win or lose, stops the timer and all per-frame
		// updates.
		if (Time.timeScale != 0f) {
			
			ftimer += Time.deltaTime;


			MainMenuUpd ();
			GameUpd ();
		}
	}

	public void btnSoundOnOff(){
		// Flips the stored flag between 0 and 1 and applies full or zero volume with the matching
		// sprite, without touching sliderSound.
		if (PlayerPrefs.GetInt ("sound") == 0) {
			PlayerPrefs.SetInt ("sound", 1);
			imgSoundBtn.sprite = spSoundOn;
			AudioListener.volume=1f;
		} else {
			PlayerPrefs.SetInt ("sound", 0);
			imgSoundBtn.sprite = spSoundOff;
			AudioListener.volume = 0f;
		}
	}

	public void btnSoundSet(int x){
		if (x == 1) {
			PlayerPrefs.SetInt ("sound", 1);
			imgSoundBtn.sprite = spSoundOn;
			AudioListener.volume=1f;
		} else {
			PlayerPrefs.SetInt ("sound", 0);
			imgSoundBtn.sprite = spSoundOff;
			AudioListener.volume = 0f;
		}
	}

	public void MainMenuUpd(){

		if (isMainMenu) {
			// In the main menu the slider drives volume every frame. When it reaches 0 the flag
			// turns off, and when it rises above 0 the flag turns on; btnSoundSet then sets volume
			// to 0 or 1, but the next frame restores the slider value.
			AudioListener.volume = sliderSound.value;
			if (AudioListener.volume == 0f && PlayerPrefs.GetInt ("sound") == 1) {
				btnSoundSet (0);
			} else if (AudioListener.volume > 0f && PlayerPrefs.GetInt ("sound") == 0) {
				btnSoundSet (1);
			}
		}
	}

	private void DebugUpd(){
		// Keys 1 to 3 win with that many stars and 0 loses, only in debug mode; since win and lose
		// set the time scale to 0, Update stops calling this afterward.
		if (isDebugMode) {
			if (Input.GetKeyDown (KeyCode.Alpha1)) {
				WinWithStars (1);
			} else if (Input.GetKeyDown (KeyCode.Alpha2)) {
				WinWithStars (2);
			} else if (Input.GetKeyDown (KeyCode.Alpha3)) {
				WinWithStars (3);
			} else if (Input.GetKeyDown (KeyCode.Alpha0)) {
				Lose ();
			}
		}
	}

	public void GameUpd(){

		// Runs only outside the main menu, where healthBar must be assigned.
		if (isMainMenu == false) {
			healthBar.Upd ();
			
			DebugUpd ();
		}

	}
}
