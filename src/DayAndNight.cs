/*
 * Counts elapsed time in tempo; each time it reaches 35 seconds, resets it and shows the rain
 * object for 23 seconds, so showers never overlap.
 */
using UnityEngine;
using System.Collections;

public class DayAndNight : MonoBehaviour {

	[Header("Prefabs")]

	public GameObject chuva;

	[Space(20)]
	public float tempo;

	void Start(){
	
		chuva.SetActive (false);
	
	}

	void Update(){
	
		tempo += Time.deltaTime;

		if (tempo >= 35) {
			
			tempo = 0;
			chuva.SetActive (true);
			StartCoroutine (Disable (23));

		}

	}

	IEnumerator Disable(float tempo){

		yield return new WaitForSeconds (tempo);
		chuva.SetActive (false);

	}

}
