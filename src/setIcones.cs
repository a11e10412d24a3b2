/*
 * Keeps the Image on this GameObject in step with the AppliMoteur status. It is hidden during
 * PIanimation; otherwise it is shown with the sprite for OeuvreNonDetecte, OeuvreDetecte or
 * PIsurvole. The image changes only when the status differs from oldAppStatut, which then records
 * the new status.
 */
using UnityEngine;
using UnityEngine.UI;

public class setIcones : MonoBehaviour
{
	[Header ("Definition")]
	public GameObject AppliMoteurGO;
	public Sprite ImageOeuvreNonDetecte;
	public Sprite ImageOeuvreDetecte;
	public Sprite ImageZoneSurvole;

	[Header ("Log")]
	public AppliMoteur.AppliStatut oldAppStatut;

	void Start ()
	{
	
	}

	void Update ()
	{

		if (AppliMoteurGO.GetComponent<AppliMoteur> ().appliStatutCurrent != oldAppStatut) {

			Image UIimage = GetComponent<Image> ();

			if (AppliMoteurGO.GetComponent<AppliMoteur> ().appliStatutCurrent == AppliMoteur.AppliStatut.PIanimation) {
				UIimage.enabled = false;
			} else {
				// Any other status keeps whatever sprite was shown before.
				UIimage.enabled = true;
				if (AppliMoteurGO.GetComponent<AppliMoteur> ().appliStatutCurrent == AppliMoteur.AppliStatut.OeuvreNonDetecte) {
					UIimage.sprite = ImageOeuvreNonDetecte;
				}
				if (AppliMoteurGO.GetComponent<AppliMoteur> ().appliStatutCurrent == AppliMoteur.AppliStatut.OeuvreDetecte) {
					UIimage.sprite = ImageOeuvreDetecte;
				}
				if (AppliMoteurGO.GetComponent<AppliMoteur> ().appliStatutCurrent == AppliMoteur.AppliStatut.PIsurvole) {
					UIimage.sprite = ImageZoneSurvole;
				}
			}
			oldAppStatut = AppliMoteurGO.GetComponent<AppliMoteur> ().appliStatutCurrent;
		}
	}
}
