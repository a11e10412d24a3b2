/*
 * Shows this point of interest's overlay and animation based on the AppliMoteur found on
 * AppliMoteurGO. When this GameObject is that engine's oldPI, PIsurvole shows PIcalque, and
 * PIanimation swaps PIcalque for PIanimation. Any other status hides both. When this GameObject is
 * not oldPI, both are hidden and Selectionne is false. Both objects start hidden from Awake.
 */
using UnityEngine;
using Vuforia;

	public class pointsOfInterest : MonoBehaviour
	{

	[Header ("Definition")]
	public GameObject PIzone;
	public GameObject PIcalque;
	public GameObject PIanimation;
	public GameObject AppliMoteurGO;

	[Header ("Status")]
	[SerializeField]
	public PIStatut appliStatutCurrent;

	[Header ("Log")]
	public bool Selectionne;


		public enum PIStatut
		{
		PInonSurvole,
		PIsurvole,
		PIanime
		}



		void Awake ()
		{
			PIcalque.SetActive (false);
			PIanimation.SetActive (false);
		}

		// Update is called once per frame
		void Update ()
		{

		// The engine component is fetched anew every frame and must exist on AppliMoteurGO.
		if (gameObject==AppliMoteurGO.GetComponent <AppliMoteur>().oldPI) {
			
			Selectionne = true;
				
	
			AppliMoteur AM = AppliMoteurGO.GetComponent <AppliMoteur> ();
		
			if (AM.appliStatutCurrent == AppliMoteur.AppliStatut.PIsurvole) {
				
				// The activeSelf checks skip SetActive calls when the state already matches.
				if (!PIcalque.activeSelf) {
					PIcalque.SetActive (true);
				}
				
				
			} else if (AM.appliStatutCurrent == AppliMoteur.AppliStatut.PIanimation) {

				if (PIcalque.activeSelf) {
					PIcalque.SetActive (false);
				}
				if (!PIanimation.activeSelf) {
					PIanimation.SetActive (true);
				}



			} else {
								Selectionne = false;
								if (PIcalque.activeSelf) {
										PIcalque.SetActive (false);
								}
						if(PIanimation.activeSelf){
							PIanimation.SetActive (false);
						}
						}		

		} else {

			Selectionne = false;
			
						if (PIcalque.activeSelf) {
								PIcalque.SetActive (false);
						}
					if(PIanimation.activeSelf){
						PIanimation.SetActive (false);
					}
			
					}




		
		}

	}
