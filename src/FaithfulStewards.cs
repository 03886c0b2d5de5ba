/*
 * Runs a dice table window with seven dice cards, each drawn as a jewel-coloured polygon with a
 * result label, a checkbox that includes the die in a group roll, and its own roll button. A roll
 * starts from a card button, the group button or Ctrl+Enter; it flags the chosen dice, locks all
 * inputs and runs a timer whose ticks change each rolling die's face, then assigns the random
 * values and unlocks the inputs. When the d10 and d% dice finish in the same roll, their values
 * are combined into a percentile result. One of seven embedded sound clips plays, chosen by how
 * many dice roll. A separate theme, sprite-sheet view and game card panel build cards whose art
 * comes from one embedded image cut into a 4×3 grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

/// <summary>
/// Paints one die card and hosts its checkbox and roll button, which are repositioned and re-fonted
/// on every resize.
/// </summary>
internal sealed class DieCard : Control
{
    public readonly int Sides;
    /// <summary>
    /// When set, the die counts in tens, and results and rolling faces are shown as two digits.
    /// </summary>
    public readonly bool Tens;
    public readonly CheckBox Selected = new CheckBox();
    public readonly GoldButton RollButton = new GoldButton("Roll");
    public bool Rolling;
    public int? Value { get; set; }
    /// <summary>
    /// Written by the form's timer while Rolling is true; the face text is derived from it rather
    /// than from Value.
    /// </summary>
    public int Frame;
    private readonly Color jewel;
    private readonly string label;
    /// <summary>
    /// Raised by this card's own Roll button; the form answers it with a roll of this die alone.
    /// </summary>
    public event EventHandler RollRequested;

    public DieCard(int sides, string title, Color color, bool tens)
    {
        Sides = sides; label = title; jewel = color; Tens = tens;
        SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        BackColor = Color.FromArgb(9, 39, 40);
        Selected.Text = title; Selected.Checked = true; Selected.ForeColor = TableForm.Ivory;
        Selected.BackColor = BackColor; Selected.AutoSize = false;
        Selected.TextAlign = ContentAlignment.MiddleCenter; Selected.CheckAlign = ContentAlignment.MiddleLeft;
        Selected.AccessibleName = "Include " + title; Selected.Cursor = Cursors.Hand;
        // Repaints the card so its frame colour follows the checkbox.
        Selected.CheckedChanged += (a, b) => Invalidate();
        RollButton.AccessibleName = "Roll " + title;
        RollButton.Click += (a, b) => { if (RollRequested != null) RollRequested(this, EventArgs.Empty); };
        Controls.Add(Selected); Controls.Add(RollButton);
    }

    protected override void OnResize(EventArgs e)
    {
        base.OnResize(e);
        if (Selected == null) return;
        // Scale factor relative to a 250 px card. At width 250 the checkbox font is 18 and the
        // button font 14; at width 150 the factor is 0.6, so 10.8 is raised to the 12 minimum.
        float s = Width / 250.0f;
        Selected.SetBounds((int)(Width * .30f), 10, (int)(Width * .40f), Math.Max(27, (int)(Height * .115f)));
        ReplaceFont(Selected, Math.Max(12, 18 * s), FontStyle.Bold);
        RollButton.SetBounds((int)(Width * .23f), (int)(Height * .83f), (int)(Width * .54f), (int)(Height * .125f));
        ReplaceFont(RollButton, Math.Max(10, 14 * s), FontStyle.Regular);
    }
    /// <summary>
    /// A new font is made on every resize, so the previous one is disposed, except the shared
    /// default font, which other controls still use.
    /// </summary>
    private static void ReplaceFont(Control c, float n, FontStyle st) { Font f = c.Font; c.Font = new Font("Georgia", n, st); if (f != Control.DefaultFont) f.Dispose(); }

    protected override void OnPaint(PaintEventArgs e)
    {
        Graphics g = e.Graphics;
        g.SmoothingMode = SmoothingMode.AntiAlias;
        using (LinearGradientBrush b = new LinearGradientBrush(ClientRectangle, Color.FromArgb(13,53,53), Color.FromArgb(4,27,30), 65f))
            g.FillRectangle(b, ClientRectangle);
        // Gold when the die is included in group rolls, grey-green when it is not.
        using (Pen goldPen = new Pen(Selected.Checked ? TableForm.Gold : Color.FromArgb(82, 91, 77), 1.4f))
        {
            g.DrawRectangle(goldPen, 2, 2, Width - 5, Height - 5);
            g.DrawRectangle(goldPen, 6, 6, Width - 13, Height - 13);
            // Draws four corner rivets: i=0 top-left, 1 top-right, 2 bottom-left, 3 bottom-right.
            for (int i = 0; i < 4; i++)
            {
                float x = (i % 2 == 0) ? 12 : Width - 12;
                float y = (i < 2) ? 12 : Height - 12;
                g.DrawEllipse(goldPen, x - 3, y - 3, 6, 6);
            }
        }
        // The radius is bound by both dimensions. A 250×300 card gives min(80, 76.5) = 76.5.
        float cx = Width / 2f, cy = Height * .435f, r = Math.Min(Width * .32f, Height * .255f);
        using (SolidBrush shadow = new SolidBrush(Color.FromArgb(85, 0, 0, 0)))
            g.FillEllipse(shadow, cx - r * .80f, cy + r * .75f, r * 1.6f, r * .28f);
        DrawDie(g, cx, cy, r);
        // Tens values are padded, so a zero shows as "00".
        string text = Rolling ? "Rolling…" : (Value.HasValue ? "Result: " + (Tens ? Value.Value.ToString("00") : Value.Value.ToString()) : "Result: —");
        using (Font f = new Font("Georgia", Math.Max(12, Width * .074f), FontStyle.Bold))
        using (SolidBrush b = new SolidBrush(TableForm.Ivory))
        using (StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            g.DrawString(text, f, b, new RectangleF(5, Height * .705f, Width - 10, Height * .115f), sf);
    }

    private void DrawDie(Graphics g, float cx, float cy, float r)
    {
        // Outline vertex count: triangle for d4, hexagon for d6, square for d8, decagon for d12
        // and hexagon for any other side count; d10 is reshaped below.
        int n = Sides == 4 ? 3 : Sides == 6 ? 6 : Sides == 8 ? 4 : Sides == 12 ? 10 : 6;
        PointF[] pts = new PointF[n];
        // An angle of −90° puts the first vertex straight above the centre, since screen y grows
        // downward.
        float offset = (Sides == 6) ? -30 : -90;
        for (int i = 0; i < n; i++)
        {
            double a = (offset + i * 360.0 / n) * Math.PI / 180.0;
            pts[i] = new PointF(cx + (float)(Math.Cos(a) * r), cy + (float)(Math.Sin(a) * r));
        }
        // d10 and d% use a fixed six-point kite outline, pointed at the top and flattened near the
        // bottom, in place of the regular polygon.
        if (Sides == 10)
        {
            pts = new PointF[] { new PointF(cx,cy-r), new PointF(cx+r*.84f,cy+r*.48f), new PointF(cx+r*.48f,cy+r*.82f), new PointF(cx,cy+r), new PointF(cx-r*.48f,cy+r*.82f), new PointF(cx-r*.84f,cy+r*.48f) };
            n = 6;
        }
        using (LinearGradientBrush b = new LinearGradientBrush(new RectangleF(cx-r, cy-r, r*2,r*2), ControlPaint.Light(jewel), ControlPaint.Dark(jewel,.65f),65f))
            g.FillPolygon(b, pts);
        PointF c = new PointF(cx, cy - r*.02f);
        // Fans triangles from a point just above the centre to each edge, alternating a light and
        // a dark tint to suggest facets.
        for (int i=0;i<n;i++)
        {
            PointF[] tri = {c, pts[i], pts[(i+1)%n]};
            using (SolidBrush sb = new SolidBrush(i%2==0 ? Color.FromArgb(30, 255,255,255) : Color.FromArgb(42, 0,0,0)))
                g.FillPolygon(sb, tri);
            using (Pen p = new Pen(Color.FromArgb(105, 229,238,231), 1f))
                g.DrawPolygon(p, tri);
        }
        using (Pen p = new Pen(ControlPaint.Light(jewel), 2f)) g.DrawPolygon(p, pts);
        // The inner pentagon at 0.53 of the radius is drawn on every die, whatever its side count.
        PointF[] inner = new PointF[5];
        for (int i=0;i<5;i++)
        { double a = (-90 + i*72) * Math.PI/180; inner[i]=new PointF(cx+(float)(Math.Cos(a)*r*.53), cy+(float)(Math.Sin(a)*r*.53)); }
        using (SolidBrush b=new SolidBrush(Color.FromArgb(125, ControlPaint.Dark(jewel)))) g.FillPolygon(b, inner);
        using (Pen p=new Pen(Color.FromArgb(100,255,239,179))) g.DrawPolygon(p, inner);
        // While rolling, a d6 at Frame 10 shows 10 % 6 + 1 = 5, and a d% at Frame 13 shows (13 %
        // 10) × 10 = 30. When idle it shows the value, or the die's title if it has not been
        // rolled.
        string txt = Rolling ? (Tens ? ((Frame%10)*10).ToString("00") : ((Frame%Sides)+1).ToString()) : (Value.HasValue ? (Tens ? Value.Value.ToString("00") : Value.Value.ToString()) : label);
        // The font is sized in pixels from the radius, so the face text scales with the drawn die.
        using (Font f=new Font("Georgia", r*.43f, FontStyle.Bold, GraphicsUnit.Pixel)) using (SolidBrush b=new SolidBrush(Color.FromArgb(255,240,190)))
        using (StringFormat sf=new StringFormat{Alignment=StringAlignment.Center,LineAlignment=StringAlignment.Center}) g.DrawString(txt,f,b,new RectangleF(cx-r,cy-r*.5f,r*2,r),sf);
    }
}

/// <summary>
/// Holds seven preloaded clips; clip n is played when n dice roll together.
/// </summary>
internal sealed class DiceSounds : IDisposable
{
    private readonly System.IO.Stream[] streams = new System.IO.Stream[7];
    private readonly System.Media.SoundPlayer[] players = new System.Media.SoundPlayer[7];
    private System.Media.SoundPlayer current;
    public bool Available { get; private set; }
    public DiceSounds()
    {
        try
        {
            for (int i = 0; i < 7; i++)
            {
                // Each player reads its own resource stream, so the streams stay open until
                // Dispose.
                streams[i] = Assembly.GetExecutingAssembly().GetManifestResourceStream("DiceTable.Sounds.roll" + (i + 1) + ".wav");
                // Any missing clip aborts loading. The catch below disposes whatever was loaded
                // and leaves Available false.
                if (streams[i] == null) throw new InvalidOperationException("Missing dice sound.");
                players[i] = new System.Media.SoundPlayer(streams[i]);
                players[i].Load();
            }
            Available = true;
        }
        catch (Exception) { Dispose(); }
    }
    /// <summary>
    /// Counts outside 1 to 7 are ignored. Any clip still playing is stopped before the new one
    /// starts.
    /// </summary>
    public void Play(int count)
    {
        if (!Available || count < 1 || count > 7) return;
        try { Stop(); current = players[count - 1]; current.Play(); }
        catch (Exception) { Available = false; Stop(); }
    }
    public void Stop()
    {
        if (current == null) return;
        try { current.Stop(); } catch (Exception) { }
        current = null;
    }
    public void Dispose()
    {
        Stop();
        // Entries are set to null so a second call, after the constructor's failure path, does
        // nothing more.
        for (int i = 0; i < 7; i++) { if (players[i] != null) { players[i].Dispose(); players[i] = null; } if (streams[i] != null) { streams[i].Dispose(); streams[i] = null; } }
        Available = false;
    }
}

internal sealed class TableForm : Form
{
    public static readonly Color Gold = Color.FromArgb(196,160,86), Ivory = Color.FromArgb(245,234,206);
    private readonly DieCard[] dice;
    /// <summary>
    /// Flags the dice in the current roll, indexed like the dice array; it is cleared at each roll
    /// start.
    /// </summary>
    private readonly bool[] active = new bool[7];
    private readonly GoldButton all = new GoldButton("Select All"), clear = new GoldButton("Clear Selection"), roll = new GoldButton("ROLL SELECTED");
    private readonly Label pct = new Label(), hint = new Label();
    private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
    /// <summary>
    /// ticks counts timer ticks in the current roll; percentile holds the combined d% and d10
    /// result, or null.
    /// </summary>
    private int ticks; private int? percentile;
    private readonly DiceSounds sounds = new DiceSounds();
    private readonly GoldButton soundButton = new GoldButton("Sound: On");
    private bool soundEnabled = true;
    private readonly ToolTip tips = new ToolTip();
    public TableForm()
    {
        Text = "Dice Table — Elias Wren"; ClientSize = new Size(1200, 800); MinimumSize = new Size(920, 660);
        StartPosition = FormStartPosition.CenterScreen; BackColor = Color.FromArgb(7,34,36);
        KeyPreview = true;
        AutoScaleMode = AutoScaleMode.None;
        SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        try { Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath); } catch {}
        // The order matters: index 2 is the d10 and index 3 the d%, which the percentile logic
        // reads. Indexes 0 to 3 form the top row and 4 to 6 the bottom row.
        dice = new DieCard[] { new DieCard(20,"d20",Color.FromArgb(170,35,39),false), new DieCard(12,"d12",Color.FromArgb(35,78,175),false), new DieCard(10,"d10",Color.FromArgb(17,139,95),false), new DieCard(10,"d%",Color.FromArgb(151,35,146),true), new DieCard(8,"d8",Color.FromArgb(117,57,177),false), new DieCard(6,"d6",Color.FromArgb(205,137,25),false), new DieCard(4,"d4",Color.FromArgb(25,153,192),false) };
        // Copies i into a local so each lambda captures its own index rather than the final loop
        // value.
        for (int i=0;i<dice.Length;i++) { int index=i; Controls.Add(dice[i]); dice[i].RollRequested += (a,b)=>StartRoll(new[]{index}); dice[i].Selected.CheckedChanged += (a,b)=>UpdateRollButton(); }
        all.Click += (a,b)=>{ foreach(var d in dice) d.Selected.Checked=true; };
        clear.Click += (a,b)=>{ foreach(var d in dice) d.Selected.Checked=false; };
        roll.Primary=true; roll.Click += (a,b)=>RollSelected();
        foreach (var b in new[]{all,clear,roll}) { b.Font=new Font("Georgia",13,FontStyle.Bold); Controls.Add(b); }
        pct.ForeColor=Ivory; pct.BackColor=BackColor; pct.TextAlign=ContentAlignment.MiddleCenter; pct.Font=new Font("Georgia",16,FontStyle.Bold);
        hint.ForeColor=Color.FromArgb(215,204,174); hint.BackColor=BackColor; hint.TextAlign=ContentAlignment.MiddleCenter; hint.Font=new Font("Segoe UI",9);
        Controls.Add(pct); Controls.Add(hint); SetPercentile();
        soundButton.Font=new Font("Segoe UI",10,FontStyle.Bold); soundButton.AccessibleName="Turn dice sound off";
        soundButton.Click += (a,b)=>{ soundEnabled = !soundEnabled; if (!soundEnabled) sounds.Stop(); UpdateSoundButton(); };
        Controls.Add(soundButton); UpdateSoundButton();
        tips.SetToolTip(soundButton,"Turn the dice-rolling sound on or off."); tips.SetToolTip(dice[2],"d10 rolls 1–10 on its own. In a percentile pair, 10 supplies the zero digit."); tips.SetToolTip(dice[3],"d% rolls 00, 10, 20 … 90. Roll together with d10 for 1–100."); tips.SetToolTip(roll,"Roll the checked dice (Ctrl+Enter)");
        // Every 65 ms the rolling faces advance by 3 frames, offset by the die index so dice show
        // different faces. After 9 ticks, about 585 ms, FinishRoll assigns the results.
        timer.Interval = 65; timer.Tick += (a,b)=>{ ticks++; for(int i=0;i<7;i++) if(active[i]){dice[i].Frame=ticks*3+i; dice[i].Invalidate();} if(ticks>=9) FinishRoll(); };
        KeyDown += (sender,e)=>{ if(e.Control&&e.KeyCode==Keys.Return){RollSelected();e.Handled=true;e.SuppressKeyPress=true;} };
        Resize += (a,b)=>Arrange(); Arrange();
    }
    private void UpdateSoundButton()
    {
        // Once sound is unavailable, the button is disabled for good and its other states are
        // never shown again.
        if (!sounds.Available) { soundButton.Text = "Sound unavailable"; soundButton.Enabled = false; soundButton.AccessibleName = "Dice sound unavailable"; return; }
        soundButton.Text = soundEnabled ? "Sound: On" : "Sound: Off";
        soundButton.AccessibleName = soundEnabled ? "Turn dice sound off" : "Turn dice sound on";
    }
    private void UpdateRollButton()
    {
        if (dice == null) return;
        bool any = false;
        foreach (var d in dice) any |= d.Selected.Checked;
        // The group button stays disabled while a roll animates, even if dice are checked.
        roll.Enabled = any && !timer.Enabled;
    }
    private void RollSelected() { List<int> chosen=new List<int>(); for(int i=0;i<7;i++) if(dice[i].Selected.Checked) chosen.Add(i); StartRoll(chosen.ToArray()); }
    private void StartRoll(int[] indexes)
    {
        // Requests made during an animation, or with nothing chosen, are dropped.
        if (timer.Enabled || indexes.Length==0) return;
        Array.Clear(active,0,active.Length);
        foreach(var i in indexes) { active[i]=true; dice[i].Rolling=true; }
        // Rerolling either half of the percentile pair clears the old combined result, so it never
        // mixes values from different rolls.
        if (active[2] || active[3]) { percentile=null; SetPercentile(); }
        foreach(var d in dice){ d.RollButton.Enabled=false; d.Selected.Enabled=false; }
        all.Enabled=clear.Enabled=roll.Enabled=false; ticks=0; timer.Start();
        // Play may set Available to false, so the sound button is refreshed after it.
        if (soundEnabled) { sounds.Play(indexes.Length); UpdateSoundButton(); }
    }
    private void FinishRoll()
    {
        timer.Stop();
        // The tens die turns Roll(10) into a multiple of ten: a roll of 4 becomes (4 − 1) × 10 =
        // 30.
        for (int i=0;i<7;i++) if(active[i]) { dice[i].Value=dice[i].Tens ? (DiceMath.Roll(10)-1)*10 : DiceMath.Roll(dice[i].Sides); dice[i].Rolling=false; dice[i].Invalidate(); }
        for (int i=0;i<7;i++) { dice[i].RollButton.Enabled=true; dice[i].Selected.Enabled=true; }
        // Combined only when both dice were in this roll, so both Values were just assigned above.
        if (active[2] && active[3]) percentile=DiceMath.Percentile(dice[3].Value.Value, dice[2].Value.Value);
        SetPercentile(); all.Enabled=clear.Enabled=true; UpdateRollButton();
    }
    private void SetPercentile() { pct.Text="Percentile: "+(percentile.HasValue?percentile.Value.ToString():"—"); hint.Text=percentile.HasValue?"d% + d10 • 00 + 0 = 100":"Roll d10 and d% together for 1–100"; }
    private void Arrange()
    {
        if (dice==null) return;
        int W=ClientSize.Width,H=ClientSize.Height; soundButton.SetBounds(W-180,36,150,34);
        // At 1200×800: side = 42, gap = 20, y = 114, card width = (1200 − 84 − 60) / 4 = 264, and
        // h = (800 − 114 − 98 − 20 − 20) / 2 = 274.
        int side=Math.Max(20,W/28), gap=Math.Max(14,W/60), y=Math.Max(98,H/7), bottomReserve=98, w=(W-2*side-3*gap)/4;
        int h=(H-y-bottomReserve-gap-20)/2;
        for(int i=0;i<4;i++) dice[i].SetBounds(side+i*(w+gap),y,w,h);
        // Centres the three bottom cards. With w = 264 the row is 832 wide and starts at 184.
        int rowW=3*w+2*gap, start=(W-rowW)/2;
        for(int i=4;i<7;i++) dice[i].SetBounds(start+(i-4)*(w+gap),y+h+gap,w,h);
        int buttonY=H-76; int secondaryW=(int)(W*.150);
        all.SetBounds(side,buttonY,secondaryW,44); clear.SetBounds(side+secondaryW+12,buttonY,secondaryW,44);
        roll.SetBounds((int)(W*.395),buttonY,(int)(W*.29),48);
        pct.SetBounds((int)(W*.71),buttonY-2,(int)(W*.265),34); hint.SetBounds((int)(W*.70),buttonY+32,(int)(W*.28),27);
        Invalidate();
    }
    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e); Graphics g=e.Graphics; g.SmoothingMode=SmoothingMode.AntiAlias;
        using (LinearGradientBrush b=new LinearGradientBrush(ClientRectangle,Color.FromArgb(12,48,48),Color.FromArgb(3,24,29),90f)) g.FillRectangle(b,ClientRectangle);
        using (Pen wood=new Pen(Color.FromArgb(85,53,26),10)) g.DrawRectangle(wood,5,5,ClientSize.Width-10,ClientSize.Height-10);
        // The horizontal gold line at 94 px from the bottom separates the button strip from the
        // cards.
        using (Pen p=new Pen(Gold,1)) { g.DrawRectangle(p,11,11,ClientSize.Width-23,ClientSize.Height-23); g.DrawLine(p,22,ClientSize.Height-94,ClientSize.Width-22,ClientSize.Height-94); }
        using (SolidBrush b=new SolidBrush(Ivory)) using (Font f=new Font("Georgia",Math.Min(37,ClientSize.Height*.047f),FontStyle.Bold)) using (StringFormat sf=new StringFormat{Alignment=StringAlignment.Center}) g.DrawString("DICE TABLE",f,b,new RectangleF(10,18,ClientSize.Width-20,62),sf);
        using (SolidBrush b=new SolidBrush(Ivory)) using (Font f=new Font("Georgia",13)) using (StringFormat sf=new StringFormat{Alignment=StringAlignment.Center}) g.DrawString("Created by Elias Wren",f,b,new RectangleF(10,Math.Max(69,ClientSize.Height*.09f),ClientSize.Width-20,26),sf);
    }
    protected override void Dispose(bool disposing) { if (disposing) { timer.Dispose(); tips.Dispose(); sounds.Dispose(); } base.Dispose(disposing); }
}


static class FaithfulProgram
{
    [DllImport("user32.dll")] private static extern bool SetProcessDPIAware();
    [STAThread] static void Main()
    {
        // Any failure of the DPI call is ignored, and startup continues unscaled.
        try { SetProcessDPIAware(); } catch {}
        Application.EnableVisualStyles(); Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(new StewardForm(false));
    }
}
/* Embedded card art: PNG spritesheet (12 cards). */
internal static class Theme
{
    /// <summary>
    /// Shared colours and fonts used by the card-building helpers below.
    /// </summary>
    public static Color Back=Color.FromArgb(11,36,37), Panel=Color.FromArgb(22,52,50), Gold=Color.FromArgb(214,180,108), Cream=Color.FromArgb(246,236,215), Muted=Color.FromArgb(187,204,193);
    public static Font Body=new Font("Segoe UI",10), Title=new Font("Georgia",22,FontStyle.Bold);
    private static Bitmap atlas;
    public static Bitmap Atlas { get {
        // Loaded on first access. The image is copied into a new Bitmap so the resource stream can
        // be closed, which a bitmap read straight from a stream does not allow.
        if (atlas==null) using (var s=Assembly.GetExecutingAssembly().GetManifestResourceStream("Faithful.CardArt.png")) using (Image img=Image.FromStream(s)) atlas=new Bitmap(img);
        return atlas; } }
    /// <summary>
    /// Labels dock to the top, so their vertical order is set by the order in which the caller adds
    /// them.
    /// </summary>
    public static Label Label(string text,int height,int size,Color color)
    { return new Label{Text=text,Height=height,Dock=DockStyle.Top,ForeColor=color,Font=new Font("Segoe UI",size),Padding=new Padding(4),AutoEllipsis=true}; }
    public static GoldButton Button(string text,EventHandler click)
    { var b=new GoldButton(text){Width=130,Height=34,Margin=new Padding(4),Font=new Font("Segoe UI",10,FontStyle.Bold)}; b.Click+=click; return b; }
}
internal sealed class ArtView : Control
{
    public int Art;
    public ArtView(int n) { Art=n; DoubleBuffered=true; }
    protected override void OnPaint(PaintEventArgs e)
    {
        Bitmap atlas=Theme.Atlas;
        // Cells are numbered row by row in a 4×3 grid: Art 5 gives column 1, row 1.
        int x=Art%4, y=Art/4;
        Rectangle src=new Rectangle(x*atlas.Width/4, y*atlas.Height/3, atlas.Width/4, atlas.Height/3);
        e.Graphics.InterpolationMode=InterpolationMode.HighQualityBicubic;
        e.Graphics.DrawImage(atlas,ClientRectangle,src,GraphicsUnit.Pixel);
    }
}
internal sealed class GameCard : Panel
{
    public GameCard(string title,string body,string cost,string verse,int art,string action,bool enabled,EventHandler callback,bool urgent)
    {
        Width=254; Height=389; Margin=new Padding(7); BackColor=Theme.Panel; BorderStyle=BorderStyle.FixedSingle;
        var image=new ArtView(art) {Dock=DockStyle.Top,Height=145};
        var header=Theme.Label(title,53,13,Theme.Cream); header.Font=new Font("Georgia",13,FontStyle.Bold);
        var text=Theme.Label(body,80,10,Theme.Cream);
        var price=Theme.Label(cost,42,10,Theme.Gold);
        var source=Theme.Label(verse,26,9,Theme.Muted);
        var button=Theme.Button(action,callback); button.Dock=DockStyle.Bottom; button.Height=35; button.Enabled=enabled;
        // Docked controls added later are laid out first, so from the top this stacks the image,
        // header, body, price and source, with the button at the bottom.
        Controls.Add(source); Controls.Add(price); Controls.Add(text); Controls.Add(header); Controls.Add(image); Controls.Add(button);
        // Urgent cards get a brown header and a prefixed title.
        if (urgent) { header.BackColor=Color.FromArgb(107,61,31); header.Text="URGENT • "+title; }
    }
}
