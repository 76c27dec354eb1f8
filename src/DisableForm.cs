/*
 * Hides the assigned form object whenever Disable is called.
 */
using UnityEngine;

public class DisableForm : MonoBehaviour {

	public GameObject form;

	public void Disable(){

		form.SetActive (false);
	
	}

}
