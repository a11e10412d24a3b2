// Survol et sélection d'un PI depuis le centre de l'écran.
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SelectionTests
{
    // l'œuvre trouvée, le centre de l'écran sur la zone du PI
    public static Scene Hover(string pi)
    {
        Scene s = Scene.Build();
        s.Run("found");
        s.Run("wait 0.1");
        s.Run("aim Zone_" + pi);
        return s;
    }

    // jusqu'à l'animation du PI, au-delà du décompte
    public static Scene Select(string pi)
    {
        Scene s = Hover(pi);
        // 3.2 seconds of hover go past the countdown; the state check makes every caller fail here
        // rather than later.
        s.Run("wait 3.2");
        Assert.Equal(AppliMoteur.AppliStatut.PIanimation, s.appli.appliStatutCurrent);
        return s;
    }

    [Fact]
    public void HoverThenSelection()
    {
        Scene s = Hover("Photos");
        s.Run("wait 1");
        Assert.Equal(AppliMoteur.AppliStatut.PIsurvole, s.appli.appliStatutCurrent);
        Assert.Same(s["PI_Photos"], s.appli.oldPI);
        Assert.True(s["Calque_Photos"].activeInHierarchy);
        Image countdown = s["Decompte"].GetComponent<Image>();
        Assert.True(countdown.enabled);
        Assert.Equal("Decompte_Viseur_1", countdown.sprite.name);
        Assert.Equal("icone_zone_survole", s["Icone"].GetComponent<Image>().sprite.name);

        // Together with the first second this makes 3.5 seconds of hover, past the countdown.
        s.Run("wait 2.5");
        Assert.Equal(AppliMoteur.AppliStatut.PIanimation, s.appli.appliStatutCurrent);
        Assert.True(s["Photos"].activeInHierarchy);
        Assert.False(s["Calque_Photos"].activeInHierarchy);
        Assert.False(s["Icone"].GetComponent<Image>().enabled);
        // Only the selected PI's animation becomes active; another PI's stays off.
        Assert.False(s["Papillons"].activeInHierarchy);
    }

    [Fact]
    public void AnotherPIRestartsTheCountdownAndEmptySpaceEndsTheHover()
    {
        Scene s = Hover("Photos");
        s.Run("wait 2");
        s.Run("aim Zone_Lettres");
        s.Run("wait 0.2");
        Assert.Same(s["PI_Lettres"], s.appli.oldPI);
        // The timer must count only the 0.2 seconds since the switch, not the 2 seconds spent on
        // Photos.
        Assert.InRange(s.appli.myTimer, 0.1f, 0.2f);
        Assert.False(s["Calque_Photos"].activeInHierarchy);
        Assert.True(s["Calque_Lettres"].activeInHierarchy);

        s.Run("aim none");
        s.Run("wait 0.1");
        // Aiming at empty space ends the hover without losing the artwork, and turns off the
        // overlay and the countdown.
        Assert.Equal(AppliMoteur.AppliStatut.OeuvreDetecte, s.appli.appliStatutCurrent);
        Assert.Null(s.appli.oldPI);
        Assert.False(s["Calque_Lettres"].activeInHierarchy);
        Assert.False(s["Decompte"].GetComponent<Image>().enabled);
    }

    [Fact]
    public void ArtworkLostDuringAnAnimationHidesIt()
    {
        Scene s = Select("Lettres");
        Assert.True(s["PI_Lettres"].GetComponent<pointsOfInterest>().Selectionne);
        s.Run("lost");
        s.Run("wait 0.1");
        // Losing the artwork while an animation plays deselects the PI, hides its animation and
        // forgets the hovered PI.
        Assert.False(s["PI_Lettres"].GetComponent<pointsOfInterest>().Selectionne);
        Assert.False(s["Lettres"].activeSelf);
        Assert.Null(s.appli.oldPI);
        // le décompte repart de zéro à la prochaine détection
        Assert.Equal(0, s.appli.myTimer);
    }
}
