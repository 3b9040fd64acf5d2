/*
 * Checks of features that reach outside the level: sending a review to a separate server process,
 * the rate prompt, the daily reminder, Thai labels, analytics logging and the memory object. The
 * review tests set Program.reviewUrl before Game, and the server test reads the server's storage
 * file to see what arrived. Tests that need several app starts use Restart, so counters kept in
 * the saved settings carry over.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine.SceneManagement;
using Xunit;

public class ReviewTests : Play
{
    /// <summary>An address on this machine where nothing listens yet.</summary>
    static string FreePrefix()
    {
        // Binding to port 0 lets the system pick a free port, which is read and released so the
        // server can bind it.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return "http://localhost:" + port + "/";
    }

    [Fact]
    public void PostsTheReviewToTheServerAndShowsTheCompletePanel()
    {
        string prefix = FreePrefix();
        string stored = Path.GetTempFileName();
        // The server gets the address and the file the test later reads; its first output line,
        // saying listening, shows it is ready before any request goes out.
        var server = Process.Start(new ProcessStartInfo("dotnet", new[] { Path.Combine(AppContext.BaseDirectory, "ReviewServer.dll"), prefix, stored }) { RedirectStandardOutput = true });
        try
        {
            Assert.StartsWith("listening", server.StandardOutput.ReadLine());
            Program.reviewUrl = prefix + "add_review";
            Game();
            Do("tap Feedback");
            // Tapping Star2 is expected to light stars 1 and 2 and show star 3 otherwise; the
            // complete panel is not open yet.
            string screen = Do("tap Star2");
            Assert.Equal(new[] { "#FFFFFF, tap", "#FFFFFF, tap", "#FFFFFF, tap #000000" }, new[] { Shown(screen, "Star1"), Shown(screen, "Star2"), Shown(screen, "Star3") });
            Assert.Null(Shown(screen, "ReviewComplete"));
            Do("type ReviewText Bright and calm");
            screen = Do("tap Send");
            Assert.NotNull(Shown(screen, "ReviewComplete"));
            // The server stores one tab-separated line with the text, star count 2, a date and the
            // app ID, and the screen also shows stored review= with the text.
            Assert.Matches("^review=Bright and calm\tstar=2\tdate=.+\tID=com.example.colourpuzzle\n$", File.ReadAllText(stored));
            Assert.Contains("stored review=Bright and calm", screen);
            Assert.Null(Shown(Do("tap CloseReview"), "Send"));
        }
        finally
        {
            // Killing the server in finally keeps a failed assertion from leaving it running.
            server.Kill();
            File.Delete(stored);
        }
    }

    [Fact]
    public void WithTheServerDownLogsTheErrorAndStillShowsTheCompletePanel()
    {
        // Nothing listens at the fresh address, so the post fails; the WWW stub turns the failure
        // into an error message containing refused, which shows up in the output, and the complete
        // panel still opens.
        Program.reviewUrl = FreePrefix() + "add_review";
        Game();
        Do("tap Feedback");
        string screen = Do("tap Send");
        Assert.Contains("refused", screen);
        Assert.NotNull(Shown(screen, "ReviewComplete"));
    }
}

public class RateTests : Play
{
    [Fact]
    public void RateUsShowsThePromptAtOnceAndEveryTenthLevelStartUntilRated()
    {
        Assert.Contains("[alert] Rate this game", Game() + Do("tap RateUs"));
        Do("tap Later");
        var shownAt = new List<int>();
        // Counting Game as start 1, after Later the prompt is expected back on the tenth start
        // only.
        for (int start = 2; start <= 10; start++)
        {
            Restart();
            if (Do("tap Level(Clone)").Contains("[alert] Rate this game")) shownAt.Add(start);
        }
        Assert.Equal(new[] { 10 }, shownAt);
        // Once Rate opens the store link, starts 11 to 20 show no prompt.
        Assert.Contains("[open url] market://details?id=com.example.colourpuzzle", Do("tap Rate"));
        for (int start = 11; start <= 20; start++)
        {
            Restart();
            Assert.DoesNotContain("[alert]", Do("tap Level(Clone)"));
        }
    }
}

public class ReminderTests : Play
{
    [Fact]
    public void SchedulesOneReminderADayAhead()
    {
        // The reminder is scheduled one day ahead, printed in TimeSpan's d.hh:mm:ss form, on the
        // first start only; a restart doesn't schedule another.
        Assert.Contains("[notification] in 1.00:00:00", Game());
        Restart();
        Assert.DoesNotContain("[notification]", Do("tap Level(Clone)"));
    }
}

public class LocalTextTests : Play
{
    [Fact]
    public void ShowsThaiLabelsWhenTheSystemLanguageIsThai()
    {
        string lang = Environment.GetEnvironmentVariable("LANG");
        try
        {
            // The stub reads the system language from LANG, so setting it before each start
            // switches the labels; the old value is put back in finally because other tests share
            // the process.
            Environment.SetEnvironmentVariable("LANG", "en_GB.UTF-8");
            Assert.Equal("\"Find the colours of the picture\"", Shown(Game(), "Title"));
            Environment.SetEnvironmentVariable("LANG", "th_TH.UTF-8");
            Restart();
            Assert.Equal("\"หาสีของภาพ\"", Shown(Do("tap Level(Clone)"), "Title"));
        }
        finally
        {
            Environment.SetEnvironmentVariable("LANG", lang);
        }
    }
}

public class ButtonAnalyticTests : Play
{
    [Fact]
    public void HintSkipAndVideoTapsLogTheirEventWithTheLevel()
    {
        Game();
        // Skip ends the level before its event is sent, so that one tells the next level.
        foreach (var (button, name, level) in new[] { ("Hint", "Hint", 0), ("Video", "Rewarded Video", 0), ("Skip", "Skip", 1) })
        {
            // Each tap is expected to print an answers content-view line and an analytics line,
            // both naming the event and the level.
            string screen = Do("tap " + button);
            Assert.Contains("[answers] content view " + name + " " + name + " Game Level=" + level, screen);
            Assert.Contains("[analytics] " + name + " Position=Game, Level=" + level, screen);
        }
    }
}

public class MemoryTests : Play
{
    [Fact]
    public void SitsInTheGameScene()
    {
        Game();
        // An active object carrying NMemory is expected in the scene once a level is open.
        Assert.Contains(SceneManager.All(), g => g.GetComponent<NMemory>() != null && g.activeInHierarchy);
    }
}
