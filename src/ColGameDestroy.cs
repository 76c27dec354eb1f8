/*
 * Rewards the player when an object tagged "Dead" enters this trigger: adds 3 to 8 score and 2 to
 * 9 coins, then destroys the object.
 */
using UnityEngine;

public class ColGameDestroy : MonoBehaviour {

	public GameObject gc;

	void Awake(){
		
		gc = GameObject.FindGameObjectWithTag ("Script");

	}

	void OnTriggerEnter2D(Collider2D col){
		if (col.gameObject.tag == "Dead") {
			gc.GetComponent<GameController> ().AddTime ();
			gc.GetComponent<GameController> ().AddMoeda (Random.Range (2, 10));
			Destroy (col.gameObject);
		}
	}


}
