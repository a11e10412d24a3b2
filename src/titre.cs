/*
 * Builds a title from its root's direct children, one mot per child. Play gives each word a
 * coroutine that waits a random time up to the shared randomDelayMot before playing it. Reset
 * resets every word at once.
 */
using System.Collections;
using System;
using UnityEngine;
using System.Collections.Generic;


public class titre  {

	public List<mot> motsList = new List<mot>();
	public titre(Transform MyGOTitre){

		rootGO = MyGOTitre;
		DefineMots ();
	}

	public Transform rootGO{ get; set; }

	public static float randomDelayMot{get;set;}

	public void DefineMots ()
	{
		foreach (Transform t in rootGO) {

			motsList.Add (new mot (t));
		}
	}

	public	void Play ()
	{
		foreach (mot currentmot in motsList) {
			// The coroutines run on lettresMoteur.instance because this plain class cannot start
			// coroutines itself.
			lettresMoteur.instance.StartCoroutine(PlayCor(currentmot));
		}

	}

	public	IEnumerator PlayCor (mot currentMot)
	{
		yield return new WaitForSeconds( UnityEngine.Random.Range(0,randomDelayMot));
		currentMot.Play ();		

	}

	public	void Reset ()
	{
		foreach (mot currentmot in motsList) {
			
			currentmot.Reset ();			
		}

	}


}
