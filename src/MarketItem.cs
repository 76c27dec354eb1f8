/*
 * One shop slot: Marketplace fills it through SetConfig, and buying spends Marketplace's coins and
 * marks the item as owned in PlayerPrefs under its name.
 */
using UnityEngine;
using UnityEngine.UI;

public class MarketItem : MonoBehaviour {

	//Itens a inserir
	public Text name;
	public Text value;
	public Image icon;

	//Controll item
	public GameObject buttonBuy;
	public GameObject textBuy;

	//Configs base
	public int price;
	public GameObject marktScript;

	void Awake(){
		marktScript = GameObject.FindGameObjectWithTag ("GameController");
	}

	/// <summary>
	/// Runs after SetConfig, because Instantiate runs Awake immediately but Start later, so the
	/// name used as the ownership key is already set.
	/// </summary>
	void Start(){
	
		if (PlayerPrefs.HasKey (name.text) == true) {
		
			buttonBuy.SetActive (false);
			textBuy.SetActive (true);
		
		} else {
		
			buttonBuy.SetActive (true);
			textBuy.SetActive (false);
		
		}

	}

	public void SetConfig(string nome, Sprite ico, int valu){
	
		name.text = nome;
		icon.sprite = ico;
		value.text = "R$ " + valu.ToString ();
		price = valu;
	
	}

	public void BuyItem(){
	
		if (marktScript.GetComponent<Marketplace> ().moedas >= price) {

			marktScript.GetComponent<Marketplace> ().moedas -= price;
			// The key and the value are both the item name; only the key's presence is checked.
			PlayerPrefs.SetString (name.text, name.text);
			buttonBuy.SetActive (false);
			textBuy.SetActive (true);
			marktScript.GetComponent<Marketplace> ().EnableFormComprado ();
			
		}else{
			
			marktScript.GetComponent<Marketplace> ().EnableFormPoucoDinheiro ();

		}
	
	}

	
}
