/*
 * End-to-end checks of the colour puzzle: each test opens the first level through Play's Game,
 * drives the host with tap, wait and quit commands, and reads single objects off the last printed
 * screen with Shown. Tiles asks the live scene for right or wrong tiles that are still visible, so
 * tests tap tiles by name without knowing where they sit. Saved settings persist across Restart,
 * so several tests read state after a quit and a fresh start. Objects with repeated names are
 * addressed as Name, Name#1, Name#2 and so on.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelListTests : Play
{
    [Fact]
    public void UnlocksUpToMaxIndexAndOpensTheTappedLevel()
    {
        Game();
        Do("tap Skip");
        Do("tap Next");
        Do("tap Skip");
        string list = Restart();
        // The level list has eight rows, one per level.
        Assert.Equal(8, Regex.Matches(list, @"^Level\(Clone\)", RegexOptions.Multiline).Count);
        // Two skips finish levels 0 and 1, so after the restart MaxLevel shows 2: rows 0 to 2 take
        // a tap and row 3 is locked, while the two finished rows show the full picture and the
        // others its first stage, as ocean-0.
        Assert.Equal("\"2\"", Shown(list, "MaxLevel"));
        Assert.Equal(new[] { "sunset", "forest", "ocean-0", "candy-0" }, new[] { "Picture", "Picture#1", "Picture#2", "Picture#3" }.Select(p => Shown(list, p)));
        Assert.Equal(new[] { "tap", "tap", "tap", "locked" }, new[] { "Level(Clone)", "Level(Clone)#1", "Level(Clone)#2", "Level(Clone)#3" }.Select(p => Shown(list, p)));
        // A locked row refuses the tap and the host says so.
        Assert.Contains("can't tap Level(Clone)#3", Do("tap Level(Clone)#3"));
        string game = Do("tap Level(Clone)#1");
        Assert.Equal("\"1\"", Shown(game, "Level"));
        Assert.Equal("forest-0", Shown(game, "Picture0"));
    }
}

public class LevelStartTests : Play
{
    [Fact]
    public void StartsWithFiveHeartsTwoHintsTwoSkipsAndTheLevelsColours()
    {
        string game = Game();
        // A level starts with 5 hearts, 2 hints and 2 skips; Picture1 is still hidden and three
        // frames wait in the empty grey #808080.
        Assert.Equal(new[] { "\"5\"", "\"2\"", "\"2\"" }, new[] { Shown(game, "Heart"), Shown(game, "HintCount"), Shown(game, "SkipCount") });
        Assert.Equal("sunset-0", Shown(game, "Picture0"));
        Assert.Equal("#FFFFFF hidden", Shown(game, "Picture1"));
        Assert.Equal(3, Regex.Matches(game, @"^Frame\(Clone\)(#\d)?: #808080$", RegexOptions.Multiline).Count);
        // Each of the level's three colours is expected on at least one tile that takes a tap.
        Assert.All(new[] { "FF6000", "FFC000", "8000A0" }, c => Assert.Matches(@"Tile\d+: #" + c + ", tap", game));
        // Opening a level also logs a banner ad and a local notification, and the heart panel
        // stays closed at full hearts.
        Assert.Contains("[admob] banner", game);
        Assert.Contains("[local notification]", game);
        Assert.Null(Shown(game, "HeartPanelTitle"));
    }
}

public class RightTapTests : Play
{
    [Fact]
    public void FillsTheFramesInOrderAndEndsTheLevel()
    {
        Game();
        // A right tap fills only the first frame and uncovers Picture1 at a stage from 1 to 3; the
        // answer word stays hidden until the level ends.
        string screen = Do("tap " + Tiles(true)[0]);
        Assert.DoesNotContain("#808080", Shown(screen, "Frame(Clone)"));
        Assert.Equal("#808080", Shown(screen, "Frame(Clone)#1"));
        Assert.Matches("^sunset-[123]$", Shown(screen, "Picture1"));
        Assert.Null(Shown(screen, "Answer"));
        // Solving shows the word and the full picture as Picture5, plays the win sound and leaves
        // no tile that takes a tap; the current index and the highest reached both move to 1.
        screen = Solve();
        Assert.Equal("\"SUNSET\"", Shown(screen, "Answer"));
        Assert.Equal("sunset", Shown(screen, "Picture5"));
        Assert.Contains("[sound] win", screen);
        Assert.DoesNotMatch(@"Tile\d+: .*, tap", screen);
        Assert.Equal("\"Next\", tap", Shown(screen, "Next"));
        Assert.Equal("\"Slove 6 more puzzle  for free hint!\"", Shown(screen, "EndText"));
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("currentQuestionIndex"), PlayerPrefs.GetInt("maxIndex")));

        // Seven solved levels earn a free hint: after the first the text counts 6 more, and once
        // levels 1 to 6 are solved too, hint and skip counts both rise from 2 to 3.
        for (int level = 1; level < 7; level++)
        {
            Do("tap Next");
            screen = Solve();
        }
        Assert.Equal("\"You get free hint!\"", Shown(screen, "EndText"));
        Assert.Equal(new[] { "\"3\"", "\"3\"" }, new[] { Shown(screen, "HintCount"), Shown(screen, "SkipCount") });
    }
}

public class WrongTapTests : Play
{
    [Fact]
    public void CostsHeartsAndAtZeroShowsTheHeartPanelUntilAFreeHeart()
    {
        Game();
        // A wrong tap costs one heart, 5 to 4; 8 wrong tiles are still visible after it, and four
        // more wrong taps take the hearts to 0.
        string screen = Do("tap " + Tiles(false)[0]);
        Assert.Equal("\"4\"", Shown(screen, "Heart"));
        Assert.Equal(8, Tiles(false).Count);
        foreach (string tile in Tiles(false).Take(4))
            screen = Do("tap " + tile);
        Assert.Equal("\"0\"", Shown(screen, "Heart"));
        Assert.Equal("\"Out of hearts\"", Shown(screen, "HeartPanelTitle"));
        // At 0 hearts the panel counts about five seconds to the next free heart, 00:05 or 00:04
        // once a second has passed.
        Assert.Matches("\"00:0[45]\"", Shown(screen, "RefillFreeHeartTime"));
        // A right tap with no hearts opens the promotion or the shop instead of filling a frame.
        screen = Do("tap " + Tiles(true)[0]);
        Assert.True(Shown(screen, "PromotionText") != null || Shown(screen, "ShopText") != null);
        Assert.Equal("#808080", Shown(screen, "Frame(Clone)"));
        Do("tap PromotionClose");
        Do("tap ShopClose");

        // Waiting past the five seconds refills one heart and closes the heart panel.
        screen = Do("wait 5.5");
        Assert.Equal("\"1\"", Shown(screen, "Heart"));
        Assert.Null(Shown(screen, "HeartPanelTitle"));
        // After a second run to 0 hearts and another wait, the next wrong tap is expected to bring
        // up the promotion panel.
        Do("tap " + Tiles(false)[0]);
        Do("wait 5.5");
        screen = Do("tap " + Tiles(false)[0]);
        Assert.NotNull(Shown(screen, "PromotionText"));
    }
}

public class HintAndSkipTests : Play
{
    [Fact]
    public void HintHidesWrongTilesAndSkipEndsTheLevelUntilNoneAreLeft()
    {
        Game();
        // One hint leaves 5 wrong and all 3 right tiles visible, and HintCount drops from 2 to 1.
        string screen = Do("tap Hint");
        Assert.Equal(5, Tiles(false).Count);
        Assert.Equal(3, Tiles(true).Count);
        Assert.Equal("\"1\"", Shown(screen, "HintCount"));
        Do("tap Hint");
        // The third hint, with none left, opens the shop and the count stays at 0.
        screen = Do("tap Hint");
        Assert.Equal("\"0\"", Shown(screen, "HintCount"));
        Assert.NotNull(Shown(screen, "ShopText"));
        Do("tap ShopClose");

        // A skip spends one of the two skips and ends the level at once: the answer is shown and
        // no grey frame is left.
        screen = Do("tap Skip");
        Assert.Equal("\"1\"", Shown(screen, "SkipCount"));
        Assert.Equal("\"SUNSET\"", Shown(screen, "Answer"));
        Assert.DoesNotContain("#808080", screen);
        Do("tap Next");
        Do("tap Skip");
        Do("tap Next");
        // The third skip, with the count at 0, opens the shop and doesn't end the level.
        screen = Do("tap Skip");
        Assert.NotNull(Shown(screen, "ShopText"));
        Assert.Null(Shown(screen, "Answer"));
    }
}

public class RewardVideoTests : Play
{
    [Fact]
    public void GivesFiveHeartsAndLocksTheVideoForFiveMinutes()
    {
        Game();
        // The video reward adds five hearts, 5 to 10, plays the coin sound and locks the button
        // behind a five-minute countdown, shown as 05:00 or 04:59; a second tap is refused.
        string screen = Do("tap Video");
        Assert.Equal("\"10\"", Shown(screen, "Heart"));
        Assert.Contains("[sound] collect coin", screen);
        Assert.Equal("#FFFFFF, locked", Shown(screen, "Video"));
        Assert.Matches("\"0(5:00|4:59)\"", Shown(screen, "VideoTime"));
        Assert.Contains("can't tap Video", Do("tap Video"));
    }
}

public class NextLevelTests : Play
{
    [Fact]
    public void OpensTheFollowingLevelAfterAnInterstitialAndTheFirstAfterTheLast()
    {
        Game();
        Solve();
        // Next after a solve shows an interstitial ad and opens level 1 with its picture covered
        // again.
        string screen = Do("tap Next");
        Assert.Contains("[admob] interstitial", screen);
        Assert.Equal("\"1\"", Shown(screen, "Level"));
        Assert.Equal("forest-0", Shown(screen, "Picture0"));
        Assert.Null(Shown(screen, "Answer"));

        // Seven more solves walk levels 1 to 7; Next after level 7 wraps round to level 0, so
        // there are eight levels.
        for (int level = 1; level < 8; level++)
        {
            Solve();
            screen = Do("tap Next");
        }
        Assert.Equal("\"0\"", Shown(screen, "Level"));
        Assert.Equal("sunset-0", Shown(screen, "Picture0"));
    }
}

public class RestartTests : Play
{
    [Fact]
    public void KeepsHeartsHintsSkipsTheLevelAndARunningCountdown()
    {
        Game();
        // Before the restart a wrong tap leaves 4 hearts, a hint leaves 1, a skip leaves 1 and
        // finishes level 0, and the video adds five hearts to make 9.
        Do("tap " + Tiles(false)[0]);
        Do("tap Hint");
        Do("tap Skip");
        Do("tap Video");
        Restart();
        // Row 1 is open because the skip finished level 0; the video lock and its countdown, now
        // 04:5x, carry over the restart.
        string screen = Do("tap Level(Clone)#1");
        Assert.Equal(new[] { "\"9\"", "\"1\"", "\"1\"", "\"1\"" }, new[] { "Heart", "HintCount", "SkipCount", "Level" }.Select(n => Shown(screen, n)));
        Assert.Equal("#FFFFFF, locked", Shown(screen, "Video"));
        Assert.Matches("\"04:5[0-9]\"", Shown(screen, "VideoTime"));
    }
}

public class TimerTests : Play
{
    [Fact]
    public void CallsBackOnceWhenItRunsOutAndNotWhenFoundExpired()
    {
        Game();
        NTimer timer = SceneManager.All().First(g => g.name == "Video").GetComponent<NTimer>();
        int calls = 0;
        // On a freshly opened level the Video object's timer gives true from CheckTimerAndStop
        // without calling back, and a later wait doesn't call it either; a zero-second timer has
        // called back exactly once by the first 0.1-second wait.
        Assert.True(timer.CheckTimerAndStop(() => calls++));
        Do("wait 0.1");
        Assert.Equal(0, calls);
        timer.StartTimerSeconds(0, () => calls++);
        Do("wait 0.1");
        Assert.Equal(1, calls);
    }
}
