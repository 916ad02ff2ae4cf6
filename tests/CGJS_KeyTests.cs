/*
 * Exercises the CGJS_Key form without a user by reaching its private fields and handlers through
 * reflection and answering its dialogs from a timer. Each test builds rows through the Shown
 * handler, then drives add, delete, cell edits, save or read, and checks row numbers, cell values,
 * colours and status text. The validators and the key derivation are called directly with fixed
 * inputs. Tests run one at a time because dialog answering scans the process-wide
 * Application.OpenForms.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CGJS_Key_Tool;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CGJS_Key_Tests {
  public class CGJS_KeyTests : IDisposable {
    /// <summary>
    /// xUnit creates a new instance for each test, so every test gets a fresh form, which Dispose
    /// releases.
    /// </summary>
    private readonly CGJS_Key form = new CGJS_Key();

    public void Dispose() {
      form.Dispose();
    }

    /// <summary>
    /// GetField returns null for an unknown name, so a misspelt name fails in Field with a null
    /// reference.
    /// </summary>
    private FieldInfo FieldInfo(string name) {
      return typeof(CGJS_Key).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
    }

    private object Field(string name) {
      return FieldInfo(name).GetValue(form);
    }

    /// <summary>
    /// Reflection copies by-reference results back into args, which Check relies on to read the
    /// built message.
    /// </summary>
    private object Call(string name, params object[] args) {
      return typeof(CGJS_Key).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
    }

    /// <summary>
    /// The Forms timer only ticks while a message loop runs, so this works because the handler's
    /// modal dialogs pump messages while Call blocks. Each dialog must have an accept button and,
    /// while answers remain, an active control.
    /// </summary>
    private object CallAnswering(string name, params string[] texts) {
      int next = 0;
      using (Timer timer = new Timer { Interval = 200 }) {
        timer.Tick += (sender, e) => {
          foreach (Form dialog in Application.OpenForms) {
            if (dialog == form) continue;
            // Answers are used in order, one per dialog; once they run out, later dialogs are
            // accepted unchanged.
            if (next < texts.Length) dialog.ActiveControl.Text = texts[next];
            next++;
            dialog.AcceptButton.PerformClick();
            // Only one dialog is handled per tick.
            return;
          }
        };
        timer.Start();
        return Call(name, form, EventArgs.Empty);
      }
    }

    private DataGridView Grid {
      get { return (DataGridView)Field("grdProduct"); }
    }

    private DataGridView Shown() {
      Call("CGJS_Key_Shown", form, EventArgs.Empty);
      return Grid;
    }

    /// <summary>
    /// Column 0 holds the row number, padded to three characters, e.g. "  1".
    /// </summary>
    private static string[] Numbers(DataGridView grid) {
      string[] numbers = new string[grid.Rows.Count];
      for (int i = 0; i < numbers.Length; i++) numbers[i] = (string)grid.Rows[i].Cells[0].Value;
      return numbers;
    }

    [Fact]
    public void StartShowsThreeNumberedRows() {
      Assert.Equal(new[] { "  1", "  2", "  3" }, Numbers(Shown()));
    }

    [Fact]
    public void AddAppendsThreeNumberedRows() {
      DataGridView grid = Shown();
      // Numbering continues from the existing rows, so three rows become six.
      Call("btnAdd_Product_Click", form, EventArgs.Empty);
      Assert.Equal(new[] { "  1", "  2", "  3", "  4", "  5", "  6" }, Numbers(grid));
      Assert.Equal("3行追加しました。", ((ToolStripStatusLabel)Field("statusLabel")).Text);
    }

    [Fact]
    public void DeleteRemovesSelectedRowsAndRenumbers() {
      DataGridView grid = Shown();
      Call("btnAdd_Product_Click", form, EventArgs.Empty);
      // Index 4 moves to index 2 once indices 0 and 2 are deleted, so this value shows rows
      // shifted and were renumbered.
      grid.Rows[4].Cells[4].Value = "kept";
      grid.ClearSelection();
      grid.Rows[0].Selected = true;
      grid.Rows[2].Selected = true;
      Call("btnDell_Product_Click", form, EventArgs.Empty);
      Assert.Equal(new[] { "  1", "  2", "  3", "  4" }, Numbers(grid));
      Assert.Equal("kept", grid.Rows[2].Cells[4].Value);
      Assert.Equal("2行削除しました。", ((ToolStripStatusLabel)Field("statusLabel")).Text);
    }

    [Fact]
    public void TypingRightLicenceAndAddressTrimsAndTurnsWhite() {
      DataGridView grid = Shown();
      // Setting Value in code raises the form's change handling, so trimming and colouring happen
      // without typing.
      grid.Rows[0].Cells[1].Value = " ABCD-1234 ";
      grid.Rows[0].Cells[2].Value = "203.0.113.10 ";
      Assert.Equal("ABCD-1234", grid.Rows[0].Cells[1].Value);
      Assert.Equal("203.0.113.10", grid.Rows[0].Cells[2].Value);
      Assert.Equal(Color.White, grid.Rows[0].Cells[1].Style.BackColor);
      Assert.Equal(Color.White, grid.Rows[0].Cells[2].Style.BackColor);
    }

    [Fact]
    public void SaveWritesGridToCurrentFileAsCsv() {
      DataGridView grid = Shown();
      grid.Rows[0].Cells[1].Value = "ABCD-1234";
      grid.Rows[0].Cells[2].Value = "203.0.113.10";
      grid.Rows[0].Cells[4].Value = "main, east";
      // Each row is written as eight fields, a null cell as an empty field, and the comma inside a
      // cell as the literal /$#|#$/.
      grid.Rows[1].Cells[4].Value = null;
      string fname = Path.GetTempFileName();
      // Pointing the current file at a temp path makes save write there; its dialogs get no
      // answers and are simply accepted.
      FieldInfo("g_fname").SetValue(form, fname);
      try {
        CallAnswering("btnSave_Click");
        Assert.Equal(new[] { "  1,ABCD-1234,203.0.113.10,,main/$#|#$/ east,,,", "  2,,,,,,,", "  3,,,,,,," },
                     File.ReadAllLines(fname));
      } finally {
        File.Delete(fname);
      }
    }

    [Fact]
    public void ReadFillsGridFromCsvAndKeepsItOnWrongColumns() {
      DataGridView grid = Shown();
      grid.Rows[0].Cells[4].Value = "kept";
      string fname = Path.GetTempFileName();
      try {
        // The first line has only three fields, so the read is refused and the grid keeps its
        // three rows and the marked cell.
        File.WriteAllLines(fname, new[] { "  1,ABCD-1234,203.0.113.10", "  2,,,,,,," });
        CallAnswering("btnRead_Click", fname);
        Assert.Equal(new[] { "  1", "  2", "  3" }, Numbers(grid));
        Assert.Equal("kept", grid.Rows[0].Cells[4].Value);
        // With eight fields per line the grid is replaced by two rows and /$#|#$/ is turned back
        // into a comma.
        File.WriteAllLines(fname, new[] { "  1,ABCD-1234,203.0.113.10,,main/$#|#$/ east,K1,M1,", "  2,,,,,,," });
        CallAnswering("btnRead_Click", fname);
        Assert.Equal(new[] { "  1", "  2" }, Numbers(grid));
        Assert.Equal("main, east", grid.Rows[0].Cells[4].Value);
        Assert.Equal("可", grid.Rows[0].Cells[3].Value);
        Assert.True(grid.Rows[0].Cells[2].ReadOnly);
        Assert.Equal(fname, ((TextBox)Field("txtCurrentFile")).Text);
      } finally {
        File.Delete(fname);
      }
    }

    private string Check(string method, string str, string mess, int expected) {
      // Row number 2 is what the expected messages begin with.
      object[] args = { str, 2, mess };
      Assert.Equal(expected, Call(method, args));
      return (string)args[2];
    }

    [Fact]
    public void CheckLicenseAcceptsNineCharactersWithOneDashFifth() {
      Assert.Equal("", Check("Check_license", "ABCD-1234", "", 0));
      // Wrong by length, by the dash's place, and by a second dash.
      foreach (string wrong in new[] { "ABCD-123", "ABCD1-234", "ABCD-12-4" }) {
        Assert.Equal("2行目のライセンスのフォーマットが正しくありません。", Check("Check_license", wrong, "", 1));
      }
      // A non-empty incoming message gets the new one after a newline; an empty one gets no
      // leading newline.
      Assert.Equal("x\n2行目のライセンスが入力されていません。", Check("Check_license", "", "x", 1));
    }

    [Fact]
    public void CheckIpAddrAcceptsThreeDotsOrFiveColons() {
      Assert.Equal("", Check("Check_ip_addr", "203.0.113.10", "", 0));
      Assert.Equal("", Check("Check_ip_addr", "2001:db8:0:0:0:1", "", 0));
      Assert.Equal("2行目のIPアドレスのフォーマットが正しくありません。", Check("Check_ip_addr", "203.0.113", "", 1));
      // The shortened form with a double colon is refused.
      Assert.Equal("x\n2行目のIPアドレスのフォーマットが正しくありません。", Check("Check_ip_addr", "2001:db8::1", "x", 1));
    }

    [Fact]
    public void MachineKeyIsWorkedOutFromAddressAndLicence() {
      // Fixed inputs pin the derived key, so any change in its derivation fails here.
      Assert.Equal("qml1q3qlp3rm6N", Call("Machine_key", "203.0.113.10", "ABCD-1234"));
    }
  }
}
