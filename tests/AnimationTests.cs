// Les animations des PI, lancées par leur sélection.
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class AnimationTests
{
    /// <summary>
    /// Assertions compare texture names, so they identify the image a renderer shows rather than a
    /// particular texture instance.
    /// </summary>
    static string TextureOf(GameObject go) => go.GetComponent<Renderer>().material.mainTexture.name;

    [Fact]
    public void PhotosAppearEachWithItsOwnTexture()
    {
        Scene s = SelectionTests.Select("Photos");
        s.Run("wait 2");
        // Only active renderers are gathered, so the six counted are the photos shown after two
        // seconds.
        Renderer[] photos = s["Photos"].GetComponentsInChildren<Renderer>(false);
        Assert.Equal(6, photos.Length);
        // Six distinct textures and six distinct positions mean no two photos share an image or
        // sit at exactly the same point.
        Assert.Equal(6, photos.Select(r => r.material.mainTexture).Distinct().Count());
        Assert.Equal(6, photos.Select(r => r.transform.position).Distinct().Count());
    }

    [Fact]
    public void ButterfliesFlyAwayAndRestWhenReenabled()
    {
        Scene s = SelectionTests.Select("Papillons");
        s.Run("wait 3");
        var engine = s["Papillons"].GetComponent<ButterflyEngine>();
        Assert.Equal(4, engine.AllButterFly.Count);
        Assert.True(engine.AllButterFly[0].PosOrigin.y > engine.AllButterFly[3].PosOrigin.y);
        Assert.All(engine.AllButterFly, b =>
        {
            Assert.True(Vector3.Distance(b.PosOrigin, b.srt.position) > 0.1f);
            Assert.True(b.newAnimator.GetCurrentAnimatorStateInfo(0).IsName("fly"));
            // The first child of each butterfly's transform must be the left wing, so the order of
            // the model's hierarchy matters.
            Assert.Equal("butterfly_wing_X_L", b.srt.Cast<Transform>().First().name);
        });

        // Disabling and enabling again with no step in between must put every animator back in
        // rest.
        s["Papillons"].SetActive(false);
        s["Papillons"].SetActive(true);
        Assert.All(engine.AllButterFly, b => Assert.True(b.newAnimator.GetCurrentAnimatorStateInfo(0).IsName("rest")));
    }

    [Fact]
    public void LettersFlyInThenOutAndTheNextTitleFollows()
    {
        Scene s = SelectionTests.Hover("Lettres");
        Transform first = s["Lettre_000_U"].transform, next = s["Lettre_100_L"].transform;
        Vector3 firstHome = first.position, nextHome = next.position;
        float reached = 0, left = 0, nextReached = 0;
        // At most 700 steps, stopping once the next title's letter is home; a phase that never
        // happens keeps a time of zero, so the final assertion fails.
        for (int i = 0; i < 700 && nextReached == 0; i++)
        {
            Player.Step();
            if (reached == 0 && Vector3.Distance(first.position, firstHome) < 1e-4f) reached = Time.time;
            // Departure is only looked for after arrival, with a 0.05 margin, far above the 1e-4
            // used for arrival.
            if (reached > 0 && left == 0 && Vector3.Distance(first.position, firstHome) > 0.05f) left = Time.time;
            if (left > 0 && Vector3.Distance(next.position, nextHome) < 1e-4f) nextReached = Time.time;
        }
        Assert.True(reached > 0 && left > reached && nextReached > left);
    }

    [Fact]
    public void ExplodedViewSpreadsWithTimeAndHeightAndComesBack()
    {
        Scene s = SelectionTests.Select("Eclate");
        Transform element = s["Element_3"].transform;
        s.Run("wait 1");
        float spread = element.localPosition.magnitude;
        Assert.True(spread > 0.01f);
        s.Run("camera 0 2.5 0");
        s.Run("wait 1");
        // After the camera rises to height 2.5 and one more second passes, the spread must exceed
        // the earlier one by more than 0.01.
        Assert.True(element.localPosition.magnitude > spread + 0.01f);

        s.Run("lost");
        s.Run("wait 0.1");
        // Inactive renderers are included, so every element, shown or not, must be back exactly at
        // its local origin.
        Assert.All(s["Eclate"].GetComponentsInChildren<Renderer>(true), r => Assert.Equal(Vector3.zero, r.transform.localPosition));
    }

    [Fact]
    public void ParallaxLayersFollowTheCamera()
    {
        Scene s = SelectionTests.Select("Parallaxe");
        s.Run("wait 0.1");
        Vector3 before = s["Plan_2"].transform.position;
        s.Run("camera 0.5 1 0");
        s.Run("wait 0.1");
        Assert.True(s["Plan_2"].transform.position.x > before.x + 0.01f);
        Assert.True(Vector3.Distance(s["Plan_0"].transform.position, before) > 0.01f);
    }

    [Fact]
    public void MorphByPositionAndByDistance()
    {
        Scene s = SelectionTests.Select("MorphTexture");
        s.Run("aim Morph 0.1 0.5");
        s.Run("wait 0.1");
        // Aiming at u 0.1 then 0.9 of the quad picks the first then the fourth image; aiming at
        // nothing afterwards keeps the last one.
        Assert.Equal("morph_0", TextureOf(s["Morph"]));
        s.Run("aim Morph 0.9 0.5");
        s.Run("wait 0.1");
        Assert.Equal("morph_3", TextureOf(s["Morph"]));
        s.Run("aim none");
        s.Run("wait 0.1");
        Assert.Equal("morph_3", TextureOf(s["Morph"]));

        s = SelectionTests.Select("MorphMot");
        s.Run("wait 0.1");
        // For the word, the camera's distance chooses the image: mot_1 at the start, mot_3 once
        // the camera stands at height 3.
        Assert.Equal("mot_1", TextureOf(s["Mot"]));
        s.Run("camera 0 3 0");
        s.Run("wait 0.1");
        Assert.Equal("mot_3", TextureOf(s["Mot"]));
    }

    [Fact]
    public void TimeMorphStepsEachFadeTimeAndWraps()
    {
        Scene s = SelectionTests.Select("TimeMorph");
        var morph = s["TimeQuad"].GetComponent<timeMorphTexture>();
        while (morph.Timer < 1.5f) Player.Step();
        Assert.Equal("morph_1", TextureOf(s["TimeQuad"]));
        while (morph.Timer < 4.5f) Player.Step();
        Assert.Equal(0, morph.CurrentIndex);
        Assert.Equal("morph_0", TextureOf(s["TimeQuad"]));
    }

    [Fact]
    public void FadeFollowsTheCameraDistance()
    {
        Scene s = SelectionTests.Select("Fondu");
        Vector3 quad = s["FonduQuad"].transform.position;
        // Invariant formatting writes the numbers the same way in every culture; the camera stands
        // one unit above the quad.
        s.Run(FormattableString.Invariant($"camera {quad.x} {quad.y + 1} {quad.z}"));
        s.Run("wait 0.1");
        float Alpha() => ((Texture2D)s["FonduQuad"].GetComponent<Renderer>().material.mainTexture).GetPixels()[0].a;
        Assert.Equal(1, Alpha(), 3);
        s.Run("camera 0 3 0");
        s.Run("wait 0.1");
        Assert.Equal(0, Alpha(), 3);
    }

    [Fact]
    public void VideoPlaysOnSelection()
    {
        Scene s = SelectionTests.Hover("Video");
        // Handheld only logs this line when the video file exists under StreamingAssets next to
        // the test binaries.
        Assert.Contains("Handheld plays StreamingAssets/video/VIDEO_APPLI_BRUT_v2.mp4", AppTests.Output(() => s.Run("wait 3.2")));
    }
}
