/*
 * Each time it is enabled, plays a movie full screen that input cancels.
 */
using UnityEngine;

public class video : MonoBehaviour {

	void OnEnable () {

		print ("toto");
		Handheld.PlayFullScreenMovie ("video/VIDEO_APPLI_BRUT_v2.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
	}
	

}
