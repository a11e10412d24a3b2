/*
 * Each frame copies MyCamera's world position onto CameraCst, and every elementParallax built from
 * ElementsPlan recomputes its transform from CameraCst. Start wraps each plane with its array
 * index and sets the shared layer spacing and TotalElement. It also puts MaskRoot at a local Z
 * equal to the plane count times the spacing.
 */
using UnityEngine;
using System.Collections.Generic;

public class moteurPhotoParallax : MonoBehaviour {

	public GameObject MyCamera;
	public GameObject CameraCst;
	public GameObject PositionCameraIni;
	public GameObject[] ElementsPlan;
	public GameObject MaskRoot;
	public List<elementParallax> ElementsParalaxList=new List<elementParallax>();
	public float EspaceEntreCalques=0.001f;

	void Start(){
		elementParallax.espaceEntreCalque = EspaceEntreCalques;
		int tindex = 0;
		foreach (GameObject element_t in ElementsPlan) {

			elementParallax elePlax = new elementParallax (element_t, tindex);
			ElementsParalaxList.Add (elePlax);
			tindex++;
		}

		// TotalElement is the highest index: 4 planes give 3.
		elementParallax.TotalElement = tindex - 1;

		MaskRoot.transform.localPosition = new Vector3 (0, 0, tindex * EspaceEntreCalques);
	}
	
	// Update is called once per frame
	void Update () {
		CameraPosConstrain (MyCamera,CameraCst);

		foreach (elementParallax element in ElementsParalaxList) {

			element.calculTransform (CameraCst);

		}
	}

	void CameraPosConstrain (GameObject MyCam, GameObject MyCameraCst)
	{
		// Only position is copied; CameraCst keeps its own rotation.
		MyCameraCst.transform.position = MyCam.transform.position;
	}
}
