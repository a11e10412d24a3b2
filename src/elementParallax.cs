using UnityEngine;

public class elementParallax {
    // public variables
    public static int TotalElement { get; set; }
    /// <summary>
    /// Depth step between layers; a higher ID sits closer to the card.
    /// </summary>
    public static float espaceEntreCalque { get; set; }

    // protected variables
    // composants du calque
    public GameObject GO { get; set; }

    public Vector3 iniLocalPos { get; set; }
    public Vector3 iniLocalScale { get; set; }

    // 0 == premier element ajoute (le + proche de la carte photo
    public int ID { get; set; }

    //constructeur
    public elementParallax(GameObject currentGO, int myID)
    {
        GO = currentGO;
        ID = myID;
        iniLocalPos = currentGO.transform.localPosition;
        iniLocalScale = currentGO.transform.localScale;
    }

    public void calculTransform(GameObject cameraPosLocal)
    {
        // on applicque la position
        calculPosition(cameraPosLocal);
        // on applique le scale
        calculScale(cameraPosLocal);

    }

    public void calculPosition(GameObject cameraPosLocal)
    {
        // calcul deplacement en fonction de la position du spectateur
        Vector3 _newPos = new Vector3();
        // gestion des x
        _newPos.x = (iniLocalPos.x - cameraPosLocal.transform.localPosition.x) * cameraPosLocal.transform.localPosition.z / (cameraPosLocal.transform.localPosition.z - iniLocalPos.z) + cameraPosLocal.transform.localPosition.x;
        // gestion des y
        _newPos.y = (iniLocalPos.y - cameraPosLocal.transform.localPosition.y) * cameraPosLocal.transform.localPosition.z / (cameraPosLocal.transform.localPosition.z - iniLocalPos.z) + cameraPosLocal.transform.localPosition.y;
        // gestion des z
        _newPos.z = espaceEntreCalque * (TotalElement - ID);

        // on applique la nouvelle position locale
        GO.transform.localPosition = _newPos;
    }

    public void calculScale(GameObject cameraPosLocal)
    {
        // calcul du scale en fonction de la position du spectateur
        Vector3 _newscale = new Vector3();
        // gestion des x
        _newscale.x = iniLocalScale.x * cameraPosLocal.transform.localPosition.z / (cameraPosLocal.transform.localPosition.z - iniLocalPos.z);
        // gestion des y
        _newscale.y = iniLocalScale.y * cameraPosLocal.transform.localPosition.z / (cameraPosLocal.transform.localPosition.z - iniLocalPos.z);
        // gestion des z
        _newscale.z = iniLocalScale.z;

        // on applique le nouveau scale local
        GO.transform.localScale = _newscale;
    }
}
