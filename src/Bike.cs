using UnityEngine;

public class Bike : MonoBehaviour {

	public float speed;

	// Update is called once per frame
	void Update () {
		// Spins clockwise about Z at speed degrees per second, independent of frame rate.
		this.transform.Rotate (0, 0, -1 * Time.deltaTime * speed);
	}
}
