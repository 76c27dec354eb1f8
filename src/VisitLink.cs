/*
 * A button target that hands the link it receives to Application.OpenURL.
 */
using UnityEngine;

public class VisitLink : MonoBehaviour {

	public void OpenThisLink(string link){
	
		Application.OpenURL (link);
	
	}

}
