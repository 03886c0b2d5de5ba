/*
 * UI tests that open the real WinForms windows, click their buttons in code, and check both the
 * controls and the GameEngine behind them. Each test instance sets XDG_DATA_HOME to its own
 * temporary folder and removes it, along with every open form, on Dispose. Pump runs the message
 * loop until a condition holds, so timers and rolling dice can finish, and Answer closes each
 * modal dialog a click opens and returns the captions in order. Find, a recursive walk over the
 * control tree by text prefix, is how every button, label and box is reached.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the real forms under an X display. Each test gets its own data folder, so the
/// autosave it reads and writes is never the user's.
/// </summary>
public class FormTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this folder name is new for every test.
    /// </summary>
    readonly string data = Path.Combine(Path.GetTempPath(), "stewards-" + Guid.NewGuid().ToString("N"));
    string Autosave => Path.Combine(data, "FaithfulStewards", "autosave.xml");

    public FormTests() { Environment.SetEnvironmentVariable("XDG_DATA_HOME", data); }
    public void Dispose()
    {
        // Closes forms a test left open so they don't leak into later tests, one of which waits
        // for OpenForms to fall to 1.
        foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Dispose();
        if (Directory.Exists(data)) Directory.Delete(data, true);
    }

    /// <summary>
    /// Depth-first, with each control listed before its children.
    /// </summary>
    static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
    /// <summary>
    /// First throws when nothing matches, so a missing button or label fails the test.
    /// </summary>
    static T Find<T>(Control root, string text) where T : Control => All(root).OfType<T>().First(c => c.Text.StartsWith(text));
    static void Pump(Func<bool> done)
    {
        DateTime end = DateTime.Now.AddSeconds(10);
        // Waits at most 10 seconds, then asserts, so a condition that never comes true fails
        // instead of hanging.
        while (!done() && DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(10); }
        Assert.True(done());
    }
    /// <summary>Runs act while each modal dialog it opens gets the next answer (then Cancel); returns their captions.</summary>
    static List<string> Answer(Action act, params DialogResult[] answers)
    {
        var seen = new List<Form>();
        using (var timer = new System.Windows.Forms.Timer { Interval = 20 })
        {
            timer.Tick += delegate {
                // The timer ticks inside the modal's own message loop, so it can find the open
                // dialog. The newest modal form not yet answered is taken, and each form gets one
                // answer.
                Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && !seen.Contains(f));
                if (modal == null) return;
                seen.Add(modal);
                // Setting DialogResult on a modal form closes it; once the given answers run out,
                // every later dialog gets Cancel.
                modal.DialogResult = seen.Count <= answers.Length ? answers[seen.Count - 1] : DialogResult.Cancel;
            };
            timer.Start(); act();
        }
        // An empty list means the action opened no dialog.
        return seen.Select(f => f.Text).ToList();
    }
    static StewardForm Shown(GameEngine game)
    {
        var form = new StewardForm(true) { Game = game };
        // Game is set before Show, and RefreshGame then brings the controls up to date with it.
        form.Show(); form.RefreshGame();
        return form;
    }

    [Fact]
    public void BoardsShowTheGameAndWorkAutosaves()
    {
        StewardForm form = Shown(GameEngine.New(new[] { "Ruth", "Boaz" }, true, false));
        var tabs = All(form).OfType<TabControl>().Single();
        // Card counts on the first four tabs; the 4 and 3 match the new game's needs and projects.
        Assert.Equal(new[] { 4, 5, 3, 2 }, tabs.TabPages.Cast<TabPage>().Take(4).Select(p => All(p).OfType<GameCard>().Count()));
        Find<GoldButton>(form, "Sound: On").PerformClick();
        Assert.NotNull(Find<GoldButton>(form, "Sound: Off"));
        // Rolling takes effect after the click returns, so the test waits for Rolled, and no
        // dialog may appear along the way.
        Assert.Empty(Answer(() => { Find<GoldButton>(form, "ROLL SEASON").PerformClick(); Pump(() => form.Game.S.Rolled); }));
        Label status = Find<Label>(form, "Season 1");
        int food = form.Game.H.Food;
        Assert.Contains("Food " + food, status.Text);
        Assert.Empty(Answer(() => Find<GoldButton>(form, "Work: food").PerformClick()));
        // The trailing space keeps "Food 6" from matching a longer number; the field makes food
        // work pay 3.
        Assert.Contains("Food " + (food + 3) + " ", status.Text);
        Assert.Equal(food + 3, GameEngine.Load(Autosave).H.Food);
        Assert.Contains("Ruth worked for 3 food.", All(form).OfType<TextBox>().Single().Text);
    }

    [Fact]
    public void StartRestoresTheAutosaveAndReportsABadOne()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Autosave));
        GameEngine.New(new[] { "Naomi" }, false, false).Save(Autosave);
        var form = new StewardForm();
        // With an autosave present, showing the form asks "Welcome back", and Yes restores that
        // game.
        Assert.Equal(new[] { "Welcome back" }, Answer(() => { form.Show(); Pump(() => form.Game != null); }, DialogResult.Yes));
        Assert.Equal("Naomi", form.Game.H.Name);
        form.Dispose();
        File.WriteAllText(Autosave, "<GameState><Format>2</Format></GameState>");
        form = new StewardForm();
        // A Format 2 file with no other content makes the restore fail: OK dismisses the error,
        // Cancel declines a new village, and the wait ends once only the main form is open.
        Assert.Equal(new[] { "Welcome back", "Could not restore save", "Begin a new village" }, Answer(() => { form.Show(); Pump(() => Application.OpenForms.Count == 1); }, DialogResult.Yes, DialogResult.OK, DialogResult.Cancel));
        Assert.Null(form.Game);
    }

    [Fact]
    public void EndTurnAsksAndPassesTheTable()
    {
        StewardForm form = Shown(GameEngine.New(new[] { "Ruth", "Boaz" }, true, false));
        form.Game.RollSeason(6, 8, 1); form.RefreshGame();
        // With two households, ending a turn asks to confirm and then shows a pass message before
        // Boaz plays.
        Assert.Equal(new[] { "End turn", "Pass the table" }, Answer(() => Find<GoldButton>(form, "END TURN").PerformClick(), DialogResult.Yes, DialogResult.OK));
        Assert.Equal("Boaz", form.Game.H.Name);
    }

    [Fact]
    public void FailedAutosaveIsShownOnTheEventLabel()
    {
        Directory.CreateDirectory(data);
        // A file where the folder should be means the autosave folder can't be created.
        File.WriteAllText(Path.Combine(data, "FaithfulStewards"), "a file where the folder should be");
        StewardForm form = Shown(GameEngine.New(new[] { "Ruth" }, true, false));
        form.Game.RollSeason(6, 8, 1); form.RefreshGame();
        // The failed autosave opens no dialog; the message goes on a label.
        Assert.Empty(Answer(() => Find<GoldButton>(form, "Work: coin").PerformClick()));
        Assert.NotNull(Find<Label>(form, "Autosave unavailable."));
    }

    [Fact]
    public void DiceTableButtonOpensPracticeTableWithoutChangingTheGame()
    {
        StewardForm form = Shown(GameEngine.New(new[] { "Ruth" }, true, false));
        Find<GoldButton>(form, "Dice Table").PerformClick();
        TableForm table = Application.OpenForms.OfType<TableForm>().Single();
        Find<GoldButton>(table, "ROLL SELECTED").PerformClick();
        Pump(() => table.Controls.OfType<DieCard>().All(d => d.Value.HasValue));
        // Rolling at the dice table leaves the game's season unrolled.
        Assert.False(form.Game.S.Rolled);
        Assert.Same(form, table.Owner);
    }

    [Fact]
    public void HowToPlayShowsTheRulesAndShipsTheGuide()
    {
        StewardForm form = Shown(null);
        // The rules come up first in a "How to play" dialog; the second dialog it opens is
        // answered No.
        Assert.Equal("How to play", Answer(() => Find<GoldButton>(form, "How to Play").PerformClick(), DialogResult.OK, DialogResult.No)[0]);
        Assert.True(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Faithful-Stewards-How-to-Play.pdf")));
    }

    [Fact]
    public void SetupDialogGivesTheChosenNamesWithBlankFallback()
    {
        var dialog = new SetupDialog();
        dialog.Show();
        // Index 2 gives three households, so the fourth name box is ignored.
        All(dialog).OfType<ComboBox>().First().SelectedIndex = 2;
        TextBox[] boxes = All(dialog).OfType<TextBox>().ToArray();
        boxes[0].Text = "  Ruth "; boxes[1].Text = " "; boxes[3].Text = "Unused";
        All(dialog).OfType<CheckBox>().Single().Checked = false;
        Find<GoldButton>(dialog, "BEGIN").PerformClick();
        Assert.Equal(DialogResult.OK, dialog.DialogResult);
        // Names are trimmed, and a blank name becomes "Household" plus its position.
        Assert.Equal(new[] { "Ruth", "Household 2", "Household 3" }, dialog.Names);
        // Only the check box is changed, and Guided follows it.
        Assert.True(dialog.Gentle); Assert.False(dialog.Guided);
    }

    [Fact]
    public void TableRollsTheCheckedDiceIntoRangeWithPercentile()
    {
        var table = new TableForm();
        table.Show();
        DieCard[] dice = table.Controls.OfType<DieCard>().ToArray();
        Find<GoldButton>(table, "ROLL SELECTED").PerformClick();
        Pump(() => dice.All(d => d.Value.HasValue));
        // A Tens die rolls 0 to 90; every other die rolls 1 to its side count.
        foreach (DieCard d in dice) Assert.InRange(d.Value.Value, d.Tens ? 0 : 1, d.Tens ? 90 : d.Sides);
        // dice[3] is passed as the tens part and dice[2] as the units.
        Assert.Equal("Percentile: " + DiceMath.Percentile(dice[3].Value.Value, dice[2].Value.Value), Find<Label>(table, "Percentile").Text);
        Find<GoldButton>(table, "Clear Selection").PerformClick();
        Assert.False(Find<GoldButton>(table, "ROLL SELECTED").Enabled);
        dice[2].RollButton.PerformClick();
        // A die's own button rolls that die alone.
        Assert.True(dice[2].Rolling && !dice[3].Rolling);
        Pump(() => !dice[2].Rolling);
        // After dice[2] rolls alone, the label shows a dash rather than a number.
        Assert.Equal("Percentile: —", Find<Label>(table, "Percentile").Text);
        Find<GoldButton>(table, "Sound: On").PerformClick();
        Assert.NotNull(Find<GoldButton>(table, "Sound: Off"));
    }

    [Fact]
    public void PercentileReadsDoubleZeroAsHundred()
    {
        // Tens 0 and units 10 read as 100; units 10 with other tens reads as 0, so 90 and 10 give
        // 90; 30 and 7 give 37.
        Assert.Equal(100, DiceMath.Percentile(0, 10));
        Assert.Equal(90, DiceMath.Percentile(90, 10));
        Assert.Equal(37, DiceMath.Percentile(30, 7));
    }
}
