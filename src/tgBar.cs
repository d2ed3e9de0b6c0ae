using UnityEngine;
using UnityEngine.UI;

public class tgBar : MonoBehaviour {

	public float value = 100f;
	public float maxValue = 100f;

	/// <summary>
	/// Shows value over maxValue as the fill of the Image on this object.
	/// </summary>
	public void Upd () {
		GetComponent<Image> ().fillAmount = value / maxValue;
	}
}
