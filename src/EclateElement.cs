using UnityEngine;

public class EclateElement {
    public Vector3 posOrigin { get; set; }
    public Transform Trans { get; set; }
    /// <summary>
    /// This counter is static and never reset, so IDs keep climbing across every set built in the
    /// session.
    /// </summary>
    public static int TotalElement { get; set; }
    public int ID { get; set; }
    public float randomRot { get; set; }

    public EclateElement(Transform myTransform)
    {
        // sauvegarde trasnsform dans la liste
        Trans = myTransform;
        // on ajoute un ID
        ID = TotalElement;
        // et on augment le compteur total
        TotalElement++;
    }
}
