using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class ButterflyEngine : MonoBehaviour
{

	/// <summary>
	/// Awake sorts this list by height, and id follows that order, so the highest butterfly leaves
	/// first.
	/// </summary>
	public List<Butterfly> AllButterFly = new List<Butterfly>();
	public Transform ButterflysRoot;
	public Transform EmitterDirection;
	float animGlobalPercentage;
	public float FlyPosFactor;
	public float FlyPosOffset;
	public float DecelerateRandomPos = 10;
	public float TransitionTime;
	public float FlyDelay;

	public AnimationCurve modulateTransition;

	// Use this for initialization
	void Awake()
	{
		// on parcourt la liste des root parent GO
		foreach (Transform currentButterfly in ButterflysRoot.transform)
		{
			// on instantie un objet butterfly
			Butterfly newButterfly = new Butterfly(currentButterfly, EmitterDirection);
			// on remplie la liste des donnees
			AllButterFly.Add(newButterfly);
		}

		// on re-organise ordre des particules (du plus haut au plus bas
		AllButterFly = AllButterFly.OrderByDescending(butterfly => butterfly.PosOrigin.y).ToList();
		// Ids are handed out after sorting, so they run from 0 at the top to Count-1 at the
		// bottom.
		int i = 0;

		// on re-ordone les identifiants particules
		foreach (Butterfly butterfly in AllButterFly)
		{
			butterfly.id = i;
			i++;
		}

		// on remet au depart l'animation
		animGlobalPercentage = 0;
    }


    void OnEnable ()
    {
        foreach (Butterfly butterfly in AllButterFly)
        {
            // Awake runs before the first OnEnable, so the list is filled before Reset is first
            // called.
            butterfly.Reset();
        }

        // on remet au depart l'animation
        animGlobalPercentage = 0;
    }

	// Update is called once per frame
	void FixedUpdate()
	{
        // on previent les objets de l'interface utilisateur // pour que les particules soient adaptées
        Butterfly.flyAwayOffset = FlyPosOffset;
        Butterfly.DecelerateRandom = DecelerateRandomPos;
        Butterfly.flyAwayPosFactor = FlyPosFactor;
        Butterfly.TotalAnimDelay = FlyDelay;
        // Written every step, so adding butterflies at runtime changes the stagger spacing.
        Butterfly.nbButterfly = AllButterFly.Count;
        Butterfly.modulateTransition = modulateTransition;

        // Mode global animation
        animGlobalPercentage += Time.deltaTime / TransitionTime;
        // on borne l'intervalle (que l'animation en cours totale
        animGlobalPercentage = Mathf.Clamp01(animGlobalPercentage);

        // on parcourt la liste des butterflies, on relevant le percentage d'animation
        foreach (Butterfly butterfly in AllButterFly)
        {
            butterfly.Move(animGlobalPercentage);
        }
	}
}
