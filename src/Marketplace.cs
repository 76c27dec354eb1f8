/*
 * Builds the shop screen: Start creates one MarketItem slot per loja entry under the canvas, and
 * Update keeps the coin label current. The slots call back to spend moedas and to show the bought
 * or not-enough-coins forms.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[System.Serializable]
public class itemConfig {

	public string name;
	public int value;
	public Sprite icon;
	public itemType type;

	public enum itemType {
		personagem,
		inimigo,
		cenário
	}

}

public class Marketplace : MonoBehaviour {

	[Header("Config player")]
	public int moedas;

	//Config layout
	[Header("Config layout")]
	public GameObject canvas;
	public GameObject itemSlot;
	public Text moedasText;
	public GameObject formComprado;
	public GameObject formPoucoDinheiro;

	//Banco de dados loja
	[Header("Banco de dados loja")]
	public List<itemConfig> loja = new List<itemConfig>();

	//Delete keys 
	public bool deleteAllKeys;

	void Start(){
		
		AddItemInLoja ();

		// Deletes every PlayerPrefs key, including purchases, the record and the tutorial flag,
		// not just shop data.
		if (deleteAllKeys == true) {
		
			PlayerPrefs.DeleteAll ();

		}

	}

    void Update()
    {

        moedasText.text = "R$ " + moedas.ToString();

    }

	void AddItemInLoja(){
	
		for (int a = 0; a < loja.Count; a++) {
		
			// Each slot is created at the canvas position and then parented to it; SetConfig
			// copies the name, icon and price.
			GameObject ob = Instantiate (itemSlot, canvas.transform.position, Quaternion.identity);
			ob.transform.SetParent (canvas.transform);
			ob.GetComponent<MarketItem> ().SetConfig (loja [a].name, loja [a].icon, loja [a].value);

		}
	}

	public void EnableFormComprado(){
	
		formComprado.SetActive (true);

	}

	public void EnableFormPoucoDinheiro(){

		formPoucoDinheiro.SetActive (true);
	}

}
