using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Shows a countdown sprite while the app is in the PI hover state.
/// </summary>
public class SurvolDecompte : MonoBehaviour
{
    // obj eye
    [Header("Definition")]    public GameObject AppliMoteurGO;
    [Header("Log")]    public Object[] textures;
    public float timeTrigger;
    public float currentTime;
    public int currentID;
    public bool dejaVisible;
    public Image currentImage;

    // Use this for initialization
    void Awake()
    {
        // chargement images
        textures = Resources.LoadAll("Decompte_Viseur", typeof(Sprite));

        // on recup le composant image du gameobject
        currentImage = GetComponent<Image>();
        // on rend invisible l'image
        currentImage.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        // on récupère le script de l'appli
        AppliMoteur appli = AppliMoteurGO.GetComponent<AppliMoteur>();

        // si en mode survol du PI
        if (appli.appliStatutCurrent == AppliMoteur.AppliStatut.PIsurvole)
        {
            // On prévient qu'on est deja passé par la
            // afin d'activer un seul feed de l'image visible
            if (dejaVisible == false)
            {
                // on rend visible l'image
                currentImage.enabled = true;
                dejaVisible = true;
            }

            // on récupère le time
            timeTrigger = appli.timeSurvolTrigger;
            currentTime = appli.myTimer;
            // on calcule l'ID de la texture en cours d'application
            currentID = Mathf.FloorToInt(currentTime * (textures.Length - 1) / timeTrigger);
            // on applique la texture a l'UI element
            Sprite newImage = textures[currentID] as Sprite;
            currentImage.sprite = newImage;

            // on remets l'opacité de l'image, si trop tard
            if (currentTime > timeTrigger)
            {
                // on rend invisible l'image
                currentImage.enabled = false;
            }
        }
        else
        {
            // on verifie si on n est pas au delà du trigger
            if (dejaVisible)
            {
                // on rend invisible l'image
                currentImage.enabled = false;
            }

            // Cleared every non-hover frame so the image shows again on the next hover.
            dejaVisible = false;
        }

    }
}
