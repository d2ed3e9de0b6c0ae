/*
 * Checks the main menu and level flow through the Host helpers. Each test clears PlayerPrefs,
 * loads a level and runs text commands such as pref, click, set, key and frames. It then reads
 * back saved prefs, shown objects, sprite names and Time.timeScale. Scenes keep their state from
 * one command to the next within a test, so later asserts see what earlier clicks left. Start also
 * resets the time scale, so no test depends on another.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Host;

/// <summary>Jobs 1 to 9: the menu and the level flow (tgGame, tgLevelBtn, tgShowHide).</summary>
public class MenuTests {

	[Fact]
	public void StartFillsMissingPrefsAndShowsTheSavedSound () {
		// Only scores is preset, so the other keys show the values that the menu's start fills in;
		// scores keeps its 7 instead of being reset.
		Start ("MainMenu", "pref scores 7");
		string[] keys = { "sound", "scores", "levelCurrent", "levelOpened", "levelStars1", "levelStars2", "levelStars6", "levelMax" };
		// Level stars use -1 for locked and 0 for open but without stars: level 1 starts open,
		// levels 2 and 6 start locked, and levelMax is 6.
		Assert.Equal (new [] { 1, 7, 0, 1, 0, -1, -1, 6 }, keys.Select (Pref));
		// Reloading the menu after sound is set to 0 shows that the button's sprite is chosen from
		// the saved flag when the menu loads.
		Run ("pref sound 0", "load MainMenu");
		Assert.Equal ("SoundOff", Get<Image> ("SoundButton").sprite.name);
	}

	[Fact]
	public void PlayShowsEachLevelButtonAndStartsAtOnceWithOneLevel () {
		// Two stars on level 1 open level 2, so its button shows its number, while level 3 stays
		// locked with an empty label and a disabled button.
		Start ("MainMenu", "pref levelStars1 2");
		Run ("click Menu btnStart");
		Assert.True (Shown ("LevelsPopup"));
		Assert.False (Shown ("MainMenuPopup"));
		Assert.Equal ("1", Text ("Level1Text"));
		Assert.True (Shown ("Level1Star2"));
		Assert.False (Shown ("Level1Star3"));
		Assert.False (Shown ("Level1Empty2"));
		Assert.Equal ("2", Text ("Level2Text"));
		Assert.Equal ("", Text ("Level3Text"));
		Assert.Equal ("LevelButtonLocked", Get<Image> ("Level3").sprite.name);
		Assert.False (Get<Button> ("Level3").enabled);
		// With levelMax 1 there is nothing to choose, so Play skips the level list and loads Game
		// with level 1 as the current level.
		Run ("pref levelMax 1", "click Menu btnStart");
		Assert.Equal ("Game", Application.loadedLevelName);
		Assert.Equal (1, Pref ("levelCurrent"));
	}

	[Fact]
	public void ChoosingALevelLoadsTheGame () {
		Start ("MainMenu");
		// A level button's LoadLevel and the menu's btnLevel with an argument both store the level
		// in levelCurrent before Game loads.
		Run ("click Level3 LoadLevel");
		Assert.Equal (3, Pref ("levelCurrent"));
		Assert.Equal ("Game", Application.loadedLevelName);
		Run ("load MainMenu", "click Menu btnLevel 2");
		Assert.Equal (2, Pref ("levelCurrent"));
		Assert.Equal ("Game", Application.loadedLevelName);
	}

	[Fact]
	public void SoundButtonAndSliderSaveTheFlag () {
		Start ("MainMenu");
		Run ("click Menu btnSoundOnOff");
		Assert.Equal (0, Pref ("sound"));
		Assert.Equal (0f, AudioListener.volume);
		Assert.Equal ("SoundOff", Get<Image> ("SoundButton").sprite.name);
		// The slider is only read during a frame, hence frames 1. Any value above zero, such as
		// 0.5, counts as on and sets the volume to 1, while 0 turns sound off.
		Run ("set SoundSlider Slider.value 0.5", "frames 1");
		Assert.Equal (1, Pref ("sound"));
		Assert.Equal (1f, AudioListener.volume);
		Assert.Equal ("SoundOn", Get<Image> ("SoundButton").sprite.name);
		Run ("set SoundSlider Slider.value 0", "frames 1");
		Assert.Equal (0, Pref ("sound"));
	}

	[Fact]
	public void PopupsOpenAndCloseAndPauseAndShopStopTime () {
		Start ("MainMenu");
		// Options and levels replace the main popup, but the shop opens over it and stops time
		// until it is closed.
		Run ("click Menu btnOptionsOnOff true");
		Assert.True (Shown ("OptionsPopup"));
		Assert.False (Shown ("MainMenuPopup"));
		Run ("click Menu btnOptionsOnOff false", "click Menu btnLevelsOnOff true");
		Assert.False (Shown ("OptionsPopup"));
		Assert.True (Shown ("LevelsPopup"));
		Run ("click Menu btnLevelsOnOff false", "click Menu btnShopOnOff true");
		Assert.True (Shown ("MainMenuPopup"));
		Assert.True (Shown ("ShopPopup"));
		Assert.Equal (0f, Time.timeScale);
		Run ("click Menu btnShopOnOff false");
		Assert.False (Shown ("ShopPopup"));
		Assert.Equal (1f, Time.timeScale);
		// Start resets timeScale to 1, so the 0 below comes from the pause popup itself.
		Start ("Game");
		Run ("click GameFlow btnPauseOnOff true");
		Assert.True (Shown ("PausePopup"));
		Assert.Equal (0f, Time.timeScale);
	}

	[Fact]
	public void ShowHideShowsItsButtonsWhileOneOfItsMenusIsShown () {
		Start ("MainMenu");
		// ShowHide updates on frames: with the main popup shown, BackButton is hidden and
		// UrlButton2 shown, and opening options swaps which buttons show.
		Run ("frames 1");
		Assert.False (Shown ("BackButton"));
		Assert.True (Shown ("UrlButton2"));
		Run ("click Menu btnOptionsOnOff true", "frames 1");
		Assert.True (Shown ("HomeButton"));
		Assert.False (Shown ("UrlButton1"));
		Assert.True (Get<Image> ("Background").raycastTarget);
		// Setting invert flips the result, so the background stops catching raycasts while options
		// are shown.
		Run ("set ShowHide tgShowHide.invert true", "frames 1");
		Assert.False (Get<Image> ("Background").raycastTarget);
	}

	[Fact]
	public void AStarOnALevelOpensTheNextUpToLevelMax () {
		// One star on level 5 opens level 6 by raising it from -1 to 0. Level 2 stays locked
		// because level 1 has no star, and no key past levelMax 6 is made.
		Start ("MainMenu", "pref levelStars5 1");
		Assert.Equal (-1, Pref ("levelStars2"));
		Assert.Equal (0, Pref ("levelStars6"));
		Assert.False (PlayerPrefs.HasKey ("levelStars7"));
	}

	[Fact]
	public void DebugKeysWinWithStarsAndLose () {
		// Alpha2 wins with two stars: stars 1 and 2 show as on and star 3 as off, level 2 opens
		// and time stops. The second Operation clears prefs again, and Alpha0 loses.
		Operation ("pref levelCurrent 1", "pref levelMax 6");
		Run ("key Alpha2", "frames 1");
		Assert.True (Shown ("WinPopup"));
		Assert.True (Shown ("StarOn2"));
		Assert.False (Shown ("StarOn3"));
		Assert.False (Shown ("StarOff2"));
		Assert.True (Shown ("StarOff3"));
		Assert.Equal (2, Pref ("levelStars1"));
		Assert.Equal (2, Pref ("levelOpened"));
		Assert.Equal (0f, Time.timeScale);
		Operation ();
		Run ("key Alpha0", "frames 1");
		Assert.True (Shown ("LosePopup"));
	}

	[Theory]
	[InlineData (0, 1)]
	[InlineData (5, 3)]
	public void WinWithStarsClampsToOneToThree (int stars, int saved) {
		// WinWithStars clamps its count, so 0 saves 1 and 5 saves 3. The level's 100 scores are
		// added to the cleared total.
		Start ("Game", "pref levelCurrent 1");
		Run ("set GameFlow tgGame.scoresOnCurrentLevel 100", "click GameFlow WinWithStars " + stars);
		Assert.Equal (saved, Pref ("levelStars1"));
		Assert.Equal (100, Pref ("scores"));
		Assert.Equal (saved == 3, Shown ("StarOn3"));
		Assert.Equal (saved == 1, Shown ("StarOff2"));
	}

	[Theory]
	[InlineData (300, 3)]
	[InlineData (200, 2)]
	[InlineData (199, 1)]
	public void WinGivesStarsByScore (int scores, int stars) {
		// Stars follow scores: 300 gives 3, 200 gives 2 and 199 gives 1, so 200 is the lowest
		// tested score that earns two stars.
		Start ("Game", "pref levelCurrent 1");
		Run ("set GameFlow tgGame.scoresOnCurrentLevel " + scores, "click GameFlow Win");
		Assert.Equal (stars, Pref ("levelStars1"));
		Assert.Equal (scores, Pref ("scores"));
	}

	[Fact]
	public void OnlyWinningTheHighestOpenedLevelOpensOneMore () {
		// levelOpened only rises when the won level equals it. Winning level 1 with 2 opened
		// leaves 2, and winning level 6 at levelMax 6 stays at 6.
		Start ("Game", "pref levelCurrent 1", "pref levelOpened 2", "pref levelMax 6");
		Run ("click GameFlow WinWithStars 3");
		Assert.Equal (2, Pref ("levelOpened"));
		Run ("pref levelCurrent 6", "pref levelOpened 6", "click GameFlow WinWithStars 3");
		Assert.Equal (6, Pref ("levelOpened"));
	}

	[Fact]
	public void FlowButtonsLoadQuitOpenUrlsAndPlaySounds () {
		Start ("Game", "pref levelCurrent 2");
		// Opening a URL is checked through the line it writes to the log.
		Run ("click GameFlow soundPlay breath");
		Assert.True (Get<AudioSource> ("breath").isPlaying);
		Assert.Contains ("OpenURL http://localhost/", Log ("click GameFlow OpenGameURL http://localhost/"));
		// btnNextLevel raises levelCurrent from 2 to 3 and reloads Game, whose new breath source
		// is not playing; btnRestart reloads without changing the level.
		Run ("click GameFlow btnNextLevel");
		Assert.Equal (3, Pref ("levelCurrent"));
		Assert.Equal ("Game", Application.loadedLevelName);
		Assert.False (Get<AudioSource> ("breath").isPlaying);
		Run ("click GameFlow btnRestart");
		Assert.Equal (3, Pref ("levelCurrent"));
		Run ("click GameFlow btnMainMenu");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Run ("click Menu btnQuit");
		Assert.True (Engine.quitting);
	}
}
