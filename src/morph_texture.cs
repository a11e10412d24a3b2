using UnityEngine;

public class morph_texture : MonoBehaviour {
    public int indiceTexture;

    private Vector2 lastUV;
    public GameObject Camera;
    Texture2D[] TextureMorph;

    //selection du type de morphing

    public enum TypeMorph { Left_To_Right,Bottom_To_High,Distance  };

    [SerializeField]
    private TypeMorph typeMorph;
    //selection du fichier images
    public string TextureRessourceFolder;

    // Limite pour le calcul de distance
    public GameObject NearLimit;
    public GameObject FarLimit;

    //Courbe de distribution
    public AnimationCurve Distribution;

    // Use this for initialization
    void Start () {
        // Uses the shared textures loaded by ini; TextureRessourceFolder is not read here.
        TextureMorph = ini.iniTextureMorph;
    }
	
	// Update is called once per frame
	void Update ()
    {
        float indiceSelect = 0;

        if (typeMorph == TypeMorph.Left_To_Right)
        {
            //******************** 1er type : Métode par l'axe X
            //Récupération de l'UV point du renderer
            lastUV = GetUVvector();

            //Application de la courbe à la valeur UV
            indiceSelect = Distribution.Evaluate(lastUV.x);
        }

        else if (typeMorph == TypeMorph.Bottom_To_High) {
            //******************** 2ieme type : Métode par l'axe Y
            //Récupération de l'UV point du renderer
            lastUV = GetUVvector();

            //Application de la courbe à la valeur UV
            indiceSelect = Distribution.Evaluate(lastUV.y);
        }

        else if (typeMorph==TypeMorph.Distance) {
            //******************** 3ieme type : En fonction de la distance

            // Calcul de la distance Camera<->near limit
            float DistanceToNear = Vector3.Distance(NearLimit.transform.position, transform.position);

            // Calcul de la distance Camera<->far limit
            float DistanceToFar = Vector3.Distance(FarLimit.transform.position, transform.position);

            // Calcul de la distance Camera<->Point à afficher
            float DistanceToViewedPoint = Vector3.Distance(Camera.transform.position, transform.position);

            // Calcul du pourcentage pour le tableau de texture
            indiceSelect = (DistanceToViewedPoint - DistanceToNear)/(DistanceToFar-DistanceToNear);
        }

        // Limitation de l'indice
        indiceSelect = Mathf.Clamp(indiceSelect, 0, 0.999f);


        // calcul indice 
        //Le type tableCible de GetComponent array contient les textures du dossier donné
        indiceTexture = (int)System.Math.Floor(indiceSelect * TextureMorph.Length);

        // Application de la texture correspondant à l'indice calculé
        GetComponent<Renderer>().material.mainTexture = TextureMorph[indiceTexture];
    }

    Vector2 GetUVvector() {

        RaycastHit Hit;

        Ray CameraRay = new Ray(Camera.transform.position, Camera.transform.forward);

        // A miss or a hit on another object keeps the previous UV, so the texture holds steady
        // instead of jumping.
        if (Physics.Raycast(CameraRay, out Hit))
            if (Hit.transform == transform)
                //Si on regarde le renderer, on récupère l'UV point et on le renvoi
                return Hit.textureCoord;

        //Si on ne regarde pas le renderer, on évite un lag brutal !
        return lastUV;
    }
}
