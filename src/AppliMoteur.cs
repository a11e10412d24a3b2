using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
// Autorise le nommage de liste
// pour récupérer toutes les textures d'un filder
// pour les CoRoutines
public class AppliMoteur : MonoBehaviour
{
    // variables globales
    [Header("Titre")]    public string titreOeuvre;
    /// <summary>
    /// Holds the text for the state in which no artwork is detected.
    /// </summary>
    public string titrePasDetecte;
    [Header("Detection")]    public Camera ARCamera;
    [Header("Points Interest")]    public GameObject PointIntersetRootGO;
    [Header("UI elements")]    public GameObject[] UIelements;
    // variable entité
    [Header("Status")]
    [SerializeField]
    public AppliStatut appliStatutCurrent;
    /// <summary>
    /// Compared with appliStatutCurrent so the show and hide loops run once per state change, not
    /// every frame.
    /// </summary>
    public AppliStatut oldAppStatut;
    // variables prive
    [Header("Log")]    public float myTimer;
    public GameObject oldPI;
    public bool SondeDetecte;
    public List<GameObject> OeuvreSonde = new List<GameObject>();
    /// <summary>
    /// Seconds of steady aim on one PI before the state becomes PIanimation.
    /// </summary>
    [Header("Parametre")]    public float timeSurvolTrigger = 3;
    public List<GameObject> OeuvrePI = new List<GameObject>();

    /// <summary>
    /// NC is never assigned here, so a fresh component starts in NC until the first Update sets a
    /// real state.
    /// </summary>
    public enum AppliStatut { NC, OeuvreNonDetecte, OeuvreDetecte, PIsurvole, PIanimation}

    // Use this for initialization
    void Start()
    {
        // initi list des zone d interet
        foreach (Transform PIGO in PointIntersetRootGO.transform)
        {
            // Every direct child of PointIntersetRootGO must carry a pointsOfInterest component,
            // or the next line throws.
            OeuvrePI.Add(PIGO.gameObject);
            PIGO.gameObject.GetComponent<pointsOfInterest>().AppliMoteurGO = this.gameObject;
            // inititialisation timer
            myTimer = 0;

        }

        // on rend visible interface
        foreach (GameObject element in UIelements)
        {
            element.SetActive(true);
        }
    }



    // Update is called once per frame
    void Update()
    {
        // on parcourt la liste de détecteur
        foreach (GameObject OeuvreGO in OeuvreSonde)
        {
            // si une sonde est detectée, on passe le bool a vrai
            if (OeuvreGO.GetComponent<Renderer>().enabled)
            {
                // Breaking on the first visible probe keeps the flag true; without the break a
                // later hidden probe would set it back to false.
                SondeDetecte = true;
                break;
            }
            else
            {
                // With an empty OeuvreSonde list this line is never reached and SondeDetecte keeps
                // its last value.
                SondeDetecte = false;
            }
        }

        // gestion des activations de menus
        if (SondeDetecte)
        {
            // uniquement si pas en mode animation
            if (appliStatutCurrent != AppliStatut.PIanimation)
            {
                // récupération position au centre de l ecran
                Ray ray = ARCamera.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));

                // gestion du raycast de detection pi
                RaycastHit hit;

                // on envoie le raycast de detection
                if (Physics.Raycast(ray, out hit))
                {
                    // pour chaque PI, on vérifie si le centre de l'ecran correspond
                    foreach (GameObject currentPI in OeuvrePI)
                    {
                        // si le tranform du PI détecté est identique a un des transforms
                        // (apres boucle pour les examiner 1 a 1)
                        if (hit.transform.gameObject == currentPI.GetComponent<pointsOfInterest>().PIzone)
                        {
                            // on increm if (de tmp une seconde pour l'etat survol
                            // si compteur en dessous de la limite sélection
                            if (myTimer < timeSurvolTrigger)
                            {
                                // on reset le compteur si c est un PI différent du précédent
                                if (currentPI == oldPI)
                                {
                                    // The timer only grows while the same PI stays under the
                                    // screen centre; with timeSurvolTrigger 3 that takes about
                                    // three seconds of steady aim.
                                    myTimer += Time.deltaTime;
                                }
                                else
                                {
                                    // Switching to another PI restarts the countdown from zero and
                                    // records the new PI.
                                    myTimer = 0;
                                    // modification du nouvel element d'interet detecté
                                    oldPI = currentPI;
                                }

                                // et on envoi la valeur d experience
                                appliStatutCurrent = AppliStatut.PIsurvole;
                            }
                            else
                            {

                                // on passe en status animation
                                appliStatutCurrent = AppliStatut.PIanimation;

                            }

                            // Stops at the matching PI so a later non-matching PI cannot overwrite
                            // PIsurvole with OeuvreDetecte.
                            break;
                        }
                        else
                        {
                            // on affiche que l oeuvre est détecté pour le moment
                            appliStatutCurrent = AppliStatut.OeuvreDetecte;

                        }

                    }
                }
                // et sinon on reset
                else
                {
                    // on affiche que l'oeuvre est détecté pour le moment
                    appliStatutCurrent = AppliStatut.OeuvreDetecte;
                    // The ray hit nothing, so the hover countdown and the remembered PI are
                    // cleared.
                    myTimer = 0;
                    // oldPI is compared by reference, so clearing it forces the next hovered PI to
                    // start its timer from zero.
                    oldPI = null;

                    // on vérifie que la sélection est términée
                    if (appliStatutCurrent != oldAppStatut)
                    {
                        // on affiche les PI
                        foreach (GameObject PIitem in OeuvrePI)
                        {
                            // on rend visible le point
                            PIitem.SetActive(true);
                        }
                        // et on met a jour old status
                        // on l'utilise pour ne faire les actions qu'une seule fois
                        oldAppStatut = appliStatutCurrent;
                    }
                }
            }



        }
        else
        {
            // on affiche qu'aucune œuvre n'est detectée
            appliStatutCurrent = AppliStatut.OeuvreNonDetecte;

            // on vérifie que le statut est différent
            if (appliStatutCurrent != oldAppStatut)
            {
                // on supprime les points d'interet
                foreach (GameObject pointInteret in OeuvrePI)
                {
                    // on retire le pit de la selection
                    pointInteret.GetComponent<pointsOfInterest>().Selectionne = false;
                    // on destroy pas, car autrement la sélection se termine
                    // on cache l'animation active s'il y en a une
                    pointInteret.GetComponent<pointsOfInterest>().PIanimation.SetActive(false);

                    // on rend invisible les points
                    pointInteret.SetActive(false);

                }
                // et on met a jour old status
                oldAppStatut = appliStatutCurrent;
                // retrait ancien PI detectée
                // sinon la page peut crasher
                oldPI = null;
                // et reset du compteur, sinon le PI suivant s'anime sans le délai de survol
                myTimer = 0;
            }
        }


    }

}
