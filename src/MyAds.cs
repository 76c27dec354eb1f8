/*
 * Shows an ad form at growing intervals. Start picks one random image and link from lista, which
 * must hold at least one entry, and Update reopens the form after it has stayed hidden for
 * timeToEnable seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;



[System.Serializable]
public class item{
	public Sprite imagem;
	public string link;
}

public class MyAds : MonoBehaviour {

	public List<item> lista = new List<item>();

	public GameObject formAds;
	public Image ImageBackground;

	public string linkGet;

	public int timeToEnable = 5;
	private float crono;

	void Start(){
	
		SetarImagemELink (Random.Range (0, lista.Count));

	}

	void Update(){

		if (formAds.activeSelf == false) {

			// Time counts only while the form is hidden, and each reopening adds 4 seconds, e.g.
			// 5, then 9, then 13 seconds after each close.
			crono += Time.deltaTime;

			if (crono >= timeToEnable) {
			
				formAds.SetActive (true);
				timeToEnable += 4;
				crono = 0;
			}
		
		}
	
	}

	public void FecharForm(){

		formAds.SetActive (false);

	}

	public void SetarImagemELink(int indice){
	
		ImageBackground.sprite = lista [indice].imagem;
		linkGet = lista [indice].link;

	}

	public void AcessLink(){

		Application.OpenURL (linkGet);

	}

}
