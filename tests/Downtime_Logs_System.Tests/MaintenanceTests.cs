/*
 * Tests the four maintenance screens (departments, log details, access rights and users) opened
 * from the main window's ribbon. Each test fills a screen's fields, saves, picks a grid row to
 * edit it and deletes it, then reads the service's rows over HTTP to check what was stored.
 * Confirm answers each save or delete question Yes and waits for the question and the result
 * message before the grid is read again, so every check sees the reloaded rows. The last test
 * shows that an access right and user made here control what that user can open after logging in.
 */
using System;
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
    /// <summary>Issue 5: the four maintenance screens, and what they feed to the rest of the program.</summary>
    public class MaintenanceTests : IClassFixture<Service>
    {
        /// <summary>
        /// One HttpClient from the Service fixture, shared by every helper and test in this class.
        /// </summary>
        static readonly HttpClient service = Service.Client;

        /// <summary>The rows the service stand-in holds.</summary>
        static JArray Rows(string route) => JArray.Parse(service.GetStringAsync(route).Result);

        /// <summary>Opens a maintenance screen from the main window's ribbon, once its rows are in.</summary>
        static T Open<T>(main window, string item) where T : Form
        {
            // The screen is looked up after the click through Application.OpenForms; Single fails
            // if the item opened none or two.
            Ui.Field<BarItem>(window, item).PerformClick();
            var screen = Application.OpenForms.OfType<T>().Single();
            // Session.Idle is called before the screen is returned so its grid is loaded before
            // the tests count or click rows.
            Session.Idle(screen);
            return screen;
        }

        /// <summary>Clicks the grid row whose field has the value.</summary>
        static void Click(GridView view, string field, string value)
        {
            // Rows 0 to DataRowCount - 1 are used directly as row handles, which holds while the
            // grid is not grouped. Single fails unless exactly one row has the value, so names
            // used here must be unique.
            view.PerformRowCellClick(Enumerable.Range(0, view.DataRowCount).Single(h => view.GetRowCellValue(h, field).ToString() == value), MouseButtons.Left);
        }

        /// <summary>Clicks Save or Delete, answers its question Yes and waits until the screen shows the rows again.</summary>
        static void Confirm(Form screen, SimpleButton button)
        {
            // The count is taken first so the wait is relative: with 1 message already recorded,
            // Confirm waits for 3, one for the question and one for the result.
            int shown = Ui.Messages.Count;
            Ui.Answer(DialogResult.Yes);
            button.PerformClick();
            Ui.Until(() => Ui.Messages.Count == shown + 2);
            // The screen is idled after the result message so the grid has reloaded before the
            // caller clicks a row or compares counts.
            Session.Idle(screen);
        }

        [Fact]
        public void Department_screen_adds_changes_and_deletes_a_department()
        {
            Ui.Run(() =>
            {
                var window = Session.Login("admin");
                var screen = Open<main_department>(window, "barButtonItemDepartment");
                // The main window stays disabled while a maintenance screen is open, and is
                // enabled again once it closes.
                Assert.False(window.Enabled);
                // The grid holds every department the service returns.
                Assert.Equal(Rows("department").Count, screen.gridViewList.DataRowCount);

                screen.simpleButtonSave.PerformClick();
                // Saving with an empty name marks the field and saves nothing.
                Assert.Equal("This field is required!", screen.dxErrorProvider1.GetError(screen.textEditName));

                screen.textEditName.Text = "Warehouse";
                Confirm(screen, screen.simpleButtonSave);
                // The new row's id is kept so the rename can be checked against the same record
                // and not against its name.
                int id = (int)Rows("department").Single(r => (string)r["name"] == "Warehouse")["id"];

                Click(screen.gridViewList, "name", "Warehouse");
                screen.textEditName.Text = "Logistics";
                Confirm(screen, screen.simpleButtonSave);
                Assert.Equal("Logistics", (string)Rows("department").Single(r => (int)r["id"] == id)["name"]);

                Click(screen.gridViewList, "name", "Logistics");
                Confirm(screen, screen.simpleButtonDelete);
                Assert.DoesNotContain(Rows("department"), r => (int)r["id"] == id);
                // After the delete, the grid count still matches the service.
                Assert.Equal(Rows("department").Count, screen.gridViewList.DataRowCount);
                // The whole message sequence: the empty-field warning, then question and result
                // for each of the two saves and the delete.
                Assert.Equal(new[] { "Incomplete information!", "Are you sure you want to save?", "Saved Successfully!", "Are you sure you want to save?", "Saved Successfully!", "Are you sure you want to delete?", "Deleted Successfully!" }, Ui.Messages);

                screen.Close();
                // Closing the screen enables the main window again.
                Assert.True(window.Enabled);
            });
        }

        [Fact]
        public void Log_details_screen_adds_changes_and_deletes_what_an_area_offers()
        {
            Ui.Run(() =>
            {
                var window = Session.Login("admin");
                var screen = Open<main_logdetails>(window, "barButtonItemLogDetails");
                screen.comboBoxEditLocation.SelectedItem = "Mill";
                screen.textEditDetails.Text = "Motor overheating";
                screen.textEditStdRefHrs.Text = "1";
                // Minutes that are not a number count as a missing field: only the minutes box is
                // marked, and the valid hours box is not.
                screen.textEditStdRefMins.Text = "a quarter";
                screen.simpleButtonSave.PerformClick();
                Assert.Equal("This field is required!", screen.dxErrorProvider1.GetError(screen.textEditStdRefMins));
                Assert.Equal("", screen.dxErrorProvider1.GetError(screen.textEditStdRefHrs));

                screen.textEditStdRefMins.Text = "15";
                Confirm(screen, screen.simpleButtonSave);
                Click(screen.gridViewList, "details", "Motor overheating");
                screen.textEditStdRefMins.Text = "40";
                Confirm(screen, screen.simpleButtonSave);
                // What the entry forms of the Mill lines offer.
                var row = Rows("logdetails?location=Mill").Single(r => (string)r["details"] == "Motor overheating");
                // The edit changed only the minutes; the hours saved first are kept.
                Assert.Equal(new[] { 1, 40 }, new[] { (int)row["std_ref_hrs"], (int)row["std_ref_mins"] });

                Click(screen.gridViewList, "details", "Motor overheating");
                Confirm(screen, screen.simpleButtonDelete);
                Assert.DoesNotContain(Rows("logdetails"), r => (string)r["details"] == "Motor overheating");
            });
        }

        [Fact]
        public void Access_right_screen_adds_changes_and_deletes_an_access_right()
        {
            Ui.Run(() =>
            {
                var window = Session.Login("admin");
                var screen = Open<main_access>(window, "barButtonItemAccessRight");
                screen.textEditName.Text = "Viewer";
                screen.simpleButtonSave.PerformClick();
                // A name without any checked module is refused, with the error on the module list.
                Assert.Equal("This field is required!", screen.dxErrorProvider1.GetError(screen.checkedListBoxModules));

                screen.checkedListBoxModules.SetItemChecked(screen.checkedListBoxModules.Items.IndexOf("FP - Dashboard"), true);
                Confirm(screen, screen.simpleButtonSave);
                Click(screen.gridViewList, "name", "Viewer");
                screen.checkedListBoxModules.SetItemChecked(screen.checkedListBoxModules.Items.IndexOf("FP - For Review"), true);
                Confirm(screen, screen.simpleButtonSave);
                // Modules are stored as one comma-joined string, here in the order the two were
                // checked.
                Assert.Equal("FP - Dashboard,FP - For Review", (string)Rows("accessright").Single(r => (string)r["name"] == "Viewer")["modules"]);

                Click(screen.gridViewList, "name", "Viewer");
                Confirm(screen, screen.simpleButtonDelete);
                Assert.DoesNotContain(Rows("accessright"), r => (string)r["name"] == "Viewer");
            });
        }

        [Fact]
        public void User_screen_adds_changes_and_deletes_a_user()
        {
            Ui.Run(() =>
            {
                var window = Session.Login("admin");
                var screen = Open<main_user>(window, "barButtonItemUser");
                screen.textEditName.Text = "Juan Dela Cruz";
                screen.textEditUsername.Text = "juan";
                screen.comboBoxEditBranch.SelectedItem = "Calamba";
                screen.comboBoxEditAccessRight.SelectedItem = "Shift Miller";
                screen.simpleButtonSave.PerformClick();
                Assert.Equal("This field is required!", screen.dxErrorProvider1.GetError(screen.textEditPassword));
                // Both the empty password and the empty department list are marked on the same
                // click.
                Assert.Equal("This field is required!", screen.dxErrorProvider1.GetError(screen.checkedListBoxDept));

                screen.textEditPassword.Text = "juan";
                screen.checkedListBoxDept.SetItemChecked(screen.checkedListBoxDept.Items.IndexOf("PROD"), true);
                screen.checkedListBoxDept.SetItemChecked(screen.checkedListBoxDept.Items.IndexOf("Quality"), true);
                Confirm(screen, screen.simpleButtonSave);
                // The stored password value is kept as it is returned, so the edit can be checked
                // against it whatever form it takes.
                string password = (string)Rows("user").Single(r => (string)r["username"] == "juan")["password"];

                // A change with the password left empty keeps the stored one.
                Click(screen.gridViewList, "username", "juan");
                screen.textEditName.Text = "Juan P. Dela Cruz";
                Confirm(screen, screen.simpleButtonSave);
                var row = Rows("user").Single(r => (string)r["username"] == "juan");
                // Editing the name leaves the stored password unchanged, and the two checked
                // departments stay stored as one comma-joined string.
                Assert.Equal(new[] { "Juan P. Dela Cruz", password, "PROD,Quality" }, new[] { (string)row["name"], (string)row["password"], (string)row["access_dept"] });

                // The dashboards' Shift Miller box lists the names this route gives.
                Assert.Contains(Rows("user/shiftmiller?branch=Calamba"), r => (string)r["name"] == "Juan P. Dela Cruz");

                Click(screen.gridViewList, "username", "juan");
                Confirm(screen, screen.simpleButtonDelete);
                Assert.DoesNotContain(Rows("user"), r => (string)r["username"] == "juan");
            });
        }

        [Fact]
        public void A_user_added_here_logs_in_with_the_modules_of_its_access_right()
        {
            Ui.Run(() =>
            {
                var window = Session.Login("admin");
                var rights = Open<main_access>(window, "barButtonItemAccessRight");
                rights.textEditName.Text = "Mill Clerk";
                // These three modules are checked by their item text; IndexOf returns -1 for text
                // that is not in the list.
                foreach (var module in new[] { "Log Details", "MILL - Dashboard", "MILL - Creation" })
                    rights.checkedListBoxModules.SetItemChecked(rights.checkedListBoxModules.Items.IndexOf(module), true);
                Confirm(rights, rights.simpleButtonSave);
                rights.Close();

                var users = Open<main_user>(window, "barButtonItemUser");
                users.textEditName.Text = "Maria Clara";
                users.textEditUsername.Text = "maria";
                users.textEditPassword.Text = "s3cret";
                users.comboBoxEditBranch.SelectedItem = "Calaca";
                users.comboBoxEditAccessRight.SelectedItem = "Mill Clerk";
                // The new user is stored with the Calaca branch and one department.
                users.checkedListBoxDept.SetItemChecked(users.checkedListBoxDept.Items.IndexOf("Maintenance"), true);
                Confirm(users, users.simpleButtonSave);
                users.Close();

                Ui.Answer(DialogResult.Yes);
                window.Close();
                // The logout must finish before the next login, or Session.Login could find the
                // old main window.
                Ui.Until(() => window.IsDisposed);
                window = Session.Login("maria", "s3cret");
                // The title follows the branch stored for the user, not the branch the admin was
                // using.
                Assert.Equal("Downtime Logs System [Calaca]", window.Text);
                // Of the maintenance items only Log Details is enabled, because only that one was
                // checked on the access right.
                Assert.True(Ui.Field<BarItem>(window, "barButtonItemLogDetails").Enabled);
                foreach (var name in new[] { "barButtonItemDepartment", "barButtonItemAccessRight", "barButtonItemUser" })
                    Assert.False(Ui.Field<BarItem>(window, name).Enabled, name);
                // Only the Mill dashboard element is enabled; the other four are disabled.
                Assert.True(Ui.Field<AccordionControlElement>(window, "accordionControlElementMill").Enabled);
                foreach (var name in new[] { "accordionControlElementFP", "accordionControlElementBP", "accordionControlElementRWBCWB", "accordionControlElementSilo" })
                    Assert.False(Ui.Field<AccordionControlElement>(window, name).Enabled, name);
                var dashboard = Session.Open<mill>(window, "accordionControlElementMill");
                // The MILL - Creation module makes the dashboard's Create button visible.
                Assert.True(Ui.Field<Control>(dashboard, "simpleButtonCreate").Visible);
            });
        }
    }
}
