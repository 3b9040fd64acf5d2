/*
 * Unit checks of the game's small helpers, called directly without the host: hex colour parsing,
 * text-asset splitting, seeded shuffling and dice, weighted picks and the gradient mesh effect.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class NColorTests
{
    [Fact]
    public void HexToColorReadsEachPrefixAndAlpha()
    {
        // The prefix may be #, 0x or none; a missing alpha gives 255 and a trailing 40 gives 0x40
        // = 64.
        Color32 hash = NColor.hexToColor("#FF8000");
        Color32 zeroX = NColor.hexToColor("0xFF8000");
        Color32 alpha = NColor.hexToColor("FF800040");
        Assert.Equal((255, 128, 0, 255), (hash.r, hash.g, hash.b, hash.a));
        Assert.Equal((255, 128, 0, 255), (zeroX.r, zeroX.g, zeroX.b, zeroX.a));
        Assert.Equal((255, 128, 0, 64), (alpha.r, alpha.g, alpha.b, alpha.a));
    }
}

public class NFileTests
{
    [Fact]
    public void SplitsOnNewlinesAndKeepsAnEmptyLastEntry()
    {
        Assert.Equal(new[] { "a,b", "c,d", "" }, NFile.TextAssetToList(new TextAsset { text = "a,b\nc,d\n" }));
    }

    [Fact]
    public void ShuffleGivesAPermutationThatRepeatsForOneSeed()
    {
        var first = Enumerable.Range(0, 20).ToList();
        var second = Enumerable.Range(0, 20).ToList();
        // Reseeding NFile's generator with 7 before each shuffle makes the two orders equal, and
        // the sorted check shows nothing was lost or doubled.
        NFile.rng = new System.Random(7);
        NFile.Shuffle(first);
        NFile.rng = new System.Random(7);
        NFile.Shuffle(second);
        Assert.Equal(Enumerable.Range(0, 20), first.OrderBy(i => i));
        Assert.NotEqual(Enumerable.Range(0, 20), first);
        Assert.Equal(first, second);
    }
}

public class NDiceTests
{
    [Fact]
    public void SeededDrawsRepeatForOneSeed()
    {
        // SeededRange takes max as exclusive, so 0 and 6 give values from 0 to 5, and the same
        // seed repeats the same ten draws.
        NDice.SetListForSeed(42);
        var first = Enumerable.Range(0, 10).Select(i => NDice.SeededRange(0, 6)).ToList();
        NDice.SetListForSeed(42);
        Assert.Equal(first, Enumerable.Range(0, 10).Select(i => NDice.SeededRange(0, 6)));
        Assert.All(first, v => Assert.InRange(v, 0, 5));
    }
}

public class NRandomWeightTests
{
    [Fact]
    public void AZeroWeightIsNeverPicked()
    {
        // Seeding Unity's Random makes the 500 picks repeat; index 1 has weight 0 and must never
        // come up, while indexes 0 and 2, weights 2 and 3, must both appear.
        UnityEngine.Random.seed = 1;
        var picks = Enumerable.Range(0, 500).Select(i => NRandomWeight.GetRandomWeightedIndex(new[] { 2, 0, 3 })).ToList();
        Assert.DoesNotContain(1, picks);
        Assert.Contains(0, picks);
        Assert.Contains(2, picks);
    }
}

public class GradientTests
{
    [Fact]
    public void BlendsFromBottomToTop()
    {
        Gradient gradient = new GameObject("Gradient").AddComponent<Gradient>();
        var mesh = new VertexHelper();
        // Heights run from 0 to 100, so the bottom gets red 0, the top 255 and y = 50 half of 255,
        // 127.5, which comes out as 127; red equals blue on every vertex.
        foreach (float y in new[] { 0f, 100f, 100f, 0f, 50f })
            mesh.AddVert(new UIVertex { position = new Vector3(0, y, 0) });
        gradient.ModifyMesh(mesh);
        var colors = new List<UIVertex>();
        mesh.GetUIVertexStream(colors);
        Assert.Equal(new byte[] { 0, 255, 255, 0, 127 }, colors.Select(v => v.color.r));
        Assert.All(colors, v => Assert.Equal(v.color.r, v.color.b));
    }
}
