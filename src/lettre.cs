using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class lettre {

    public Transform rootGO { get; set; }
    public Vector3 iniPos { get; set; }
    public Quaternion iniRot { get; set; }

    public static float SphereRandomRayon { get; set; }
    public static Vector3 SphereRandomPos { get; set; }
    public Vector3 randomPos { get; set; }
    public Quaternion randomRot { get; set; }
    public float percentageAnim { get; set; }
    public static AnimationCurve AnimAmorti { get; set; }
    public Statut currentStatut { get; set; }
    public static float InMoveDuration { get; set; }
    public static float waitDuration { get; set; }
    public static float AwayMoveDuration { get; set; }

    /// <summary>
    /// Cycle: ini, moveInner, inner, wait, waitDone, moveAway, away, then back to ini.
    /// </summary>
    public enum Statut { ini, away, moveInner, inner, moveAway, waitDone, wait }
	
	// constructeur
	public lettre(Transform myTransform)
    {
        // on sauvegarde la transofmr
        rootGO = myTransform;
        // on sauvegarde la positions
        iniPos = myTransform.position;
        iniRot = myTransform.rotation;
        // on applique un randomize de la position
        randomPosition();
        // on se met dans le status "ini"
        currentStatut = Statut.ini;
    }

    public void randomPosition()
    {
        // on calcule une nouvelle position random en fonction des paramètres static
        randomPos = Random.insideUnitSphere * SphereRandomRayon + SphereRandomPos;
        // on applique
        rootGO.position = randomPos;
    }

    public void MoveInner(float speed)
    {
        // gestion percentage
        percentageAnim = Mathf.Clamp01(percentageAnim + Time.deltaTime / speed);
        // modulation
        float posPercentage = AnimAmorti.Evaluate(percentageAnim);

        // on bouge
        rootGO.position = Vector3.Lerp(randomPos, iniPos, posPercentage);

        // on update le status
        if (percentageAnim == 1)
        {
            currentStatut = Statut.inner;
        }
        else
        {
            currentStatut = Statut.moveInner;
        }

    }

    public void MoveAway(float speed)
    {
        // gestion percentage
        percentageAnim = Mathf.Clamp01(percentageAnim - Time.deltaTime / speed);
        // modulation
        float posPercentage = AnimAmorti.Evaluate(percentageAnim);

        // on bouge
        rootGO.position = Vector3.Lerp(randomPos, iniPos, posPercentage);

        // on update le status
        if (percentageAnim == 0)
        {
            currentStatut = Statut.away;
        }
        else
        {
            currentStatut = Statut.moveAway;
        }
    }

    /// <summary>
    /// Coroutines need a MonoBehaviour, so they run on the lettresMoteur instance, which must
    /// already be set.
    /// </summary>
    public void Play()
    {
        // on lance une coPlay (permet de récupérer l'instance car Lettre n est pas extends
        lettresMoteur.instance.StartCoroutine(PlayCor());

    }

    public IEnumerator PlayCor()
    {
        // on ouvre la boucle
        while (true)
        {
            // on teste l'etat
            if (currentStatut == Statut.ini)
            {
                // MoveInnerCor sets moveInner on its first step, so this branch starts only one
                // mover.
                lettresMoteur.instance.StartCoroutine(MoveInnerCor());
            }
            // on description
            if (currentStatut == Statut.inner)
            {
                // Wait switches to wait at once, so only one timer is started.
                lettresMoteur.instance.StartCoroutine(Wait());
            }

            if (currentStatut == Statut.waitDone)
            {
                lettresMoteur.instance.StartCoroutine(MoveAwayCor());
            }
            if (currentStatut == Statut.away)
            {
                // Goes back to ini so the next Play runs the full cycle again.
                currentStatut = Statut.ini;
                yield break;
            }

            // on lache la boucle
            yield return null;
        }
        // fin du lettre

    }

    public IEnumerator MoveInnerCor()
    {
        // on ouvre la boucle
        while (true)
        {
            // on dealeye le mouvement
            MoveInner(InMoveDuration);
            // on teste l'etat
            if (currentStatut == Statut.inner)
            {
                // on coupe le flux
                yield break;
            }
            // on lache la boucle
            yield return null;
        }

    }

    public IEnumerator Wait()
    {
        // on change l'état
        currentStatut = Statut.wait;
        // on dealeye le mouvement
        yield return new WaitForSeconds(waitDuration);
        // on change l'état
        currentStatut = Statut.waitDone;
    }

    public IEnumerator MoveAwayCor()
    {
        // on ouvre la boucle
        while (true)
        {
            // on dealeye le mouvement
            MoveAway(AwayMoveDuration);
            // on teste l'etat
            if (currentStatut == Statut.away)
            {
                // on coupe le flux
                yield break;
            }
            // on lache la boucle
            yield return null;
        }
    }

    /// <summary>
    /// Only the position is restored; the state, percentage and running coroutines are left as they
    /// are.
    /// </summary>
    public void Reset()
    {
        rootGO.position = iniPos;
    }

        // fin class lettre
}
