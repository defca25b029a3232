/*
 * Plays the game end to end through Host.Run, the same command lines the console host reads, and
 * checks three things: the time-stamped lines Engine.Print writes to the captured console, objects
 * found by name in Engine.objects and the counters on GManager.instance. Times follow from the
 * fixed frame: the frame Host.Start runs is 0.000, each wait runs its seconds times 60 frames and
 * each press one more, while click and type run none. ToGame and Presses build the command scripts
 * that reach the Game scene and hit notes on chosen frames.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Each test starts the host afresh, with its own PlayerPrefs file; the host's statics allow one run at a time.
public class GameTests
{
    readonly StringWriter output = new StringWriter();
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets a fresh file name that no
    /// earlier run has written.
    /// </summary>
    readonly string prefsFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");

    public GameTests()
    {
        PlayerPrefs.path = prefsFile;
        // Every Engine.Print line and the host's usage line go into output.
        Console.SetOut(output);
    }

    void Start()
    {
        // Engine.Start clears the objects and invokes but not this static, so it is cleared here
        // as well.
        GManager.instance = null;
        Host.Start();
    }

    void Run(string commands)
    {
        foreach (var line in commands.Split('\n')) Host.Run(line);
    }

    string Output => output.ToString();

    /// <summary>
    /// Throws when no object has the name; gives null when the object lacks that component.
    /// </summary>
    static T Find<T>(string name) => Engine.objects.First(o => o.name == name).GetComponent<T>();

    static bool Shown(string name) => Engine.objects.Any(o => o.name == name && o.activeSelf);

    // From Title to Game with the song and gauge mode chosen; the next frame is the first note's (song time 2.0 s).
    void ToGame(int song = 0, int mode = 0)
    {
        Start();
        Run("click GoGame.GameScene\nwait 1" + string.Concat(Enumerable.Repeat("\npress DownArrow", song)) +
            string.Concat(Enumerable.Repeat("\npress RightArrow", mode)) + "\nclick FadeIn.FadeInScene\nwait 4.5");
    }

    // Presses each chord on its frame, counted from the first note's frame (notes are 30 frames apart).
    static string Presses(params (int frame, string keys)[] presses)
    {
        var script = new StringBuilder();
        int now = 0;
        foreach (var (frame, keys) in presses)
        {
            // Each wait covers the frames before the press, which then takes its own frame: (29,
            // F) then (59, J) waits 29 frames and presses on frame 29, then waits 29 more from
            // frame 30 and presses on frame 59.
            script.Append("wait " + ((frame - now) / 60.0).ToString(CultureInfo.InvariantCulture) + "\npress " + keys + "\n");
            now = frame + 1;
        }
        return script.ToString().TrimEnd();
    }

    [Fact]
    public void TitleShowsItsFadeAndPanelThenButtonsLoadScenes()
    {
        Start();
        Run("wait 1\nclick GoGame.Setting\nwait 0.017");
        Assert.Contains("0.000 [show] fadeInObj", Output);
        // Frame 60 ends wait 1 at 1.000; the click calls GoGame.Setting between frames, and the
        // scene loads on the next frame, 1.017.
        Assert.Contains("1.000 [hide] FadeInB", Output);
        Assert.Contains("1.000 [hide] DisabledPanel", Output);
        Assert.Contains("1.017 [scene] Setting", Output);
        Start();
        Run("click GoGame.GameScene\nwait 0.017");
        Assert.Contains("0.017 [scene] MusicSelect", Output);
    }

    [Fact]
    public void TutorialPagesEndAndNotDispLastsToTheNextRun()
    {
        Start();
        // Clicks run no frame, so every line here is at 0.000: Skip(1) drops the [scene] Title
        // line and Substring(6) drops the six-character time stamp.
        Run("click Tutorial.ClickButon\nclick Tutorial.ClickButon\nclick Tutorial.ClickButon\nclick Tutorial.notDisp\nclick Tutorial.EndButton");
        Engine.End();
        Assert.Equal(new[] { "[show] tutorialObj", "[show] fadeInObj", "[hide] display[0]", "[show] display[1]", "[hide] display[1]",
            "[show] display[2]", "[hide] display[2]", "[show] display[3]", "[hide] skip", "[hide] next", "[show] end", "[hide] tutorialObj", "[quit]" },
            Output.Split('\n', StringSplitOptions.RemoveEmptyEntries).Skip(1).Select(l => l.Substring(6)));
        // Setting the path again drops the cached settings, so the file End saved is read back.
        PlayerPrefs.path = prefsFile;
        Start();
        Run("wait 1");
        Assert.False(Shown("tutorialObj"));
    }

    [Fact]
    public void SettingsAreSavedAndShownOnTheNextVisit()
    {
        Start();
        Run("click GoGame.Setting\nwait 0.017\nclick NameinputField.LoadPlayerPrefs");
        Assert.Equal("10", Find<TMP_InputField>("speedInputField").text);
        // Return and Escape take frames 2 and 3; the 61 frames of wait 1.017 end at frame 64, the
        // 1.067 s where Title is expected to load.
        Run("type nameInputField Alice B\ntype speedInputField 12\ntype offsetInputField 0.5\npress Return\npress Escape\nwait 1.017");
        Assert.Contains("\"UserName\":\"Alice B\"", File.ReadAllText(prefsFile));
        Assert.Contains("1.067 [scene] Title", Output);
        Run("click GoGame.Setting\nwait 0.017");
        Assert.Contains("[text] currentName: Alice B", Output);
        Assert.Contains("[text] currentSpeed: 12", Output);
        Assert.Contains("[text] currentOffset: 0.5", Output);
    }

    [Fact]
    public void SongSelectSetsSongAndGaugeThatGameShows()
    {
        // Set before Start, these go into the in-memory settings that the fresh path left empty,
        // with nothing written to the file.
        PlayerPrefs.SetString("UserName", "Alice");
        PlayerPrefs.SetString("NoteSpeed", "12");
        Start();
        Run("click GoGame.GameScene\nwait 0.017\npress UpArrow\npress LeftArrow\nclick FadeIn.FadeInScene\nwait 1.017");
        Assert.Equal(("Alice", 12f), (GManager.instance.playerName, GManager.instance.noteSpeed));
        Assert.Contains("[text] gaugeText: 2", Output);
        Assert.Equal((1, 2), (GManager.instance.songID, GManager.instance.gaugeMode));
        Assert.Contains("1.067 [scene] Game", Output);
        Assert.Contains("1.067 [text] title: Storm", Output);
        Assert.Equal(Color.red, Find<TextMeshProUGUI>("levelText").color);
        Assert.Equal(6, Find<NotesManager>("NotesManager").noteNum);
        // Saved text that is not a number in invariant form falls back to the defaults.
        PlayerPrefs.SetString("NoteSpeed", "fast");
        PlayerPrefs.SetString("Offset", "0,5");
        Start();
        Run("click GoGame.GameScene\nwait 0.017\nclick FadeIn.FadeInScene\nwait 1.017");
        Assert.Equal((10f, 0f, 2f), (GManager.instance.noteSpeed, GManager.instance.offset, Find<NotesManager>("NotesManager").NotesTime[0]));
    }

    [Fact]
    public void EscapeOrEndOfInputQuitsSavingPrefs()
    {
        Console.SetIn(new StringReader("click GoGame.GameScene\nwait 0.017\npress Escape\nwait 1\n"));
        GManager.instance = null;
        // Escape falls on frame 2 at 0.033 s; the quit time asserted shows no frame after it,
        // since Main stops reading once Engine.quit is set.
        Host.Main();
        Assert.EndsWith("0.033 [quit]\n", Output);
        Assert.True(File.Exists(prefsFile));
        Console.SetIn(new StringReader(""));
        // With empty input only the frame Host.Start runs happens, so End prints at 0.000.
        Host.Main();
        Assert.EndsWith("0.000 [quit]\n", Output);
    }

    [Fact]
    public void TapJudgeLogsTouch()
    {
        ToGame();
        // A click runs no frame, so the Touch! line is the last one printed.
        Run("click TapJudge.onClickAct");
        Assert.EndsWith("Touch!\n", Output);
    }

    [Fact]
    public void AllExcellentPlayScoresAMillionAndEndsInRankEX()
    {
        ToGame();
        Run("press D");
        Assert.Equal(0.7f, Find<Renderer>("Light1").material.color.a);
        // Presses counts from the frame after press D, so 29 lands on the note 30 frames after the
        // first, and the D F chord lands on 120: frame 451 of the run, 7.517 s.
        Run(Presses((29, "F"), (59, "J"), (89, "K"), (119, "D F"), (149, "J K")) + "\nwait 3.1");
        Assert.Contains("5.517 [sound] hitSound", Output);
        Assert.Contains("7.517 [sound] slashSound", Output);
        Assert.Contains("8.017 [text] scoreText: 1000000", Output);
        Assert.Contains("8.017 [text] comboText: 7", Output);
        Assert.Contains("8.033 [show] aExcFinish", Output);
        Assert.Single(Output.Split('\n'), l => l.EndsWith("[sound] allExcSE"));
        Assert.Contains("10.033 [show] fadeOutObj", Output);
        Assert.Contains("11.050 [scene] Result", Output);
        Assert.Contains("[text] maxComboText: 7", Output);
        Assert.Equal(new[] { "rankEX" }, Engine.objects.Where(o => o.name.StartsWith("rank") && o.activeSelf).Select(o => o.name));
        // Chords on the last two notes and the last one hit early leave too few notes for index 0 or 1.
        Assert.DoesNotContain("[error]", Output);
    }

    [Fact]
    public void JudgementWindowsAndMisses()
    {
        ToGame();
        // D 4 frames late (0.067 s), F 5 frames late (0.083 s), J 7 frames late (0.117 s): nice, ok, too late.
        Run(Presses((4, "D"), (35, "F"), (67, "J")) + "\nwait 3");
        Assert.Equal((0, 1, 1), (GManager.instance.excelent, GManager.instance.nice, GManager.instance.ok));
        Assert.Contains("6.100 [text] comboText: 2", Output);
        Assert.Contains("6.733 omg", Output);
        Assert.Equal(4, GManager.instance.omg);
        Assert.Contains("[text] scoreText: 133330", Output);
        Assert.Contains("[show] clear", Output);
    }

    [Fact]
    public void SlashesOnBothSidesAndNearbyNotesCountTheirOwnLane()
    {
        ToGame(song: 1);
        // The storm chart holds a lane note (K) before a left slash, then a right slash before a lane note (J).
        Run("press D F");
        // ToGame's one DownArrow press adds a frame, so the first note falls at 5.533 s instead of
        // 5.517.
        Assert.Contains("5.533 [sound] slashSound", Output);
        Assert.Equal(1, GManager.instance.slash);
        // A J+K well before the right slash judges nothing.
        Run("press K\n" + Presses((28, "J K"), (59, "J")));
        Assert.Equal((1, 3), (GManager.instance.slash, GManager.instance.excelent));
        Run("press J K\n" + Presses((59, "D"), (89, "F")) + "\nwait 0.1");
        Assert.Equal((2, 6), (GManager.instance.slash, GManager.instance.excelent));
        Assert.Contains("[show] aExcFinish", Output);
    }

    [Fact]
    public void GaugeRulesOfEachMode()
    {
        ToGame(mode: 0);
        var gauge = Find<Slider>("hpGaugeObj");
        Run("wait 0.25");
        Assert.Equal(92, gauge.value);
        // Writing gauge.value skips the play and puts the gauge near a limit; the Slider clamps
        // what is written to its minimum and maximum.
        gauge.value = 8;
        // 31 frames: 30 for wait 0.5 and 1 for wait 0.017.
        Run("wait 0.5\nwait 0.017");
        Assert.Contains("[show] finish", Output);
        Run("wait 3");
        Assert.Contains("[scene] Result", Output);

        ToGame(mode: 1);
        gauge = Find<Slider>("hpGaugeObj");
        Run("wait 0.25");
        Assert.Equal(17, gauge.value);
        gauge.value = 2;
        Run("wait 0.5");
        Assert.Equal(1, gauge.value);
        Run("wait 1.6");
        gauge.value = 85;
        Run("wait 0.4");
        Assert.True(Shown("clear"));

        ToGame(mode: 2);
        Run("wait 3");
        Assert.False(Shown("hpGaugeObj"));
        Assert.Equal(100, Find<Slider>("hpGaugeObj").value);
        Assert.True(Shown("finish"));
    }

    [Fact]
    public void FinishBannersFollowJudgesOrder()
    {
        // A lane note below excellent, slashes all excellent: the all-slash banner.
        ToGame();
        // D 4 frames late is a nice on a lane note, as in JudgementWindowsAndMisses; every other
        // press is on its note's frame.
        Run(Presses((4, "D"), (30, "F"), (60, "J"), (90, "K"), (120, "D F"), (150, "J K")) + "\nwait 0.1");
        Assert.True(Shown("aSlashFinish"));
        Assert.Contains("[sound] fullComboSE", Output);
        // A slash below excellent: the full-combo banner.
        ToGame();
        // Here the D F slash comes 4 frames late, while the lane notes are exact.
        Run(Presses((0, "D"), (30, "F"), (60, "J"), (90, "K"), (124, "D F"), (150, "J K")) + "\nwait 0.1");
        Assert.True(Shown("fcFinish"));
        Assert.False(Shown("aSlashFinish"));
        // The last note left unhit is a miss before the finish: no full-combo banner.
        ToGame();
        // The J K slash at 150 is never pressed.
        Run(Presses((0, "D"), (30, "F"), (60, "J"), (90, "K"), (120, "D F")) + "\nwait 0.75");
        Assert.Equal(1, GManager.instance.omg);
        Assert.True(Shown("clear"));
    }

    [Fact]
    public void RanksFollowTheScoreThresholds()
    {
        Start();
        Run("click GoGame.GameScene\nwait 0.017");
        // Each score sits on a threshold, and 649999 is one below the lowest, so every boundary is
        // tried from the top down.
        var ranks = new[] { ("rankEX", 1000000), ("rankSS", 950000), ("rankS", 900000), ("rankA", 850000), ("rankB", 800000),
            ("rankC", 750000), ("rankD", 700000), ("rankE", 650000), ("rankF", 649999) };
        foreach (var (rank, score) in ranks)
        {
            GManager.instance.score = score;
            // LoadScene only marks Result; the one frame of wait 0.017 builds it after the score
            // above is set.
            SceneManager.LoadScene("Result");
            Run("wait 0.017");
            Assert.Equal(new[] { rank }, Engine.objects.Where(o => o.name.StartsWith("rank") && o.activeSelf).Select(o => o.name));
        }
    }

    [Fact]
    public void RetryAndBackResetEveryCounter()
    {
        ToGame();
        // A slash 4 frames late, then 6 s (360 frames) of waiting.
        string slashNice = Presses((124, "D F")) + "\nwait 6";
        Run(slashNice);
        Assert.Equal(1, GManager.instance.noSlash);
        Run("press Space");
        Assert.Equal((0, 0, 0, 0), (GManager.instance.noSlash, GManager.instance.slash, GManager.instance.score, GManager.instance.omg));
        // The same 270-frame lead-in as ToGame, then the same late slash.
        Run("wait 4.5\n" + slashNice);
        Assert.Equal(2, Output.Split('\n').Count(l => l.EndsWith("[scene] Game")));
        Assert.Equal(1, GManager.instance.noSlash);
        Run("click Result.BackSelect\nwait 1.017");
        Assert.Equal(2, Output.Split('\n').Count(l => l.EndsWith("[scene] MusicSelect")));
        Assert.Equal((0, 0), (GManager.instance.noSlash, GManager.instance.nice));
    }
}
