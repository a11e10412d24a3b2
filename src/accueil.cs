using UnityEngine;

public class accueil : MonoBehaviour {

    public string UrlNews;
    public string UrlQna;
	
    // bouton de lancement
	public void lanceNews()
    {
        // sans fonction prédéfinie, on peut ouvrir une page web ou un exe win
        Application.OpenURL(UrlNews);
    }
    public void lanceQna()
    {
        // sans fonction prédéfinie, on peut ouvrir une page web ou un exe win
        Debug.Log("open url = "+UrlQna);
        // An empty or malformed URL is passed straight to the platform unchecked.
        Application.OpenURL(UrlQna);
    }


}
