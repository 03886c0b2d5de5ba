/*
 * A Windows Forms main window for a turn-based cooperative village game. It builds header tools,
 * status labels, four card boards plus a journal tab, and an action bar, and passes player
 * commands to the game engine held in Game. Most commands go through Act, which runs the engine
 * call, redraws with RefreshGame and autosaves, and turns any exception into a message box. A roll
 * first plays a short timer animation while busy is set, and only when it ends does the engine
 * roll the season. RefreshGame rebuilds every card from the engine state, so the controls hold no
 * game data of their own.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

internal sealed class StewardForm : Form {
    /// <summary>
    /// Null until a new game is created or a save is loaded; RefreshGame shows a welcome state in
    /// that case, and most handlers check for null before use.
    /// </summary>
    public GameEngine Game;
    /// <summary>
    /// busy is true only while the dice animation runs and blocks other commands. isPreview is true
    /// for a preview form, so closing that form never autosaves.
    /// </summary>
    bool sound = true, busy, isPreview;
    /// <summary>
    /// Counts animation ticks since BeginRoll reset it to 0; the roll resolves on the ninth tick.
    /// </summary>
    int frames;
    readonly DiceSounds sounds = new DiceSounds();
    readonly Timer animation = new Timer();
    readonly Label heading = new Label();
    readonly Label status = new Label();
    readonly Label goals = new Label();
    readonly Label eventLabel = new Label();
    readonly Label diceLabel = new Label();
    readonly FlowLayoutPanel tools = new FlowLayoutPanel();
    readonly FlowLayoutPanel actions = new FlowLayoutPanel();
    readonly TabControl tabs = new TabControl();
    /// <summary>
    /// Boards 0 to 3 fill the first four tabs (needs, buildings, projects, households); the fifth
    /// tab holds the journal, so no fifth board exists.
    /// </summary>
    readonly FlowLayoutPanel[] boards = new FlowLayoutPanel[4];
    readonly TextBox journal = new TextBox();
    readonly GoldButton rollButton;
    readonly GoldButton endButton, tradeButton, giveButton, saveButton, loadButton, newButton, soundButton, diceTableButton;
    readonly GoldButton[] workButtons = new GoldButton[3];
    /// <summary>
    /// Autosave lives under the per-user local application data folder; AutoSave creates the folder
    /// before each write.
    /// </summary>
    readonly string autosave = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "FaithfulStewards", "autosave.xml");
    public StewardForm(bool preview = false) {
        isPreview = preview;
        Text = "Faithful Stewards — A Life of Service | Jonah Whitfield";
        ClientSize = new Size(1320, 900);
        MinimumSize = new Size(1050, 760);
        StartPosition = FormStartPosition.CenterScreen;
        BackColor = Theme.Back; ForeColor = Theme.Cream;
        Font = Theme.Body;
        AutoScaleMode = AutoScaleMode.None;
        DoubleBuffered = true;
        // Icon extraction can throw; the form then keeps its default icon.
        try { Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath); } catch {}

        Panel header = new Panel { Dock = DockStyle.Top, Height = 133, BackColor = Theme.Back };
        heading.Text = "FAITHFUL STEWARDS";
        heading.SetBounds(22, 14, 900, 42); heading.Font = Theme.Title; heading.ForeColor = Theme.Cream;
        header.Controls.Add(heading);
        Label subtitle = new Label { Text = "A Life of Service  •  Created by Jonah Whitfield  •  Alpha 1.0.0", Left = 25, Top = 59, Width = 900, Height = 27, ForeColor = Theme.Gold };
        header.Controls.Add(subtitle);
        tools.Dock = DockStyle.Bottom; tools.Height = 45; tools.Padding = new Padding(15,0,0,0);
        header.Controls.Add(tools);
        newButton = AddTool("New Game", delegate { NewGame(); });
        saveButton = AddTool("Save", delegate { SaveGame(); });
        loadButton = AddTool("Load", delegate { LoadGame(); });
        AddTool("Hint", delegate { if (Game != null) ShowText("A helpful next step", Game.Hint()); });
        AddTool("How to Play", delegate { ShowHelp(); });
        diceTableButton = AddTool("Dice Table", delegate {
            TableForm table = new TableForm();
            table.Text = "Dice Table — practice rolls (do not change the game)";
            table.Show(this);
        });
        soundButton = AddTool("Sound: On", delegate { sound = !sound; if (!sound) sounds.Stop(); soundButton.Text = sound ? "Sound: On" : "Sound: Off"; });

        Panel top = new Panel { Dock = DockStyle.Top, Height = 126, Padding = new Padding(20,6,20,4), BackColor = Theme.Panel };
        status.Dock = DockStyle.Top; status.Height = 38; status.Font = new Font("Segoe UI", 13, FontStyle.Bold); status.ForeColor = Theme.Cream;
        goals.Dock = DockStyle.Top; goals.Height = 37; goals.ForeColor = Theme.Gold; goals.Font = new Font("Segoe UI", 11);
        eventLabel.Dock = DockStyle.Fill; eventLabel.ForeColor = Theme.Muted;
        // Docked controls are laid out in reverse order of adding, so status, added last, takes
        // the top edge, goals sits below it, and eventLabel fills what is left.
        top.Controls.Add(eventLabel); top.Controls.Add(goals); top.Controls.Add(status);

        tabs.Dock = DockStyle.Fill; tabs.Font = new Font("Segoe UI", 11);
        string[] names = { "Village Needs", "Build Household", "Shared Projects", "Households", "Journal" };
        for (int i=0;i<5;i++) {
            TabPage page = new TabPage(names[i]); page.BackColor = Theme.Back; page.Padding = new Padding(6); tabs.TabPages.Add(page);
            if (i < 4) {
                boards[i] = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, WrapContents = true, BackColor = Theme.Back, Padding = new Padding(4) };
                page.Controls.Add(boards[i]);
            } else {
                journal.Dock = DockStyle.Fill; journal.Multiline = true; journal.ReadOnly = true; journal.ScrollBars = ScrollBars.Vertical; journal.BackColor = Theme.Panel; journal.ForeColor = Theme.Cream; journal.Font = new Font("Segoe UI",11);
                page.Controls.Add(journal);
            }
        }

        Panel bottom = new Panel { Dock = DockStyle.Bottom, Height = 154, BackColor = Theme.Back };
        diceLabel.Dock = DockStyle.Top; diceLabel.Height = 55; diceLabel.TextAlign = ContentAlignment.MiddleCenter; diceLabel.Font = new Font("Georgia", 15, FontStyle.Bold); diceLabel.ForeColor = Theme.Gold;
        bottom.Controls.Add(diceLabel);
        actions.Dock = DockStyle.Bottom; actions.Height = 98; actions.Padding = new Padding(15,1,0,0);
        bottom.Controls.Add(actions);

        rollButton = ActionButton("ROLL SEASON", delegate { BeginRoll(); }, 160);
        rollButton.Primary = true;
        // Copying i into r gives each handler its own index; capturing the loop variable directly
        // would leave all three handlers seeing its final value 3.
        for (int i=0;i<3;i++) { int r = i; workButtons[i] = ActionButton("Work: " + GameEngine.Resources[i], delegate { Act(delegate { Game.Work(r); }); }, 145); }
        tradeButton = ActionButton("Trade 2 : 1", delegate { Trade(); }, 120);
        giveButton = ActionButton("Share Supplies", delegate { Give(); }, 140);
        endButton = ActionButton("END TURN", delegate { EndTurn(); }, 145);

        // Same docking rule as above: header, added last, docks first at the very top, then the
        // status panel below it, the bottom panel at the bottom, and tabs fills the remainder.
        Controls.Add(tabs); Controls.Add(bottom); Controls.Add(top); Controls.Add(header);

        // 65 ms ticks over nine frames give an animation of roughly 585 ms.
        animation.Interval = 65;
        animation.Tick += delegate {
            frames++;
            // Faces cycle by frames modulo each die size and are for show only; at frame 7 the
            // label reads d6 2, d8 8, d4 4, while the real values come from RollSeason.
            diceLabel.Text = "ROLLING     d6: " + (frames % 6 + 1) + "     d8: " + (frames % 8 + 1) + "     d4: " + (frames % 4 + 1);
            if (frames >= 9) {
                // busy is cleared before Act so the RefreshGame inside Act re-enables the action
                // buttons for the new season.
                animation.Stop(); busy = false;
                Act(delegate { Game.RollSeason(); });
                // The guided tip appears only after the first roll of a guided game.
                if (Game.S.Guided && Game.S.Round == 1)
                    ShowText("Your first season", "The Grain Field produced 2 food, and Shared Harvest added 1 more.\n\nThe first card is urgent. Click Help on A Hungry Household. It costs 2 food and one action.\n\nThen use Hint for a useful next step. Each household has three actions before ending its turn.");
            }
        };
        // A preview form skips this, so it never offers to restore or starts a game by itself.
        if (!preview) Shown += delegate {
            // A failed load falls back to a fresh game after showing the error.
            if (File.Exists(autosave) && MessageBox.Show(this, "Continue your automatically saved village?", "Welcome back", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                try { Game = GameEngine.Load(autosave); RefreshGame(); }
                catch (Exception ex) { ShowText("Could not restore save", ex.Message); NewGame(); }
            } else NewGame();
        };
        FormClosing += delegate {
            // Stopping the timer here prevents further ticks from reaching RollSeason while the
            // form closes.
            if (busy) { animation.Stop(); busy = false; }
            if (Game != null && !isPreview) AutoSave();
            sounds.Dispose();
        };
        // With Game still null this shows the welcome text and leaves every action button
        // disabled.
        RefreshGame();
    }
    /// <summary>
    /// Tool buttons are 110 wide, except How to Play, which gets 125.
    /// </summary>
    GoldButton AddTool(string text, EventHandler e) { GoldButton b = Theme.Button(text, e); b.Width = text == "How to Play" ? 125 : 110; tools.Controls.Add(b); return b; }
    GoldButton ActionButton(string text, EventHandler e, int width) { GoldButton b = Theme.Button(text, e); b.Width = width; b.Height = 41; actions.Controls.Add(b); return b; }
    public void ShowText(string title, string text) { MessageBox.Show(this, text, title, MessageBoxButtons.OK, MessageBoxIcon.Information); }
    void NewGame() {
        if (busy) return;
        // Confirmation is asked only for an unfinished game; a finished one is replaced without
        // asking.
        if (Game != null && !Game.S.Finished && MessageBox.Show(this, "Start a new village? Your current autosave will be replaced. Use Save first to keep it separately.", "New game", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
        using (SetupDialog dialog = new SetupDialog()) if (dialog.ShowDialog(this) == DialogResult.OK) {
            // Saving immediately overwrites any earlier autosave with the new village.
            Game = GameEngine.New(dialog.Names, dialog.Gentle, dialog.Guided); tabs.SelectedIndex = 0; RefreshGame(); AutoSave();
            if (dialog.Guided) ShowText("Welcome, faithful steward", "You lead a household in a fictional biblical-era village. Work together to finish two shared projects, meet neighbors' needs, and retain a food reserve.\n\nBegin by clicking ROLL SEASON. Then take three actions. At the end of each season every household uses one food.\n\nHint offers practical advice. How to Play explains the rules and opens the illustrated guide. The goals measure village preparation, never a person's faith or salvation.");
        }
    }
    void BeginRoll() {
        // One roll per season: ignored without a game, during the animation, after a roll, or once
        // the game is over.
        if (Game == null || busy || Game.S.Rolled || Game.S.Finished) return;
        // busy is set before RefreshGame so the refresh disables rolling and actions for the
        // length of the animation.
        busy = true; frames = 0; RefreshGame(); if (sound) sounds.Play(3); animation.Start();
    }
    /// <summary>
    /// On failure the engine message is shown and the view is redrawn, but nothing is autosaved.
    /// </summary>
    void Act(Action action) { try { action(); RefreshGame(); AutoSave(); } catch (Exception ex) { ShowText("That action is not available", ex.Message); RefreshGame(); } }
    void EndTurn() {
        if (Game == null || busy) return;
        // The confirmation only appears when actions remain; with zero left the turn ends at once.
        if (Game.S.Actions > 0 && MessageBox.Show(this, "You still have " + Game.S.Actions + " action(s). End this turn anyway?", "End turn", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
        Act(delegate { Game.EndTurn(); });
        // These checks run after Act whether or not EndTurn succeeded, reading whatever state the
        // engine now holds.
        if (Game.S.Finished) {
            ShowText(Game.S.Won ? "The village is prepared" : "A season to learn from", Game.S.Event + "\n\nProjects: " + Game.CompleteCount + " / 2\nNeighbors helped: " + Game.S.Helped + " / " + Game.HelpGoal + "\nFood reserve: " + Game.TotalFood + " / " + Game.FoodGoal + "\n\n" + Game.Hint());
        } else if (Game.S.People.Count > 1) {
            // Only with more than one household, to hand the computer to the next player.
            ShowText("Pass the table", "It is now " + Game.H.Name + "'s turn.\n\nPass the computer to that player, then click OK.");
        }
    }
    void Trade() {
        // Both lists are the resource names and the amount limit is 1, so First and Second are the
        // resource indices passed to Trade.
        using (ChoiceDialog dialog = new ChoiceDialog("Market trade", "Spend one action: give TWO units of the left resource to receive ONE of the right resource.", GameEngine.Resources, GameEngine.Resources, 1, false))
            if (dialog.ShowDialog(this) == DialogResult.OK) Act(delegate { Game.Trade(dialog.First, dialog.Second); });
    }
    void Give() {
        // Sharing needs at least one other household; the button is also disabled in that case.
        if (Game.S.People.Count < 2) return;
        // Maps dialog positions back to household indices while skipping the current player: with
        // three households and player 1, others is {0, 2}, so the second entry means household 2.
        int[] others = Enumerable.Range(0, Game.S.People.Count).Where(i => i != Game.S.Player).ToArray();
        // The amount limit is the largest of the player's three stocks, whichever resource is
        // picked; with 4 food, 1 timber and 0 coin the dialog allows up to 4.
        using (ChoiceDialog dialog = new ChoiceDialog("Share supplies", "Spend one action: choose a household, resource, and amount to give. Supplies move immediately.", others.Select(i => Game.S.People[i].Name).ToArray(), GameEngine.Resources, Math.Max(Game.H.Food, Math.Max(Game.H.Wood, Game.H.Coin)), true))
            if (dialog.ShowDialog(this) == DialogResult.OK) Act(delegate { Game.Give(others[dialog.First], dialog.Second, dialog.Amount); });
    }
    void Donate(int project) {
        // Each option shows how much of that resource the project still needs.
        string[] resources = Enumerable.Range(0, 3).Select(r => GameEngine.Resources[r] + " (need " + Game.Remaining(project, r) + ")").ToArray();
        using (ChoiceDialog dialog = new ChoiceDialog("Contribute to " + GameEngine.ProjectDefs[project].Title, "One action contributes one or more units of ONE resource. Choose no more than you own or the project still needs.", new[] { GameEngine.ProjectDefs[project].Title }, resources, Math.Max(Game.H.Food, Math.Max(Game.H.Wood, Game.H.Coin)), true))
            if (dialog.ShowDialog(this) == DialogResult.OK) Act(delegate { Game.Donate(project, dialog.Second, dialog.Amount); });
    }
    /// <summary>
    /// Failures do not interrupt play; the message goes to eventLabel, where the next RefreshGame
    /// replaces it.
    /// </summary>
    void AutoSave() { try { Directory.CreateDirectory(Path.GetDirectoryName(autosave)); Game.Save(autosave); } catch (Exception ex) { eventLabel.Text = "Autosave unavailable. Use Save to choose another folder. " + ex.Message; } }
    /// <summary>
    /// The suggested file name carries the current season number, such as
    /// Faithful-Stewards-Season-3.xml.
    /// </summary>
    void SaveGame() { if (Game == null) return; using (SaveFileDialog dialog = new SaveFileDialog { Filter = "Faithful Stewards save (*.xml)|*.xml", FileName = "Faithful-Stewards-Season-" + Game.S.Round + ".xml" }) if (dialog.ShowDialog(this) == DialogResult.OK) { try { Game.Save(dialog.FileName); ShowText("Village saved", "Your village has been saved."); } catch (Exception ex) { ShowText("Could not save", ex.Message); } } }
    /// <summary>
    /// A loaded game is autosaved at once, replacing the previous autosave.
    /// </summary>
    void LoadGame() { if (Game != null && !Game.S.Finished && MessageBox.Show(this, "Load another village? Save separately first if you want to keep this one.", "Load game", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return; using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Faithful Stewards save (*.xml)|*.xml" }) if (dialog.ShowDialog(this) == DialogResult.OK) { try { Game = GameEngine.Load(dialog.FileName); RefreshGame(); AutoSave(); } catch (Exception ex) { ShowText("Could not load", ex.Message); } } }
    void ShowHelp() {
        string text = "EACH SEASON\n1. Roll once for everyone: d6 = livelihood production; d8 = circumstances; d4 = urgent need.\n2. Each household takes three actions: work, build, help, contribute, trade, or share.\n3. After the last household ends its turn, each household uses 1 food. Missing food adds 1 strain per household. An unmet urgent need adds 1 strain.\n\nWIN TOGETHER\nAt the end of the final season, complete at least two projects, meet the help goal, and retain the required food reserve AFTER upkeep. Reaching the strain limit ends the game early.\n\nWORK: gain 2 supplies, or 3 with the matching livelihood.\nTRADE: give 2 of one supply for 1 of another.\nCONTRIBUTE: any affordable amount of one resource per action.\nHELP: pay the card's cost; urgent help also reduces strain by 1.\n\nAll goals and costs are shown in the game. Use Hint whenever you need a suggestion. Practice rolls in Dice Table do not affect the game.";
        ShowText("How to play", text);
        // The PDF is looked for beside the executable and offered only if present; shell execute
        // opens it in the default viewer.
        string guide = Path.Combine(Application.StartupPath, "Faithful-Stewards-How-to-Play.pdf");
        if (File.Exists(guide) && MessageBox.Show(this, "Open the full illustrated PDF guide?", "Illustrated guide", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
            try { System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(guide) { UseShellExecute = true }); }
            catch (Exception ex) { ShowText("Open the guide manually", "The PDF is beside the game application.\n" + ex.Message); }
        }
    }
    /// <summary>
    /// Each card is removed and disposed one at a time, because clearing the collection alone would
    /// not dispose the removed cards on every rebuild.
    /// </summary>
    void ClearBoard(FlowLayoutPanel board) { while (board.Controls.Count > 0) { Control c = board.Controls[0]; board.Controls.Remove(c); c.Dispose(); } }
    public void RefreshGame() {
        bool active = Game != null;
        // Save needs a game and no animation; the other tools only need the animation to be idle.
        saveButton.Enabled = active && !busy; loadButton.Enabled = newButton.Enabled = diceTableButton.Enabled = !busy;
        // Every action-bar button is disabled first and re-enabled below only where its condition
        // holds, so the early return leaves them all off.
        foreach (Control control in actions.Controls) control.Enabled = false;
        if (!active) {
            status.Text = "Welcome. Choose New Game to begin."; goals.Text = "Solo and local cooperative play for up to four households."; eventLabel.Text = "No internet connection required."; diceLabel.Text = "d6  WORK     •     d8  CIRCUMSTANCES     •     d4  OPPORTUNITY"; return;
        }
        // working combines the engine's CanAct with the animation flag and gates every per-card
        // action below.
        GameEngine g = Game; GameState s = g.S; bool working = g.CanAct && !busy;
        status.Text = "Season " + s.Round + " / " + g.Limit + "   •   " + g.H.Name + "   •   Actions: " + s.Actions + "   |   Food " + g.H.Food + "   Timber " + g.H.Wood + "   Coin " + g.H.Coin;
        goals.Text = "Village goals   •   Projects " + g.CompleteCount + " / 2    •    Help " + s.Helped + " / " + g.HelpGoal + "    •    Food reserve " + g.TotalFood + " / " + g.FoodGoal + " after final upkeep    |    Strain " + s.Worry + " / " + g.WorryLimit;
        eventLabel.Text = s.Event + (s.Finished ? (s.Won ? "   VILLAGE PREPARED" : "   GAME COMPLETE") : "   •   " + (s.Gentle ? "Gentle" : "Standard") + " mode");
        diceLabel.Text = busy ? "The season dice are rolling…" : (s.Rolled ? "d6 WORK: " + s.D6 + "       d8 CIRCUMSTANCES: " + s.D8 + "       d4 OPPORTUNITY: " + s.D4 : "d6  —       d8  —       d4  —       Roll once to begin this season");
        // Roll and End Turn are exclusive: before the roll only Roll is enabled, after it only End
        // Turn, and neither is enabled once the game is finished.
        rollButton.Enabled = !s.Rolled && !s.Finished && !busy; endButton.Enabled = s.Rolled && !s.Finished && !busy; tradeButton.Enabled = working; giveButton.Enabled = working && s.People.Count > 1;
        // Button labels show the current yield from WorkYield, such as "+3" for a matching
        // livelihood.
        for (int i=0;i<3;i++) { workButtons[i].Enabled = working; workButtons[i].Text = "Work: " + GameEngine.Resources[i] + " +" + g.WorkYield(i); }
        for (int i=0;i<4;i++) ClearBoard(boards[i]);
        for (int i=0;i<4;i++) {
            // Board 0 always shows exactly four need cards, read from Needs[0] to Needs[3], with
            // food cost taken from NeedFood rather than the card definition.
            int index = i; Need need = s.Needs[i]; CardDef def = GameEngine.NeedDefs[need.Kind];
            boards[0].Controls.Add(new GameCard(def.Title, def.Text, GameEngine.Cost(g.NeedFood(i), def.W, def.C) + " • 1 action", def.Verse, def.Art, "Help this neighbor", working && g.CanHelp(i), delegate { Act(delegate { g.Help(index); }); }, need.Urgent));
        }
        for (int i=0;i<GameEngine.Buildings.Length;i++) {
            // Whether a building is built is checked by Id in the current household's list.
            int index = i; CardDef def = GameEngine.Buildings[i]; bool built = g.H.Buildings.Contains(def.Id);
            boards[1].Controls.Add(new GameCard(def.Title, def.Text, GameEngine.Cost(def.F,def.W,def.C) + " • 1 action", def.Verse, def.Art, built ? "Already built" : "Build improvement", working && g.CanBuild(i), delegate { Act(delegate { g.Build(index); }); }, false));
        }
        for (int i=0;i<3;i++) {
            int index = i; CardDef def = GameEngine.ProjectDefs[i]; Project project = s.Projects[i];
            // Once a project is complete its button is disabled and relabelled; otherwise the
            // click opens the Donate dialog.
            boards[2].Controls.Add(new GameCard(def.Title, def.Text, "Still needed: " + GameEngine.Cost(g.Remaining(i,0), g.Remaining(i,1), g.Remaining(i,2)), def.Verse, def.Art, project.Complete ? "Project completed" : "Contribute supplies", working && !project.Complete, delegate { Donate(index); }, false));
        }
        for (int i=0;i<s.People.Count;i++) {
            Household h = s.People[i];
            // Household cards are informational: building Ids are turned into titles, the button
            // is always disabled, and its handler does nothing.
            boards[3].Controls.Add(new GameCard(h.Name, "Built: " + string.Join(", ", h.Buildings.Select(id => GameEngine.Buildings.First(d => d.Id == id).Title).ToArray()), "Food " + h.Food + " • Timber " + h.Wood + " • Coin " + h.Coin, "One food upkeep each season", 3, i == s.Player ? "Current household" : "Cooperating household", false, delegate { }, false));
        }
        // Entries are separated by blank lines, and moving the caret to the end scrolls the newest
        // entry into view.
        journal.Text = string.Join(Environment.NewLine + Environment.NewLine, s.Log.ToArray()); journal.SelectionStart = journal.TextLength; journal.ScrollToCaret();
    }
    /// <summary>
    /// The timer and sounds are disposed here as well as when the form closes.
    /// </summary>
    protected override void Dispose(bool disposing) { if (disposing) { animation.Dispose(); sounds.Dispose(); } base.Dispose(disposing); }
}
