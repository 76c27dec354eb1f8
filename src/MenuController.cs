/*
 * Button handlers for the menu: loading the Gameplay, Config and Menu scenes, opening web pages,
 * showing or hiding formApoio, and muting.
 */
using UnityEngine;

public class MenuController : MonoBehaviour {

	//View form apoio
	public GameObject formApoio;
	public AudioListener AudioList;

	public void btnPlay(){
		
		Application.LoadLevel ("Gameplay");

	}

	public void btnConfig(){
	
		Application.LoadLevel ("Config");

	}

	public void btnRank(){
	
		// Loads Menu, the same as btnMenu.
		Application.LoadLevel ("Menu");

	}

	//Open the developer's store page
	public void btnMaisJogos(){
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example%20Dev&hl=pt-br");
	}

	public void btnMenu(){
	
		Application.LoadLevel ("Menu");

	}

	//Form apoio
	public void SetStartForm(){
	
		formApoio.SetActive (true);

	}

	public void SetFalseForm(){
	
		formApoio.SetActive (false);

	}

	public void OpenYoutubeRato(string link){
	
		Application.OpenURL (link);

	}

	public void Mute(){
	
		// Toggling the AudioListener silences or restores all audio heard in the scene.
		AudioList.enabled = !AudioList.enabled;

	}

}
