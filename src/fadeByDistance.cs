using UnityEngine;

public class fadeByDistance : MonoBehaviour
{

    private Texture2D CurrentTexture;
    private Texture2D OldTexture;

    // référence a la cam
    public GameObject Camera;
    public float customAlpha;
    public float distanceToCamera;
    // les valeurs dans la courbe
    public float alpha0nearDistance;
    public float alpha1Distance;
    public float alpha0farDistance;

    public AnimationCurve alphaCurveDistance;

    // Use this for initialization
    void Start()
    {
        // la deuxieme ne change pas de nom
        OldTexture = Instantiate(GetComponent<Renderer>().material.mainTexture) as Texture2D;
        CurrentTexture = Instantiate(GetComponent<Renderer>().material.mainTexture) as Texture2D;
        GetComponent<Renderer>().material.mainTexture = CurrentTexture;

        // on initialise la courbe par distane
        alphaCurveDistance.AddKey(new Keyframe(alpha0nearDistance, 0f));
        alphaCurveDistance.AddKey(new Keyframe(alpha1Distance, 1f));
        alphaCurveDistance.AddKey(new Keyframe(alpha0farDistance, 0f));

    }

    // Update is called once per frame
    void Update()
    {
        // The alpha uses the distance from the previous frame because the distance is updated
        // after it.
        customAlpha = alphaCurveDistance.Evaluate(distanceToCamera);
        distanceToCamera = Vector3.Distance(transform.position, Camera.transform.position);
        // on the fly change of the alpha (avoid repeating instanciation)
        Color[] pixels = OldTexture.GetPixels();
        for (int i = 0; i < pixels.Length; i++)
            pixels[i] = new Color(pixels[i].r, pixels[i].g, pixels[i].b, pixels[i].a * customAlpha);
        CurrentTexture.SetPixels(pixels);
        CurrentTexture.Apply();
    }
}
