using UnityEngine;
using UnityEngine.UI;

public class creditBtVisibility : MonoBehaviour {

	// l'appliMoteur
	public GameObject AppliMoteur;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// on vérifie le statut de l'appli-----------------------------
		if (this.AppliMoteur.GetComponent<AppliMoteur>().appliStatutCurrent == global::AppliMoteur.AppliStatut.OeuvreNonDetecte)
		{
			// on rend visible
			this.GetComponent<Image> ().enabled = true;
			// on active le bouton
			this.GetComponent<Button>().enabled = true;
		} else
		{
			// on rend invisible
			this.GetComponent<Image> ().enabled = false;
			// on desactive le bouton
			this.GetComponent<Button>().enabled = false;
		}
	
	}
}
// fin classe crebutbtvisib
