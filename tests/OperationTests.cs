/*
 * Checks the operation level's manager. Operation loads Game, runs one frame and starts play;
 * after that, frames advance game time and drain blood once a second. Win and Lose then settle
 * stars, money and best times in PlayerPrefs. Per-level keys end with the level number, as in
 * lvlStar1_0_3 for level 3.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Host;

/// <summary>Jobs 10 to 14: the operation (GameManager).</summary>
public class OperationTests {

	[Fact]
	public void StartShowsFullBloodFreezesTimeAndSpawnsOwnedItems () {
		// Without StartGameIsPlay time stays frozen, so 60 frames leave the full 5000 ml and a
		// time of zero. Owned items 3 and 5 show, item 5 is placed at Spawn1, and unowned item 4
		// is hidden.
		Start ("Game", "pref BuyedItems_id=3 1", "pref BuyedItems_id=5 1");
		Run ("frames 60");
		Assert.Equal ("5000 ml", Text ("BloodLevelText"));
		Assert.Equal ("-1 ml/sec", Text ("BloodLevelDeltaText"));
		Assert.Equal ("Time: 00:00", Text ("GameTimeText"));
		Assert.Equal ("Best Time: N/A", Text ("RecordText"));
		Assert.Equal (0f, Time.timeScale);
		Assert.True (Shown ("Item3"));
		Assert.False (Shown ("Item4"));
		Near (Obj ("Spawn1").transform.position, Obj ("Item5").transform.position);
	}

	[Fact]
	public void TimesShowAsMinutesAndSeconds () {
		// 754 seconds is 12 minutes 34 seconds. The 61 frames add one second to 64, giving 65,
		// which shows as 01:05.
		Operation ("pref levelCurrent 2", "pref lvlTimeBest1_0_2 754");
		Assert.Equal ("Best Time: 12:34", Text ("RecordText"));
		Run ("set GameManager GameManager.gameTime 64", "frames 61");
		Assert.Equal ("Time: 01:05", Text ("GameTimeText"));
	}

	[Fact]
	public void EachSecondAddsTimeAndDrainsBloodUntilALoss () {
		Operation ();
		// At 60 frames a second, 61 frames pass one second: the time reads 1 and blood drops by
		// the default 1 to 4999.
		Run ("frames 61");
		Assert.Equal ("Time: 00:01", Text ("GameTimeText"));
		Assert.Equal ("4999ml", Text ("BloodLevelText"));
		// Adding 4998 to the drain makes it -4999 a second, so the next second empties exactly the
		// 4999 left, which counts as a loss.
		Run ("click GameManager ChangeBloodLevelDelta 4998");
		Assert.Equal ("-4999 ml/sec", Text ("BloodLevelDeltaText"));
		Run ("frames 61");
		Assert.Equal ("0ml", Text ("BloodLevelText"));
		Assert.True (Shown ("PanelLose"));
		Assert.False (Shown ("PanelGame"));
		Assert.True (Get<AudioSource> ("sndDeath").isPlaying);
		Assert.False (Shown ("ambient_hospital") || Shown ("breath") || Shown ("monster_near"));
	}

	[Fact]
	public void WinPaysByStarsOnceAndLogsTheEvent () {
		// Key Y wins at full blood: three stars, a 500 reward added to the preset 10, star and
		// best-time keys for level 3, and a key for level 4.
		Operation ("pref levelCurrent 3", "pref money 10");
		Assert.Contains ("Flurry event: Win lvl 3 patient #0 operation type #1", Log ("key Y", "frames 1"));
		Assert.True (Shown ("PanelWin"));
		Assert.Equal ("Stars3", Get<Image> ("StarPanel").sprite.name);
		Assert.Equal ("500", Text ("RewardMoneyText"));
		Assert.Equal (510, Pref ("money"));
		Assert.Equal (3, Pref ("lvlStar1_0_3"));
		Assert.True (PlayerPrefs.HasKey ("lvlStar1_0_4"));
		Assert.True (PlayerPrefs.HasKey ("lvlTimeBest1_0_3"));
		// A second win does not pay again, so money stays at 510.
		Run ("key Y", "frames 1");
		Assert.Equal (510, Pref ("money"));
	}

	[Theory]
	[InlineData (4000, 2, 250)]
	[InlineData (2000, 1, 100)]
	public void StarsAndRewardFollowTheShareOfBloodLeft (float blood, int stars, int money) {
		// Out of 5000 ml, 4000 left gives 2 stars and 250, and 2000 left gives 1 star and 100;
		// full blood gives 3 stars and 500, as above.
		Operation ("pref levelCurrent 3");
		Run ("set GameManager GameManager.bloodLevel " + blood, "click GameManager Win");
		Assert.Equal ("Stars" + stars, Get<Image> ("StarPanel").sprite.name);
		Assert.Equal (money, Pref ("money"));
		Assert.Equal (stars, Pref ("lvlStar1_0_3"));
	}

	[Fact]
	public void AWinWithNoBloodLeftIsALoss () {
		Operation ("pref levelCurrent 3");
		// A win at zero blood is logged as a loss and saves neither money nor stars.
		Assert.Contains ("Flurry event: Lose lvl 3", Log ("set GameManager GameManager.bloodLevel 0", "click GameManager Win"));
		Assert.Equal (0, Pref ("money"));
		Assert.False (PlayerPrefs.HasKey ("lvlStar1_0_3"));
	}

	[Fact]
	public void BestTimeIsOnlyLoweredAndStarsOnlyRaised () {
		// A slower time of 60 keeps the best of 50, and a win with 1 ml left keeps the 3 stars.
		// Then a faster 40 replaces 50, and a full-blood 3 replaces 1.
		Operation ("pref levelCurrent 3", "pref lvlTimeBest1_0_3 50", "pref lvlStar1_0_3 3");
		Run ("set GameManager GameManager.gameTime 60", "set GameManager GameManager.bloodLevel 1", "click GameManager Win");
		Assert.Equal (50, Pref ("lvlTimeBest1_0_3"));
		Assert.Equal (3, Pref ("lvlStar1_0_3"));
		Assert.False (PlayerPrefs.HasKey ("lvlStar1_0_4"));
		Operation ("pref levelCurrent 3", "pref lvlTimeBest1_0_3 50", "pref lvlStar1_0_3 1");
		Run ("set GameManager GameManager.gameTime 40", "click GameManager Win");
		Assert.Equal (40, Pref ("lvlTimeBest1_0_3"));
		Assert.Equal (3, Pref ("lvlStar1_0_3"));
	}

	[Theory]
	[InlineData ("Game", 0, 4, 1)]
	[InlineData ("Game", 1, 8, 1)]
	[InlineData ("Game", 2, 8, 2)]
	[InlineData ("Game2", 0, 16, 1)]
	public void WinningLevelTenUnlocksAnItemForTheNextOperation (string level, int patient, int item, int value) {
		// Winning level 10 sets the owned flag of an item chosen by level and patient. Game gives
		// item 4 for patient 0 and item 8 for patients 1 and 2, and Game2 gives item 16. Patient 2
		// stores 2, and on reload only a value of 1 shows the item.
		Start (level, "pref levelCurrent 10", "pref patient " + patient);
		Run ("frames 1", "click GameManager Win");
		Assert.Equal (value, Pref ("BuyedItems_id=" + item));
		Run ("load " + level, "frames 1");
		Assert.Equal (value == 1, Shown ("Item" + item));
	}

	[Fact]
	public void FlowLoadsTheNextLevelTheMenuAndTheShop () {
		// From level 9, NextLevel reloads scene index 2 with level 10; from level 10 it goes to
		// the main menu.
		Start ("Game2", "pref levelCurrent 9");
		Run ("click GameManager NextLevel");
		Assert.Equal (2, Application.loadedLevel);
		Assert.Equal (10, Pref ("levelCurrent"));
		Run ("click GameManager NextLevel");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		// SetPause stops time and play; Restart then resets gameTime to 0 and the time scale to 1.
		Run ("load Game", "set GameManager GameManager.gameTime 5", "click GameManager SetPause true");
		Assert.Equal (0f, Time.timeScale);
		Assert.False (Get<GameManager> ("GameManager").gameIsPlay);
		Run ("click GameManager Restart");
		Assert.Equal (0, Get<GameManager> ("GameManager").gameTime);
		Assert.Equal (1f, Time.timeScale);
		// LoadShop opens the menu with the shop popup shown; LoadMenu opens it with the shop
		// hidden.
		Run ("click GameManager LoadShop");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.True (Shown ("ShopPopup"));
		Run ("load Game", "click GameManager LoadMenu");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.False (Shown ("ShopPopup"));
	}

	[Fact]
	public void ZoomChangesTheFieldOfViewByTenBetweenThirtyAndNinety () {
		Start ("Game");
		var cam = Get<Camera> ("Main Camera");
		// Each ZoomIn takes 10 from the field of view, 60 to 50, and moves the camera to z -9.75
		// looking down. Four zoom-ins reach the floor of 30. Seven ZoomOuts would give 100 but
		// stop at 90.
		Run ("click GameManager ZoomIn");
		Assert.Equal (50f, cam.fieldOfView);
		Near (new Vector3 (0f, 0f, -9.75f), cam.transform.position);
		Assert.True (cam.transform.forward.y < 0f);
		Run ("click GameManager ZoomIn", "click GameManager ZoomIn", "click GameManager ZoomIn");
		Assert.Equal (30f, cam.fieldOfView);
		for (int i = 0; i < 7; i++) {
			Run ("click GameManager ZoomOut");
		}
		Assert.Equal (90f, cam.fieldOfView);
	}
}
