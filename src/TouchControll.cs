/*
 * Two-button lane control: JumpCima and JumpBaixo each move their own player between two lane
 * points, play a random jump sound, and hide their button for tempoDisable seconds as a cooldown.
 * ControlScene and GameController show or hide both buttons through EnableAll and DisableAll.
 */
using UnityEngine;
using System.Collections;

public class TouchControll : MonoBehaviour {

	[Header("Config Jump")]
	public GameObject btnJumpCima;
	public GameObject btnJumpBaixo;
	public float tempoDisable;

	//Jump prefabs
	public GameObject Player1;
	public GameObject Player2;

	//Cima Lanes
	public GameObject[] cimaLanes;
	public int indiceCimaLanes;

	//Baixo Lanes
	public GameObject[] baixoLanes;
	public int indiceBaixoLanes;

	//Audio
	public AudioSource saidaSons;
	public AudioClip[] sonsDePulo;

	//Jump First prefab##########################################
	public void JumpCima(){
	
		// The coroutine restores the button after tempoDisable seconds; e.g. 0.5 allows at most
		// one jump per half second.
		StartCoroutine (disableJumpCima (tempoDisable));
		btnJumpCima.SetActive (false);
		SetSoundJump ();
		// The index flips between 0 and 1, so each tap swaps lanes; any other value is left
		// unchanged and used as it stands.
		if (indiceCimaLanes == 0) {
		
			indiceCimaLanes++;

		} else if (indiceCimaLanes == 1) {
		
			indiceCimaLanes--;

		}
	
		Player1.transform.position = cimaLanes [indiceCimaLanes].transform.position;

	}

	//Set Sound Jump
	void SetSoundJump(){

		saidaSons.clip = sonsDePulo [Random.Range (0, sonsDePulo.Length)];
		saidaSons.Play (); 
	}

	//Jump Second prefab##########################################
	public void JumpBaixo(){

		StartCoroutine (disableJumpBaixo (tempoDisable));
		btnJumpBaixo.SetActive (false);
		SetSoundJump ();
		if (indiceBaixoLanes == 0) {

			indiceBaixoLanes++;

		} else if (indiceBaixoLanes == 1) {

			indiceBaixoLanes--;

		}

		Player2.transform.position = baixoLanes [indiceBaixoLanes].transform.position;
	}

	IEnumerator disableJumpCima(float time){

		yield return new WaitForSeconds (time);
		btnJumpCima.SetActive (true);

	}

	IEnumerator disableJumpBaixo(float time){

		yield return new WaitForSeconds (time);
		btnJumpBaixo.SetActive (true);

	}

	public void DisableAll(){
	
		btnJumpBaixo.SetActive (false);
		btnJumpCima.SetActive (false);

	}

	public void EnableAll(){

		btnJumpBaixo.SetActive (true);
		btnJumpCima.SetActive (true);

	}

}
