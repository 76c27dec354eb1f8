/*
 * Scrolls the renderer's main texture horizontally at speed offset units per second.
 */
using UnityEngine;

public class ModelTexMove : MonoBehaviour {

	public float ti;
	public float speed;

	void Update () {
	
		ti += Time.deltaTime * speed;
		GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", new Vector2 (ti, 0));

	}

}
