/*
 * Groups one word's letters. The constructor wraps each direct child of the given transform in a
 * lettre, and Play and Reset forward to every letter in child order.
 */
using UnityEngine;
using System.Collections.Generic;

public class mot  {

	public List<lettre> lettersList=new List<lettre>();
	public mot(Transform myTransform){
		
		rootGO=myTransform;
		DefineLetters ();
	}

	public Transform rootGO{ get; set; }

	public void DefineLetters ()
	{
		foreach (Transform letter in rootGO) {
			
			lettersList.Add (new lettre (letter));
		}

	}

	public	void Play ()
	{
		foreach (lettre currentLettre in lettersList) {
			
			currentLettre.Play ();			
		}

	}
	public	void Reset ()
	{
		foreach (lettre currentLettre in lettersList) {
			
			currentLettre.Reset ();			
		}

	}
}
