using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ini : MonoBehaviour {
	public static List<Texture2D> AllPhotoTextureListIni = new List<Texture2D>();
	/// <summary>
	/// These arrays are filled in Start, so readers in their own Start may run first and see null.
	/// </summary>
	public static Texture2D[] iniTextureMorph;
    public static Texture2D[] iniTextureMot;
    // Use this for initialization
    void Start()
    {
        // on enregistre la liste des vignette photo
        Texture2D[] tmp2Dlist = System.Array.ConvertAll( 
            Resources.LoadAll("Photos", typeof(Texture2D)),
            o => (Texture2D)o);

        // Resources.LoadAll gives no set order, so photo order cannot be relied on.
        AllPhotoTextureListIni = tmp2Dlist.ToList();

		// on enregistre la liste des morph
		iniTextureMorph = Resources.LoadAll<Texture2D> ("Morph");

        // on enregistre la liste des iniTextureMot
        iniTextureMot = Resources.LoadAll<Texture2D>("Mot");


    }
}
