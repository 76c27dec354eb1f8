/*
 * Places one copy of the text prefab at a randomly chosen spawn point each time SpawnOb is called.
 */
using UnityEngine;

public class SpwnSpecial : MonoBehaviour {

	public GameObject[] spawns;
	public GameObject text;

	public void SpawnOb(){
	
		Instantiate (text, spawns[Random.Range(0, spawns.Length)].transform.position, Quaternion.identity);
	
	}

}
