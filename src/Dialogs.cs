/*
 * Two modal dialogs that collect game choices and return them through public fields. The caller
 * reads those fields after the dialog closes with DialogResult.OK. SetupDialog gathers the
 * household count, their names, the difficulty and the guided-start flag. ChoiceDialog gathers two
 * list selections and an optional amount. Only the confirming button handler writes the fields, so
 * after Cancel they keep their defaults, and Names stays null.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

sealed class SetupDialog : Form {
    /// <summary>
    /// Filled only on BEGIN, with one entry per chosen household, so it holds 1 to 4 names.
    /// </summary>
    public string[] Names;
    /// <summary>
    /// True when the first difficulty entry is selected.
    /// </summary>
    public bool Gentle;
    public bool Guided;
    readonly ComboBox count = new ComboBox();
    readonly ComboBox difficulty = new ComboBox();
    readonly TextBox[] names = new TextBox[4];
    readonly CheckBox tutorial = new CheckBox();

    public SetupDialog() {
        Text = "Begin a new village";
        ClientSize = new Size(520, 530);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        StartPosition = FormStartPosition.CenterParent;
        BackColor = Theme.Back;
        ForeColor = Theme.Cream;
        Font = Theme.Body;

        Controls.Add(new Label { Text = "A LIFE OF SERVICE", Left = 24, Top = 20, Width = 470, Height = 38, Font = Theme.Title });
        Controls.Add(new Label { Text = "Solo or take turns together on this computer.", Left = 25, Top = 64, Width = 470, Height = 28 });

        Controls.Add(new Label { Text = "Households", Left = 25, Top = 113, Width = 150 });
        count.SetBounds(190, 108, 285, 30);
        count.DropDownStyle = ComboBoxStyle.DropDownList;
        // Item order matters: SelectedIndex + 1 is the household count, which both the
        // name-enabling handler and the Take in BEGIN rely on.
        count.Items.AddRange(new object[] { "1 — Solo", "2 — Local cooperative", "3 — Local cooperative", "4 — Local cooperative" });
        count.SelectedIndex = 0;
        Controls.Add(count);

        Controls.Add(new Label { Text = "Difficulty", Left = 25, Top = 155, Width = 150 });
        difficulty.SetBounds(190, 150, 285, 30);
        difficulty.DropDownStyle = ComboBoxStyle.DropDownList;
        difficulty.Items.AddRange(new object[] { "Gentle — learn at your own pace", "Standard — a tighter challenge" });
        difficulty.SelectedIndex = 0;
        Controls.Add(difficulty);

        for (int index = 0; index < 4; index++) {
            Controls.Add(new Label { Text = "Household " + (index + 1), Left = 25, Top = 203 + index * 43, Width = 150 });
            names[index] = new TextBox { Text = "Household " + (index + 1), MaxLength = 24, Left = 190, Top = 198 + index * 43, Width = 285 };
            Controls.Add(names[index]);
        }
        count.SelectedIndexChanged += (sender, e) => {
            // Enables the boxes up to the selected index. For example, index 2 ("3 — Local
            // cooperative") enables boxes 0, 1 and 2 and disables box 3.
            for (int index = 0; index < 4; index++) names[index].Enabled = index <= count.SelectedIndex;
        };
        // The handler was attached after SelectedIndex was set to 0, so it has not run yet; this
        // sets the matching solo state by hand, leaving only the first name box enabled.
        for (int index = 1; index < 4; index++) names[index].Enabled = false;

        tutorial.Text = "Guided start (fixed first roll + tips)";
        tutorial.SetBounds(25, 385, 450, 35);
        tutorial.Checked = true;
        Controls.Add(tutorial);

        GoldButton begin = Theme.Button("BEGIN", (sender, e) => {
            // Keeps the first count boxes. A blank or whitespace-only name falls back to its
            // position label, so an empty second box becomes "Household 2"; any other name is
            // trimmed.
            Names = names.Take(count.SelectedIndex + 1)
                .Select((box, i) => string.IsNullOrWhiteSpace(box.Text) ? "Household " + (i + 1) : box.Text.Trim())
                .ToArray();
            Gentle = difficulty.SelectedIndex == 0;
            Guided = tutorial.Checked;
            DialogResult = DialogResult.OK;
            Close();
        });
        begin.SetBounds(25, 449, 220, 44);
        begin.Primary = true;
        Controls.Add(begin);

        GoldButton cancel = Theme.Button("Cancel", (sender, e) => {
            DialogResult = DialogResult.Cancel;
            Close();
        });
        cancel.SetBounds(265, 449, 210, 44);
        Controls.Add(cancel);

        // Enter triggers BEGIN and Escape triggers Cancel.
        AcceptButton = begin;
        CancelButton = cancel;
    }
}

sealed class ChoiceDialog : Form {
    /// <summary>
    /// First and Second are indices into the first and second arrays passed to the constructor.
    /// </summary>
    public int First;
    public int Second;
    public int Amount;

    public ChoiceDialog(string title, string explanation, string[] first, string[] second, int max, bool amount) {
        Text = title;
        ClientSize = new Size(490, 300);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        StartPosition = FormStartPosition.CenterParent;
        MaximizeBox = false;
        MinimizeBox = false;
        BackColor = Theme.Back;
        ForeColor = Theme.Cream;
        Font = Theme.Body;

        Controls.Add(new Label { Text = explanation, Left = 20, Top = 18, Width = 450, Height = 65 });

        ComboBox firstBox = new ComboBox { Left = 20, Top = 100, Width = 215, DropDownStyle = ComboBoxStyle.DropDownList };
        firstBox.Items.AddRange(first);
        // Selecting index 0 needs a non-empty array; with an empty one, WinForms throws
        // ArgumentOutOfRangeException.
        firstBox.SelectedIndex = 0;
        Controls.Add(firstBox);

        ComboBox secondBox = new ComboBox { Left = 250, Top = 100, Width = 215, DropDownStyle = ComboBoxStyle.DropDownList };
        secondBox.Items.AddRange(second);
        secondBox.SelectedIndex = 0;
        Controls.Add(secondBox);

        // Maximum is raised to at least 1, so it never falls below Minimum. For example, max = 0
        // still gives a range of 1 to 1.
        NumericUpDown amountBox = new NumericUpDown { Left = 250, Top = 150, Width = 120, Minimum = 1, Maximum = Math.Max(1, max), Value = 1, Visible = amount };
        Controls.Add(amountBox);
        if (amount)
            Controls.Add(new Label { Text = "Amount to contribute / share", Left = 20, Top = 153, Width = 225 });

        GoldButton confirm = Theme.Button("Confirm", (sender, e) => {
            First = firstBox.SelectedIndex;
            Second = secondBox.SelectedIndex;
            // Read even when the amount box is hidden, so Amount is then always 1.
            Amount = (int)amountBox.Value;
            DialogResult = DialogResult.OK;
            Close();
        });
        confirm.SetBounds(20, 226, 220, 42);
        Controls.Add(confirm);

        GoldButton cancel = Theme.Button("Cancel", (sender, e) => {
            DialogResult = DialogResult.Cancel;
            Close();
        });
        cancel.SetBounds(250, 226, 215, 42);
        Controls.Add(cancel);

        AcceptButton = confirm;
        CancelButton = cancel;
    }
}
