/*
 * Drives WinForms helpers inside a live message loop: message boxes, combo-box fillers, font and
 * menu helpers, list and tree helpers, grid helpers and the ucShowMessage banner. Answer handles
 * modal dialogs with a timer that runs on the same thread as the blocking call and clicks a button
 * by its text. Native calls count system-menu items through user32 and swap the process's standard
 * output through libc, so the output of a started process lands in a file. Forms sit in using
 * blocks so their windows are disposed at the end of each fact.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CommLibrary;
using CommonFunction;
using MeldeLio;
using Xunit;

public class FormsTests
{
    /// <summary>
    /// Used to count system-menu items before and after DisableMenuItem.
    /// </summary>
    [DllImport("user32.dll")]
    private static extern int GetSystemMenu(int hwnd, int revert);
    [DllImport("user32.dll")]
    private static extern int GetMenuItemCount(int menu);
    /// <summary>
    /// dup, dup2, open and close swap file descriptor 1 so that a child process writes into a file.
    /// </summary>
    [DllImport("libc")]
    private static extern int dup(int fd);
    [DllImport("libc")]
    private static extern int dup2(int fd, int fd2);
    [DllImport("libc")]
    private static extern int open(string path, int flags, int mode);
    [DllImport("libc")]
    private static extern int close(int fd);

    /// <summary>Runs show while a timer answers the dialog that it opens with the button named answer.</summary>
    private static string Answer(string answer, Action show)
    {
        string caption = null;
        // A WinForms timer ticks on this thread, so it still fires while show blocks inside the
        // dialog's modal loop.
        Timer timer = new Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            // Until the dialog and its button exist, the tick returns and tries again 100 ms
            // later.
            Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
            Button button = dialog == null ? null : dialog.Controls.OfType<Button>().FirstOrDefault(b => b.Text == answer);
            if (button == null)
                return;
            // Stopped first so that no later tick clicks another dialog, and the caption is read
            // before the click closes the dialog.
            timer.Stop();
            caption = dialog.Text;
            button.PerformClick();
        };
        timer.Start();
        show();
        timer.Dispose();
        // Stays null if show returned without a matching button ever being found.
        return caption;
    }

    [Fact]
    public void MessageBoxesShowWithTheirCaptionsAndReturnTheAnswer()
    {
        // The plain variants show the caption given to WithCaption, while the E variants below
        // show fixed English captions.
        Assert.Equal("Patrol", SettingsTests.WithCaption("Patrol", () => Answer("OK", () => CommMsg.Myinformation("info"))));
        Assert.Equal("Patrol", SettingsTests.WithCaption("Patrol", () => Answer("OK", () => CommMsg.MyWarning("warn"))));
        Assert.Equal("Patrol", SettingsTests.WithCaption("Patrol", () => Answer("OK", () => CommMsg.MyError("error"))));
        bool result = false;
        // MyQuestion returns true for OK and false for Cancel.
        Assert.Equal("Patrol", SettingsTests.WithCaption("Patrol", () => Answer("OK", () => result = CommMsg.MyQuestion("go?"))));
        Assert.True(result);
        Answer("Cancel", () => result = CommMsg.MyQuestion("go?"));
        Assert.False(result);

        Assert.Equal("Information", Answer("OK", () => CommMsg.MyinformationE("info")));
        Assert.Equal("Warning", Answer("OK", () => CommMsg.MyWarningE("warn")));
        Assert.Equal("Error", Answer("OK", () => CommMsg.MyErrorE("error")));
        Assert.Equal("Question", Answer("OK", () => result = CommMsg.MyQuestionE("go?")));
        Assert.True(result);
        Answer("Cancel", () => result = CommMsg.MyQuestionE("go?"));
        Assert.False(result);
    }

    [Fact]
    public void FillsDateListsForComboBoxes()
    {
        ATTUtility att = new ATTUtility();
        ToolStripComboBox years = new ToolStripComboBox();
        att.genYear(years);
        // genYear lists 14 years, starting with last year.
        Assert.Equal(14, years.Items.Count);
        Assert.Equal((DateTime.Today.Year - 1).ToString(), years.Items[0]);

        ComboBox months = new ComboBox();
        att.genYearMonth(months);
        // genYearMonth lists 16 months with the current one at index 3, and both overloads fill
        // the same items.
        Assert.Equal(16, months.Items.Count);
        Assert.Equal(att.getTodayMonth(), months.Items[3]);
        ToolStripComboBox stripMonths = new ToolStripComboBox();
        att.genYearMonth(stripMonths);
        Assert.Equal(months.Items.Cast<object>(), stripMonths.Items.Cast<object>());

        ComboBox days = new ComboBox();
        att.getDate31(days);
        // getDate31 lists the two-digit days 01 to 31.
        Assert.Equal(31, days.Items.Count);
        Assert.Equal("01", days.Items[0]);
        Assert.Equal("31", days.Items[30]);
    }

    [Fact]
    public void FormHelpersSetFontsWaitRemoveTheCloseItemAndOpenNotepad()
    {
        using (Form form = new Form())
        {
            Panel panel = new Panel();
            Label inner = new Label { Font = new System.Drawing.Font("Arial", 9f) };
            panel.Controls.Add(inner);
            form.Controls.Add(panel);
            float innerSize = inner.Font.Size;
            // The panel takes size 20, but the label inside it, which has its own font, keeps its
            // size.
            CommMsg.SetFontSize(form, 20);
            Assert.Equal(20f, panel.Font.Size);
            Assert.Equal(innerSize, inner.Font.Size);

            int handle = form.Handle.ToInt32();
            int before = GetMenuItemCount(GetSystemMenu(handle, 0));
            // The system menu has one item fewer after the call.
            CommMsg.DisableMenuItem(handle);
            Assert.Equal(before - 1, GetMenuItemCount(GetSystemMenu(handle, 0)));

            UserControl banner = new UserControl { Name = "ucBanner" };
            panel.Controls.Add(banner);
            object found = null;
            // The name matches regardless of case, and the search reaches a control nested inside
            // a panel.
            CommMsg.MyFindControl(form.Controls, "UCBANNER", ref found);
            Assert.Same(banner, found);
        }

        Stopwatch watch = Stopwatch.StartNew();
        CommMsg.TimeDelay(200);
        // 190 instead of 200 leaves room for timer granularity.
        Assert.True(watch.ElapsedMilliseconds >= 190);

        // The Notepad stand-in in stubs/ (on PATH) prints the file to the standard output that it
        // inherits, which is sent to a file meanwhile.
        string dir = TestSupport.NewTempDir();
        string notes = Path.Combine(dir, "notes.txt"), shown = Path.Combine(dir, "shown.txt");
        File.WriteAllText(notes, "remember the card");
        // Saves descriptor 1, opens the target file, makes that file descriptor 1 and closes the
        // spare, so a process started now inherits the file as its output.
        int savedOutput = dup(1), output = open(shown, 0x241, 0x1a4);
        dup2(output, 1);
        close(output);
        try
        {
            CommMsg.OpenNotepad(notes);
            // The process runs on its own, so the test polls until the file holds the text.
            TestSupport.WaitFor(() => File.ReadAllText(shown) == "remember the card");
        }
        finally
        {
            // Descriptor 1 is restored even on failure, so later output does not go into the file.
            dup2(savedOutput, 1);
            close(savedOutput);
        }
        Directory.Delete(dir, true);
    }

    [Fact]
    public void SortsListViewColumns()
    {
        using (Form form = new Form())
        {
            ListView list = new ListView { View = View.Details };
            list.Columns.Add("Id");
            list.Columns.Add("Name");
            list.Items.Add(new ListViewItem(new[] { "1", "bob" }));
            list.Items.Add(new ListViewItem(new[] { "2", "Ann" }));
            list.Items.Add(new ListViewItem(new[] { "3", "cid" }));
            form.Controls.Add(list);
            form.Show();
            // Sorting column 1 ascending gives Ann, bob, cid, read here by their Id text;
            // Descending reverses the order, and with Order None Compare returns 0.
            ListViewColumnSorter sorter = new ListViewColumnSorter { SortColumn = 1, Order = SortOrder.Ascending };
            list.ListViewItemSorter = sorter;
            list.Sort();
            Assert.Equal(new[] { "2", "1", "3" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
            sorter.Order = SortOrder.Descending;
            list.Sort();
            Assert.Equal(new[] { "3", "1", "2" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
            sorter.Order = SortOrder.None;
            Assert.Equal(0, sorter.Compare(list.Items[0], list.Items[1]));
        }
    }

    [Fact]
    public void ChecksTreesCapturesConsoleAndCodesSpecialCharacters()
    {
        TreeView tree = new TreeView { CheckBoxes = true };
        TreeNode root = tree.Nodes.Add("root");
        TreeNode leaf = root.Nodes.Add("child").Nodes.Add("leaf");
        tree.Nodes.Add("second");
        // Both walks reach the grandchild and every top-level node.
        clTreeViewCheck.doCheckAllNodes(tree.Nodes);
        Assert.True(root.Checked && leaf.Checked && tree.Nodes[1].Checked);
        clTreeViewCheck.doUncheckAllNodes(tree.Nodes);
        Assert.False(root.Checked || leaf.Checked || tree.Nodes[1].Checked);

        string captured = "";
        clTextConsole console = new clTextConsole();
        // Once clTextConsole is Console.Out, text written to it is raised through onAppLog.
        console.onAppLog += text => captured += text;
        TextWriter original = Console.Out;
        Console.SetOut(console);
        Console.Write("hi!");
        // Console.Out is shared by the whole process, so it is put back before asserting.
        Console.SetOut(original);
        Assert.Equal("hi!", captured);

        string coded = clExportSpeicalChar.doReplaceToSource("a b#{x},");
        // Each special character becomes SChrxx plus a two-digit code (space 01, # 05, { 19, } 20,
        // comma 24) while letters stay, and doReplaceToTarget reverses the coding.
        Assert.Equal("aSChrxx01bSChrxx05SChrxx19xSChrxx20SChrxx24", coded);
        Assert.Equal("a b#{x},", clExportSpeicalChar.doReplaceToTarget(coded));
        Assert.Equal("plain", clExportSpeicalChar.doReplaceToTarget("plain"));
        Assert.Equal("SChrxx19", clExportSpeicalChar.doGetReplaceCode("{"));
        Assert.Equal("SChrxx24", clExportSpeicalChar.doGetReplaceCode(","));
        Assert.Equal("1,2", clExportSpeicalChar.doReplaceToTarget("1" + clExportSpeicalChar.doGetReplaceCode(",") + "2"));
        Assert.Equal("SChrxx13", clExportSpeicalChar.doGetReplaceCode("*"));
        // A character with no code comes back unchanged.
        Assert.Equal("z", clExportSpeicalChar.doGetReplaceCode("z"));
        // doRemoveSpecialChar replaces *, %, ? and space with the given text but keeps braces.
        Assert.Equal("ab{}", clExportSpeicalChar.doRemoveSpecialChar("a*b% {}", ""));
        Assert.Equal("a_b_c", clExportSpeicalChar.doRemoveSpecialChar("a*b?c", "_"));
    }

    private static DataGridView Grid(Form form)
    {
        // Full-row selection and no blank new-row line leave exactly three data rows, and Note is
        // hidden.
        DataGridView grid = new DataGridView { SelectionMode = DataGridViewSelectionMode.FullRowSelect, AllowUserToAddRows = false };
        grid.Columns.Add("Emp_Id", "Id");
        grid.Columns.Add("Name", "Name");
        grid.Columns.Add("Note", "Note");
        grid.Columns["Note"].Visible = false;
        grid.Rows.Add("E1", "Ann", "");
        grid.Rows.Add("E2", "Bob", "");
        grid.Rows.Add("E3", "Cid", "");
        form.Controls.Add(grid);
        form.Show();
        return grid;
    }

    [Fact]
    public void ReadsTheCurrentRowsEmpId()
    {
        using (Form form = new Form())
        {
            DataGridView grid = Grid(form);
            grid.CurrentCell = grid.Rows[1].Cells[0];
            // getDgvEmpID reads the Emp_Id cell of the current row and gives "" once that column
            // is gone.
            Assert.Equal("E2", new ATTUtility().getDgvEmpID(grid));
            grid.Columns.Remove("Emp_Id");
            Assert.Equal("", new ATTUtility().getDgvEmpID(grid));
        }
    }

    [Fact]
    public void DataGridViewAndControlHelpers()
    {
        using (Form form = new Form())
        {
            DataGridView grid = Grid(form);
            // Gives the header texts of the visible columns, each followed by ||, and skips the
            // hidden Note column.
            Assert.Equal("Id||Name||", clDGVColumnHeadName.doGet(grid));

            // doMoveUp and doMoveDown are left out: Mono's DataGridViewColumnCollection.GetFirstColumn
            // returns null, so both end in their catch without moving under Mono.

            GroupBox group = new GroupBox();
            TextBox nested = new TextBox();
            group.Controls.Add(nested);
            TextBox top = new TextBox();
            form.Controls.AddRange(new Control[] { group, top });
            // GetAll descends into the group box and filters by type, and without a type it
            // returns every control, the grid included.
            Control[] boxes = new clGetAllControl().GetAll(form, typeof(TextBox)).ToArray();
            Assert.Equal(2, boxes.Length);
            Assert.Contains(nested, boxes);
            Assert.Contains(top, boxes);
            Assert.Contains(grid, new clGetAllControl().GetAll(form));
        }
    }

    [Fact]
    public void MessageBannerHidesAfterItsTicksAndShowsAgain()
    {
        using (Form form = new Form())
        {
            // ITimer 2 sets how many ticks the banner stays shown before it hides.
            ucShowMessage banner = new ucShowMessage { SMessage = "Card written", ITimer = 2 };
            form.Controls.Add(banner);
            form.Show();
            Label label = banner.Controls.OfType<Label>().Single();
            Assert.Equal("Card written", label.Text);
            Stopwatch watch = Stopwatch.StartNew();
            // DoEvents pumps messages so the banner's timer can tick, and the loop gives up after
            // five seconds.
            while (banner.Visible && watch.ElapsedMilliseconds < 5000)
                Application.DoEvents();
            Assert.False(banner.Visible);

            banner.SMessage = "Again";
            // startShow makes the banner visible again with the new text, and ITimer reads 2
            // again.
            banner.startShow();
            Assert.True(banner.Visible);
            Assert.Equal(2, banner.ITimer);
            Assert.Equal("Again", label.Text);
        }
    }
}
