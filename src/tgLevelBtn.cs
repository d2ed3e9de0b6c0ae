/*
 * Level-select button that shows its level's stars or a locked look and, when clicked, stores
 * nLevel as levelCurrent and loads the Game scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class tgLevelBtn : MonoBehaviour {

	public int nLevel;

	public Text text;

	public Sprite imgBtn;
	public Sprite imgBtnLocked;

	public GameObject[] stars;
	public GameObject[] starsLocked;


	public void LoadLevel(){
		Time.timeScale = 1f;
		PlayerPrefs.SetInt ("levelCurrent", nLevel);
		Application.LoadLevel ("Game");
	}

	/// <summary>
	/// -1 locks the button: locked sprite, both star sets hidden, blank label, Button disabled.
	/// Otherwise n = 2 hides starsLocked[0] and starsLocked[1] and stars[2]; both arrays need three
	/// elements.
	/// </summary>
	public void SetStars(int n){
		if (n == -1) {
			for(int i=0;i<3;i++){
				GetComponent<Image>().sprite = imgBtnLocked;
				starsLocked [i].SetActive (false);
				stars [i].SetActive (false);
			}
			text.text = string.Empty;
			GetComponent<Button> ().enabled = false;
		} else {
			GetComponent<Image>().sprite = imgBtn;
			for (int i = 0; i <= n-1; i++) {
				starsLocked [i].SetActive (false);
			}
			for (int i = n; i < 3; i++) {
				stars [i].SetActive (false);
			}
			text.text = nLevel.ToString();
		}
	}

}
