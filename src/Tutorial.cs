/*
 * Handles first-run hints: on Menu it shows formTutorial1 until PlayerPrefs is cleared, and on
 * Gameplay it places the text prefab at the first two spawn points.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

	public GameObject formTutorial1;
	public GameObject[] spawns;
	public GameObject textModel;


	/// <summary>
	/// Menu shows the tutorial once.
	/// </summary>
	void Start () {
	
		if (Application.loadedLevelName == "Menu") {
		
			Set();

		}

		if (Application.loadedLevelName == "Gameplay") {
			
			Instantiate (textModel, spawns[0].transform.position, Quaternion.identity);
			Instantiate (textModel, spawns[1].transform.position, Quaternion.identity);

		}
	
	}

	public void Close(){
	
		formTutorial1.SetActive (false);

	}

	void Set(){
		
		if (PlayerPrefs.HasKey ("tutorial1") == true) {
		
			formTutorial1.SetActive (false);
		} else {
		
			// The key is stored as soon as the form is shown, so the form stays hidden on later
			// visits even if it was never closed.
			PlayerPrefs.SetString ("tutorial1", "d");
			formTutorial1.SetActive (true);

		}
	
	}

}
