/*
 * Sets this GameObject's Text to the engine's titrePasDetecte while the status is
 * OeuvreNonDetecte, and to titreOeuvre otherwise. The text is rewritten only when the status
 * differs from oldAppStatut.
 */
using UnityEngine;
using UnityEngine.UI;

public class setTitre : MonoBehaviour
{
	[Header ("Definition")]
	public GameObject AppliMoteurGO;

	[Header ("Log")]
	public AppliMoteur.AppliStatut oldAppStatut;

	void Start ()
	{
	
	}

	void Update ()
	{

		// A title string that changes without a status change is not picked up.
		if (AppliMoteurGO.GetComponent<AppliMoteur> ().appliStatutCurrent != oldAppStatut) {

			Text UItext = GetComponent<Text> ();

			if (AppliMoteurGO.GetComponent<AppliMoteur> ().appliStatutCurrent == AppliMoteur.AppliStatut.OeuvreNonDetecte) {
				UItext.text = AppliMoteurGO.GetComponent<AppliMoteur> ().titrePasDetecte;
			} else {
				UItext.text = AppliMoteurGO.GetComponent<AppliMoteur> ().titreOeuvre;
			}



			oldAppStatut = AppliMoteurGO.GetComponent<AppliMoteur> ().appliStatutCurrent;
		}




			

	
	}
}
