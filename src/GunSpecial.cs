/*
 * Fires one bullet from the spawn point every 0.2 seconds while enabled, about five per second.
 */
using UnityEngine;

public class GunSpecial : MonoBehaviour {

	public GameObject bullet;
	public GameObject spawn;
	private float cronometro;

	void Update(){

		cronometro += Time.deltaTime;	

		if (cronometro >= 0.2) {

			cronometro = 0;

			Instantiate (bullet, spawn.transform.position, Quaternion.identity);
		
		}
	}

}
