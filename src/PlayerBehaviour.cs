/*
 * Handles the player's trigger contacts by tag: coins add score and coins, Dead objects end the
 * run through Morreu, and Special objects start a special item.
 */
using UnityEngine;

public class PlayerBehaviour : MonoBehaviour {

	//Script GameController
	public GameController gc;

	//Ano
	private int Ano;

	void OnTriggerEnter2D(Collider2D col){

		//Coletar moeda
		if (col.gameObject.tag == "Coin") {

			Destroy (col.gameObject);

			gc.saidaEffects.clip = gc.coinCollected;
			gc.saidaEffects.Play ();
			// The destroyed coin can still be read here because Destroy takes effect at the end of
			// the frame.
			Instantiate (gc.coinCollect, col.gameObject.transform.position, Quaternion.identity);
			gc.AddTime ();
			gc.AddMoeda (Random.Range (3, 6));

		}

		//Bater no model
		if (col.gameObject.tag == "Dead") {

			Destroy (col.gameObject);
			gc.Morreu ();

		}

		if (col.gameObject.tag == "Special") {

			gameObject.GetComponent<SpecialInventory> ().Acti ();
			gc.GetSpecial ();
			Destroy (col.gameObject);

		}

	}

}
