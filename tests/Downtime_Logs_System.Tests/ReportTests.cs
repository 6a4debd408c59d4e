/*
 * Tests what happens to a downtime record once it has been submitted: the dashboards' right-click
 * menus open its report or its history, and the report's buttons move it from stage to stage. Each
 * test seeds a record straight through the service's routes, pushing it through any earlier
 * statuses, then logs in as the user for that stage. It opens the record from a stage tab through
 * Stage, Pick and Report, acts on it with Act or AddRemarks, and reads status, log rows and
 * history back from the service. Most tests run once for each of the five dashboards described in
 * boards. They check the record, its row leaving the stage grid and the tab caption counts the
 * service reports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using dlsapi.Models;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Downtime_Logs_System.Tests
{
    /// <summary>
    /// The record's life cycle after submit (jobs.md D11-D19): the stage menus of each dashboard
    /// open the report or the history, and the report's actions move the record on.
    /// </summary>
    public class ReportTests : IClassFixture<Service>
    {
        // A dashboard: its menu element, stage tab pane, Calamba line page (null: Silo has none),
        // the service route that stores its records, its location, that line and its editor.
        sealed class Board
        {
            /// <summary>
            /// Element, Pane, Page, Route, Location, Line and Editor describe a dashboard as it
            /// works in the Calamba branch.
            /// </summary>
            public string Element, Pane, Page, Route, Location, Line, Editor;
            /// <summary>
            /// The Calaca line tab and line name; null for silo, which has no line tab.
            /// </summary>
            public string CalacaPage, CalacaLine;
        }

        /// <summary>
        /// Dashboards by key. rwb shares the pane, line tabs, lines and editor with mill and
        /// differs only in Route and Location. Silo leaves Page and the Calaca fields null, so
        /// Stage never selects a line tab for it.
        /// </summary>
        static readonly Dictionary<string, Board> boards = new Dictionary<string, Board>
        {
            ["fp"] = new Board { Element = "accordionControlElementFP", Pane = "tabPaneFlour", Page = "tabNavigationPageALine1", Route = "flourpacking", Location = "Flour Packing", Line = "A-Line-1", Editor = "aline1", CalacaPage = "tabNavigationPageCLineA", CalacaLine = "C-Line-A" },
            ["bp"] = new Board { Element = "accordionControlElementBP", Pane = "tabPaneBran", Page = "tabNavigationPageLine1", Route = "branpacking", Location = "Bran Packing", Line = "Line-1", Editor = "line1", CalacaPage = "tabNavigationPageCLine1", CalacaLine = "C-Line-1" },
            ["mill"] = new Board { Element = "accordionControlElementMill", Pane = "tabPaneMill", Page = "tabNavigationPageMillA", Route = "mill", Location = "Mill", Line = "Mill-A", Editor = "milla", CalacaPage = "tabNavigationPageMillC", CalacaLine = "Mill-C" },
            ["rwb"] = new Board { Element = "accordionControlElementRWBCWB", Pane = "tabPaneMill", Page = "tabNavigationPageMillA", Route = "rwb_cwb", Location = "RWB/CWB", Line = "Mill-A", Editor = "milla", CalacaPage = "tabNavigationPageMillC", CalacaLine = "Mill-C" },
            ["silo"] = new Board { Element = "accordionControlElementSilo", Pane = "tabPaneSilo", Page = null, Route = "silo", Location = "Silo", Line = "Silo", Editor = "slo" },
        };

        /// <summary>
        /// The five keys of boards, one theory case each.
        /// </summary>
        public static TheoryData<string> Dashboards => new TheoryData<string> { "fp", "bp", "mill", "rwb", "silo" };

        /// <summary>
        /// The same fixture client used to seed and read records outside the program.
        /// </summary>
        static readonly HttpClient http = Service.Client;

        // ---- the service, reached directly to seed a record and to read it back ----

        static T Call<T>(Func<Task<T>> call) => Task.Run(call).Result;

        /// <summary>
        /// EnsureSuccessStatusCode throws on a non-success reply, so a missing record fails the
        /// test instead of being parsed.
        /// </summary>
        static JToken Get(string url) =>
            JToken.Parse(Call(async () => await (await http.GetAsync(url)).EnsureSuccessStatusCode().Content.ReadAsStringAsync()));

        /// <summary>A submitted record of the board's line with one log row per department, moved on through the given statuses.</summary>
        static int Seed(string board, params string[] depts) => Seed(board, "Calamba", depts, new string[0]);

        /// <summary>
        /// The header is posted first, then one log per department, then each status in order, all
        /// before any form opens. The id returned by the service links every step.
        /// </summary>
        static int Seed(string board, string branch, string[] depts, string[] statuses)
        {
            var b = boards[board];
            // Any branch other than Calamba takes the Calaca line, which is null for silo.
            string line = branch == "Calamba" ? b.Line : b.CalacaLine;
            // Every record starts at DT Created with a total of 1:00; the statuses passed in move
            // it on from there.
            var header = new Downtime { Category = line, CreatedBy = "Miller", Location = b.Location, Shift = "1st Shift", ShiftMiller = "Miller", Status = "DT Created", TotalDt = "1:00", TotalOutput = "100", Branch = branch };
            // Only the id is read from the reply; it links the logs, the statuses and every later
            // lookup.
            var id = (int)JObject.Parse(Call(async () => await (await http.PostAsJsonAsync("downtime/" + b.Route, header)).Content.ReadAsStringAsync()))["id"];
            int n = 0;
            foreach (var dept in depts)
            {
                // Log n runs from (8 + n):00 to (8 + n):30. The second department's log runs 9:00
                // to 9:30: 30 minutes against a 10-minute standard, so 20 minutes excess.
                var log = new DowntimeLog { DtId = id, InvolvedDept = dept, LogDetails = "Jam " + n, Stat = "Stopped", TimeStart = new TimeSpan(8 + n, 0, 0), TimeEnd = new TimeSpan(8 + n, 30, 0), DurationHrs = 0, DurationMins = 30, StdRefHrs = 0, StdRefMins = 10, ExcessHrs = 0, ExcessMins = 20 };
                // The reply is not checked; Logs and the stage grids show whether the rows were
                // stored.
                Call(() => http.PostAsJsonAsync("downtime/logs", log));
                n++;
            }
            foreach (var s in statuses)
                Call(() => http.PutAsJsonAsync("downtime/status", new DowntimeStatus { Id = id, Status = s, Remarks = s == "DT Declined" ? "wrong times" : null }));
            return id;
        }

        /// <summary>
        /// Status, Logs and History read the record back through the same routes, each once per
        /// call.
        /// </summary>
        static string Status(int id) => (string)Get("downtime/filter1?id=" + id)["status"];
        static JArray Logs(int id) => (JArray)Get("downtimelogs/filter1?id=" + id);
        /// <summary>
        /// History keeps only the details text of each entry, in the order the service returns
        /// them.
        /// </summary>
        static List<string> History(int id) => Get("downtime/history?id=" + id).Select(h => (string)h["details"]).ToList();
        // The size of a Calamba stage list as PROD's users get it.
        static int Count(string board, string stat) =>
            ((JArray)Get("downtime/notif?stat=" + stat + "&location=" + Uri.EscapeDataString(boards[board].Location) + "&branch=Calamba&department=PROD")).Count;

        // ---- the program, as a user drives it ----

        /// <summary>Logs in and opens the board's dashboard.</summary>
        static Form Open(string user, string board)
        {
            // The login comes first, so the dashboard is built for that user's modules and the
            // branch stored for that user.
            var window = Session.Login(user);
            // The dashboard is returned as a plain Form because the five boards use different form
            // types.
            return Session.Open<Form>(window, boards[board].Element);
        }

        // A report's stage: its tab, grid and menu item.
        static readonly Dictionary<string, string[]> stages = new Dictionary<string, string[]>
        {
            ["Noted"] = new[] { "tabNavigationPageNoted", "gridViewForNoted", "barButtonItemNoted" },
            ["Acknowledge"] = new[] { "tabNavigationPageAck", "gridViewForAck", "barButtonItemAcknowledge" },
            ["Review"] = new[] { "tabNavigationPageReview", "gridViewForReview", "barButtonItemReview" },
            ["Approve"] = new[] { "tabNavigationPageApprove", "gridViewForApprove", "barButtonItemApprove" },
        };

        /// <summary>Selects a stage tab (and the board's line tab) and returns that stage's grid once it shows the record.</summary>
        static GridView Stage(Form dashboard, string board, string page, string view, int id, string dept = null)
        {
            var b = boards[board];
            // The stage tab is selected and the dashboard idled before the line tab is chosen.
            Ui.Field<TabPane>(dashboard, b.Pane).SelectedPage = Ui.Field<TabNavigationPage>(dashboard, page);
            Session.Idle(dashboard);
            // The line tab follows GlobalVariable.branch, set by the login, not the branch the
            // record was seeded with.
            string line = GlobalVariable.branch == "Calaca" ? b.CalacaPage : b.Page;
            if (line != null)
            {
                Ui.Field<TabPane>(dashboard, "tabPaneDataLine").SelectedPage = Ui.Field<TabNavigationPage>(dashboard, line);
                Session.Idle(dashboard);
            }
            var grid = Ui.Field<GridView>(dashboard, view);
            // The wait ends only once the record's row shows, so a record that never reaches this
            // grid makes the test time out here.
            Ui.Until(() => Row(grid, id, dept) >= 0);
            return grid;
        }

        /// <summary>The handle of the record's row (of that department in For Acknowledge), or -1.</summary>
        static int Row(GridView grid, int id, string dept = null)
        {
            // Visible index i is converted with GetRowHandle, so the handle returned stays right
            // when the grid is sorted.
            for (int i = 0; i < grid.DataRowCount; i++)
            {
                int handle = grid.GetRowHandle(i);
                // Ids are compared as text, so a cell with a boxed int or a string matches alike;
                // a null cell never matches.
                if (grid.GetRowCellValue(handle, "id")?.ToString() == id.ToString()
                    && (dept == null || grid.GetRowCellValue(handle, "involved_dept")?.ToString() == dept)) return handle;
            }
            // -1 is returned both for a missing record and for a department that does not match.
            return -1;
        }

        /// <summary>Right-clicks the record's row and picks a menu item, which must be shown.</summary>
        static void Pick(Form dashboard, GridView grid, int id, string item, string dept = null)
        {
            // If the row is missing, the right-click goes to handle -1 and the visibility check
            // below fails the test.
            grid.PerformRowCellClick(Row(grid, id, dept), MouseButtons.Right);
            Session.Idle(dashboard);
            var menu = Ui.Field<BarButtonItem>(dashboard, item);
            // The item must be shown with Always visibility before it is clicked, so an action the
            // menu would hide fails the test instead of running.
            Assert.Equal(BarItemVisibility.Always, menu.Visibility);
            menu.PerformClick();
        }

        static T Opened<T>() where T : Form
        {
            Ui.Until(() => Application.OpenForms.OfType<T>().Any(f => f.Visible));
            // Last picks the most recently opened visible form, so a report opened again after Add
            // Remarks is found and not an older hidden one.
            var form = Application.OpenForms.OfType<T>().Last(f => f.Visible);
            Session.Idle(form);
            return form;
        }

        /// <summary>Opens the report of the record from a stage's menu.</summary>
        static downtime_report Report(Form dashboard, string board, string stage, int id, string dept = null)
        {
            var s = stages[stage];
            // Each stages entry holds the stage's tab, grid and menu item in that order.
            Pick(dashboard, Stage(dashboard, board, s[0], s[1], id, dept), id, s[2], dept);
            var report = Opened<downtime_report>();
            // The dashboard is disabled while its report is open.
            Assert.False(dashboard.Enabled);
            return report;
        }

        /// <summary>Presses a report button, answering Yes and then OK, and waits for the report to close.</summary>
        static void Act(Form dashboard, downtime_report report, string button)
        {
            // Two answers, Yes then OK, because each action asks a question first and then shows a
            // result message.
            Ui.Answer(DialogResult.Yes, DialogResult.OK);
            Ui.Field<SimpleButton>(report, button).PerformClick();
            Ui.Until(() => !report.Visible);
            Session.Idle(dashboard);
            // The dashboard is enabled again once the report closes after the action.
            Assert.True(dashboard.Enabled);
        }

        /// <summary>Presses Add Remarks and returns the dashboard's editor, once the report has closed.</summary>
        static create_downtime AddRemarks(Form dashboard, downtime_report report, string editor)
        {
            Ui.Field<SimpleButton>(report, "simpleButtonAddRemarks").PerformClick();
            Ui.Until(() => !report.Visible);
            Session.Idle(dashboard);
            // The editor is a field of the dashboard, reached by the name in the board's Editor.
            return Ui.Field<create_downtime>(dashboard, editor);
        }

        static string Caption(Form dashboard, string page) => Ui.Field<TabNavigationPage>(dashboard, page).Caption;

        /// <summary>
        /// Adds a count to a tab name only when it is above zero: ("For Review", 3) gives "For
        /// Review(3)", and ("For Review", 0) gives "For Review".
        /// </summary>
        static string Counted(string name, int count) => count > 0 ? name + "(" + count + ")" : name;

        // ---- one job per dashboard ----

        [Theory, MemberData(nameof(Dashboards))]
        public void View_shows_the_record_without_actions(string board)
        {
            // Two departments, so the report below has two log rows.
            int id = Seed(board, "PROD", "Maintenance");
            Ui.Run(() =>
            {
                var dashboard = Open("admin", board);
                var grid = Stage(dashboard, board, "tabNavigationPageList", "gridViewList", id);
                Pick(dashboard, grid, id, "barButtonItemView");
                var report = Opened<downtime_report>();
                Assert.False(dashboard.Enabled);
                // The reference number is read from the service, so it does not depend on how the
                // service numbers records.
                Assert.Equal((string)Get("downtime/filter1?id=" + id)["logrefno"], Ui.Field<LabelControl>(report, "labelControlRefNo").Text);
                Assert.Equal("DT Created", Ui.Field<LabelControl>(report, "labelControlStatus").Text);
                Assert.Equal(2, Ui.Field<GridView>(report, "gridViewLogs").DataRowCount);
                // Viewing from the List tab hides every action button.
                Assert.False(Ui.Field<Control>(report, "tableLayoutPanelActions").Visible);
                report.Close();
                Assert.True(dashboard.Enabled);
            });
        }

        [Theory, MemberData(nameof(Dashboards))]
        public void Logs_shows_the_history(string board)
        {
            int id = Seed(board, "PROD");
            // The history entry is posted directly, so the grid must show exactly this one row.
            Call(() => http.PostAsJsonAsync("downtime/history", new DowntimeHistory { DtId = id, Branch = "Calamba", Details = "Noted", Tby = "Prod" }));
            Ui.Run(() =>
            {
                var dashboard = Open("admin", board);
                var grid = Stage(dashboard, board, "tabNavigationPageList", "gridViewList", id);
                Pick(dashboard, grid, id, "barButtonItemLogs");
                var history = Opened<log_history>();
                Assert.False(dashboard.Enabled);
                var rows = Ui.Field<GridView>(history, "gridViewHistory");
                Assert.Equal(1, rows.DataRowCount);
                Assert.Equal("Noted", rows.GetRowCellValue(0, "details").ToString());
                Assert.Equal("Prod", rows.GetRowCellValue(0, "tby").ToString());
                history.Close();
                Assert.True(dashboard.Enabled);
            });
        }

        [Theory, MemberData(nameof(Dashboards))]
        public void The_involved_department_acknowledges(string board)
        {
            int id = Seed(board, "PROD", "Maintenance");
            Ui.Run(() =>
            {
                // The prod user acknowledges only PROD's row; Maintenance's log status stays
                // empty.
                var dashboard = Open("prod", board);
                var report = Report(dashboard, board, "Acknowledge", id);
                Act(dashboard, report, "simpleButtonAcknowledge");
                Assert.Equal("DT Acknowledged", Status(id));
                // A null log status maps to an empty string, so unset statuses compare as "".
                Assert.Equal(new[] { "Acknowledged", "" }, Logs(id).Select(l => (string)l["status"] ?? ""));
                Assert.Contains("Acknowledged by PROD", History(id));
                // Once acknowledged, the record leaves the For Acknowledge grid.
                Assert.Equal(-1, Row(Ui.Field<GridView>(dashboard, "gridViewForAck"), id));
                // The caption must show the count the service gives PROD for the Acknowledged
                // stat.
                Assert.Equal(Counted("For Acknowledge", Count(board, "Acknowledged")), Caption(dashboard, "tabNavigationPageAck"));
            });
        }

        [Theory, MemberData(nameof(Dashboards))]
        public void Production_notes_a_record(string board)
        {
            int id = Seed(board, "PROD");
            Ui.Run(() =>
            {
                var dashboard = Open("prod", board);
                var report = Report(dashboard, board, "Noted", id);
                Act(dashboard, report, "simpleButtonNoted");
                Assert.Equal("DT Noted", Status(id));
                Assert.Contains("Noted", History(id));
                Assert.Equal(-1, Row(Ui.Field<GridView>(dashboard, "gridViewForNoted"), id));
                // After noting, the For Review caption matches the service's count for the
                // Reviewed stat.
                Assert.Equal(Counted("For Review", Count(board, "Reviewed")), Caption(dashboard, "tabNavigationPageReview"));
            });
        }

        /// <summary>
        /// Each dashboard adds remarks from both Noted and Acknowledge, ten cases in all.
        /// </summary>
        public static TheoryData<string, string> Remarks => new TheoryData<string, string>
        {
            { "fp", "Noted" }, { "bp", "Noted" }, { "mill", "Noted" }, { "rwb", "Noted" }, { "silo", "Noted" },
            { "fp", "Acknowledge" }, { "bp", "Acknowledge" }, { "mill", "Acknowledge" }, { "rwb", "Acknowledge" }, { "silo", "Acknowledge" },
        };

        [Theory, MemberData(nameof(Remarks))]
        public void Add_remarks_writes_the_remarks_and_keeps_the_status(string board, string stage)
        {
            int id = Seed(board, "PROD", "Maintenance");
            Ui.Run(() =>
            {
                var dashboard = Open("prod", board);
                var report = Report(dashboard, board, stage, id);
                var editor = AddRemarks(dashboard, report, boards[board].Editor);
                Assert.True(dashboard.Enabled);
                // The editor holds PROD's rows only, with their remarks.
                Assert.Equal(1, editor.bandedGridView.DataRowCount);
                Assert.True(editor.gridBandRemarks.Visible);
                editor.bandedGridView.SetRowCellValue(0, "remarks", "belt slipped");
                Ui.Answer(DialogResult.Yes, DialogResult.OK);
                // Saving uses the dashboard's confirm button, because the editor is shown inside
                // the dashboard.
                Ui.Field<SimpleButton>(dashboard, "simpleButtonConfirmRevise").PerformClick();
                // Saving opens the report again for the same action.
                Ui.Until(() => Ui.Messages.Contains("Remarks Added Successfully!"));
                var again = Opened<downtime_report>();
                // The report that opens again has the title of the stage it came from.
                Assert.Equal(stage + " Downtime Logs Report", again.Text);
                // Adding remarks leaves the status at DT Created.
                Assert.Equal("DT Created", Status(id));
                // Only PROD's log gets the remarks; Maintenance's stays empty.
                Assert.Equal(new[] { "belt slipped", "" }, Logs(id).Select(l => (string)l["remarks"] ?? ""));
                Assert.Contains("Added Remarks", History(id));
                again.Close();
                Assert.True(dashboard.Enabled);
            });
        }

        [Theory, MemberData(nameof(Dashboards))]
        public void The_assistant_plant_manager_reviews(string board)
        {
            // The record starts at DT Noted, the status the Review stage lists.
            int id = Seed(board, "Calamba", new[] { "PROD" }, new[] { "DT Noted" });
            Ui.Run(() =>
            {
                var dashboard = Open("apm", board);
                var report = Report(dashboard, board, "Review", id);
                Act(dashboard, report, "simpleButtonReview");
                Assert.Equal("DT Reviewed", Status(id));
                Assert.Contains("Reviewed", History(id));
                Assert.Equal(-1, Row(Ui.Field<GridView>(dashboard, "gridViewForReview"), id));
                Assert.Equal(Counted("For Approve", Count(board, "Approved")), Caption(dashboard, "tabNavigationPageApprove"));
            });
        }

        [Theory, MemberData(nameof(Dashboards))]
        public void The_plant_manager_approves_at_Calamba(string board)
        {
            // DT Noted then DT Reviewed bring the record into the Approve stage at Calamba, where
            // one approval is final.
            int id = Seed(board, "Calamba", new[] { "PROD" }, new[] { "DT Noted", "DT Reviewed" });
            Ui.Run(() =>
            {
                var dashboard = Open("pm", board);
                var report = Report(dashboard, board, "Approve", id);
                Act(dashboard, report, "simpleButtonApprove");
                Assert.Equal("DT Approved", Status(id));
                Assert.Contains("Approved", History(id));
                Assert.Equal(-1, Row(Ui.Field<GridView>(dashboard, "gridViewForApprove"), id));
                Assert.Equal(Counted("For Approve", Count(board, "Approved")), Caption(dashboard, "tabNavigationPageApprove"));
            });
        }

        // Each dashboard declines from another report.
        public static TheoryData<string, string, string, string> Declines => new TheoryData<string, string, string, string>
        {
            { "fp", "Noted", "prod", "" },
            { "bp", "Acknowledge", "prod", "" },
            { "mill", "Review", "apm", "DT Noted" },
            { "rwb", "Approve", "pm", "DT Noted,DT Reviewed" },
            { "silo", "Review", "admin", "DT Noted" },
        };

        [Theory, MemberData(nameof(Declines))]
        public void Decline_with_remarks_sends_the_record_for_revision(string board, string stage, string user, string statuses)
        {
            // RemoveEmptyEntries turns "" into no statuses, so the fp and bp cases decline a
            // record still at DT Created.
            int id = Seed(board, "Calamba", new[] { "PROD" }, statuses.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            Ui.Run(() =>
            {
                var dashboard = Open(user, board);
                var report = Report(dashboard, board, stage, id);
                // Remarks are typed first; without them the decline is refused, as
                // Decline_without_remarks_is_refused shows.
                Ui.Field<MemoEdit>(report, "memoEditRemarks").Text = "wrong start time";
                Act(dashboard, report, "simpleButtonDecline");
                Assert.Equal("DT Declined", Status(id));
                Assert.Equal("wrong start time", (string)Get("downtime/filter1?id=" + id)["remarks"]);
                // The decline also marks the first log Declined.
                Assert.Equal("Declined", (string)Logs(id)[0]["status"]);
                // The history entry joins "Declined: " and the remarks.
                Assert.Contains("Declined: wrong start time", History(id));
                Assert.Equal(Counted("For Revision", Count(board, "Revised")), Caption(dashboard, "tabNavigationPageRevise"));
            });
        }

        [Theory, MemberData(nameof(Dashboards))]
        public void Revise_changes_adds_and_removes_rows(string board)
        {
            // Two logs: PROD's runs 8:00 to 8:30 and Maintenance's 9:00 to 9:30, each as seeded.
            int id = Seed(board, "Calamba", new[] { "PROD", "Maintenance" }, new[] { "DT Declined" });
            Ui.Run(() =>
            {
                var dashboard = Open("miller", board);
                Pick(dashboard, Stage(dashboard, board, "tabNavigationPageRevise", "gridViewForRevision", id), id, "barButtonItemRevise");
                Session.Idle(dashboard);
                var editor = Ui.Field<create_downtime>(dashboard, boards[board].Editor);
                var rows = editor.bandedGridView;
                // The editor loads its rows after the menu click, so the test waits for both logs.
                Ui.Until(() => rows.DataRowCount == 2);
                Assert.True(editor.gridBandStatus.Visible);
                // Change the first row's end, remove the second, add one.
                rows.SetRowCellValue(rows.GetRowHandle(0), "end", "09:00:00");
                rows.FocusedRowHandle = rows.GetRowHandle(1);
                // The focused second row is removed, then a new row is appended and focused.
                editor.gridControl.EmbeddedNavigator.Buttons.DoClick(editor.gridControl.EmbeddedNavigator.Buttons.Remove);
                editor.gridControl.EmbeddedNavigator.Buttons.DoClick(editor.gridControl.EmbeddedNavigator.Buttons.Append);
                // The appended row gets the focus, so its handle is read from FocusedRowHandle.
                int added = rows.FocusedRowHandle;
                rows.SetRowCellValue(added, "start", "10:00");
                rows.SetRowCellValue(added, "end", "10:45");
                rows.SetRowCellValue(added, "log_details", "Power dip");
                rows.SetRowCellValue(added, "involved_dept", "Electrical");
                rows.SetRowCellValue(added, "stat", "Stopped");
                Ui.Answer(DialogResult.Yes, DialogResult.OK);
                Ui.Field<SimpleButton>(dashboard, "simpleButtonConfirmRevise").PerformClick();
                Ui.Until(() => Ui.Messages.Contains("Revised Successfully!"));
                Session.Idle(dashboard);
                Assert.Equal("DT Revised", Status(id));
                var logs = Logs(id);
                // The stored logs are the first row kept, then the new Electrical row;
                // Maintenance's row is gone.
                Assert.Equal(new[] { "PROD", "Electrical" }, logs.Select(l => (string)l["involved_dept"]));
                Assert.Equal("09:00:00", (string)logs[0]["end"]);
                // The duration is recomputed from the new end: 08:00 to 09:00 gives hrs 1 and mins
                // 0, so 60.
                Assert.Equal(60, (int)logs[0]["hrs"] * 60 + (int)logs[0]["mins"]);
                // The new row runs 10:00 to 10:45, so 45 minutes.
                Assert.Equal(45, (int)logs[1]["mins"]);
                Assert.Equal(-1, Row(Ui.Field<GridView>(dashboard, "gridViewForRevision"), id));
                Assert.Equal(Counted("For Revision", Count(board, "Revised")), Caption(dashboard, "tabNavigationPageRevise"));
                // The revised record is listed again for Noted at Calamba, and for Acknowledged
                // when asked for PROD.
                Assert.Contains(Get("downtime?stat=Noted&location=" + Uri.EscapeDataString(boards[board].Location) + "&branch=Calamba"), r => (int)r["id"] == id);
                Assert.Contains(Get("downtime?stat=Acknowledged&location=" + Uri.EscapeDataString(boards[board].Location) + "&branch=Calamba&department=PROD"), r => (int)r["id"] == id);
            });
        }

        // The menu a right-click opens offers the clicked record's actions, whatever record was
        // clicked before.
        [Theory, MemberData(nameof(Dashboards))]
        public void A_right_click_offers_the_clicked_records_actions_only(string board)
        {
            // Two records at different stages are seeded, so each grid shows a record of its own.
            int declined = Seed(board, "Calamba", new[] { "PROD" }, new[] { "DT Declined" });
            int noted = Seed(board, "Calamba", new[] { "PROD" }, new[] { "DT Noted" });
            Ui.Run(() =>
            {
                var dashboard = Open("admin", board);
                var revise = Stage(dashboard, board, "tabNavigationPageRevise", "gridViewForRevision", declined);
                // Each right-click offers only the clicked record's items, not those left over
                // from a record clicked earlier.
                Assert.Equal(new[] { "barButtonItemLogs", "barButtonItemRevise" }, Offered(dashboard, revise, declined));
                var review = Stage(dashboard, board, "tabNavigationPageReview", "gridViewForReview", noted);
                Assert.Equal(new[] { "barButtonItemLogs", "barButtonItemReview" }, Offered(dashboard, review, noted));
            });
        }

        /// <summary>Right-clicks the record's row and names the items of the menu that opens.</summary>
        static IEnumerable<string> Offered(Form dashboard, GridView grid, int id)
        {
            // The same right-click as Pick, but the items are read instead of one being clicked.
            grid.PerformRowCellClick(Row(grid, id), MouseButtons.Right);
            Session.Idle(dashboard);
            var strip = Ui.Field<ContextMenuStrip>(Ui.Field<PopupMenu>(dashboard, "popupMenu1"), "strip");
            // Menu items are mapped through their Tag back to BarItem names and sorted, so the
            // comparison does not depend on menu order.
            return strip.Items.Cast<ToolStripItem>().Select(i => ((BarItem)i.Tag).Name).OrderBy(n => n).ToList();
        }

        // A revision the service refuses, first the record, then a new row: the failure shows,
        // not "Revised Successfully!", and the editor keeps the rows.
        [Theory, MemberData(nameof(Dashboards))]
        public void A_revision_the_service_refuses_is_reported(string board)
        {
            int id = Seed(board, "Calamba", new[] { "PROD" }, new[] { "DT Declined" });
            Ui.Run(() =>
            {
                var dashboard = Open("miller", board);
                Pick(dashboard, Stage(dashboard, board, "tabNavigationPageRevise", "gridViewForRevision", id), id, "barButtonItemRevise");
                Session.Idle(dashboard);
                var editor = Ui.Field<create_downtime>(dashboard, boards[board].Editor);
                var rows = editor.bandedGridView;
                // The editor loads the single seeded log before a row is appended to it.
                Ui.Until(() => rows.DataRowCount == 1);
                editor.gridControl.EmbeddedNavigator.Buttons.DoClick(editor.gridControl.EmbeddedNavigator.Buttons.Append);
                int added = rows.FocusedRowHandle;
                // The new row gets the same values as in the revision test.
                foreach (var (field, value) in new[] { ("start", "10:00"), ("end", "10:45"), ("log_details", "Power dip"), ("involved_dept", "Electrical"), ("stat", "Stopped") })
                    rows.SetRowCellValue(added, field, value);
                // The revise call and then the log post are refused in turn, each on a separate
                // press.
                foreach (var (method, refused) in new[] { (HttpMethod.Put, "downtime/revise"), (HttpMethod.Post, "downtime/logs") })
                {
                    Fault.Press(dashboard, "simpleButtonConfirmRevise", method, refused);
                    // The second message holds the 500 status of the refused request, not "Revised
                    // Successfully!".
                    Assert.Contains("500", Ui.Messages[1]);
                    // The editor keeps both rows after each refusal, so the user can retry.
                    Assert.Equal(2, rows.DataRowCount);
                    // When the record itself is refused, its status stays at DT Declined.
                    if (refused == "downtime/revise") Assert.Equal("DT Declined", Status(id));
                }
                // The new log is never stored; only the seeded one remains.
                Assert.Single(Logs(id));
            });
        }

        [Theory, MemberData(nameof(Dashboards))]
        public void Remarks_the_service_refuses_are_reported(string board)
        {
            int id = Seed(board, "PROD");
            Ui.Run(() =>
            {
                var dashboard = Open("prod", board);
                var report = Report(dashboard, board, "Noted", id);
                var editor = AddRemarks(dashboard, report, boards[board].Editor);
                editor.bandedGridView.SetRowCellValue(0, "remarks", "belt slipped");
                // The refused request is the PUT that writes the logs' remarks.
                Fault.Press(dashboard, "simpleButtonConfirmRevise", HttpMethod.Put, "downtime/logs");
                Assert.Contains("500", Ui.Messages[1]);
                // The seeded log still has null remarks, and no history entry was added.
                Assert.Null((string)Logs(id)[0]["remarks"]);
                Assert.DoesNotContain("Added Remarks", History(id));
                // No report opens again after a failed save.
                Assert.Empty(Application.OpenForms.OfType<downtime_report>().Where(f => f.Visible));
            });
        }

        // ---- rules ----

        public static TheoryData<string> CalacaDashboards => new TheoryData<string> { "fp", "bp", "mill", "rwb" };

        // At Calaca the Assistant Plant Manager approves DT Reviewed, then the Plant Manager
        // approves DT Approved 1; each For Approve list holds only that manager's step.
        [Theory, MemberData(nameof(CalacaDashboards))]
        public void Calaca_approves_in_two_steps(string board)
        {
            // Two records at DT Reviewed and one already at DT Approved 1, so each user's For
            // Approve list can be checked for the record it must not hold.
            int id = Seed(board, "Calaca", new[] { "PROD" }, new[] { "DT Noted", "DT Reviewed" });
            int reviewed = Seed(board, "Calaca", new[] { "PROD" }, new[] { "DT Noted", "DT Reviewed" });
            int approved1 = Seed(board, "Calaca", new[] { "PROD" }, new[] { "DT Noted", "DT Reviewed", "DT Approved 1" });
            Ui.Run(() =>
            {
                var dashboard = Open("apmcalaca", board);
                var report = Report(dashboard, board, "Approve", id);
                // The first user's list does not hold the record already at DT Approved 1.
                Assert.Equal(-1, Row(Ui.Field<GridView>(dashboard, "gridViewForApprove"), approved1));
                Act(dashboard, report, "simpleButtonApprove");
                // The first approval moves the record to DT Approved 1, not DT Approved.
                Assert.Equal("DT Approved 1", Status(id));
            });
            // The second step runs as a separate login, with its own dashboard.
            Ui.Run(() =>
            {
                var dashboard = Open("pmcalaca", board);
                var report = Report(dashboard, board, "Approve", id);
                // The second user's list leaves out the record still at DT Reviewed.
                Assert.Equal(-1, Row(Ui.Field<GridView>(dashboard, "gridViewForApprove"), reviewed));
                Act(dashboard, report, "simpleButtonApprove");
                // The second approval completes the record at DT Approved.
                Assert.Equal("DT Approved", Status(id));
            });
        }

        // Admin sees every Calaca approval step, and may take it.
        [Fact]
        public void Admin_takes_a_Calaca_approval_step()
        {
            int id = Seed("fp", "Calaca", new[] { "PROD" }, new[] { "DT Noted", "DT Reviewed", "DT Approved 1" });
            Ui.Run(() =>
            {
                var dashboard = Open("admincalaca", "fp");
                // The admincalaca user takes the second Calaca step directly from DT Approved 1.
                Act(dashboard, Report(dashboard, "fp", "Approve", id), "simpleButtonApprove");
                Assert.Equal("DT Approved", Status(id));
            });
        }

        [Fact]
        public void Decline_without_remarks_is_refused()
        {
            int id = Seed("fp", "PROD");
            Ui.Run(() =>
            {
                var dashboard = Open("prod", "fp");
                var report = Report(dashboard, "fp", "Noted", id);
                // No answers are set up, because a decline without remarks is refused before any
                // question.
                Ui.Field<SimpleButton>(report, "simpleButtonDecline").PerformClick();
                Ui.Until(() => Ui.Messages.Contains("Incomplete information!"));
                // The pause makes sure the report does not close after the warning.
                Ui.Settle(300);
                Assert.True(report.Visible);
                // The remarks box is marked with the required-field error.
                Assert.Equal("This field is required!", Ui.Field<DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider>(report, "dxErrorProvider1").GetError(Ui.Field<MemoEdit>(report, "memoEditRemarks")));
                Assert.Equal("DT Created", Status(id));
                // The record stays at DT Created, and the dashboard stays disabled while the
                // report remains open.
                Assert.False(dashboard.Enabled);
            });
        }

        // Admin is in every department: the For Acknowledge row picked is the department that acknowledges.
        [Fact]
        public void Acknowledge_is_for_the_picked_rows_department_only()
        {
            int id = Seed("fp", "PROD", "Maintenance");
            Ui.Run(() =>
            {
                var dashboard = Open("admin", "fp");
                // The Maintenance row is picked among the admin's rows, so the acknowledgement is
                // for that department.
                var report = Report(dashboard, "fp", "Acknowledge", id, "Maintenance");
                Act(dashboard, report, "simpleButtonAcknowledge");
                // Only the second log, Maintenance's, is acknowledged.
                Assert.Equal(new[] { "", "Acknowledged" }, Logs(id).Select(l => (string)l["status"] ?? ""));
                Assert.Contains("Acknowledged by Maintenance", History(id));
                var grid = Ui.Field<GridView>(dashboard, "gridViewForAck");
                // PROD's row stays in For Acknowledge, and Maintenance's row leaves it.
                Assert.True(Row(grid, id, "PROD") >= 0);
                Assert.Equal(-1, Row(grid, id, "Maintenance"));
            });
        }

        // Add remarks from For Acknowledge edits the rows of the picked row's department, and the
        // report it opens again acknowledges for that department.
        [Fact]
        public void Add_remarks_from_acknowledge_stays_with_that_department()
        {
            int id = Seed("fp", "PROD", "Maintenance");
            Ui.Run(() =>
            {
                var dashboard = Open("admin", "fp");
                var report = Report(dashboard, "fp", "Acknowledge", id, "Maintenance");
                // "aline1" is the fp board's editor.
                var editor = AddRemarks(dashboard, report, "aline1");
                // The editor holds only Maintenance's row.
                Assert.Equal(1, editor.bandedGridView.DataRowCount);
                editor.bandedGridView.SetRowCellValue(0, "remarks", "sensor replaced");
                Ui.Answer(DialogResult.Yes, DialogResult.OK);
                Ui.Field<SimpleButton>(dashboard, "simpleButtonConfirmRevise").PerformClick();
                Ui.Until(() => Ui.Messages.Contains("Remarks Added Successfully!"));
                var again = Opened<downtime_report>();
                Assert.Equal("Acknowledge Downtime Logs Report", again.Text);
                // The remarks go to the second log only, and the status stays DT Created.
                Assert.Equal(new[] { "", "sensor replaced" }, Logs(id).Select(l => (string)l["remarks"] ?? ""));
                Assert.Equal("DT Created", Status(id));
                Act(dashboard, again, "simpleButtonAcknowledge");
                // The report opened again acknowledges for Maintenance, the department it was
                // opened for.
                Assert.Equal(new[] { "", "Acknowledged" }, Logs(id).Select(l => (string)l["status"] ?? ""));
            });
        }

        // A record noted by someone else while the report is open.
        [Fact]
        public void Noting_a_record_already_noted_says_so()
        {
            int id = Seed("fp", "PROD");
            Ui.Run(() =>
            {
                var dashboard = Open("prod", "fp");
                var report = Report(dashboard, "fp", "Noted", id);
                // The status is changed behind the open report, so the report's own Noted finds
                // the record already noted.
                Call(() => http.PutAsJsonAsync("downtime/status", new DowntimeStatus { Id = id, Status = "DT Noted" }));
                Ui.Answer(DialogResult.Yes, DialogResult.OK);
                Ui.Field<SimpleButton>(report, "simpleButtonNoted").PerformClick();
                Ui.Until(() => Ui.Messages.Contains("Already Noted!"));
                // The refused note writes no history entry.
                Assert.Empty(History(id));
            });
        }
    }
}
