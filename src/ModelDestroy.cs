/*
 * Moves the object along its local x axis at speed units per second in the chosen direction, and
 * removes it timeDestroy seconds after its first frame.
 */
using UnityEngine;

public class ModelDestroy : MonoBehaviour {

	public enum dir{
		right,
		left
	}

	public float timeDestroy;
	public float speed;
	public dir direcao;

	void Update(){

		switch (direcao) {

		case dir.right:

			this.transform.Translate (1 * Time.deltaTime * speed, 0, 0);

			break;

		case dir.left:

			this.transform.Translate (-1 * Time.deltaTime * speed, 0, 0);

			break;

		} 

		Destroy (gameObject, timeDestroy);

	}

}
