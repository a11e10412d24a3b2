/*
 * Spreads NbPhotoEtale photo instances around this object and reveals them at random times. Awake
 * creates them inactive, at evenly stepped yaw angles jittered by RandomRotationGeneration. Each
 * OnEnable hides them again, resets the shared texture pool and starts one coroutine per photo.
 * Each coroutine waits a random delay, then activates its photo and randomizes its rotation,
 * translation and texture.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Vuforia;

public class moteurPhoto : MonoBehaviour
{
	public int NbPhotoEtale;
	public GameObject MyPhotoPrefab;
	public List<Photo> MyPhotoList=new List<Photo>();
	public float minTrans;
	public float maxTrans;
	public Vector3 PhotoScale=Vector3.one;
	public float RandomRotationGeneration=20;
	public float AnimDelayMax=4;
	public List<Texture2D> AllPhotoTextureList=new List<Texture2D>();
	public float espaceVerticalEntrePhoto=0.01f;
	public float DegreeRandom=45;

	void Awake ()
	{
		AllPhotoTextureList = ini.AllPhotoTextureListIni;
		// These are copied into static Photo fields, so they apply to every Photo instance.
		Photo.espaceVertEntrePhoto = espaceVerticalEntrePhoto;
		Photo.RandomDegree = DegreeRandom;



		for (int i=0; i<NbPhotoEtale; i++) {
			// 360 / NbPhotoEtale is integer division: 7 photos give a step of 51 degrees, not
			// 51.43.
			Quaternion PhotoRotation = Quaternion.Euler (0, 360 / NbPhotoEtale * i + UnityEngine.Random.Range(-RandomRotationGeneration,RandomRotationGeneration), 0);
			GameObject newPhoto = Instantiate (MyPhotoPrefab, Vector3.zero, PhotoRotation);
			newPhoto.transform.parent = transform;
			Photo myPhoto = new Photo (newPhoto);
			myPhoto.rescalePhoto (PhotoScale);
			myPhoto.PhotoRoot.SetActive (false);
	

			MyPhotoList.Add (myPhoto);

		}

	}

void OnEnable(){
		Photo.RestAllPhotoTexture (AllPhotoTextureList);

		foreach (Photo myPhoto in MyPhotoList) {
			myPhoto.PhotoRoot.SetActive (false);
			StartCoroutine (DelayPhoto (myPhoto));
		}
	}

	public IEnumerator DelayPhoto (Photo myPhoto)
	{
		float RandomVal = UnityEngine.Random.Range (0, AnimDelayMax);
		yield return new WaitForSeconds (RandomVal);
		myPhoto.PhotoRoot.SetActive (true);
		myPhoto.randomRotPhoto ();
		// The third argument grows with the delay, from 0 up to espaceVerticalEntrePhoto when the
		// wait reaches AnimDelayMax.
		myPhoto.randomPhotoTrans (minTrans, maxTrans,RandomVal/AnimDelayMax*espaceVerticalEntrePhoto);
		myPhoto.AssignTexture ();

	}

	void Update ()
	{

	}

}
