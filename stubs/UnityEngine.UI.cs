// Stand-in du moteur Unity : UnityEngine.UI et UnityEngine.SceneManagement, réduits à ce
// qu'appellent les scripts de src/. Rien n'est dessiné. Ce n'est pas le moteur.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
    }

    public class Button : Behaviour { }

    public class Text : Behaviour
    {
        public string text { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    // AppliMoteur.cs nomme ce namespace sans s'en servir
    public static class SceneManager { }
}
