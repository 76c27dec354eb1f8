using UnityEngine;
using System.Collections;

public class ControlScene : MonoBehaviour {

	public AudioSource audio;

	public AudioSource audioTrilhas;

	public AudioClip corre;

	public AudioClip dougla;

	public AudioClip trilhaSonora1;

	bool introTocando;

	//outter config
	public TouchControll tc;
	public GameController gc;

	// Use this for initialization
	void Start () {
	
		audio.clip = dougla;
		audio.Play ();
		introTocando = true;

		tc.btnJumpBaixo.SetActive (false);
		tc.btnJumpCima.SetActive (false);
		gc.gameStart = false;
	}
	
	// Update is called once per frame
	void Update () {

		// introTocando makes this hand-off run once: when the intro clip ends, the second clip
		// starts and gameplay is enabled two seconds later.
		if (introTocando == true && audio.isPlaying == false) {

			audio.clip = corre;
			audio.Play ();
			introTocando = false;

			StartCoroutine (timeEnableTrilha (2));
		}
	
	}

	/// <summary>
	/// Runs after the delay: starts the music track, shows both jump buttons and lets
	/// GameController start timing and spawning.
	/// </summary>
	IEnumerator timeEnableTrilha(float time){

		yield return new WaitForSeconds (time);
		StartTrilha ();
		tc.btnJumpBaixo.SetActive (true);
		tc.btnJumpCima.SetActive (true);
		gc.gameStart = true;
		gc.startSpecialBol = true;

		  

	}

	/// <summary>
	/// Clearing the clip keeps a later Play call on this source silent until a clip is set again.
	/// </summary>
	public void DisableAll(){

		audio.Stop ();
		audio.clip = null;
	}

	public void EnableAll(){

		audio.clip = trilhaSonora1;
		audio.Play ();

	}

	public void StartTrilha(){
	
		audioTrilhas.clip = trilhaSonora1;
		audioTrilhas.Play ();

	}

	public void DisableTrilha(){
	
		audioTrilhas.Stop ();
		audioTrilhas.clip = null;
	
	}




}
