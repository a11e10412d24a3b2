using System.Collections.Generic;
using UnityEngine;

public class Photo {

    /// <summary>
    /// The source list is kept whole; only the copy is drained as photos take textures.
    /// </summary>
    public static List<Texture2D> AllPhotoTexture = new List<Texture2D>();
    public static List<Texture2D> AllPhotoTextureCopy = new List<Texture2D>();

    // les gamesObjects
    public GameObject PhotoRoot { get; set; }
    public GameObject PhotoTrans { get; set; }
    public GameObject PhotoRotLocal { get; set; }
    public GameObject PhotoMesh { get; set; }
    // les variables statics utilisees
    public static float espaceVertEntrePhoto { get; set; }
    /// <summary>
    /// Spread in degrees on each side of 180 for the random yaw.
    /// </summary>
    public static float RandomDegree { get; set; }

    // constructeur
    public Photo(GameObject photoRoot)
    {
        PhotoRoot = photoRoot;
        GameObjAssign();
    }

    // fonctions
    public void GameObjAssign()
    {
        // on parcourt la liste des enfants
        foreach (Transform childTransform in PhotoRoot.transform)
        {
            // on cherche l element de translation
            if (childTransform.name == "Photo_translate")
            {
                // Looks for a fixed child chain Photo_translate, then photo, then photo_mesh; a
                // missing name leaves that property null.
                PhotoTrans = childTransform.gameObject;
                // puis on cherche l element de ratation locale
                foreach (Transform childRotLocalTransform in PhotoTrans.transform)
                {
                    // on cherche l element de translation
                    if (childRotLocalTransform.name == "photo")
                    {
                        PhotoRotLocal = childRotLocalTransform.gameObject;
                        // et record la mesh
                        // puis on cherche l element de ratation locale
                        foreach (Transform photoMeshTransform in PhotoRotLocal.transform)
                        {
                            // on cherche l element de translation
                            if (photoMeshTransform.name == "photo_mesh")
                            {
                                PhotoMesh = photoMeshTransform.gameObject;
                            }
                        }
                    }
                }

            }
        }
    }

    public void rescalePhoto(Vector3 ScaleVect)
    {
        PhotoRotLocal.transform.localScale = ScaleVect;
    }

    public void randomRotPhoto()
    {
        // on applique la randomisee a la rotation
        // la car it is ok because it tape in the local gameobject
        PhotoRotLocal.transform.rotation = Quaternion.Euler(0, Random.Range(180 - RandomDegree, 180 + RandomDegree), 0);
    }
	
	public void randomPhotoTrans (float min, float max, float yPos)
	{
		PhotoTrans.transform.localPosition = new Vector3 (Random.Range (min,max), yPos, 0);
	}

    public void AssignTexture()
    {
        // on choisit une texture aléatoire
        int randomPhotoTexture = Random.Range(0, AllPhotoTextureCopy.Count);
        // on l'associe a la photo
        PhotoMesh.GetComponent<Renderer>().material.mainTexture = AllPhotoTextureCopy[randomPhotoTexture];
        // on supprime la texture en cours de la liste
        AllPhotoTextureCopy.Remove(AllPhotoTextureCopy[randomPhotoTexture]);
    }

    public static void RestAllPhotoTexture(List<Texture2D> ListPhotoTexture)
    {
        // on rejoue tout les éléments
        AllPhotoTextureCopy = CloneList(ListPhotoTexture);
    }

    public static List<Texture2D> CloneList(List<Texture2D> SourceList)
    {
        List<Texture2D> clonedList = new List<Texture2D>();
        foreach (Texture2D item in SourceList)
        {
            clonedList.Add(item);
        }
        return clonedList;
    }
}
