using UnityEngine;

/// <summary>
/// One butterfly's saved start pose plus shared static settings written by ButterflyEngine every
/// FixedUpdate.
/// </summary>
public class Butterfly
{
    public Transform srt { get; set; }
    public Transform emitDirection { get; set; }
    /// <summary>
    /// The static members are shared by all butterflies, so only one ButterflyEngine's values hold
    /// at a time.
    /// </summary>
    public static float flyAwayPosFactor { get; set; }
    public static float flyAwayOffset { get; set; }
    public Vector3 PosOrigin { get; set; }
    public Quaternion RotOrigin { get; set; }
    public static float TotalAnimDelay { get; set; }
    public float transitionPercentage { get; set; }
    public float id { get; set; }
    public static float nbButterfly { get; set; }
    public static AnimationCurve modulateTransition { get; set; }
    public Vector3 NoiseIniVector { get; set; }
    public static float DecelerateRandom { get; set; }
    public Animator newAnimator { get; set; }
    public bool AlreadyAnim { get; set; }

    public Butterfly(Transform Srt, Transform EmitDirection)
    {
        // récupération des transforms
        srt = Srt;

        // sauvegarde position et rotation
        PosOrigin = Srt.position;
        RotOrigin = Srt.rotation;

        // toutes les butterfly sont en "attente",
        // les variables n'evoleronts pas jusqu'au déclenchement animation globale
        emitDirection = EmitDirection;
        transitionPercentage = 0;

        // A per-butterfly Perlin offset keeps butterflies from jittering in step.
        NoiseIniVector = new Vector3(Random.value, Random.value, Random.value);

        // on commence par renomer GO pour l'association fact du script
        RenameControl(Srt);

        // création animation
        newAnimator = srt.gameObject.AddComponent<Animator>();

        // on charge le controleur d'animation
        RuntimeAnimatorController NewController = Object.Instantiate(Resources.Load("butterFlyController", typeof(RuntimeAnimatorController))) as RuntimeAnimatorController;

        // on assigne le controlleur d'animation
        newAnimator.runtimeAnimatorController = NewController;

        // on dit que l'animation de flying n a pas commencée
        AlreadyAnim = false;
    }

    public void RenameControl(Transform root)
    {
        // on renome la racine
        root.name = "Butterfly_srt";
        // nouvel élement pour les ailes
        // il faut mettre un bool, car sinon on detecte deux fois le meme item
        foreach (Transform children in root)
        {
            // Both checks use StartsWith, so a child already renamed is still matched on a later
            // pass.
            bool leftwing = children.name.StartsWith("butterfly_wing_X_L");
            bool RightWing = children.name.StartsWith("butterfly_wing_X_R");
            if (leftwing)
            {
                // on renome element
                children.name = "butterfly_wing_X_L";
            }
            if (RightWing)
            {
                // on renome element
                children.name = "butterfly_wing_X_R";
            }

        }
    }

    public void Move(float globalPercentage)
    {
        // on borne globale
        float flyPercentage = Mathf.Clamp01((-TotalAnimDelay / nbButterfly) * id + globalPercentage * (TotalAnimDelay + 1));

        // modulation avec la courbe de tranistion
        float flyPercentageTransit = modulateTransition.Evaluate(flyPercentage);

        // lancement animation
        // il faut que la fonction ne soit executée qu une fois
        if (flyPercentage > 0 && AlreadyAnim == false)
        {
            // on lance le trigger
            newAnimator.SetTrigger("startfly");
            // The trigger fires once per run; Reset clears this flag so the next run can fire it
            // again.
            AlreadyAnim = true;
        }

        // ajout noise mouvement
        float mvtX = Mathf.PerlinNoise(Time.time / DecelerateRandom, NoiseIniVector.x) - 0.5f;
        float mvtY = Mathf.PerlinNoise(NoiseIniVector.y, Time.time / DecelerateRandom) - 0.5f;
        float mvtZ = Mathf.PerlinNoise(-Time.time / DecelerateRandom, NoiseIniVector.z) - 0.5f;

        Vector3 NoiseMvt = new Vector3(mvtX, mvtY, mvtZ);

        // interpole les positions
        this.srt.position = Vector3.Lerp(PosOrigin,
            // on part de la position dans la direction pour s envoler + posOffset
            PosOrigin + (PosOrigin - emitDirection.position).normalized * (PosOrigin.y * flyAwayPosFactor + flyAwayOffset) + NoiseMvt
            , flyPercentageTransit);

    }

    /// <summary>
    /// A butterfly that never reached the fly state gets no ini trigger; only the flag is cleared.
    /// </summary>
    public void Reset()
    {
        // debug
        Debug.Log(newAnimator.GetCurrentAnimatorStateInfo(0).shortNameHash);

        // si l'animation est déjà en cours (caractérisée par le nom de l'etat fly dans l'antimateur"
        if (newAnimator.GetCurrentAnimatorStateInfo(0).IsName("fly"))
        {
            // on lace trigger ini (sinon ca se bug
            newAnimator.SetTrigger("ini");
        }

        AlreadyAnim = false;
    }
}
