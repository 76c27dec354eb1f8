using UnityEngine;

public class DisableForm : MonoBehaviour {

	public GameObject form;

	/// <summary>
	/// Hides the referenced form.
	/// </summary>
	public void Disable(){

		form.SetActive (false);
	
	}

}
public class VisitLink : MonoBehaviour {

	public void OpenThisLink(string link){
	
		Application.OpenURL (link);
	
	}

}
