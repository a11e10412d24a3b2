// L'exemple fait la part de l'hôte : il construit en code la scène de l'application, comme la
// scène de l'éditeur (objets inactifs, champs posés, puis activés comme au chargement), et la
// joue sur des commandes. La caméra n'existe pas : `found` et `lost` rapportent la cible.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

/// <summary>
/// Keeps every object made through Add by name, plus the camera and the components that Run drives
/// directly.
/// </summary>
public class Scene
{
    /// <summary>
    /// Add stores each new object here under its name, so a repeated name would replace the earlier
    /// entry. Looking up a name never added throws KeyNotFoundException, which the command loop
    /// prints.
    /// </summary>
    public readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
    public GameObject ARCamera;
    public AppliMoteur appli;
    public ImageTargetBehaviour target;
    public accueil home;
    /// <summary>
    /// It starts at the origin, where the target lies. Null means empty space, which Aim turns into
    /// looking straight up.
    /// </summary>
    Vector3? aimPoint = Vector3.zero;

    public GameObject this[string name] => objects[name];

    /// <summary>
    /// Player.Clear empties the global object list and resets time, so a new build does not sit
    /// beside an old one. Two fixed steps (0.04 s / 0.02 s rounds to 2) give each component its
    /// Start before the first command.
    /// </summary>
    public static Scene Build()
    {
        Player.Clear();
        var scene = new Scene();
        scene.Construct();
        // les premières images : les Start, l'interface, et la cible pas encore trouvée
        Player.Run(2 * Player.FixedStep);
        return scene;
    }

    // une racine est bâtie inactive ; un enfant prend sa pose locale
    GameObject Add(string name, GameObject parent, float x = 0, float y = 0, float z = 0, float size = 1, float pitch = 0)
    {
        var go = new GameObject(name);
        if (parent == null) go.SetActive(false);
        else go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        go.transform.localRotation = Quaternion.Euler(pitch, 0, 0);
        go.transform.localScale = Vector3.one * size;
        return objects[name] = go;
    }

    // un quad, à plat sous un parent droit
    GameObject Quad(string name, GameObject parent, float x, float y, float z, float size, bool collider, float pitch = 90)
    {
        GameObject go = Add(name, parent, x, y, z, size, pitch);
        go.AddComponent<Renderer>();
        if (collider) go.AddComponent<Collider>();
        return go;
    }

    /// <summary>
    /// A two-key ramp from (0, 0) to (time, value); with this stub's curve, Linear(2, 0.02f) gives
    /// 0.01 at t = 1 and holds 0.02 from t = 2 on.
    /// </summary>
    static AnimationCurve Linear(float time, float value) => new AnimationCurve(new Keyframe(0, 0), new Keyframe(time, value));

    /// <summary>
    /// Writes a non-public instance field through reflection. With these flags GetField sees no
    /// public fields, so the name must be a non-public field of the component's runtime type.
    /// </summary>
    static void Serialized(object component, string field, object value) =>
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);

    /// <summary>
    /// Fills every field while the roots are still off and activates the roots last. That way each
    /// Awake and OnEnable sees its fields already set, as when a saved scene loads.
    /// </summary>
    void Construct()
    {
        ARCamera = Add("ARCamera", null, 0, 1, 0);
        ARCamera.AddComponent<Camera>();
        ARCamera.AddComponent<ComponentFactoryStarterBehaviour>();
        // With the aim point at the origin and the camera at (0, 1, 0), the camera starts looking
        // straight down at the target.
        Aim();

        GameObject cible = Add("ImageTarget", null);
        target = cible.AddComponent<ImageTargetBehaviour>();
        target.TrackableName = "oeuvre";
        cible.AddComponent<DefaultTrackableEventHandler>();
        GameObject sonde = Add("Sonde", cible, pitch: 90);
        sonde.AddComponent<Renderer>();

        // les PI en grille sur l'œuvre ; le centre reste libre
        GameObject piRoot = Add("PointsOfInterest", cible);
        string[] names = { "Photos", "Papillons", "Lettres", "Eclate", "Parallaxe", "MorphTexture", "MorphMot", "TimeMorph", "Fondu", "Video" };
        var anims = new Dictionary<string, GameObject>();
        for (int i = 0; i < names.Length; i++)
        {
            // Columns sit at x = -0.36, -0.12, 0.12, 0.36 and rows at z = 0.3, 0, -0.3. For
            // example, i = 5 (MorphTexture) lands at (-0.12, 0, 0), and the last row holds only
            // Fondu and Video.
            GameObject pi = Add("PI_" + names[i], piRoot, -0.36f + 0.24f * (i % 4), 0, 0.3f - 0.3f * (i / 4));
            var poi = pi.AddComponent<pointsOfInterest>();
            poi.PIzone = Quad("Zone_" + names[i], pi, 0, 0, 0, 0.2f, true);
            poi.PIcalque = Quad("Calque_" + names[i], pi, 0, 0.002f, 0, 0.2f, false);
            poi.PIanimation = anims[names[i]] = Add(names[i], pi);
            poi.PIanimation.SetActive(false);
        }

        // photos : un prefab hors de la scène, copié par moteurPhoto
        GameObject prefab = Add("Photo", null);
        Quad("photo_mesh", Add("photo", Add("Photo_translate", prefab)), 0, 0, 0, 1, false);
        var photos = anims["Photos"].AddComponent<moteurPhoto>();
        photos.NbPhotoEtale = 6;
        photos.MyPhotoPrefab = prefab;
        photos.minTrans = 0.05f;
        photos.maxTrans = 0.15f;
        photos.PhotoScale = Vector3.one * 0.08f;
        photos.AnimDelayMax = 2;

        // papillons, chacun avec ses deux ailes, et l'émetteur sous eux
        GameObject papillons = anims["Papillons"];
        var butterflies = papillons.AddComponent<ButterflyEngine>();
        GameObject root = Add("Butterflies", papillons);
        for (int i = 0; i < 4; i++)
        {
            GameObject b = Add("Butterfly_" + i, root, 0.04f * i - 0.06f, 0.02f + 0.03f * i, 0);
            // The index suffix keeps every wing's key in objects distinct.
            Quad("butterfly_wing_X_L." + i, b, -0.01f, 0, 0, 0.02f, false);
            Quad("butterfly_wing_X_R." + i, b, 0.01f, 0, 0, 0.02f, false);
        }
        butterflies.ButterflysRoot = root.transform;
        butterflies.EmitterDirection = Add("Emitter", papillons, 0, -0.1f, 0).transform;
        butterflies.FlyPosFactor = 2;
        butterflies.FlyPosOffset = 1;
        butterflies.TransitionTime = 3;
        butterflies.FlyDelay = 2;
        butterflies.modulateTransition = Linear(1, 1);

        // lettres : deux titres de mots de lettres
        GameObject lettres = anims["Lettres"];
        var letters = lettres.AddComponent<lettresMoteur>();
        letters.SphereLetttreCenter = Add("Sphere", lettres, 0, 0.3f, 0).transform;
        string[][] titles = { new[] { "UN", "ART" }, new[] { "LA", "VUE" } };
        // Select passes the index t, giving Titre_0 and Titre_1. ToArray runs the lambda at once,
        // so the titles exist before the roots are activated.
        letters.TitreGOListe = titles.Select((words, t) =>
        {
            GameObject title = Add("Titre_" + t, lettres, 0, 0.01f, 0);
            for (int w = 0; w < words.Length; w++)
            {
                // Words start at x = -0.1 and step 0.15, and letters step 0.04. A letter's name
                // holds its title, word and letter index plus the character, e.g. Lettre_010_A for
                // the A of ART.
                GameObject word = Add($"Mot_{t}{w}", title, 0.15f * w - 0.1f);
                for (int k = 0; k < words[w].Length; k++) Quad($"Lettre_{t}{w}{k}_{words[w][k]}", word, 0.04f * k, 0, 0, 0.03f, false);
            }
            return title.transform;
        }).ToArray();
        letters.SphereRandomRayon = 0.1f;
        letters.LetterMoveInDuration = letters.LetterWaitDuration = letters.LetterMoveOutDuration = 1;
        letters.RandomDelayMot = 0.5f;
        letters.amortiAnimation = Linear(1, 1);

        // éclaté : son -Z local monte vers la caméra
        GameObject eclate = anims["Eclate"];
        eclate.transform.localRotation = Quaternion.Euler(90, 0, 0);
        var eclat = eclate.AddComponent<moteurEclate>();
        for (int i = 0; i < 4; i++) Quad("Element_" + i, eclate, 0, 0, 0, 0.15f, false, 0);
        eclat.CamerAr = ARCamera;
        eclat.FacteurEcarte = 0.1f;
        eclat.MyAnimationCurve = Linear(2, 0.02f);
        eclat.AwayCurve = Linear(3, 1);

        // parallaxe : son Z local monte vers la caméra ; les plans ont chacun leur profondeur
        GameObject parallaxe = anims["Parallaxe"];
        parallaxe.transform.localRotation = Quaternion.Euler(-90, 0, 0);
        var plax = parallaxe.AddComponent<moteurPhotoParallax>();
        plax.MyCamera = ARCamera;
        plax.CameraCst = Add("CameraCst", parallaxe);
        // PI_Parallaxe is at (-0.36, 0, 0), and the -90° turn sends local +Z to world +Y. So this
        // marker sits at (-0.36, 1, 0), the camera's starting height.
        plax.PositionCameraIni = Add("PositionCameraIni", parallaxe, 0, 0, 1);
        // Plane i goes 0.05·(i + 1) along local -Z, which the turn points away from the camera, so
        // Plan_0 is nearest and Plan_2 deepest.
        plax.ElementsPlan = Enumerable.Range(0, 3).Select(i => Quad("Plan_" + i, parallaxe, 0.02f * i, 0, -0.05f * (i + 1), 0.2f, false, 0)).ToArray();
        plax.MaskRoot = Quad("Masque", parallaxe, 0, 0, 0, 0.2f, false, 0);

        // morph par la position visée, sur les textures de ini.iniTextureMorph
        GameObject morphGO = Quad("Morph", anims["MorphTexture"], 0, 0.005f, 0, 0.2f, true);
        var morph = morphGO.AddComponent<morph_texture>();
        morph.Camera = ARCamera;
        morph.TextureRessourceFolder = "Morph";
        // The markers sit 0.5 and 2 above the point, on either side of the camera's starting
        // height of 1.
        morph.NearLimit = Add("Near_Morph", anims["MorphTexture"], 0, 0.5f, 0);
        morph.FarLimit = Add("Far_Morph", anims["MorphTexture"], 0, 2, 0);
        morph.Distribution = Linear(1, 1);
        Serialized(morph, "typeMorph", morph_texture.TypeMorph.Left_To_Right);

        // morph par la distance, sur les textures de ini.iniTextureMot
        GameObject motGO = Quad("Mot", anims["MorphMot"], 0, 0.005f, 0, 0.2f, true);
        var mot = motGO.AddComponent<morph_texture1>();
        mot.Camera = ARCamera;
        mot.TextureRessourceFolder = "Mot";
        mot.NearLimit = Add("Near_Mot", anims["MorphMot"], 0, 0.5f, 0);
        mot.FarLimit = Add("Far_Mot", anims["MorphMot"], 0, 2, 0);
        mot.Distribution = Linear(1, 1);
        Serialized(mot, "typeMorph", morph_texture1.TypeMorph.Distance);

        var timeMorph = Quad("TimeQuad", anims["TimeMorph"], 0, 0.005f, 0, 0.2f, false).AddComponent<timeMorphTexture>();
        timeMorph.TextureRessourceFolder = "Morph";
        timeMorph.fadeTime = 1;

        GameObject fonduGO = Quad("FonduQuad", anims["Fondu"], 0, 0.005f, 0, 0.2f, false);
        fonduGO.GetComponent<Renderer>().material.mainTexture = new Texture2D(8, 8) { name = "fondu" };
        var fondu = fonduGO.AddComponent<fadeByDistance>();
        fondu.Camera = ARCamera;
        fondu.alpha0nearDistance = 0.5f;
        fondu.alpha1Distance = 1;
        fondu.alpha0farDistance = 2;
        // An empty curve, for which this stub's Evaluate returns 0 at every time.
        fondu.alphaCurveDistance = new AnimationCurve();

        anims["Video"].AddComponent<video>();

        GameObject moteur = Add("AppliMoteur", null);
        appli = moteur.AddComponent<AppliMoteur>();
        appli.titreOeuvre = "L'oeuvre";
        appli.titrePasDetecte = "Visez l'oeuvre";
        appli.ARCamera = ARCamera.GetComponent<Camera>();
        appli.PointIntersetRootGO = piRoot;
        appli.OeuvreSonde.Add(sonde);

        // l'interface, cachée jusqu'au Start d'AppliMoteur
        GameObject canvas = Add("Canvas", null);
        GameObject titre = Add("Titre", canvas);
        titre.AddComponent<Text>();
        titre.AddComponent<setTitre>().AppliMoteurGO = moteur;
        GameObject icone = Add("Icone", canvas);
        icone.AddComponent<Image>();
        var icones = icone.AddComponent<setIcones>();
        icones.AppliMoteurGO = moteur;
        icones.ImageOeuvreNonDetecte = new Sprite { name = "icone_oeuvre_non_detecte" };
        icones.ImageOeuvreDetecte = new Sprite { name = "icone_oeuvre_detecte" };
        icones.ImageZoneSurvole = new Sprite { name = "icone_zone_survole" };
        GameObject decompte = Add("Decompte", canvas);
        decompte.AddComponent<Image>();
        decompte.AddComponent<SurvolDecompte>().AppliMoteurGO = moteur;
        GameObject credits = Add("Credits", canvas);
        credits.AddComponent<Image>();
        credits.AddComponent<Button>();
        credits.AddComponent<creditBtVisibility>().AppliMoteur = moteur;
        appli.UIelements = new[] { titre, icone, decompte, credits };
        // Activating the Canvas root later does not wake a child whose own flag is off.
        foreach (GameObject ui in appli.UIelements) ui.SetActive(false);

        home = Add("Accueil", null).AddComponent<accueil>();
        home.UrlNews = "https://example.org/actualites";
        home.UrlQna = "https://example.org/questions-reponses";
        Add("ini", null).AddComponent<ini>();
        Add("ExitAndroid", null).AddComponent<ExitAndroid>();

        // le chargement : les racines de la scène s'activent, le prefab reste un asset
        foreach (GameObject go in objects.Values.Where(o => o.transform.parent == null && o != prefab).ToList()) go.SetActive(true);
    }

    /// <summary>
    /// Points the camera's +Z from its current position toward the aim point, or along world up
    /// when there is none. Every command that moves the camera or changes the aim calls this.
    /// </summary>
    void Aim() => ARCamera.transform.rotation = Quaternion.LookRotation(aimPoint.HasValue ? aimPoint.Value - ARCamera.transform.position : Vector3.up);

    /// <summary>
    /// Picks a case from the first word, with guards on the word count; a blank line hits the null
    /// case. Numbers use the invariant culture, so 0.5 parses in any locale. A bad number, object
    /// name or key name throws an exception that the command loop prints.
    /// </summary>
    public string Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        switch (w.FirstOrDefault())
        {
            case null: return "";
            case "found":
                target.ReportStatus(TrackableBehaviour.Status.TRACKED);
                return "the camera finds the artwork";
            case "lost":
                target.ReportStatus(TrackableBehaviour.Status.NOT_FOUND);
                return "the camera loses the artwork";
            // This case must come before the general aim case, which would otherwise look up an
            // object named none.
            case "aim" when w.Length == 2 && w[1] == "none":
                aimPoint = null;
                Aim();
                return "aiming at empty space";
            case "aim" when w.Length == 2 || w.Length == 4:
                Transform t = this[w[1]].transform;
                // U and V (0..1 across the object) are shifted around its centre, then scaled and
                // turned like the object. For example, aim Zone_Photos 1 0.5 gives 0.5 × 0.2 = 0.1
                // along x, so the camera aims at (-0.26, 0, 0.3).
                Vector3 uv = w.Length == 4 ? new Vector3(F(2) - 0.5f, F(3) - 0.5f, 0) : Vector3.zero;
                aimPoint = t.position + t.rotation * Vector3.Scale(t.lossyScale, uv);
                Aim();
                return "aiming at " + aimPoint;
            case "camera" when w.Length == 4:
                ARCamera.transform.position = new Vector3(F(1), F(2), F(3));
                Aim();
                return "camera at " + ARCamera.transform.position;
            case "wait" when w.Length == 2:
                // Player.Run rounds to whole 0.02 s steps, so wait 1 plays 50 steps and a wait
                // under 0.01 s plays none.
                Player.Run(F(1));
                return $"time {Time.time:F2} s";
            case "key" when w.Length == 2:
                Player.Hold(Enum.Parse<KeyCode>(w[1]));
                return "held " + w[1];
            case "click" when w.Length == 2 && w[1] == "news":
                home.lanceNews();
                return "clicked news";
            case "click" when w.Length == 2 && w[1] == "qna":
                home.lanceQna();
                return "clicked Q&A";
            case "show": return Show();
            case "dump" when w.Length == 2: return Dump(this[w[1]].transform, "");
            default: return "unknown command: " + line;
        }
    }

    static string Shown(Behaviour b) => b.gameObject.activeInHierarchy && b.enabled ? "shown" : "hidden";
    static string Names(IEnumerable<GameObject> gos) => string.Join(", ", gos.Select(g => g.name).DefaultIfEmpty("none"));

    /// <summary>
    /// Inactive points are included, so hidden ones are still checked. PIs shown tests each point's
    /// own flag, while calques and animations test activeInHierarchy, which also depends on every
    /// parent.
    /// </summary>
    string Show()
    {
        Image icon = this["Icone"].GetComponent<Image>(), count = this["Decompte"].GetComponent<Image>();
        pointsOfInterest[] pis = appli.PointIntersetRootGO.GetComponentsInChildren<pointsOfInterest>(true);
        return new StringBuilder()
            .AppendLine("status: " + appli.appliStatutCurrent)
            .AppendLine("title: " + this["Titre"].GetComponent<Text>().text)
            .AppendLine($"icon: {icon.sprite?.name ?? "none"} ({Shown(icon)})")
            .AppendLine($"countdown: {count.sprite?.name ?? "none"} ({Shown(count)})")
            .AppendLine("credits button: " + Shown(this["Credits"].GetComponent<Image>()))
            .AppendLine("selected PI: " + Names(pis.Where(p => p.Selectionne).Select(p => p.gameObject)))
            .AppendLine("PIs shown: " + Names(pis.Where(p => p.gameObject.activeSelf).Select(p => p.gameObject)))
            .AppendLine("calques shown: " + Names(pis.Where(p => p.PIcalque.activeInHierarchy).Select(p => p.PIcalque)))
            .Append("animations shown: " + Names(pis.Where(p => p.PIanimation.activeInHierarchy).Select(p => p.PIanimation)))
            .ToString();
    }

    /// <summary>
    /// Writes one line per object, with its children after it indented two more spaces. The texture
    /// part appears only when there is a Renderer with a main texture; for a Texture2D it adds the
    /// first pixel's alpha.
    /// </summary>
    static string Dump(Transform t, string indent)
    {
        Renderer r = t.GetComponent<Renderer>();
        Texture tex = r?.material.mainTexture;
        string line = $"{indent}{t.name} {(t.gameObject.activeSelf ? "active" : "inactive")} pos {t.position} scale {t.lossyScale}"
            + (tex == null ? "" : " texture " + tex.name + (tex is Texture2D t2 ? $" alpha {t2.GetPixels()[0].a:F2}" : ""));
        return string.Join("\n", t.Cast<Transform>().Select(c => Dump(c, indent + "  ")).Prepend(line));
    }
}
