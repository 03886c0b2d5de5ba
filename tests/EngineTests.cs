/*
 * Unit tests for GameEngine that check each rule through its public calls and the state in S:
 * setup, seasonal rolls, the per-turn actions, season resolution, the win and loss checks, hints,
 * and saving. Most tests start from Rolled, which fixes the dice so that every household begins at
 * 3 food, 2 wood and 2 coin, and each expected number can be traced from there. Refused pairs a
 * call that must fail with a snapshot of supplies, actions and log, so a refused action is also
 * shown to change nothing. Tests write into S directly to set strain, rounds or food instead of
 * playing up to that point.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// The rules as StewardForm drives them. Guided games start with needs 0-3 (A Hungry Household,
/// A Neighbor's Roof, Welcome a Traveler, Equip an Apprentice); a d6 of 6 with no boat and a d8 of
/// 8 leave every household at its starting 3 food, 2 timber and 2 coin.
/// </summary>
public class EngineTests
{
    /// <summary>
    /// Builds a guided game and rolls d6 6, d8 8, d4 1, so the starting supplies survive the roll
    /// and need 0 is the urgent one; with no names it seats "Ruth" alone.
    /// </summary>
    static GameEngine Rolled(params string[] names)
    {
        GameEngine g = GameEngine.New(names.Length == 0 ? new[] { "Ruth" } : names, true, true);
        g.RollSeason(6, 8, 1);
        return g;
    }
    /// <summary>
    /// Every supply array in these tests is in this order: food, wood, coin.
    /// </summary>
    static int[] Supplies(Household h) => new[] { h.Food, h.Wood, h.Coin };
    /// <summary>A refused action throws and leaves the supplies, the action count and the log as they were.</summary>
    static void Refused(GameEngine g, Action act)
    {
        // The snapshot takes every household's supplies, then the action count, then the log
        // length, all as one string, so a single Assert.Equal compares them.
        Func<string> state = () => string.Join(",", g.S.People.SelectMany(Supplies)) + g.S.Actions + g.S.Log.Count;
        string before = state();
        // ThrowsAny accepts any exception type, so the test checks that the call fails and leaves
        // state alone, not which exception it raises.
        Assert.ThrowsAny<Exception>(act);
        Assert.Equal(before, state());
    }

    [Fact]
    public void NewGameSeatsOneToFourHouseholds()
    {
        GameEngine g = GameEngine.New(new[] { "Ruth", "Boaz" }, false, false);
        Assert.Equal(new[] { "Ruth", "Boaz" }, g.S.People.Select(h => h.Name));
        Assert.All(g.S.People, h => Assert.Equal(new[] { "field" }, h.Buildings));
        // A new game has four needs and three projects, and Limit is 8; the two throws that follow
        // pin the household count to one through four.
        Assert.Equal(new[] { 4, 3, 8 }, new[] { g.S.Needs.Count, g.S.Projects.Count, g.Limit });
        Assert.Throws<ArgumentException>(() => GameEngine.New(new string[0], true, true));
        Assert.Throws<ArgumentException>(() => GameEngine.New(new[] { "a", "b", "c", "d", "e" }, true, true));
    }

    [Fact]
    public void RollSeasonPaysTheMatchingLivelihoodOncePerSeason()
    {
        GameEngine g = GameEngine.New(new[] { "Ruth", "Boaz" }, true, false);
        g.S.People[1].Buildings.Add("workshop");
        // Only Boaz owns a workshop, so d6 4 raises his wood from 2 to 4 and leaves Ruth's at 2;
        // d4 3 marks the need at index 2 as urgent.
        g.RollSeason(4, 8, 3);
        Assert.Equal(new[] { 2, 4 }, g.S.People.Select(h => h.Wood));
        Assert.Equal(new[] { false, false, true, false }, g.S.Needs.Select(n => n.Urgent));
        // A second roll in the same season is refused, and 7 is out of range for the d6.
        Assert.Throws<InvalidOperationException>(() => g.RollSeason(4, 8, 3));
        Assert.Throws<ArgumentOutOfRangeException>(() => GameEngine.New(new[] { "Ruth" }, true, false).RollSeason(7, 8, 3));
    }

    /// <summary>
    /// Each row is d8, then the food, wood and coin every household ends with, then the strain.
    /// Starting from 3/2/2 and strain 2: 1 costs a food, 2 a wood, 7 a coin; 3 adds a coin, 4 a
    /// food; 5 lowers strain to 1; 8 changes nothing.
    /// </summary>
    [Theory]
    [InlineData(1, 2, 2, 2, 2)]
    [InlineData(2, 3, 1, 2, 2)]
    [InlineData(3, 3, 2, 3, 2)]
    [InlineData(4, 4, 2, 2, 2)]
    [InlineData(5, 3, 2, 2, 1)]
    [InlineData(7, 3, 2, 1, 2)]
    [InlineData(8, 3, 2, 2, 2)]
    public void EachCircumstanceReachesEveryHousehold(int d8, int food, int wood, int coin, int strain)
    {
        GameEngine g = GameEngine.New(new[] { "Ruth", "Boaz" }, true, false);
        // Strain starts at 2 so that a drop, as for d8 5, shows up.
        g.S.Worry = 2;
        g.RollSeason(6, d8, 1);
        Assert.All(g.S.People, h => Assert.Equal(new[] { food, wood, coin }, Supplies(h)));
        Assert.Equal(strain, g.S.Worry);
    }

    [Fact]
    public void LossesStopAtZeroAndTheStoreroomAddsAfterThem()
    {
        GameEngine g = GameEngine.New(new[] { "Ruth" }, true, false);
        g.H.Food = 0; g.H.Buildings.Add("store");
        // The d8 1 loss clamps food at 0, and the storeroom then adds 1, so the result is 1;
        // adding before the loss would give 0.
        g.RollSeason(6, 1, 1);
        Assert.Equal(1, g.H.Food);
    }

    [Fact]
    public void GuidedFirstSeasonIsTwoFourOne()
    {
        GameEngine g = GameEngine.New(new[] { "Ruth" }, true, true);
        // With no arguments, a guided game's first roll is fixed at 2, 4, 1.
        g.RollSeason();
        Assert.Equal(new[] { 2, 4, 1 }, new[] { g.S.D6, g.S.D8, g.S.D4 });
        // 6 = 3 starting food + 1 from d8 4 + 2 from the livelihood matching d6 2.
        Assert.Equal(6, g.H.Food);
        Assert.True(g.S.Needs[0].Urgent);
    }

    [Fact]
    public void WorkYieldsThreeWithTheMatchingBuildingElseTwo()
    {
        GameEngine g = Rolled();
        g.Work(0); g.Work(1);
        // The starting field makes food work pay 3, so food goes 3 to 6; wood pays 2, so 2 to 4.
        // Two works leave 1 of the season's actions.
        Assert.Equal(new[] { 6, 4, 2 }, Supplies(g.H));
        Assert.Equal(1, g.S.Actions);
        g.Work(2);
        // The third work spends the last action, so a fourth is refused.
        Refused(g, () => g.Work(2));
        GameEngine unrolled = GameEngine.New(new[] { "Ruth" }, true, true);
        // Work is also refused before the season is rolled.
        Refused(unrolled, () => unrolled.Work(0));
    }

    [Fact]
    public void BuildPaysOnceAndRefusesWhatCannotBePaid()
    {
        GameEngine g = Rolled();
        g.Build(1);
        // Building 1 costs 2 wood and 1 coin, taking 3/2/2 to 3/0/1, and its wood work then yields
        // 3.
        Assert.Equal(new[] { 3, 0, 1 }, Supplies(g.H));
        Assert.Equal(3, g.WorkYield(1));
        Refused(g, () => g.Build(1));
        Refused(g, () => g.Build(2));
        // Building 1 again and building 2 are both refused from 3/0/1, and CanBuild agrees for 2.
        Assert.False(g.CanBuild(2));
    }

    [Fact]
    public void HelpPaysTheCardAndAnUrgentNeedLowersStrain()
    {
        GameEngine g = Rolled();
        g.S.Worry = 2;
        g.Help(0);
        // Need 0 costs 2 food (3 to 1). Because it was urgent, strain falls from 2 to 1 and no
        // urgent need remains.
        Assert.Equal(new[] { 1, 2, 2 }, Supplies(g.H));
        Assert.Equal(new[] { 1, 1 }, new[] { g.S.Helped, g.S.Worry });
        Assert.DoesNotContain(g.S.Needs, n => n.Urgent);
        g.Help(1);
        // Need 1 was not urgent, so helping it leaves strain at 1.
        Assert.Equal(1, g.S.Worry);
        g.H.Buildings.Add("guest");
        g.S.Needs[2] = new Need { Kind = 0 };
        // With a guest building, a kind-0 need asks 1 food; with food at 0 even that is refused.
        Assert.Equal(1, g.NeedFood(2));
        g.H.Food = 0;
        Refused(g, () => g.Help(2));
    }

    [Fact]
    public void ContributionsCompleteAProjectAndOverAmountsAreRefused()
    {
        GameEngine g = Rolled();
        g.H.Wood = 5;
        // For one household, project 0 still needs 0 food, 3 wood and 2 coin.
        Assert.Equal(new[] { 0, 3, 2 }, Enumerable.Range(0, 3).Select(r => g.Remaining(0, r)));
        Refused(g, () => g.Donate(0, 1, 4));
        // Giving 4 wood against 3 remaining is refused; 3 is exact and accepted.
        g.Donate(0, 1, 3); g.S.Worry = 1;
        g.Donate(0, 2, 2);
        Assert.True(g.S.Projects[0].Complete);
        // Wood 5 - 3 = 2 and coin 2 - 2 = 0; finishing the project takes strain from 1 to 0.
        Assert.Equal(new[] { 3, 2, 0 }, Supplies(g.H));
        Assert.Equal(0, g.S.Worry);
        // Four households raise the wood target of project 0 to 6, from the 3 a single household
        // faces.
        Assert.Equal(6, Rolled("a", "b", "c", "d").Target(0, 1));
    }

    [Fact]
    public void TradeGivesTwoForOneOfAnother()
    {
        GameEngine g = Rolled();
        g.Trade(0, 1);
        // Two food become one wood: 3/2/2 turns into 1/3/2.
        Assert.Equal(new[] { 1, 3, 2 }, Supplies(g.H));
        Refused(g, () => g.Trade(1, 1));
        // Trading a supply for itself is refused, and so is trading food when only 1 is left.
        Refused(g, () => g.Trade(0, 2));
    }

    [Fact]
    public void ShareMovesSuppliesToAnotherHouseholdOnly()
    {
        GameEngine g = Rolled("Ruth", "Boaz");
        // The first argument is the receiving household: Ruth, the current player, moves 2 food to
        // Boaz, so 3/3 becomes 1/5.
        g.Give(1, 0, 2);
        Assert.Equal(new[] { 1, 5 }, g.S.People.Select(h => h.Food));
        Refused(g, () => g.Give(0, 0, 1));
        // Giving to oneself is refused, as is giving 3 wood when only 2 are held.
        Refused(g, () => g.Give(1, 1, 3));
    }

    [Fact]
    public void LastHouseholdResolvesTheSeason()
    {
        GameEngine g = Rolled("Ruth", "Boaz");
        g.S.People[1].Food = 0;
        g.EndTurn();
        // Ending the first turn passes play to household 1 with a fresh 3 actions.
        Assert.Equal(new[] { 1, 3 }, new[] { g.S.Player, g.S.Actions });
        g.EndTurn();
        // Resolution takes 1 food from Ruth (3 to 2); Boaz has none to give, and strain ends at 2.
        Assert.Equal(new[] { 2, 0 }, g.S.People.Select(h => h.Food));
        Assert.Equal(new[] { 2, 2, 0 }, new[] { g.S.Worry, g.S.Round, g.S.Player });
        Assert.False(g.S.Rolled);
        // Resolution clears Rolled for round 2, so ending a turn before the next roll is refused.
        Assert.Throws<InvalidOperationException>(() => g.EndTurn());
    }

    [Fact]
    public void StrainAtItsLimitEndsTheGame()
    {
        GameEngine g = Rolled();
        g.S.Worry = g.WorryLimit - 1;
        // With one household, this EndTurn resolves the season, and the game ends lost.
        g.EndTurn();
        Assert.True(g.S.Finished);
        Assert.False(g.S.Won);
    }

    [Theory]
    [InlineData(3, true)]
    [InlineData(2, false)]
    public void FinalSeasonIsWonOnlyWithEveryGoal(int helped, bool won)
    {
        GameEngine g = Rolled();
        g.Help(0);
        // Round is set to Limit so this resolution is the final one, and every goal but Helped is
        // met.
        g.S.Round = g.Limit; g.S.Helped = helped;
        g.S.Projects[0].Complete = g.S.Projects[1].Complete = true;
        // One more than FoodGoal, since resolution takes food, as the resolution test shows.
        g.H.Food = g.FoodGoal + 1;
        g.EndTurn();
        Assert.True(g.S.Finished);
        Assert.Equal(won, g.S.Won);
    }

    [Fact]
    public void HintFollowsTheState()
    {
        GameEngine g = GameEngine.New(new[] { "Ruth" }, true, true);
        Assert.StartsWith("Click ROLL SEASON", g.Hint());
        g.RollSeason(6, 8, 1);
        Assert.StartsWith("On Village Needs, help 'A Hungry Household'", g.Hint());
        g.S.Actions = 0;
        // The hint follows state: roll first, then the urgent need by name, then END TURN once
        // actions are used up.
        Assert.Contains("END TURN", g.Hint());
    }

    [Fact]
    public void SaveAndLoadKeepTheVillageAndRefuseBadFiles()
    {
        string path = Path.GetTempFileName();
        try
        {
            GameEngine g = Rolled("Ruth", "Boaz");
            g.Work(1);
            g.Save(path);
            GameEngine loaded = GameEngine.Load(path);
            Assert.Equal(g.S.Log, loaded.S.Log);
            // Wood work paid 2, so the loaded current household has 3/4/2, and the season stays
            // rolled.
            Assert.Equal(new[] { 3, 4, 2 }, Supplies(loaded.H));
            Assert.True(loaded.S.Rolled);
            // A round past Limit in the XML is refused at load time.
            File.WriteAllText(path, File.ReadAllText(path).Replace("<Round>1</Round>", "<Round>11</Round>"));
            Assert.Throws<InvalidDataException>(() => GameEngine.Load(path));
            // A file of 2,000,001 characters is refused by size, with this exact message.
            File.WriteAllText(path, new string(' ', 2000001));
            Assert.Equal("Save file is too large.", Assert.Throws<InvalidDataException>(() => GameEngine.Load(path)).Message);
        }
        finally { File.Delete(path); }
    }
}
