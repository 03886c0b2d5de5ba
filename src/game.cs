/*
 * Runs a cooperative village game for one to four households that share one GameState. Each
 * season, RollSeason applies three dice once; then each household takes up to three actions (Work,
 * Build, Help, Donate, Trade, Give) until EndTurn passes play on. After the last household,
 * EndTurn handles the unmet urgent need, upkeep food, the strain loss and the final-season win
 * check. Each action first calls Require, so it fails until the dice are rolled, once actions run
 * out and after the game ends. Load rebuilds a saved GameState and checks it with Validate before
 * play resumes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Xml;
using System.Xml.Serialization;

// A cooperative stewardship game.
public class Household {
    /// <summary>
    /// Resource indexes are 0 food, 1 timber (Wood), 2 coin; Get and Add treat any other index as
    /// coin.
    /// </summary>
    public string Name;
    public int Food = 3, Wood = 2, Coin = 2;
    public List<string> Buildings = new List<string>();
    public Household() { }
    public int Get(int r) { return r == 0 ? Food : r == 1 ? Wood : Coin; }
    /// <summary>
    /// n may be negative. Add does not clamp, so callers check holdings before subtracting.
    /// </summary>
    public void Add(int r, int n) { if (r == 0) Food += n; else if (r == 1) Wood += n; else Coin += n; }
}
/// <summary>
/// Kind indexes NeedDefs. The parameterless constructors here and below let XmlSerializer rebuild
/// saved state.
/// </summary>
public class Need { public int Kind; public bool Urgent; public Need() { } }
public class Project {
    /// <summary>
    /// Food, Wood and Coin hold the amounts paid so far. Kind must equal the project's position in
    /// Projects, which Validate enforces.
    /// </summary>
    public int Kind, Food, Wood, Coin;
    public bool Complete;
    public Project() { }
}
public class GameState {
    public int Format = 1, Player, Round = 1, Actions = 3;
    /// <summary>
    /// D6, D8 and D4 stay 0 until a season is first rolled. Validate allows 0 only while Rolled is
    /// false.
    /// </summary>
    public int Worry, D6, D8, D4, Helped;
    public bool Gentle, Guided, Rolled, Finished, Won;
    public string Event = "Roll the season dice to begin.";
    public List<Household> People = new List<Household>();
    public List<Need> Needs = new List<Need>();
    public List<Project> Projects = new List<Project>();
    public List<string> Log = new List<string>();
    public GameState() { }
}
public class CardDef {
    public string Id, Title, Text, Verse;
    /// <summary>
    /// F, W and C are costs in food, timber and coin.
    /// </summary>
    public int Art, F, W, C;
    public CardDef(string id, string title, string text, int art, int f, int w, int c, string verse) {
        Id = id; Title = title; Text = text; Art = art; F = f; W = w; C = c; Verse = verse;
    }
}
public sealed class GameEngine {
    public static string[] Resources = { "food", "timber", "coin" };
    /// <summary>
    /// Order matters: Build and CanBuild take these indexes, Hint uses index 1 for the workshop,
    /// and the first three ids match the yield and WorkYield lookups by resource index.
    /// </summary>
    public static readonly CardDef[] Buildings = {
        new CardDef("field","Grain Field","Work for food yields 3. On a season d6 of 1–2, collect 2 food.",0,0,1,1,"2 Thessalonians 3:12"),
        new CardDef("workshop","Carpenter's Workshop","Work for timber yields 3. On a season d6 of 3–4, collect 2 timber.",1,0,2,1,"1 Thessalonians 4:11–12"),
        new CardDef("boat","Fishing Boat","Work for coin yields 3 through your fishing trade. On a season d6 of 5–6, collect 2 coin.",2,0,2,2,"Colossians 3:23"),
        new CardDef("guest","Guest Room","Helping a neighbor costs 1 less food (minimum zero). Other costs are unchanged.",4,1,2,0,"Romans 12:13"),
        new CardDef("store","Storeroom","Collect 1 extra food after each season's circumstances, beginning next season.",5,0,2,1,"Proverbs 21:20")
    };
    /// <summary>
    /// Eight entries, matching the Roll(8) - 1 used to draw need kinds.
    /// </summary>
    public static readonly CardDef[] NeedDefs = {
        new CardDef("meal","A Hungry Household","Share a meal with neighbors whose supplies have run short.",8,2,0,0,"James 2:15–16"),
        new CardDef("roof","A Neighbor's Roof","Help repair a storm-damaged home before the next rain.",9,0,2,0,"Galatians 6:2"),
        new CardDef("traveler","Welcome a Traveler","Provide food and practical help for a weary visitor.",4,1,0,1,"Hebrews 13:2"),
        new CardDef("apprentice","Equip an Apprentice","Provide materials and tools for a neighbor learning a trade.",10,0,1,1,"1 Thessalonians 4:11–12"),
        new CardDef("fuel","Warmth and a Meal","Bring firewood and a meal to a household in need.",3,1,1,0,"1 John 3:17–18"),
        new CardDef("seed","Help a Farmer","Share seed grain and coin so a neighbor can begin again.",0,1,0,1,"Galatians 6:10"),
        new CardDef("care","Care for a Widow","Help provide food and everyday necessities.",8,2,0,1,"James 1:27"),
        new CardDef("tools","Repair Shared Tools","Supply timber and repairs for the village's working tools.",1,0,2,1,"Philippians 2:4")
    };
    /// <summary>
    /// These are base costs; Target scales each nonzero cost by household count.
    /// </summary>
    public static readonly CardDef[] ProjectDefs = {
        new CardDef("well","Village Well","A reliable place for families to draw water. One shared project toward the village goal.",6,0,3,2,"Philippians 2:4"),
        new CardDef("granary","Shared Granary","Prepare a communal store of provisions. One shared project toward the village goal.",7,2,3,0,"Acts 4:32–35"),
        new CardDef("meeting","Meeting Home","Prepare a place for hospitality and fellowship. One shared project toward the village goal.",11,1,2,2,"Acts 2:46")
    };
    /// <summary>
    /// EventNames and EventText are indexed by the d8 value minus one. Entries 6 and 8 (d8 values)
    /// apply no effect in RollSeason.
    /// </summary>
    public static readonly string[] EventNames = { "Dry fields", "Storm repairs", "A fair market", "Shared harvest", "Neighbors encourage one another", "A busy road", "Necessary repairs", "A quiet day" };
    public static readonly string[] EventText = {
        "Every household loses up to 1 food.",
        "Every household loses up to 1 timber.",
        "Every household receives 1 coin.",
        "Every household receives 1 food.",
        "Reduce village strain by 1.",
        "Travelers pass through; no resource change.",
        "Every household loses up to 1 coin.",
        "No resource change this season."
    };
    private static readonly RandomNumberGenerator rng = RandomNumberGenerator.Create();
    public GameState S;
    public GameEngine(GameState state) { S = state; }
    /// <summary>
    /// The household whose turn it is; every action charges and credits it.
    /// </summary>
    public Household H { get { return S.People[S.Player]; } }
    public int Limit { get { return S.Gentle ? 10 : 8; } }
    /// <summary>
    /// With 3 households in Standard mode this is 6 + 3 = 9 strain.
    /// </summary>
    public int WorryLimit { get { return (S.Gentle ? 10 : 6) + S.People.Count; } }
    /// <summary>
    /// With 3 households this is 3*3+1 = 10 acts of help in Standard mode, or 7 in Gentle mode.
    /// </summary>
    public int HelpGoal { get { return (S.Gentle ? 2 : 3) * S.People.Count + 1; } }
    public int FoodGoal { get { return 2 * S.People.Count; } }
    public int TotalFood { get { return S.People.Sum(x => x.Food); } }
    public int CompleteCount { get { return S.Projects.Count(x => x.Complete); } }
    public static int Roll(int sides) {
        byte[] b = new byte[4]; uint v;
        // Uses the same rejection bound as DiceMath.Roll. Callers here pass only 4, 6 or 8.
        ulong limit = 4294967296UL / (uint)sides * (uint)sides;
        do { rng.GetBytes(b); v = BitConverter.ToUInt32(b, 0); } while (v >= limit);
        return (int)(v % (uint)sides) + 1;
    }
    /// <summary>
    /// Each household starts with a Grain Field. Guided mode assigns need kinds 0 to 3 in order
    /// instead of random ones.
    /// </summary>
    public static GameEngine New(string[] names, bool gentle, bool guided) {
        if (names.Length < 1 || names.Length > 4) throw new ArgumentException("Choose 1–4 households.");
        GameState s = new GameState{ Gentle = gentle, Guided = guided };
        foreach (string n in names) s.People.Add(new Household{ Name = n, Buildings = new List<string>{ "field" } });
        // Guided mode gives a level first step: the fixed season opens with a clear task.
        for (int i = 0; i < 4; i++) s.Needs.Add(new Need{ Kind = guided ? i : Roll(8) - 1 });
        // Kind equals the index, which Validate requires on load.
        for (int i = 0; i < 3; i++) s.Projects.Add(new Project{ Kind = i });
        GameEngine g = new GameEngine(s);
        g.Note("A new village begins. Work together, welcome neighbors, and prepare for the coming season.");
        return g;
    }
    /// <summary>
    /// Capping the log at 300 entries keeps saves within Validate's limit.
    /// </summary>
    public void Note(string msg) { S.Log.Add("Season " + S.Round + ": " + msg); if (S.Log.Count > 300) S.Log.RemoveAt(0); }
    public bool CanAct { get { return S.Rolled && !S.Finished && S.Actions > 0; } }
    private void Require() { if (!CanAct) throw new InvalidOperationException("Roll the season dice first, or end this household's turn."); }
    private void SpendAction() { S.Actions--; }
    private bool CanPay(int f,int w,int c){ return H.Food>=f && H.Wood>=w && H.Coin>=c;}
    /// <summary>
    /// Pay checks every resource before subtracting any, so a failed payment changes nothing.
    /// </summary>
    private void Pay(int f,int w,int c){ if(!CanPay(f,w,c)) throw new InvalidOperationException("You do not have the supplies needed."); H.Food-=f;H.Wood-=w;H.Coin-=c;}

    /// <summary>
    /// Guided mode's first season uses fixed dice: a d6 of 2 gives Grain Field owners 2 food, a d8
    /// of 4 adds 1 food each, and a d4 of 1 marks need 0 (A Hungry Household) as urgent. Random
    /// rolls happen only otherwise.
    /// </summary>
    public void RollSeason() { RollSeason(S.Guided && S.Round==1 ? 2 : Roll(6), S.Guided && S.Round==1 ? 4 : Roll(8), S.Guided && S.Round==1 ? 1 : Roll(4)); }
    public void RollSeason(int work,int circumstances,int opportunity) {
        // Rolled resets only in EndTurn's season advance, so each season is rolled once.
        if (S.Finished || S.Rolled) throw new InvalidOperationException("This season has already been rolled.");
        if (work<1||work>6||circumstances<1||circumstances>8||opportunity<1||opportunity>4) throw new ArgumentOutOfRangeException("dice");
        S.D6=work;S.D8=circumstances;S.D4=opportunity;S.Rolled=true;
        // Dice 1-2/3-4/5-6 are cooperative livelihoods, each applied to every household that owns the matching building.
        int yield = (work-1)/2;
        // The yield index doubles as the resource index. For example, work 5 gives (5-1)/2 = 2, so
        // each Fishing Boat owner gets 2 coin.
        string b = new [] {"field","workshop","boat"}[yield];
        foreach(Household h in S.People) if(h.Buildings.Contains(b)) h.Add(yield,2);
        // Clearing every flag before setting one keeps at most one urgent need, as Validate
        // expects.
        foreach(Need n in S.Needs) n.Urgent=false;
        S.Needs[opportunity-1].Urgent=true;
        foreach(Household h in S.People) {
            // Losses clamp at zero, so a household with no food loses nothing.
            if(circumstances==1) h.Food=Math.Max(0,h.Food-1);
            if(circumstances==2) h.Wood=Math.Max(0,h.Wood-1);
            if(circumstances==3) h.Coin++;
            if(circumstances==4) h.Food++;
            if(circumstances==7) h.Coin=Math.Max(0,h.Coin-1);
            // The Storeroom bonus applies on every roll, after the d8 effect.
            if(h.Buildings.Contains("store")) h.Food++;
        }
        // Strain is shared, so the d8 result of 5 reduces it once, not once per household.
        if(circumstances==5) S.Worry=Math.Max(0,S.Worry-1);
        S.Event=EventNames[circumstances-1]+": "+EventText[circumstances-1];
        Note("Dice " + work + " / " + circumstances + " / " + opportunity + ". " + S.Event);
    }
    /// <summary>
    /// Returns 3 when the household owns the matching livelihood building, otherwise 2; for
    /// example, timber without a workshop yields 2.
    /// </summary>
    public int WorkYield(int resource) { return H.Buildings.Contains(new []{"field","workshop","boat"}[resource]) ? 3 : 2; }
    public void Work(int r) {Require();if(r<0||r>2) throw new ArgumentException("resource");int y=WorkYield(r);H.Add(r,y);SpendAction();Note(H.Name+" worked for "+y+" "+Resources[r]+".");}
    public bool CanBuild(int i){CardDef d=Buildings[i];return CanAct && !H.Buildings.Contains(d.Id) && CanPay(d.F,d.W,d.C);}
    /// <summary>
    /// The improvement is added only after Pay succeeds, so a shortfall leaves holdings and the
    /// action count unchanged.
    /// </summary>
    public void Build(int i){Require();if(i<0||i>=Buildings.Length||H.Buildings.Contains(Buildings[i].Id))throw new InvalidOperationException("That improvement is already built.");CardDef d=Buildings[i];Pay(d.F,d.W,d.C);H.Buildings.Add(d.Id);SpendAction();Note(H.Name+" built "+d.Title+".");}
    /// <summary>
    /// The Guest Room takes 1 off the food cost without going below zero: A Hungry Household costs
    /// 1 food instead of 2, and Welcome a Traveler costs 0 instead of 1.
    /// </summary>
    public int NeedFood(int i) { return Math.Max(0, NeedDefs[S.Needs[i].Kind].F - (H.Buildings.Contains("guest")?1:0)); }
    public bool CanHelp(int i){CardDef d=NeedDefs[S.Needs[i].Kind];return CanAct && CanPay(NeedFood(i), d.W, d.C);}
    /// <summary>
    /// The helped slot is refilled with a fresh random need that is not urgent, so meeting the
    /// urgent need clears urgency until the next roll. The slot count stays at four.
    /// </summary>
    public void Help(int i){Require();if(i<0||i>=4)throw new ArgumentException("need");Need n=S.Needs[i];CardDef d=NeedDefs[n.Kind];Pay(NeedFood(i), d.W, d.C);S.Helped++;if(n.Urgent)S.Worry=Math.Max(0,S.Worry-1);SpendAction();Note(H.Name+" helped: "+d.Title+(n.Urgent?" (urgent need met; strain reduced).":"."));S.Needs[i]=new Need{Kind=Roll(8)-1};}
    /// <summary>
    /// Adds one per household beyond the first to each nonzero cost. The Village Well's 3 timber
    /// becomes 6 with four households, while its 0 food stays 0.
    /// </summary>
    public int Target(int i,int r){CardDef d=ProjectDefs[i];int b=r==0?d.F:r==1?d.W:d.C;return b==0?0:b+S.People.Count-1;}
    public int Paid(int i,int r){Project p=S.Projects[i];return r==0?p.Food:r==1?p.Wood:p.Coin;} public int Remaining(int i,int r){return Target(i,r)-Paid(i,r);}
    /// <summary>
    /// amount is capped by both the remaining cost and the household's holdings. A completed
    /// project has nothing remaining, so it cannot receive more and its strain reduction happens
    /// once.
    /// </summary>
    public void Donate(int i,int r,int amount){Require();if(i<0||i>=3||r<0||r>2||amount<1||amount>Remaining(i,r)||amount>H.Get(r))throw new InvalidOperationException("Choose an available contribution within the remaining cost.");H.Add(r,-amount);Project p=S.Projects[i];if(r==0)p.Food+=amount;else if(r==1)p.Wood+=amount;else p.Coin+=amount;SpendAction();Note(H.Name+" contributed "+amount+" "+Resources[r]+" to "+ProjectDefs[i].Title+".");if(Enumerable.Range(0,3).All(x=>Remaining(i,x)==0)){p.Complete=true;S.Worry=Math.Max(0,S.Worry-1);Note(ProjectDefs[i].Title+" is complete! Village strain reduced by 1.");}}
    /// <summary>
    /// The household must hold at least 2 of the resource given; the rate is always 2 for 1.
    /// </summary>
    public void Trade(int give,int receive){Require();if(give<0||give>2||receive<0||receive>2||give==receive||H.Get(give)<2)throw new InvalidOperationException("Trade two of one resource for one different resource.");H.Add(give,-2);H.Add(receive,1);SpendAction();Note(H.Name+" traded 2 "+Resources[give]+" for 1 "+Resources[receive]+".");}
    /// <summary>
    /// Giving to yourself is rejected, so sharing always moves supplies between two households and
    /// costs an action.
    /// </summary>
    public void Give(int recipient,int r,int amount){Require();if(recipient<0||recipient>=S.People.Count||recipient==S.Player||r<0||r>2||amount<1||H.Get(r)<amount)throw new InvalidOperationException("Choose another household and supplies you own.");H.Add(r,-amount);S.People[recipient].Add(r,amount);SpendAction();Note(H.Name+" shared "+amount+" "+Resources[r]+" with "+S.People[recipient].Name+".");}
    public void EndTurn() {
        if(!S.Rolled||S.Finished) throw new InvalidOperationException("Roll the season dice first.");
        Note(H.Name+" ended their turn.");
        // Households before the last just pass the turn on with three fresh actions; the season
        // resolves only after the last household.
        if(S.Player<S.People.Count-1){S.Player++;S.Actions=3;return;}
        // The season resolves at the end of the final player's actions.
        if(S.Needs.Any(n=>n.Urgent)){S.Worry++;int i=S.Needs.FindIndex(n=>n.Urgent);Note("An urgent need went unmet. Village strain increased by 1.");S.Needs[i]=new Need{Kind=Roll(8)-1};}
        // Each household with no food adds 1 strain instead of going negative.
        foreach(Household h in S.People){if(h.Food>0)h.Food--;else{S.Worry++;Note(h.Name+" lacked upkeep food. Village strain increased by 1.");}}
        Note("Season upkeep: each household used 1 food if available.");
        // The strain loss is checked before the round limit, so reaching the limit in the final
        // season still loses.
        if(S.Worry>=WorryLimit){S.Finished=true;S.Won=false;S.Event="The village needs a fresh start: strain reached its limit.";Note(S.Event);return;}
        // The win checks run after upkeep, so FoodGoal counts food left once each household has
        // paid 1 food.
        if(S.Round>=Limit){S.Finished=true;S.Won=CompleteCount>=2 && S.Helped>=HelpGoal && TotalFood>=FoodGoal;S.Event=S.Won?"A season of faithful service: the village is prepared!":"The season ends with work still to do. Try a new approach together.";Note(S.Event);return;}
        // Clearing Rolled lets RollSeason accept the next season's dice.
        S.Round++;S.Player=0;S.Actions=3;S.Rolled=false;S.Event="A new season begins. Roll the dice.";
    }
    /// <summary>
    /// Returns the first matching hint in priority order: game over, roll needed, no actions left,
    /// urgent need, no food, projects, help goal, final food, workshop, then general advice.
    /// </summary>
    public string Hint() {
        if(S.Finished) return S.Won?"You met the village's practical goals. Start another game, try Standard mode, or add households.":"Try Gentle mode or build production earlier. Share tasks: meet urgent needs, contribute to two projects, and keep food for upkeep and the final reserve. Falling short is a game outcome, not a judgment of faith.";
        if(!S.Rolled) return "Click ROLL SEASON. The d6 activates livelihoods for every household, the d8 brings circumstances, and the d4 marks one urgent need. This happens once per season.";
        if(S.Actions==0) return "You have used all three actions. Click END TURN to pass to the next household or finish the season.";
        int urgent=S.Needs.FindIndex(n=>n.Urgent);
        // If the urgent need is unaffordable and at least two actions remain, this suggests the
        // first short resource, checked as food, then timber, otherwise coin.
        if(urgent>=0){CardDef need=NeedDefs[S.Needs[urgent].Kind];if(CanHelp(urgent))return "On Village Needs, help '"+need.Title+"'. It is urgent and you can afford it. Meeting it uses one action, advances the help goal, and reduces strain by 1."; if(S.Actions>=2){int r=H.Food<NeedFood(urgent)?0:H.Wood<need.W?1:2;return "The urgent need is '"+need.Title+"'. WORK FOR "+Resources[r].ToUpper()+" to gather a missing supply, then check its cost. Helping can prevent strain at season's end.";}}
        if(H.Food==0) return "Work for food: your household needs 1 food at the end of this season. You currently have none.";
        // Incomplete projects are tried from smallest total remaining cost; the first resource the
        // project still needs and the household holds is suggested.
        if(CompleteCount<2){foreach(Project p in S.Projects.Where(x=>!x.Complete).OrderBy(x=>Enumerable.Range(0,3).Sum(r=>Remaining(x.Kind,r))))for(int r=0;r<3;r++)if(Remaining(p.Kind,r)>0&&H.Get(r)>0)return "Open Shared Projects and contribute "+Resources[r]+" to '"+ProjectDefs[p.Kind].Title+"'. You can contribute several units of one resource for a single action. Finish two projects by the last season.";}
        if(S.Helped<HelpGoal)for(int i=0;i<4;i++)if(CanHelp(i))return "You can afford to help '"+NeedDefs[S.Needs[i].Kind].Title+"' on Village Needs. The village still needs "+(HelpGoal-S.Helped)+" completed acts of help.";
        // Adding one food per household covers upkeep before the final reserve check.
        if(S.Round>=Limit-1&&TotalFood<FoodGoal+S.People.Count) return "Gather food. At the final season's end, each household first uses 1 food, then the village must still have "+FoodGoal+" food in total.";
        if(S.Round<=3&&!H.Buildings.Contains("workshop")&&CanBuild(1)) return "Consider building a Carpenter's Workshop. It improves timber work and can produce timber on future season rolls.";
        if(CompleteCount<2)for(int i=0;i<3;i++)if(!S.Projects[i].Complete)for(int r=0;r<3;r++)if(Remaining(i,r)>0)return "Work for "+Resources[r]+" and contribute it to '"+ProjectDefs[i].Title+"'. You need two completed community projects.";
        return "Check the goals at the top. Gather food for upkeep and the final reserve, help another neighbor, or share supplies with another household. End your turn when you are ready.";
    }
    /// <summary>
    /// For example, costs (0, 2, 1) give "2 timber + 1 coin"; all zeros give "No supplies".
    /// </summary>
    public static string Cost(int f,int w,int c){List<string> p=new List<string>();if(f>0)p.Add(f+" food");if(w>0)p.Add(w+" timber");if(c>0)p.Add(c+" coin");return p.Count==0?"No supplies":string.Join(" + ",p.ToArray());}
    // XML files are validated, size-limited and replaced only after a complete write.
    public void Save(string path){ Validate(S);var x=new XmlSerializer(typeof(GameState));string t=path+".tmp";using(FileStream f=new FileStream(t,FileMode.Create,FileAccess.Write,FileShare.None)){x.Serialize(f,S);f.Flush(true);}if(File.Exists(path))File.Replace(t,path,null);else File.Move(t,path);}
    /// <summary>
    /// The file length is checked before parsing, and DTDs are prohibited with no resolver, so the
    /// XML cannot pull in external content. The state is validated before an engine wraps it.
    /// </summary>
    public static GameEngine Load(string path){ if(new FileInfo(path).Length>2000000) throw new InvalidDataException("Save file is too large.");XmlReaderSettings r=new XmlReaderSettings{DtdProcessing=DtdProcessing.Prohibit,XmlResolver=null};GameState s;using(XmlReader x=XmlReader.Create(path,r))s=(GameState)(new XmlSerializer(typeof(GameState)).Deserialize(x));Validate(s);return new GameEngine(s); }
    /// <summary>
    /// Household count and fields are checked before the temporary engine is built, because
    /// Remaining depends on People.Count. Each project must match its index, must not exceed its
    /// target, and must be marked Complete exactly when nothing remains.
    /// </summary>
    public static void Validate(GameState s){ if(s==null||s.Format!=1||s.People==null||s.People.Count<1||s.People.Count>4||s.Player<0||s.Player>=s.People.Count||s.Actions<0||s.Actions>3||s.Round<1||s.Round>(s.Gentle?10:8)||s.Worry<0||s.Worry>100||s.Helped<0||s.Helped>1000||s.Log==null||s.Log.Count>300||s.Needs==null||s.Needs.Count!=4||s.Projects==null||s.Projects.Count!=3)throw new InvalidDataException("This is not a valid Faithful Stewards save.");foreach(Household h in s.People)if(h==null||string.IsNullOrWhiteSpace(h.Name)||h.Name.Length>24||h.Food<0||h.Wood<0||h.Coin<0||h.Food>10000||h.Wood>10000||h.Coin>10000||h.Buildings==null||h.Buildings.Count>5||h.Buildings.Distinct().Count()!=h.Buildings.Count||h.Buildings.Any(b=>!Buildings.Any(d=>d.Id==b)))throw new InvalidDataException("Invalid household data.");if(s.Needs.Any(n=>n==null||n.Kind<0||n.Kind>=NeedDefs.Length)||s.Needs.Count(n=>n.Urgent)>1||s.D6<0||s.D6>6||s.D8<0||s.D8>8||s.D4<0||s.D4>4||(s.Rolled&&(s.D6==0||s.D8==0||s.D4==0)))throw new InvalidDataException("Invalid dice or need data.");GameEngine e=new GameEngine(s);for(int i=0;i<3;i++){Project p=s.Projects[i];if(p==null||p.Kind!=i||p.Food<0||p.Wood<0||p.Coin<0||Enumerable.Range(0,3).Any(r=>e.Remaining(i,r)<0)||p.Complete!=Enumerable.Range(0,3).All(r=>e.Remaining(i,r)==0))throw new InvalidDataException("Invalid project data.");}}
}
