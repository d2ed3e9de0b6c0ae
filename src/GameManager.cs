/*
 * Runs one level of a timed operation: blood drains once per second, and a clock counts up while
 * play is on. The level ends in a win with one to three stars, or in a loss when blood reaches
 * zero. Start pauses time with a zero timeScale, so neither timer moves until StartGameIsPlay or
 * SetPause(false) sets it back to 1. Win grades the leftover blood, then calls CloseLvl to store
 * stars, best times and item unlocks in PlayerPrefs. Items bought earlier are placed at spawn
 * points before play begins.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{	
	// Game
	public bool gameIsPlay;
	public int CurrentScene;
	public int StartBloodLevel;
	
	// Panels 
	public GameObject panelWin;
	public GameObject panelLose;
	public GameObject panelPause;
	public GameObject panelGame;
	
	// Stars
	public Sprite[] stars;
	public Image starPanel;
	
	// Grayscale
	private UnityStandardAssets.ImageEffects.Grayscale graycomp;

	// Mission
	private MissionController mc;
	/// <summary>
	/// Statement of game
	/// </summary>
	public bool gameIsFinish;
	private bool GravityControl;
	public Camera cam;
	
	private float GravityTimer;
	private bool StrongGravity;

	// Texts
	public GameObject GravityText;
	public Text RecordText;
	public Text RewardMoneyText;

	/// <summary>
	/// Life of level
	/// </summary>
	public int gameResult;
	public int gameTime;
	public float bloodLevel;
	public float bloodLevelDelta = 1;

	// Texts
	public Text gameTimeText;
	public Text bloodLevelText;
	public Text bloodLevelDeltaText;
	
	// Timers
	private float bloodT;
	private float timeT;

	/// <summary>
	/// Awake runs before Start, so mc is set before any other method can use it.
	/// </summary>
	void Awake(){
		mc = GameObject.Find ("missionController").GetComponent<MissionController> ();
	}
	
	void Start (){

		// Writes the scene index to PlayerPrefs before anything else in Start runs.
		PlayerPrefs.SetInt ("SceneNumber", CurrentScene);

		StartBloodLevel = 5000;
		
		// Runs before bloodLevel is set, so objects are placed while time is still frozen.
		SpawnBuyedObjects ();
		
		bloodLevel = StartBloodLevel;
		bloodLevelText.text = ((int)bloodLevel).ToString () + " ml";
		bloodLevelDeltaText.text = "-" + bloodLevelDelta.ToString() + " ml/sec";
		bloodT = 1;
		timeT = 1;
		// With timeScale at 0, Time.deltaTime is 0, so UpdateBlood and UpdateTime cannot fire even
		// though gameIsPlay is true.
		Time.timeScale = 0;
		gameTime = 0;
		gameIsPlay = true;

		// The time is shown as mm:ss built digit by digit, for example 754 s gives 754/600=1,
		// (754/60)%10=2, 754%60=34, so "12:34".
		gameTimeText.text = "Time: " + (gameTime/600).ToString () + ((gameTime/60)%10).ToString () 
			+ ":" + ((gameTime%60)/10).ToString () + ((gameTime%60)%10).ToString ();
		int level = PlayerPrefs.GetInt ("levelCurrent");
		int record = PlayerPrefs.GetInt ("lvlTimeBest" + CurrentScene.ToString () +
		                                "_" + PlayerPrefs.GetInt ("patient").ToString () + "_" + level.ToString (), 10000);
		// 10000 is the default passed to GetInt, so it means no best time has been saved for this
		// scene, patient and level.
		if(record != 10000) {
			RecordText.text = "Best Time: " + (record/600).ToString () + ((record/60)%10).ToString () 
			+ ":" + ((record%60)/10).ToString () + ((record%60)%10).ToString ();
		}
		else{
			RecordText.text = "Best Time: N/A";
		}
	}

	public Transform[] SpawnPoints;
	public GameObject[] ObjectsToSpawn;

	/// <summary>
	/// Each bought item takes the next spawn point in order, so SpawnPoints needs at least as many
	/// entries as there are bought items, and every item needs a Rigidbody.
	/// </summary>
	public void SpawnBuyedObjects () {

		int j = 0;
		
		for (int i = 0; i < ObjectsToSpawn.Length; i++) {
			if (PlayerPrefs.GetInt ("BuyedItems_id=" + i.ToString(), 0) == 1) {

				ObjectsToSpawn [i].SetActive (true);
				ObjectsToSpawn [i].GetComponent<Rigidbody> ().position = SpawnPoints [j].position;
				j++;
			}
		}
	}

	public void StartGameIsPlay(){
		gameIsPlay = true;
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// Each step moves the camera 0.25 along z, pitches it 5 degrees and narrows the field of view
	/// by 10. At 30 or below, the field of view is set to 30 and the camera does not move.
	/// </summary>
	public void ZoomIn(){
		if(cam.fieldOfView > 30) {
			cam.transform.position += new Vector3(0, 0, 0.25f);
			cam.transform.Rotate(new Vector3(5,0,0));
			cam.fieldOfView -= 10;
		}
		else{
			cam.fieldOfView = 30;
		}
		
	}
	
	/// <summary>
	/// Mirrors ZoomIn, widening by 10 per step up to 90.
	/// </summary>
	public void ZoomOut(){
		if(cam.fieldOfView < 90) {
			cam.transform.position += new Vector3(0, 0, -0.25f);
			cam.transform.Rotate(new Vector3(-5,0,0));
			cam.fieldOfView += 10;
		}
		else{
			cam.fieldOfView = 90;
		}
	}
	
	void Update () {
		// Pressing Y ends the level through the same path as a normal win.
		if(Input.GetKeyDown(KeyCode.Y)){
			Win();
		}
		
		if(gameIsPlay) {
			UpdateBlood();
			UpdateTime();
		}
	}
	
	/// <summary>
	/// timeT counts down one second of scaled time, then the clock ticks once and the label is
	/// rebuilt in the same mm:ss form as in Start.
	/// </summary>
	void UpdateTime (){
		timeT -= Time.deltaTime;
		if (timeT < 0) {
			timeT = 1;
			gameTime += 1;
			gameTimeText.text = "Time: " + (gameTime/600).ToString () + ((gameTime/60)%10).ToString () 
				+ ":" + ((gameTime%60)/10).ToString () + ((gameTime%60)%10).ToString ();
		}
	}
	
	/// <summary>
	/// Blood drops by bloodLevelDelta once per scaled second. With 5000 ml and a delta of 1, it
	/// takes 5000 seconds to reach zero. Lose is called the first time blood is at or below 0, and
	/// the value is clamped to 0.
	/// </summary>
	void UpdateBlood () {
		bloodT -= Time.deltaTime;
		if(bloodT < 0){
			bloodT = 1;
			bloodLevel -= bloodLevelDelta;
			
			if(!gameIsFinish && bloodLevel <= 0 ) {
				gameIsFinish = false;
				Lose();
				bloodLevel = 0;
			}
			bloodLevelText.text = ((int)bloodLevel).ToString () + "ml";
		}
	}
	
	/// <summary>
	/// val may be negative to slow the loss; only the label is refreshed here, and the next drain
	/// tick uses the new rate.
	/// </summary>
	public void ChangeBloodLevelDelta(int val){
		bloodLevelDelta += val;
		bloodLevelDeltaText.text = "-" + bloodLevelDelta.ToString() + " ml/sec";
	}
	
	/// <summary>
	/// Levels 1 to 9 move on by reloading the same scene with levelCurrent raised by one; after
	/// level 10 the menu is loaded.
	/// </summary>
	public void NextLevel(){
		int level = PlayerPrefs.GetInt ("levelCurrent");
		if (level < 10) {
			PlayerPrefs.SetInt("levelCurrent",level + 1);
			Application.LoadLevel(CurrentScene);
		} else {
			LoadMenu();
		}
	}

	/// <summary>
	/// The gameIsFinish guard lets the lose panel and sounds fire once, and it also blocks a later
	/// Win.
	/// </summary>
	public void Lose(){
		if(!gameIsFinish){
			
			gameIsFinish = true;
			panelLose.SetActive(true);
			panelGame.SetActive(false);
			GameObject.Find ("sndDeath").GetComponent<AudioSource> ().Play ();
			GameObject.Find ("ambient_hospital").SetActive(false);
			GameObject.Find ("breath").SetActive(false);
			GameObject.Find ("monster_near").SetActive(false);
		}
	}

	IEnumerator GrayS () {
		for(float i = 1; i > 0; i -= 0.025f) {
			yield return new WaitForSeconds( 0.2f );
		}
	}

	/// <summary>
	/// Stars and best time are only ever improved. Star keys are
	/// "lvlStar{scene}_{patient}_{level}". Writing 0 for the next level when it has less than 1
	/// creates that key, so a following level gains an entry.
	/// </summary>
	public void CloseLvl (int star) 
	{
		int level = PlayerPrefs.GetInt ("levelCurrent");
		int patient = PlayerPrefs.GetInt ("patient");
		Debug.Log ("Close level " + PlayerPrefs.GetInt ("lvlStar" + CurrentScene + "_" + level) + " and stars are " + star);
		if (PlayerPrefs.GetInt ("lvlStar" + CurrentScene.ToString() + "_" + patient.ToString() + "_" + level) < star) {
			PlayerPrefs.SetInt ("lvlStar" + CurrentScene.ToString() + "_" + patient.ToString() + "_" + level, star);
			if(PlayerPrefs.GetInt ("lvlStar" + CurrentScene.ToString() + "_" + patient.ToString() + "_" + (level + 1)) < 1) {
				PlayerPrefs.SetInt ("lvlStar" + CurrentScene.ToString() + "_" + patient.ToString() + "_" + (level + 1), 0);
			}
		}

		//set record
		if (gameTime < PlayerPrefs.GetInt ("lvlTimeBest" + CurrentScene.ToString () + 
		                                   "_" + patient.ToString () + "_" + level.ToString (),100000)) {
			PlayerPrefs.SetInt ("lvlTimeBest" + CurrentScene.ToString () +
			                                   "_" + patient.ToString () + "_" + level.ToString (), gameTime);
		}

		if (gameTime < PlayerPrefs.GetInt ("record" + CurrentScene.ToString () + "_" + patient.ToString () + "_" + level.ToString ())) {
			PlayerPrefs.SetInt ("record" + CurrentScene.ToString () + "_" + patient.ToString () + "_" + level.ToString (), gameTime);		
		}
		
		if (star > 0) {			
			Debug.Log ("Win lvl " + level.ToString() + " patient #"+patient.ToString()+" operation type #" + CurrentScene);
			FindObjectOfType<LANRIDORFlurry> ().pSetEventStr ("Win lvl " + level.ToString () + 
			                                             " patient #"+patient.ToString()+" operation type #" + CurrentScene);

			// Finishing level 10 writes BuyedItems_id keys, which SpawnBuyedObjects reads on the
			// next load.
			if(level == 10) {
				if(CurrentScene == 1) {
					if(patient == 0) {
						PlayerPrefs.SetInt ("BuyedItems_id=4", 1);
					}
					else if(patient == 1) {
						PlayerPrefs.SetInt ("BuyedItems_id=8", 1);
					}
					else if(patient == 2) {
						PlayerPrefs.SetInt ("BuyedItems_id=8", 2);
					}
				}
				else if(CurrentScene == 2) {
					PlayerPrefs.SetInt ("BuyedItems_id=16", 1);
				}
			}
		}
		else{
			FindObjectOfType<LANRIDORFlurry> ().pSetEventStr ("Lose lvl " + level.ToString() + 
			                                             " patient #"+patient.ToString()+" operation type #" + CurrentScene);
		}
	}
	
	/// <summary>
	/// Grades against the starting 5000 ml: above 4000 gives 3 stars and 125+125*level, for example
	/// 500 at level 3. Above 2000 gives 2 stars, rounded to a multiple of 5, for example level 1
	/// gives 5*round(125/5)=125. Above 0 gives 1 star and 25+25*level. stars is indexed 1 to 3, so
	/// it needs at least four sprites.
	/// </summary>
	public void Win() {
		int oldmoney = PlayerPrefs.GetInt ("money");
		int moneynew = 0;
		if(!gameIsFinish){
			if(bloodLevel > StartBloodLevel*0.8f) {
				CloseLvl(3);
				starPanel.sprite = stars[3];
				moneynew = 125 + 125 * PlayerPrefs.GetInt ("levelCurrent");
				RewardMoneyText.text = moneynew.ToString();
				PlayerPrefs.SetInt("money", oldmoney+moneynew);
			} 
			else if(bloodLevel > StartBloodLevel*0.4f) {
				CloseLvl(2);
				starPanel.sprite = stars[2];
				moneynew = 5 * Mathf.RoundToInt((62.5f + 62.5f * PlayerPrefs.GetInt ("levelCurrent") ) / 5.0f);
				
				RewardMoneyText.text = moneynew.ToString();
				PlayerPrefs.SetInt("money", oldmoney+moneynew);
			} 
			else if(bloodLevel > 0){
				CloseLvl(1);
				starPanel.sprite = stars[1];
				moneynew = 25 + 25 * PlayerPrefs.GetInt ("levelCurrent");
				
				RewardMoneyText.text = moneynew.ToString();
				PlayerPrefs.SetInt("money", oldmoney+moneynew);
			}
			else{
				CloseLvl(0);
			}

			gameIsFinish = true;
			panelWin.SetActive(true);
			panelGame.SetActive(false);
			Debug.Log("win!");
		}
	}
	
	/// <summary>
	/// timeScale persists across scene loads, which is why Restart, LoadMenu and LoadShop set it
	/// back to 1 before loading.
	/// </summary>
	public void SetPause (bool on)
	{
		gameIsPlay = !on;
		Debug.Log ("pause change");
		if (on) {
			Time.timeScale = 0;
		} else {
			Time.timeScale = 1;
		}
	}
	
	public void Restart () {
		Time.timeScale = 1f;
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void LoadMenu () {
		Time.timeScale = 1f;
		Application.LoadLevel(0);
	}

	public void LoadShop () {
		Time.timeScale = 1f;
		// The flag is stored before scene 0 loads, so that scene can read it.
		PlayerPrefs.SetInt ("ShowShop", 1);
		Application.LoadLevel (0);
	}
}
