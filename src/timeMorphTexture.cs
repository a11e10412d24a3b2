/*
 * Cycles this object's main texture through every Texture2D loaded from the Resources folder
 * TextureRessourceFolder, moving one frame every fadeTime seconds and wrapping around.
 */
using UnityEngine;

public class timeMorphTexture : MonoBehaviour {

	public string TextureRessourceFolder;
	public Texture2D[] TextureMorph;
	public float fadeTime=3;
	public float Timer;
	public float TimeRatio;
	public int CurrentIndex;


	// Use this for initialization
	void Start () {
		TextureMorph=UnityEngine.Resources.LoadAll<Texture2D>(TextureRessourceFolder);

	}
	
	// Update is called once per frame
	void Update () {

		Timer += Time.deltaTime;
		TimeRatio = Timer / fadeTime;
		// Example: fadeTime 3 and Timer 7.5 give a ratio of 2.5 and index 2; with no textures
		// loaded the modulo throws.
		CurrentIndex = Mathf.FloorToInt( TimeRatio) % TextureMorph.Length;

		GetComponent<Renderer> ().material.mainTexture = TextureMorph [CurrentIndex];
	}
}
