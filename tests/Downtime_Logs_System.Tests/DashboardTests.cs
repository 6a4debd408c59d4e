/*
 * UI tests drive each production area's dashboard (Flour Packing, Bran Packing, Mill, RWB/CWB,
 * Silo) through logging in, creating downtime entries, saving drafts, submitting, and the refusals
 * and failures around them. Each test opens a dashboard form for one area key and a user, then
 * works its controls by their field names. It types rows through the grid navigator, clicks
 * buttons and answers confirmations. It then checks both the form's state and what the HTTP
 * endpoints return. The per-area facts in the areas table tell every test which lines, details,
 * standard minutes and output box to expect. Tests in one class share the same records, so each
 * keeps to its own branch and shift, or cleans up after itself.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Downtime_Logs_System.Tests
{
    /// <summary>
    /// The dashboards' own jobs (jobs.md D0-D10), each through the dashboard as the main window
    /// opens it. The service stand-in lives for the whole class, so each test keeps to its own
    /// shifts: submit Calamba 1st Shift; drafts Calamba 2nd and Calaca 1st Shift; the pending
    /// checks Calaca 2nd and 3rd Shift; the incomplete submit posts nothing.
    /// </summary>
    public class DashboardTests : IClassFixture<Service>
    {
        /// <summary>
        /// Per-area expectations. Element is the accordion element Open passes on, Location and
        /// Route address the records, Calamba and Calaca list each branch's line names in tab
        /// order, Details are the expected log-detail choices, Detail is the one typed into rows,
        /// StdMins is the expected standard reference in minutes, and Output marks areas that have
        /// a total-output box.
        /// </summary>
        sealed class Area
        {
            public string Element, Location, Route, Detail;
            public int StdMins;
            public bool Output;
            public string[] Calamba, Calaca, Details;
        }

        /// <summary>
        /// Keyed by the same strings as All and AtBothBranches; an unknown key throws here before
        /// Open's switch is reached. Silo has an empty Calaca list, which is why the branch pairs
        /// leave it out at Calaca.
        /// </summary>
        static readonly Dictionary<string, Area> areas = new Dictionary<string, Area>
        {
            ["FP"] = new Area { Element = "accordionControlElementFP", Location = "Flour Packing", Route = "flourpacking", Output = true,
                Calamba = new[] { "A-Line-1", "A-Line-2", "B-Line-1", "B-Line-2" }, Calaca = new[] { "C-Line-A", "C-Line-B" },
                Details = new[] { "Packer bag jam", "Sewing machine breakdown", "Bag conveyor misalignment" }, Detail = "Packer bag jam", StdMins = 30 },
            ["BP"] = new Area { Element = "accordionControlElementBP", Location = "Bran Packing", Route = "branpacking", Output = true,
                Calamba = new[] { "Line-1" }, Calaca = new[] { "C-Line-1", "C-Line-2" },
                Details = new[] { "Bran scale calibration", "Bran conveyor choke", "Sewing machine breakdown" }, Detail = "Bran conveyor choke", StdMins = 45 },
            ["Mill"] = new Area { Element = "accordionControlElementMill", Location = "Mill", Route = "mill",
                Calamba = new[] { "Mill-A", "Mill-B" }, Calaca = new[] { "Mill-C" },
                Details = new[] { "Roller mill choke", "Sifter screen change", "Power interruption" }, Detail = "Power interruption", StdMins = 30 },
            ["RWB/CWB"] = new Area { Element = "accordionControlElementRWBCWB", Location = "RWB/CWB", Route = "rwb_cwb",
                Calamba = new[] { "Mill-A", "Mill-B" }, Calaca = new[] { "Mill-C" },
                Details = new[] { "Elevator choke", "Scourer maintenance", "Dampening system fault" }, Detail = "Elevator choke", StdMins = 45 },
            ["Silo"] = new Area { Element = "accordionControlElementSilo", Location = "Silo", Route = "silo",
                Calamba = new[] { "Silo" }, Calaca = new string[0],
                Details = new[] { "Silo discharge blockage", "Intake conveyor breakdown", "Grain level sensor fault" }, Detail = "Grain level sensor fault", StdMins = 30 },
        };

        /// <summary>
        /// Every area key, for theories that run at the Calamba branch only or that pick their
        /// branch themselves.
        /// </summary>
        public static TheoryData<string> All => new TheoryData<string> { "FP", "BP", "Mill", "RWB/CWB", "Silo" };
        /// <summary>
        /// Nine pairs rather than ten: Silo has no Calaca lines, so it is paired with Calamba
        /// alone.
        /// </summary>
        public static TheoryData<string, string> AtBothBranches => new TheoryData<string, string>
        {
            { "FP", "Calamba" }, { "BP", "Calamba" }, { "Mill", "Calamba" }, { "RWB/CWB", "Calamba" }, { "Silo", "Calamba" },
            { "FP", "Calaca" }, { "BP", "Calaca" }, { "Mill", "Calaca" }, { "RWB/CWB", "Calaca" },
        };

        /// <summary>
        /// Any branch other than "Calamba" falls to the Calaca list.
        /// </summary>
        static string[] Lines(Area area, string branch) => branch == "Calamba" ? area.Calamba : area.Calaca;
        /// <summary>
        /// Builds the one shift-miller name the tests expect per branch, e.g. "Calaca" gives
        /// "Calaca Shift Miller".
        /// </summary>
        static string Miller(string branch) => branch + " Shift Miller";

        /// <summary>
        /// One client for all tests; every URL below is relative, so requests resolve against the
        /// client's own base address.
        /// </summary>
        static readonly HttpClient http = Service.Client;

        /// <summary>
        /// Runs once per area and branch, logging in as that branch's miller user.
        /// </summary>
        [Theory, MemberData(nameof(AtBothBranches))]
        public void Opening_shows_the_users_stages_the_branchs_lines_and_its_shift_millers(string key, string branch)
        {
            var area = areas[key];
            Ui.Run(() =>
            {
                // "miller" is the Calamba login and "millercalaca" the Calaca one.
                var dash = Open(key, branch == "Calamba" ? "miller" : "millercalaca");
                // A Shift Miller has Dashboard, Creation, Drafts and For Revision.
                Assert.Equal(new[] { "tabNavigationPageList", "tabNavigationPageDrafts", "tabNavigationPageRevise" }, Stages(dash).Where(p => p.PageVisible).Select(p => p.Name));
                // The Create button must be shown to a miller as well as to an admin.
                Assert.True(Ui.Field<SimpleButton>(dash, "simpleButtonCreate").Visible);
                // Silo has no per-line tabs, so only the stage and miller checks apply to it.
                if (key != "Silo")
                {
                    // The visible data-line tabs, read by ControlName, must equal the branch's
                    // lines in the same order, e.g. FP at Calaca gives C-Line-A, C-Line-B.
                    Assert.Equal(Lines(area, branch), Ui.Field<TabPane>(dash, "tabPaneDataLine").Pages.Where(p => p.PageVisible).Select(p => p.ControlName));
                    // The selectable create pages carry the same categories in the same order.
                    Assert.Equal(Lines(area, branch), CreatePages(dash).Select(p => p.category));
                }
                // The miller box must hold exactly one entry, the branch's own miller.
                Assert.Equal(new[] { Miller(branch) }, Combo(dash, "comboBoxEditShiftMiller").Properties.Items.Cast<object>().Select(o => o.ToString()));
                // Opening must raise no message at all.
                Assert.Empty(Ui.Messages);
            });
        }

        /// <summary>
        /// Uses Calamba 1st Shift, which no other test in this class submits or drafts.
        /// </summary>
        [Theory, MemberData(nameof(All))]
        public void Submit_posts_one_record_per_line_with_its_rows(string key)
        {
            var area = areas[key];
            Ui.Run(() =>
            {
                // Logs in as the Calamba admin, whose name later appears in createdby.
                var dash = Open(key, "admin");
                Click(dash, "simpleButtonCreate");
                var lines = CreatePages(dash);
                // Create pages come in the same order as area.Calamba, so index 0 is the first
                // line.
                Assert.Equal(area.Calamba, lines.Select(l => l.category));
                // The first line is shown before its detail editor is read, as a user would see
                // it.
                var first = Pick(lines[0]);
                // The log_details column editor must offer exactly the area's three details.
                Assert.Equal(area.Details, ((RepositoryItemComboBox)first.bandedGridView.Columns["log_details"].ColumnEdit).Items.Cast<object>().Select(o => o.ToString()));

                // 08:00 to 09:15 is 75 minutes; with FP's 30-minute standard this leaves an excess
                // of 45.
                Row(first, "08:00", "09:15", area.Detail);
                // 23:50 to 00:15 wraps past midnight: 10 minutes to midnight plus 15 after.
                Row(first, "23:50", "00:15", area.Detail);      // past midnight: 25 minutes, within the std ref
                // A throwaway third row, removed next to check that removal drops it from the
                // total.
                Row(first, "10:00", "10:05", area.Detail);
                // Row index 2 is the 10:00 to 10:05 row.
                Remove(first, 2);
                Assert.Equal(2, first.bandedGridView.DataRowCount);
                // Expected text for FP: "1:15 std 0:30 excess 0:45"; for BP (std 45): "1:15 std
                // 0:45 excess 0:30".
                Assert.Equal($"1:15 std 0:{area.StdMins} excess {Hm(75 - area.StdMins)}", Worked(first, 0));
                // 25 minutes is under every area's standard, so the excess is zero in both parts.
                Assert.Equal($"0:25 std 0:{area.StdMins} excess 0:0", Worked(first, 1));
                // 75 + 25 = 100 minutes, shown as 1 hour 40; the removed 5-minute row is not
                // counted.
                Assert.Equal("1 hr(s) 40 min(s)", first.textEditTD.Text);
                // Every other line gets one half-hour row with the second detail and the Quality
                // department, checked on the second record below.
                foreach (var line in lines.Skip(1)) Row(line, "13:00", "13:30", area.Details[1], "Quality");
                // Only areas with an output box get a value; the others must later store null.
                if (area.Output) foreach (var line in lines) line.txttotaloutput.Text = "500";
                // The shift comes first, then the miller.
                Choose(dash, "1st Shift", "Calamba Shift Miller");

                // Queues Yes for the submit confirmation before the click that asks it.
                Ui.Answer(DialogResult.Yes);
                Click(dash, "simpleButtonSubmit");
                // The submit finishes asynchronously, so the test waits for the success message
                // before reading records.
                Ui.Until(() => Ui.Messages.Contains("Submitted Successfully!"));
                Session.Idle(dash);
                // Exactly the confirmation and the success, with no error in between.
                Assert.Equal(new[] { "Are you sure you want to submit?", "Submitted Successfully!" }, Ui.Messages);

                // The list for Calamba can also hold records from other tests, so only 1st Shift
                // ones are kept.
                var records = Records(area, "Calamba", "List").Where(r => (string)r["shift"] == "1st Shift").ToList();
                // One record per line, in line order.
                Assert.Equal(area.Calamba, records.Select(r => (string)r["category"]));
                Assert.All(records, r =>
                {
                    // A submitted record starts in status "DT Created".
                    Assert.Equal("DT Created", (string)r["status"]);
                    Assert.Equal("Calamba Shift Miller", (string)r["shiftmiller"]);
                    // The creator is the admin who logged in.
                    Assert.Equal("Calamba Admin", (string)r["createdby"]);
                    // Each record gets its own reference number, later looked up in the list grid.
                    Assert.False(string.IsNullOrEmpty((string)r["logrefno"]));
                    // Non-output areas store null, not an empty string.
                    Assert.Equal(area.Output ? "500" : null, (string)r["totaloutput"]);
                });
                // The first line's total comes from its two remaining rows.
                Assert.Equal("1 hr(s) 40 min(s)", (string)records[0]["totaldt"]);
                // filter1 returns the logs of one record id.
                var logs = Get("downtimelogs/filter1?id=" + records[0]["id"]);
                // A zero excess is sent as no value.
                Assert.Equal(new[] { "08:00:00-09:15:00 1:15 excess " + Hm(75 - area.StdMins).Replace("0:", "-:"), "23:50:00-00:15:00 0:25 excess -:-" },
                    logs.Select(l => $"{l["start"]}-{l["end"]} {l["hrs"]}:{l["mins"]} excess {Or(l["excess_hrs"])}:{Or(l["excess_mins"])}"));
                // Both logs keep the detail chosen for the area.
                Assert.All(logs, l => Assert.Equal(area.Detail, (string)l["log_details"]));
                // BP and Silo have one Calamba line, so the second record only exists for the
                // other areas.
                if (lines.Count > 1)
                    Assert.Equal("Quality", (string)Get("downtimelogs/filter1?id=" + records[1]["id"]).Single()["involved_dept"]);

                // The editor is closed and the line's list shows its record.
                Assert.Equal("Create", Ui.Field<SimpleButton>(dash, "simpleButtonCreate").Text);
                // The editor's grid loses its data once the submit completes.
                Assert.Null(first.gridControl.DataSource);
                // Switches to the list stage and the first line's tab, then reads the list view.
                var list = ShowStage(dash, "tabNavigationPageList", area.Calamba[0], "gridViewList");
                // The new record's reference number must appear in that list.
                Assert.Contains((string)records[0]["logrefno"], Column(list, "logrefno"));
                // Switching stages must raise no further message.
                Assert.Equal(2, Ui.Messages.Count);
            });
        }

        /// <summary>
        /// Calamba runs use 2nd Shift and Calaca runs use 1st Shift, shifts that no other test in
        /// the class drafts.
        /// </summary>
        [Theory, MemberData(nameof(AtBothBranches))]
        public void Save_as_draft_then_Modify_Drafts_brings_the_entry_back_to_submit(string key, string branch)
        {
            var area = areas[key];
            var names = Lines(area, branch);
            string shift = branch == "Calamba" ? "2nd Shift" : "1st Shift";
            Ui.Run(() =>
            {
                // "admin" logs in for Calamba and "admincalaca" for Calaca.
                var dash = Open(key, branch == "Calamba" ? "admin" : "admincalaca");
                Click(dash, "simpleButtonCreate");
                var lines = CreatePages(dash);
                Assert.Equal(names, lines.Select(l => l.category));
                // Each line gets one 50-minute row with PROD as the department, so every draft
                // carries one log.
                foreach (var line in lines) Row(line, "06:00", "06:50", area.Detail, "PROD");
                // A total output of 300 must come back when the draft is reopened.
                if (area.Output) foreach (var line in lines) line.txttotaloutput.Text = "300";
                // The miller must be the branch's own, as the opening test showed.
                Choose(dash, shift, Miller(branch));
                Ui.Answer(DialogResult.Yes);
                // The simpleButtonSAD click asks for the save-as-draft confirmation answered
                // above.
                Click(dash, "simpleButtonSAD");
                Ui.Until(() => Ui.Messages.Contains("Save as Draft Successfully!"));
                Session.Idle(dash);
                // One draft per line, in line order.
                Assert.Equal(names, Records(area, branch, "Drafts").Select(r => (string)r["category"]));
                // The Drafts tab caption counts the drafts, e.g. "Drafts(2)" for FP at Calaca.
                Assert.Equal($"Drafts({lines.Count})", Ui.Field<TabNavigationPage>(dash, "tabNavigationPageDrafts").Caption);

                // While the editor is open, this button reads as the cancel action, so a second
                // click closes it.
                Click(dash, "simpleButtonCreate");      // Cancel Creation
                // The last line is chosen so the check below does not simply fall on the default
                // first tab.
                var drafts = ShowStage(dash, "tabNavigationPageDrafts", names.Last(), "gridViewForDrafts");
                // The drafts grid lists only the chosen line's draft.
                Assert.Equal(new[] { names.Last() }, Column(drafts, "category"));
                if (key != "Silo")
                    Assert.Equal(names.Last() + "(1)", Ui.Field<TabPane>(dash, "tabPaneDataLine").SelectedPage.Caption);
                // Modify Drafts is reached through the row's right-click menu.
                Menu(dash, drafts, "barButtonItemModifyDrafts");
                // Rows load asynchronously; each line's single saved row must come back.
                Ui.Until(() => lines.All(l => l.bandedGridView.DataRowCount == 1));

                // Reopened drafts put the editor in update mode, shown by this caption.
                Assert.Equal("Cancel Updating", Ui.Field<SimpleButton>(dash, "simpleButtonCreate").Text);
                // The draft's shift and miller are restored into the boxes.
                Assert.Equal(shift, Combo(dash, "comboBoxEditShift").Text);
                Assert.Equal(Miller(branch), Combo(dash, "comboBoxEditShiftMiller").Text);
                if (key != "Silo")
                    Assert.Equal(names.Last(), Ui.Field<TabPane>(dash, "tabPaneCreate").SelectedPage.Caption);
                Assert.All(lines, l =>
                {
                    // Times come back with seconds, e.g. "06:00:00 06:50:00 <detail> PROD".
                    Assert.Equal("06:00:00 06:50:00 " + area.Detail + " PROD", string.Join(" ", new[] { "start", "end", "log_details", "involved_dept" }.Select(f => Cell(l, 0, f))));
                    // Only the start is fixed, because the excess depends on the area: 50 minus 30
                    // gives 0:20, and 50 minus 45 gives 0:5.
                    Assert.StartsWith($"0:50 std 0:{area.StdMins} excess ", Worked(l, 0));
                    Assert.Equal("0 hr(s) 50 min(s)", l.textEditTD.Text);
                    // Non-output areas show an empty box, not the 300 that was never typed.
                    Assert.Equal(area.Output ? "300" : "", l.txttotaloutput.Text);
                });

                Ui.Answer(DialogResult.Yes);
                Click(dash, "simpleButtonSubmit");
                Ui.Until(() => Ui.Messages.Contains("Submitted Successfully!"));
                Session.Idle(dash);
                // Submitting the reopened entry removes the branch's drafts.
                Assert.Empty(Records(area, branch, "Drafts"));
                // Keeps only this run's shift, since the Calaca list also holds the 2nd Shift
                // record posted by the pending test.
                var records = Records(area, branch, "List").Where(r => (string)r["shift"] == shift).ToList();
                Assert.Equal(names, records.Select(r => (string)r["category"]));
                Assert.All(records, r =>
                {
                    // Each record has exactly one log, the row restored from the draft.
                    var log = Get("downtimelogs/filter1?id=" + r["id"]).Single();
                    Assert.Equal("06:00:00 PROD", $"{log["start"]} {log["involved_dept"]}");
                });
                // Both confirmations and both successes, in that order, with nothing else.
                Assert.Equal(new[] { "Are you sure you want to save as draft?", "Save as Draft Successfully!", "Are you sure you want to submit?", "Submitted Successfully!" }, Ui.Messages);
            });
        }

        /// <summary>
        /// Posts its own open record and draft directly, into Calaca 2nd and 3rd Shift.
        /// </summary>
        [Theory, MemberData(nameof(All))]
        public void Choosing_a_shift_with_an_open_record_or_drafts_is_refused(string key)
        {
            var area = areas[key];
            // Silo has no Calaca line, so its category falls back to "Silo".
            string line = area.Calaca.FirstOrDefault() ?? "Silo";
            // An open "DT Created" record in 2nd Shift, which stays behind after the test.
            Post("downtime/" + area.Route, new { Category = line, Location = area.Location, Shift = "2nd Shift", Branch = "Calaca", Status = "DT Created" });
            // A "DT Draft" in 3rd Shift, deleted in the finally block.
            Post("downtime/drafts", new { Category = line, Location = area.Location, Shift = "3rd Shift", Branch = "Calaca", Status = "DT Draft" });
            // The cleanup runs even when an assertion fails.
            try
            {
                Ui.Run(() =>
                {
                    // Must log in as the Calaca admin, since both posted entries belong to Calaca.
                    var dash = Open(key, "admincalaca");
                    Click(dash, "simpleButtonCreate");
                    // The shift box is looked up once and reused across the three picks.
                    var shift = Combo(dash, "comboBoxEditShift");
                    // The open record's shift twice, the second time after the box was cleared.
                    string[] chosen = { "2nd Shift", "2nd Shift", "3rd Shift" };
                    // Each pick must add exactly one message, so the count after pick i is i + 1.
                    for (int i = 0; i < chosen.Length; i++)
                    {
                        // The repeated "2nd Shift" counts as a fresh selection only because the
                        // box was cleared after the first refusal.
                        shift.SelectedItem = chosen[i];
                        Ui.Until(() => Ui.Messages.Count == i + 1);
                        Ui.Settle();
                        // A refused shift is taken back out of the box.
                        Assert.Equal("", shift.Text);
                    }
                    // An open record and a pending draft each have their own wording.
                    Assert.Equal(new[] { "There's a pending transaction in this shift that needs to be completed first!",
                        "There's a pending transaction in this shift that needs to be completed first!",
                        "There's already pending drafts in this shift that needs to be submitted first!" }, Ui.Messages);
                });
            }
            finally
            {
                // The drafts test counts the branch's drafts.
                http.DeleteAsync("downtime/drafts?shift=3rd Shift&branch=Calaca").Wait();
            }
        }

        /// <summary>
        /// Uses Calamba with no shift chosen, so nothing it sends could land in a record.
        /// </summary>
        [Theory, MemberData(nameof(All))]
        public void Submit_with_incomplete_input_marks_it_posts_nothing_and_Cancel_Creation_clears(string key)
        {
            var area = areas[key];
            Ui.Run(() =>
            {
                // Records are counted before the dashboard opens, so the check below compares
                // against a fixed number.
                int before = Records(area, "Calamba", "List").Count;
                var dash = Open(key, "admin");
                Click(dash, "simpleButtonCreate");
                var lines = CreatePages(dash);
                // A null detail leaves log_details unset. Because the other lines get no rows,
                // every line counts as incomplete.
                Row(lines[0], "08:00", "08:30", null);      // no log details; the other lines get no rows
                Click(dash, "simpleButtonSubmit");
                Ui.Until(() => Ui.Messages.Contains("Incomplete information!"));
                Session.Idle(dash);

                // Each line raises its own message in line order, except Silo, which has no lines
                // and raises only the general one.
                var expected = key == "Silo" ? new List<string>() : area.Calamba.Select(l => $"Incomplete information in {l}!").ToList();
                // The general message always comes last.
                expected.Add("Incomplete information!");
                Assert.Equal(expected, Ui.Messages);
                // The error provider is read to see which fields were marked.
                var errors = Ui.Field<DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider>(dash, "dxErrorProvider1");
                // The fields expected to be marked: every line's grid, each output box where the
                // area has one, and both shift and miller boxes.
                var marked = lines.Select(l => (Control)l.gridControl).Concat(area.Output ? lines.Select(l => l.txttotaloutput) : new Control[0])
                    .Concat(new[] { Combo(dash, "comboBoxEditShift"), Combo(dash, "comboBoxEditShiftMiller") });
                // Each must carry the same required-field text.
                Assert.All(marked, c => Assert.Equal("This field is required!", errors.GetError(c)));
                // Nothing was posted, so the count is unchanged.
                Assert.Equal(before, Records(area, "Calamba", "List").Count);

                // A second click on the toggled button cancels creation.
                Click(dash, "simpleButtonCreate");      // Cancel Creation
                Assert.Equal("Create", Ui.Field<SimpleButton>(dash, "simpleButtonCreate").Text);
                // Cancelling collapses the split container back to the list panel alone.
                Assert.Equal(SplitPanelVisibility.Panel2, Ui.Field<SplitContainerControl>(dash, "splitContainerControl").PanelVisibility);
                // Every line's grid is emptied, not only the one that had a row.
                Assert.All(lines, l => Assert.Null(l.gridControl.DataSource));
            });
        }

        /// <summary>
        /// Areas with per-line data tabs; Silo is left out because the nested test reads
        /// tabPaneDataLine.
        /// </summary>
        public static TheoryData<string> WithLines => new TheoryData<string> { "FP", "BP", "Mill", "RWB/CWB" };

        /// <summary>A service stand-in of its own, holding no record yet.</summary>
        public class StartingEmpty : IClassFixture<Service>
        {
            // A line's list that showed no rows, its grid taken off for the no-data picture, shows
            // the record submitted then; the empty Drafts refresh that follows leaves it.
            [Theory, MemberData(nameof(WithLines), MemberType = typeof(DashboardTests))]
            public void A_line_that_listed_nothing_lists_the_record_submitted_then(string key)
            {
                // Runs on a fixture with no records, so the first line's list starts empty.
                var area = areas[key];
                Ui.Run(() =>
                {
                    var dash = Open(key, "admin");
                    // Shows the first Calamba line's list before anything is submitted.
                    var list = ShowStage(dash, "tabNavigationPageList", area.Calamba[0], "gridViewList");
                    // The selected line tab is kept to check it is still selected after the
                    // submit.
                    var page = Ui.Field<TabPane>(dash, "tabPaneDataLine").SelectedPage;
                    // The list grid is held directly because it is detached while empty.
                    var grid = Ui.Field<Control>(dash, "gridControlList");
                    // With no rows, the grid has no parent.
                    Assert.Null(grid.Parent);
                    Click(dash, "simpleButtonCreate");
                    // Every line needs a row, or the submit is refused as incomplete.
                    foreach (var line in CreatePages(dash)) Row(line, "07:00", "07:30", area.Detail);
                    // CreatePages is called again instead of reusing the earlier list; it returns
                    // the same visible editors.
                    if (area.Output) foreach (var line in CreatePages(dash)) line.txttotaloutput.Text = "100";
                    Choose(dash, "1st Shift", "Calamba Shift Miller");
                    Ui.Answer(DialogResult.Yes);
                    Click(dash, "simpleButtonSubmit");
                    Ui.Until(() => Ui.Messages.Contains("Submitted Successfully!"));
                    Session.Idle(dash);
                    // The submit must not switch the user to another line tab.
                    Assert.Same(page, Ui.Field<TabPane>(dash, "tabPaneDataLine").SelectedPage);
                    // The grid is put back on the same page once a record exists.
                    Assert.Same(page, grid.Parent);
                    // Exactly the one record of the first line.
                    Assert.Equal(1, list.DataRowCount);
                });
            }
        }

        /// <summary>
        /// The same jobs when the service fails them, refusing a request or not answering: the
        /// failure is shown, nothing is reported as done and the entry stays. A service stand-in
        /// of its own keeps what these leave behind from the other tests.
        /// </summary>
        public class WhenTheServiceFails : IClassFixture<Service>
        {
            /// <summary>
            /// Checks both the opening load and the shift check against unreachable endpoints.
            /// </summary>
            [Theory, MemberData(nameof(All), MemberType = typeof(DashboardTests))]
            public void A_service_that_cannot_be_reached_is_reported_on_opening_and_on_choosing_a_shift(string key)
            {
                Ui.Run(() =>
                {
                    // Logs in first, so the fault on user/shiftmiller covers only the dashboard's
                    // opening.
                    var window = Session.Login("admin");
                    Form dash;
                    // The using block ends the fault right after Open, so later requests to that
                    // route are not affected.
                    using (new Fault(HttpMethod.Get, "user/shiftmiller", null)) dash = Open(key, window);
                    // The failure is reported once, when the dashboard opens.
                    Ui.Until(() => Ui.Messages.Count == 1);
                    // The message names the exception type.
                    Assert.Contains("HttpRequestException", Ui.Messages[0]);
                    Click(dash, "simpleButtonCreate");
                    // The shift check queries downtime/filter2; this fault covers only the one
                    // pick below.
                    using (new Fault(HttpMethod.Get, "downtime/filter2", null))
                    {
                        Combo(dash, "comboBoxEditShift").SelectedItem = "1st Shift";
                        // The wait stays inside the block so the fault is still active while the
                        // check runs.
                        Ui.Until(() => Ui.Messages.Count == 2);
                    }
                    // The second failure is reported the same way as the first.
                    Assert.Contains("HttpRequestException", Ui.Messages[1]);
                    // Neither failure closes the dashboard.
                    Assert.True(dash.Visible);
                });
            }

            /// <summary>
            /// Refuses first the record post, then the log post, on the same entry.
            /// </summary>
            [Theory, MemberData(nameof(All), MemberType = typeof(DashboardTests))]
            public void A_submit_the_service_refuses_is_reported_and_keeps_the_entry_and_the_drafts(string key)
            {
                var area = areas[key];
                Ui.Run(() =>
                {
                    // This fixture starts empty, so any Calamba list record can only come from
                    // this test.
                    var dash = Open(key, "admin");
                    Click(dash, "simpleButtonCreate");
                    var lines = CreatePages(dash);
                    // One 40-minute row per line.
                    foreach (var line in lines) Row(line, "08:00", "08:40", area.Detail);
                    if (area.Output) foreach (var line in lines) line.txttotaloutput.Text = "200";
                    // 1st Shift matches the draft posted below.
                    Choose(dash, "1st Shift", "Calamba Shift Miller");
                    // A draft of the shift, which only a submit that went through deletes.
                    Post("downtime/drafts", new { Category = lines[0].category, Location = area.Location, Shift = "1st Shift", Branch = "Calamba", Status = "DT Draft" });
                    // First the record is refused, then its rows.
                    foreach (var refused in new[] { "downtime/" + area.Route, "downtime/logs" })
                    {
                        // Fault.Press is handed the submit button, the method and the refused
                        // route.
                        Fault.Press(dash, "simpleButtonSubmit", HttpMethod.Post, refused);
                        // Messages[0] must be the submit confirmation.
                        Assert.Equal("Are you sure you want to submit?", Ui.Messages[0]);
                        // Messages[1] must name the 500 status.
                        Assert.Contains("500", Ui.Messages[1]);
                        // The draft is still there, because the submit did not go through.
                        Assert.Single(Records(area, "Calamba", "Drafts").Where(r => (string)r["shift"] == "1st Shift"));
                        // Every line keeps its one row, so the entry can be retried.
                        Assert.All(lines, l => Assert.Equal(1, l.bandedGridView.DataRowCount));
                        // The list is checked as empty only when the record itself was refused;
                        // when only the logs fail, the record post may have gone through.
                        if (refused != "downtime/logs") Assert.Empty(Records(area, "Calamba", "List"));
                    }
                });
            }

            /// <summary>
            /// Mirrors the submit case for the simpleButtonSAD button: first the draft post is
            /// refused, then its log post.
            /// </summary>
            [Theory, MemberData(nameof(All), MemberType = typeof(DashboardTests))]
            public void A_draft_the_service_refuses_is_reported_and_the_entry_stays(string key)
            {
                var area = areas[key];
                Ui.Run(() =>
                {
                    // This fixture starts empty, like the other failure tests.
                    var dash = Open(key, "admin");
                    Click(dash, "simpleButtonCreate");
                    var lines = CreatePages(dash);
                    // One 20-minute row per line; no output is typed, since drafts are not checked
                    // for it.
                    foreach (var line in lines) Row(line, "09:00", "09:20", area.Detail);
                    // 2nd Shift, kept apart from the 1st Shift used by the refused submit.
                    Choose(dash, "2nd Shift", "Calamba Shift Miller");
                    // First the draft is refused, then its rows.
                    foreach (var refused in new[] { "downtime/drafts", "downtime/logs/drafts" })
                    {
                        // The second pass reuses the entry that survived the first refusal.
                        Fault.Press(dash, "simpleButtonSAD", HttpMethod.Post, refused);
                        // Messages[0] must be the draft confirmation.
                        Assert.Equal("Are you sure you want to save as draft?", Ui.Messages[0]);
                        // Messages[1] must name the 500 status.
                        Assert.Contains("500", Ui.Messages[1]);
                        // Every line keeps its one row after each refusal.
                        Assert.All(lines, l => Assert.Equal(1, l.bandedGridView.DataRowCount));
                    }
                });
            }
        }

        // ---- helpers ----------------------------------------------------------------------------

        static Form Open(string key, string user) => Open(key, Session.Login(user));

        /// <summary>
        /// Maps the area key to its dashboard form type. Only "Silo" reaches default, since
        /// areas[key] has already thrown for any unknown key.
        /// </summary>
        static Form Open(string key, main window)
        {
            // The accordion element name is taken from the area's table entry.
            string element = areas[key].Element;
            switch (key)
            {
                case "FP": return Session.Open<flour_packing>(window, element);
                case "BP": return Session.Open<bran_packing>(window, element);
                case "Mill": return Session.Open<mill>(window, element);
                case "RWB/CWB": return Session.Open<rwb_cwb>(window, element);
                default: return Session.Open<silo>(window, element);
            }
        }

        /// <summary>
        /// Lists the stage pages by going through the List page's parent pane, so every sibling
        /// stage is returned, hidden or not.
        /// </summary>
        static IEnumerable<TabNavigationPage> Stages(Form dash) =>
            ((TabPane)Ui.Field<TabNavigationPage>(dash, "tabNavigationPageList").Parent).Pages.OfType<TabNavigationPage>();

        /// <summary>The entry forms of the create pages the user can pick (Silo: its one editor).</summary>
        static List<create_downtime> CreatePages(Form dash)
        {
            // Searches the whole control tree for controls named "create_downtime" and keeps only
            // those of that type.
            var all = dash.Controls.Find("create_downtime", true).OfType<create_downtime>();
            // An editor not on a navigation page, which is Silo's single editor, is always kept.
            // Otherwise the page must be visible, which drops the other branch's lines.
            return all.Where(c => !(c.Parent is TabNavigationPage page) || page.PageVisible).ToList();
        }

        /// <summary>
        /// Looks up a combo box by its field name.
        /// </summary>
        static ComboBoxEdit Combo(Form dash, string name) => Ui.Field<ComboBoxEdit>(dash, name);

        /// <summary>
        /// Clicks a button through PerformClick, the same handler a user's click runs.
        /// </summary>
        static void Click(Form dash, string button) => Ui.Field<SimpleButton>(dash, button).PerformClick();

        /// <summary>Picks the shift (its pending checks run and find nothing), then the shift miller.</summary>
        static void Choose(Form dash, string shift, string miller)
        {
            // Setting the shift starts the pending checks, so the miller is set only after the 800
            // ms settle.
            Combo(dash, "comboBoxEditShift").SelectedItem = shift;
            Ui.Settle(800);
            // The miller is set last, after the shift's checks have had time to run.
            Combo(dash, "comboBoxEditShiftMiller").SelectedItem = miller;
        }

        /// <summary>Shows the line's create page, as a user does before typing into it.</summary>
        static create_downtime Pick(create_downtime line)
        {
            // Silo's editor has no page to select and is used as it is.
            if (line.Parent is TabNavigationPage page) ((TabPane)page.Parent).SelectedPage = page;
            // Idles the line's control so the page switch is applied before it returns.
            Session.Idle(line);
            return line;
        }

        /// <summary>Appends a row with the navigator and types its cells.</summary>
        static void Row(create_downtime line, string start, string end, string detail, string dept = "Maintenance", string stat = "Unplanned")
        {
            // Rows are only typed into a shown page.
            Pick(line);
            var nav = line.gridControl.EmbeddedNavigator;
            // Append adds a new row and focuses it.
            nav.Buttons.DoClick(nav.Buttons.Append);
            var view = line.bandedGridView;
            int row = view.FocusedRowHandle;
            // The focused handle must be the last data row; otherwise the values would land on
            // another row.
            Assert.Equal(view.DataRowCount - 1, row);
            // A null value leaves its cell unset, which the incomplete-input test relies on. The
            // department defaults to Maintenance and the stat to Unplanned.
            foreach (var (field, value) in new[] { ("start", start), ("end", end), ("log_details", detail), ("involved_dept", dept), ("stat", stat) })
                if (value != null) view.SetRowCellValue(row, view.Columns[field], value);
            // EndEdit commits the row so the computed columns and totals are filled.
            nav.Buttons.DoClick(nav.Buttons.EndEdit);
        }

        /// <summary>
        /// The target row must be focused first, because Remove acts on the focused row.
        /// </summary>
        static void Remove(create_downtime line, int row)
        {
            // Here the row handle is used as the data row index.
            line.bandedGridView.FocusedRowHandle = row;
            // Clicks the navigator's Remove button on that focused row.
            line.gridControl.EmbeddedNavigator.Buttons.DoClick(line.gridControl.EmbeddedNavigator.Buttons.Remove);
        }

        /// <summary>
        /// Returns null for an empty cell instead of throwing.
        /// </summary>
        static string Cell(create_downtime line, int row, string field) => line.bandedGridView.GetRowCellValue(row, field)?.ToString();

        /// <summary>A row's duration, std ref and excess, "h:m std h:m excess h:m".</summary>
        static string Worked(create_downtime line, int row) =>
            $"{Cell(line, row, "hrs")}:{Cell(line, row, "mins")} std {Cell(line, row, "std_ref_hrs")}:{Cell(line, row, "std_ref_mins")} excess {Cell(line, row, "excess_hrs")}:{Cell(line, row, "excess_mins")}";

        /// <summary>
        /// Splits minutes without zero padding, e.g. 45 gives "0:45" and 5 gives "0:5", matching
        /// how Worked prints raw cell values.
        /// </summary>
        static string Hm(int minutes) => (minutes / 60) + ":" + (minutes % 60);

        /// <summary>
        /// A JSON null prints as "-", so a zero excess part sent as null reads "-".
        /// </summary>
        static string Or(JToken t) => t.Type == JTokenType.Null ? "-" : t.ToString();

        /// <summary>Picks a stage tab and then a line tab (Silo has none), and waits for the list.</summary>
        static GridView ShowStage(Form dash, string stage, string line, string view)
        {
            // The stage page's parent is the pane that holds all the stages.
            var pane = (TabPane)Ui.Field<TabNavigationPage>(dash, stage).Parent;
            pane.SelectedPage = Ui.Field<TabNavigationPage>(dash, stage);
            // Each selection is idled so the grid loads before it is read.
            Session.Idle(dash);
            // Silo has no line tabs, so only the stage is selected.
            if (!(dash is silo))
            {
                var lines = Ui.Field<TabPane>(dash, "tabPaneDataLine");
                // Matches the tab by ControlName, which holds the line name; First throws if the
                // line has no tab.
                lines.SelectedPage = lines.Pages.OfType<TabNavigationPage>().First(p => p.ControlName == line);
                Session.Idle(dash);
            }
            // The view is looked up by name only after both selections have loaded.
            return Ui.Field<GridView>(dash, view);
        }

        /// <summary>Right-clicks the first row and picks the item in the menu that opens.</summary>
        static void Menu(Form dash, GridView view, string item)
        {
            // A right click on row 0 opens the grid's popup menu.
            view.PerformRowCellClick(0, MouseButtons.Right);
            var popup = Ui.Field<PopupMenu>(dash, "popupMenu1");
            ContextMenuStrip strip = null;
            // Waits until the popup's "strip" field exists and is visible.
            Ui.Until(() => (strip = Ui.Field<ContextMenuStrip>(popup, "strip")) != null && strip.Visible);
            var button = Ui.Field<BarButtonItem>(dash, item);
            // The item must be visible to the logged-in user before it is clicked.
            Assert.Equal(BarItemVisibility.Always, button.Visibility);
            // The menu item is found by its Tag pointing at the bar button; Single throws unless
            // exactly one matches.
            strip.Items.Cast<ToolStripItem>().Single(i => i.Tag == button).PerformClick();
            Session.Idle(dash);
        }

        /// <summary>
        /// Reads one field from every data row in order, giving null for empty cells.
        /// </summary>
        static IEnumerable<string> Column(GridView view, string field) =>
            Enumerable.Range(0, view.DataRowCount).Select(i => view.GetRowCellValue(i, field)?.ToString());

        /// <summary>
        /// Serialises the anonymous object as JSON and fails the test on any non-success status;
        /// .Result blocks until the reply arrives.
        /// </summary>
        static void Post(string url, object body) =>
            Assert.True(http.PostAsync(url, new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(body), System.Text.Encoding.UTF8, "application/json")).Result.IsSuccessStatusCode);

        /// <summary>
        /// Every endpoint read here returns a JSON array.
        /// </summary>
        static JArray Get(string url) => JArray.Parse(http.GetStringAsync(url).Result);

        /// <summary>
        /// Lists one area's records for a branch and a status, always for the PROD department, e.g.
        /// stat "Drafts" for the draft lists.
        /// </summary>
        static List<JToken> Records(Area area, string branch, string stat) =>
            Get($"downtime?stat={stat}&location={area.Location}&branch={branch}&department=PROD").ToList();
    }
}
