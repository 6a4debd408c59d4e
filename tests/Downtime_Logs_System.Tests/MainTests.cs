/*
 * Tests logging in, the main window's ribbon and menu, changing branch and logging out, with one
 * Service fixture shared by the first class. Each test either fills the login form or calls
 * Session.Login, then clicks items or closes the window. It checks titles, captions, enabled and
 * visible states and the expected sequence of prompt and result messages. Forms are found through
 * Application.OpenForms, so the tests depend on the login form being hidden rather than closed
 * after a login, and on a logout disposing the main window and showing a login form. The second
 * class disposes its own Service right after logging in, so the logout that follows reaches no
 * service.
 */
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraBars.Ribbon;
using Xunit;

namespace Downtime_Logs_System.Tests
{
    /// <summary>Issue 4: log in, the main window's commands, change branch and log out.</summary>
    public class MainTests : IClassFixture<Service>
    {
        static BarItem Item(main window, string name) => Ui.Field<BarItem>(window, name);
        static bool PageVisible(Form dashboard, string name) => Ui.Field<TabNavigationPage>(dashboard, name).PageVisible;
        /// <summary>
        /// Returns the one control hosted in panel1, or null when the panel is empty;
        /// SingleOrDefault throws if two are hosted, so a dashboard left behind by an earlier one
        /// also fails the test.
        /// </summary>
        static Control Shown(main window) => Ui.Field<Panel>(window, "panel1").Controls.Cast<Control>().SingleOrDefault();

        [Fact]
        public void Login_marks_empty_fields_refuses_a_wrong_password_and_opens_main_for_a_seeded_user()
        {
            Ui.Run(() =>
            {
                var form = new login();
                form.Show();
                // With both fields empty, the click must set the same required-field error on each
                // field and open no main window.
                form.simpleButtonLogin.PerformClick();
                Assert.Equal("This field is required!", form.dxErrorProvider1.GetError(form.textEditUsername));
                Assert.Equal("This field is required!", form.dxErrorProvider1.GetError(form.textEditPassword));

                form.textEditUsername.Text = "admin";
                form.textEditPassword.Text = "calamba";
                form.simpleButtonLogin.PerformClick();
                // Waiting for the second message means the rejected attempt has been answered, so
                // the check that no main window exists is not made before the login has finished.
                Ui.Until(() => Ui.Messages.Count == 2);
                Assert.Empty(Application.OpenForms.OfType<main>());

                form.textEditPassword.Text = "admin";
                form.simpleButtonLogin.PerformClick();
                Ui.Until(() => Application.OpenForms.OfType<main>().Any(m => m.Visible));
                var window = Application.OpenForms.OfType<main>().Single();
                // The sequence is exactly two messages: the empty-field warning, then the refusal;
                // a successful login adds none.
                Assert.Equal(new[] { "Incomplete information!", "Invalid username or password!" }, Ui.Messages);
                // A successful login also clears the required-field error left on the user name
                // field by the first click.
                Assert.Equal("", form.dxErrorProvider1.GetError(form.textEditUsername));
                Assert.Equal("Calamba Admin", window.barStaticItemName.Caption);
                Assert.Equal("Downtime Logs System [Calamba]", window.Text);
                // The login form is only hidden, not closed; the last test in this class relies on
                // that.
                Assert.False(form.Visible);
            });
        }

        [Fact]
        public void A_user_with_few_modules_finds_the_others_closed()
        {
            Ui.Run(() =>
            {
                // Plant Manager: each area's Dashboard and For Approve only.
                var window = Session.Login("pm");
                // None of the four maintenance items is enabled for this user, and the
                // branch-change ribbon page is hidden.
                foreach (var name in new[] { "barButtonItemDepartment", "barButtonItemAccessRight", "barButtonItemLogDetails", "barButtonItemUser" })
                    Assert.False(Item(window, name).Enabled, name);
                Assert.False(Ui.Field<RibbonPage>(window, "ribbonPageChangebranch").Visible);

                var fp = Session.Open<flour_packing>(window, "accordionControlElementFP");
                // Of the stage tabs only For Approve shows, and the Create button is hidden, so
                // this user can neither draft nor act on earlier stages.
                Assert.True(PageVisible(fp, "tabNavigationPageApprove"));
                foreach (var name in new[] { "tabNavigationPageDrafts", "tabNavigationPageRevise", "tabNavigationPageNoted", "tabNavigationPageAck", "tabNavigationPageReview" })
                    Assert.False(PageVisible(fp, name), name);
                Assert.False(Ui.Field<Control>(fp, "simpleButtonCreate").Visible);
            });
        }

        [Fact]
        public void Change_branch_No_keeps_the_branch_and_Yes_switches_title_and_lines()
        {
            Ui.Run(() =>
            {
                var window = Session.Login("admin");
                var fp = Session.Open<flour_packing>(window, "accordionControlElementFP");

                // The answer is set up before the click because the branch prompt blocks until it
                // is answered.
                Ui.Answer(DialogResult.No);
                Item(window, "barButtonItemCalaca").PerformClick();
                Assert.Equal("Downtime Logs System [Calamba]", window.Text);
                // Assert.Same proves the very dashboard instance is still hosted, not a reopened
                // one.
                Assert.Same(fp, Shown(window));
                var bp = Session.Open<bran_packing>(window, "accordionControlElementBP");
                // Bran packing still shows the Calamba line tab and hides the Calaca one, so a
                // refused change leaves the line set alone.
                Assert.True(PageVisible(bp, "tabNavigationPageLine1"));
                Assert.False(PageVisible(bp, "tabNavigationPageCLine1"));

                Ui.Answer(DialogResult.Yes);
                Item(window, "barButtonItemCalaca").PerformClick();
                Assert.Equal("Downtime Logs System [Calaca]", window.Text);
                // An accepted change empties the panel, so the dashboard opened next is built for
                // the new branch.
                Assert.Null(Shown(window));
                fp = Session.Open<flour_packing>(window, "accordionControlElementFP");
                Assert.True(PageVisible(fp, "tabNavigationPageCLineA"));
                // Flour packing now shows the Calaca line tab and hides the Calamba one.
                Assert.False(PageVisible(fp, "tabNavigationPageALine1"));

                // The other branch button: No keeps Calaca.
                Ui.Answer(DialogResult.No);
                Item(window, "barButtonItemCalamba").PerformClick();
                Assert.Equal("Downtime Logs System [Calaca]", window.Text);
                // GlobalVariable.branch is checked directly, because ReportTests.Stage reads it to
                // pick a line tab.
                Assert.Equal("Calaca", GlobalVariable.branch);
                // Each click asks once, whatever the answer: twice for Calaca, then once for
                // Calamba.
                Assert.Equal(new[] { "Are you sure you want to Change Branch to Calaca?", "Are you sure you want to Change Branch to Calaca?", "Are you sure you want to Change Branch to Calamba?" }, Ui.Messages);
            });
        }

        [Fact]
        public void Logout_asks_then_brings_the_login_window_back_and_logging_in_again_works()
        {
            Ui.Run(() =>
            {
                var window = Session.Login("admin");
                Ui.Answer(DialogResult.No);
                window.Close();
                // The pause gives a close the time to happen before the check that the window is
                // still shown after a No.
                Ui.Settle(300);
                Assert.True(window.Visible);

                Ui.Answer(DialogResult.Yes);
                window.Close();
                // The login window comes back only once the service has recorded the logout.
                Ui.Until(() => Application.OpenForms.OfType<login>().Any(l => l.Visible));
                // The window is disposed, not hidden, so a later login builds a new main window.
                Assert.True(window.IsDisposed);
                // Both closes asked the same question, the refused one and the accepted one.
                Assert.Equal(new[] { "Are you sure you want to Logout?", "Are you sure you want to Logout?" }, Ui.Messages);

                // Single also fails if more than one visible login form is open at this point.
                var again = Application.OpenForms.OfType<login>().Single(l => l.Visible);
                again.textEditUsername.Text = "pm";
                again.textEditPassword.Text = "pm";
                again.simpleButtonLogin.PerformClick();
                Ui.Until(() => Application.OpenForms.OfType<main>().Any(m => m.Visible));
                // The caption joins the branch and the user's name, here the Calamba user logged
                // in as pm.
                Assert.Equal("Calamba Plant Manager", Application.OpenForms.OfType<main>().Single(m => m.Visible).barStaticItemName.Caption);
            });
        }

        [Fact]
        public void Closing_the_login_window_that_a_logout_brings_back_ends_the_program()
        {
            Ui.Run(() =>
            {
                var window = Session.Login("admin");
                Ui.Answer(DialogResult.Yes);
                window.Close();
                Ui.Until(() => Application.OpenForms.OfType<login>().Any(l => l.Visible));
                // Only the login form shown by the logout is closed; the first login form was only
                // hidden.
                Application.OpenForms.OfType<login>().Single(l => l.Visible).Close();
                Ui.Settle(200);
                // The first login window, hidden since the login, is the program's main form.
                Assert.Empty(Application.OpenForms);
            });
        }
    }

    /// <summary>A logout the service cannot record: this class starts and stops its own service stand-in.</summary>
    public class MainTestsWithoutService
    {
        [Fact]
        public void Logout_the_service_cannot_record_keeps_the_main_window_open()
        {
            Ui.Run(() =>
            {
                main window;
                // The using block disposes the Service as soon as the login returns, so the logout
                // after it gets no answer.
                using (new Service()) window = Session.Login("admin");
                Ui.Answer(DialogResult.Yes);
                window.Close();
                Ui.Until(() => Ui.Messages.Count == 2);
                // The second message holds the exception text of the failed logout request.
                Assert.Contains("Exception", Ui.Messages[1]);
                Assert.True(window.Visible);
                // The main window stays visible, and no login form is shown.
                Assert.DoesNotContain(Application.OpenForms.OfType<login>(), l => l.Visible);
            });
        }
    }
}
