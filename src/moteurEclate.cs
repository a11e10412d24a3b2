/*
 * Animates an exploded view of this object's direct children. Each child slides along local -Z by
 * its ID times MyAnimationCurve at the elapsed time. It is also pushed in a random XY direction by
 * FacteurEcarte times AwayCurve of the camera's height above it. Each enable picks new directions,
 * and each disable resets the time and positions.
 */
using UnityEngine;
using System.Collections.Generic;

public class moteurEclate : MonoBehaviour
{

	public float TimeElapse;
	public AnimationCurve MyAnimationCurve;
	public float FacteurEcarte;
	public GameObject CamerAr;
	public AnimationCurve AwayCurve;
	public List<EclateElement> eclateElements=new List<EclateElement>();
	public float MultiPosIni=0.001f;
		
	void Awake(){
		foreach (Transform element in transform) {
			EclateElement myEclatEl = new EclateElement (element);
			eclateElements.Add (myEclatEl);
			}
	}

	void OnEnable(){



		foreach (EclateElement element in eclateElements) {

			element.randomRot=UnityEngine.Random.Range(0f,360f);
		}
	}

	void OnDisable(){

		TimeElapse = 0;
		foreach (EclateElement element in eclateElements) {
			// Children go to the curve's value at time zero, which is not necessarily the origin.
			element.Trans.localPosition=new Vector3(0,0,-element.ID*MyAnimationCurve.Evaluate(TimeElapse));
		}

	}

	void Update ()
	{

			TimeElapse += Time.deltaTime;
			foreach (EclateElement element in eclateElements) {
				// Rotating up around Z by randomRot gives a unit direction in the local XY plane.
				Vector3 eleRandom = Quaternion.Euler (0, 0, element.randomRot) * Vector3.up;
				float HauteurCamera = CamerAr.transform.position.y - element.Trans.position.y;

				 element.Trans.localPosition = new Vector3 (0, 0, -element.ID * MyAnimationCurve.Evaluate (TimeElapse)) + eleRandom * FacteurEcarte * AwayCurve.Evaluate(HauteurCamera);

			}

	}
}
