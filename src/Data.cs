/*
 * Keeps the best score in PlayerPrefs under "record". On the Menu scene, Start shows it or seeds
 * it with 0, and VerificarRecord, called by GameController.Morreu when a run ends, raises it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Data : MonoBehaviour {

	public Text recordText;

	void Start(){
	
		if (Application.loadedLevelName == "Menu") {
		
			if (PlayerPrefs.HasKey ("record")) {
			
				if (Application.loadedLevelName == "Menu") {
				
					recordText.enabled = true;
					recordText.text = "Top record: " + PlayerPrefs.GetInt ("record").ToString ();

				} else {
				
					recordText.enabled = false;
				}

			} else {
				PlayerPrefs.SetInt ("record", 0);
			}
			
		}
		
	}

	/// <summary>
	/// Writes only when the key already exists and the new score is higher; e.g. a record of 120
	/// and a score of 150 saves 150, while a score of 90 leaves it alone.
	/// </summary>
	public void VerificarRecord(int recordAtual){

		if (PlayerPrefs.HasKey ("record") == true) {
			
			if (recordAtual > PlayerPrefs.GetInt ("record")) {
				
				if (recordAtual > PlayerPrefs.GetInt ("record")) {
				
					PlayerPrefs.SetInt ("record", recordAtual);
					PlayerPrefs.Save ();
				}
			}
		}

	}

}
