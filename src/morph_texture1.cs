/*
 * Swaps this object's main texture among the frames in ini.iniTextureMot using a 0 to 1 value
 * chosen by typeMorph. For the UV modes, a ray is cast along Camera's forward axis, and the U or V
 * coordinate where it hits this object is passed through Distribution. Distance mode instead
 * scales the camera's distance between the NearLimit and FarLimit distances.
 */
using System;
using UnityEngine;

public class morph_texture1 : MonoBehaviour
{
	public enum TypeMorph
	{
		Left_To_Right, Bottom_To_High, Distance
	}
	/// <summary>
	/// Last UV that was hit; it is reused when the ray misses, so the texture keeps its last frame.
	/// </summary>
	Vector2 lastUV;
	[SerializeField]
	TypeMorph typeMorph;
	public GameObject Camera;
	public int indiceTexture;
	public string TextureRessourceFolder;
	Texture2D[] TextureMorph;
	public GameObject NearLimit;
	public GameObject FarLimit;
	public AnimationCurve Distribution;

	// Use this for initialization
	void Start ()
	{
		TextureMorph = ini.iniTextureMot;
	}

	// Update is called once per frame
	void Update ()
	{
		float myLerp = 0;
		if (typeMorph == TypeMorph.Left_To_Right) {

			lastUV = GetUVvector ();
			myLerp = Distribution.Evaluate (lastUV.x);
				
		} else if (typeMorph == TypeMorph.Bottom_To_High) {
			
			lastUV = GetUVvector ();
			myLerp = Distribution.Evaluate (lastUV.y);
		} else if (typeMorph == TypeMorph.Distance) {
			
			float MinDistance = Vector3.Distance (NearLimit.transform.position, this.transform.position);
			float MaxDistance = Vector3.Distance (FarLimit.transform.position, this.transform.position);
			float currentDistance = Vector3.Distance (Camera.transform.position, this.transform.position);
			// Example: near 2, far 6 and camera 4 give 0.5; Distribution is not applied in this
			// mode.
			myLerp = (currentDistance - MinDistance) / (MaxDistance - MinDistance);

		}

		// The upper clamp keeps the index below Length: with 10 textures, 0.999 times 10 floors to
		// 9, while 1.0 would give 10.
		myLerp = Mathf.Clamp (myLerp, 0, 0.999f);
		indiceTexture = (int)Math.Floor (myLerp * TextureMorph.Length);

		GetComponent<Renderer> ().material.mainTexture = TextureMorph [indiceTexture];
	}

	Vector2 GetUVvector ()
	{

		RaycastHit myHit;

		if (Physics.Raycast (new Ray (Camera.transform.position, Camera.transform.forward), out myHit)) {

			if (myHit.transform == transform) {
				// Unity fills textureCoord only when the hit collider is a MeshCollider.
				return myHit.textureCoord;
			}
		
		}

		return lastUV;

	}
}
