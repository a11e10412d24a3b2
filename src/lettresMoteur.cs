using System.Collections.Generic;
using UnityEngine;

public class lettresMoteur : MonoBehaviour {

	// les variables
	public List<titre> TitreList = new List<titre>();
	public Transform[] TitreGOListe;
	public Transform SphereLetttreCenter;
	public float SphereRandomRayon = 0.5f;
	public float LetterMoveInDuration = 4f;
	public float LetterWaitDuration = 4f;
	public float LetterMoveOutDuration = 4f;
    /// <summary>
    /// Passed to titre as randomDelayMot.
    /// </summary>
    public float RandomDelayMot = 4f; // on utilise le delay mot pour contrôler les lettre érasées
    public float delayTitre = 4f;
	public static lettresMoteur instance;
	public AnimationCurve amortiAnimation;
	private int oldTitreID;


	// Use this for initialization

		void Start () {
		

	}

	/// <summary>
	/// The lettre statics must be set before the titre objects are built, since the letter
	/// constructor uses them for its random start.
	/// </summary>
	void OnEnable() {
    // on associe l'instance
    instance = this;
		// on previent la lettre de la courbe a utiliser
		lettre.AnimAmorti = amortiAnimation;
        // on previent la lettre du rayon utilisé
        lettre.SphereRandomRayon = SphereRandomRayon;
		// on previent la lettre du point de départ de la sphere
        lettre.SphereRandomPos = SphereLetttreCenter.position;
		// prevenir lettre
		lettre.InMoveDuration = LetterMoveInDuration;
		lettre.waitDuration = LetterWaitDuration;
		lettre.AwayMoveDuration = LetterMoveOutDuration;
		// on previent le titre de la propagatation d'animation
		titre.randomDelayMot = RandomDelayMot;

		// on remplie la liste des titres
		TitreList = new List<titre>();
		// The title list is rebuilt on each enable, so letter start positions are picked again.
		foreach (Transform TitreGO in TitreGOListe) {
			TitreList.Add(new titre (TitreGO	));
		}

		// on lance le timer de défilement des titres
		InvokeRepeating("playTitres", 0, delayTitre);

	}


	/// <summary>
	/// CancelInvoke stops new titles, but coroutines already running on this component are not
	/// cancelled here.
	/// </summary>
	void OnDisable() {
		// on coupe le timer
				CancelInvoke("playTitres");
				// on reset tous les titres
				foreach (titre TitreItem in TitreList) {
						TitreItem.Reset();
		}
	}
	
	// on joue le titre suivant
	void playTitres () {

		// on joue le titre de la lsite
		TitreList[oldTitreID].Play();

		// Moves through the titles in turn and wraps to 0; an empty TitreList throws on the line
		// above.
		oldTitreID++;

		// on reset si supérieur a la liste
		if (oldTitreID > TitreList.Count - 1) {
			oldTitreID = 0;
		}
	}
}
