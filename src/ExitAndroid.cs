using UnityEngine;

public class ExitAndroid : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		
		// GetKey is true on every frame the key is held, and Android's back button arrives as
		// Escape.
		if(Input.GetKey(KeyCode.Escape) )
		{
			Application.Quit();
			
		return;
	}

}
}//fin exitAdroid
