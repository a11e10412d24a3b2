// Les tâches de l'application, jouées sur la scène de l'exemple.
using System;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AppTests
{
    // ce que la scène écrit sur la console pendant l'action
    public static string Output(Action action)
    {
        // Console.Out is shared by the whole process; test parallelization is disabled for the
        // assembly so captures do not mix, and finally restores the writer even when the action
        // throws.
        TextWriter old = Console.Out;
        var sw = new StringWriter();
        Console.SetOut(sw);
        try { action(); }
        finally { Console.SetOut(old); }
        return sw.ToString();
    }

    /// <summary>
    /// Visibility is the Image component's enabled flag, not whether its object is active.
    /// </summary>
    static bool Shown(Scene s, string name) => s[name].GetComponent<Image>().enabled;

    [Fact]
    public void ArtworkFoundThenLost()
    {
        Scene s = Scene.Build();
        s.Run("found");
        s.Run("wait 0.5");
        Assert.Equal(AppliMoteur.AppliStatut.OeuvreDetecte, s.appli.appliStatutCurrent);
        Assert.All(s.appli.OeuvrePI, pi => Assert.True(pi.activeSelf));
        Assert.Equal("L'oeuvre", s["Titre"].GetComponent<Text>().text);
        Assert.False(Shown(s, "Credits"));
        Assert.Equal("icone_oeuvre_detecte", s["Icone"].GetComponent<Image>().sprite.name);

        s.Run("lost");
        s.Run("wait 0.5");
        Assert.Equal(AppliMoteur.AppliStatut.OeuvreNonDetecte, s.appli.appliStatutCurrent);
        Assert.All(s.appli.OeuvrePI, pi => Assert.False(pi.activeSelf));
        Assert.Equal("Visez l'oeuvre", s["Titre"].GetComponent<Text>().text);
        Assert.True(Shown(s, "Credits"));
        Assert.True(s["Credits"].GetComponent<Button>().enabled);
    }

    [Fact]
    public void NewsAndQnaOpenTheirUrls()
    {
        Scene s = Scene.Build();
        // Application.OpenURL here only logs the address, so the test looks for it in the captured
        // output.
        Assert.Contains("Application.OpenURL https://example.org/actualites", Output(() => s.Run("click news")));
        Assert.Contains("Application.OpenURL https://example.org/questions-reponses", Output(() => s.Run("click qna")));
    }

    [Fact]
    public void BackKeyQuits()
    {
        Scene s = Scene.Build();
        s.Run("wait 0.1");
        // Application.Quit only raises this static flag, which is what the test reads.
        Assert.False(Player.QuitRequested);
        s.Run("key Escape");
        Assert.True(Player.QuitRequested);
    }

    [Fact]
    public void FactoryStarterSetsTheComponentFactory()
    {
        // The factory is static and outlives a test, so it is cleared first to show that building
        // the scene sets it.
        BehaviourComponentFactory.Instance = null;
        Scene.Build();
        Assert.IsType<VuforiaBehaviourComponentFactory>(BehaviourComponentFactory.Instance);
    }
}
