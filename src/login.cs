using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using dlsapi.Models;
using Newtonsoft.Json.Linq;
using System;
using System.Net;
using System.Net.Http;
using System.Windows.Forms;

namespace Downtime_Logs_System
{
    /// <summary>
    /// The first screen: checks the user name and password with the service, fills
    /// GlobalVariable for the session and opens main.
    /// </summary>
    public partial class login : DevExpress.XtraEditors.XtraForm
    {
        HttpResponseMessage response;
        public login()
        {
            InitializeComponent();
        }
        private IOverlaySplashScreenHandle ShowProgressPanel()
        {
            return SplashScreenManager.ShowOverlayForm(this);
        }
        private void CloseProgressPanel(IOverlaySplashScreenHandle handle)
        {
            if (handle != null) SplashScreenManager.CloseOverlayForm(handle);
        }

        private async void simpleButtonLogin_Click(object sender, EventArgs e)
        {
            IOverlaySplashScreenHandle handle = null;
            try
            {
                dxErrorProvider1.ClearErrors();
                if (string.IsNullOrWhiteSpace(textEditUsername.Text) || string.IsNullOrEmpty(textEditPassword.Text))
                {
                    if (string.IsNullOrWhiteSpace(textEditUsername.Text)) { dxErrorProvider1.SetError(textEditUsername, "This field is required!"); }
                    if (string.IsNullOrEmpty(textEditPassword.Text)) { dxErrorProvider1.SetError(textEditPassword, "This field is required!"); }
                    XtraMessageBox.Show("Incomplete information!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    handle = ShowProgressPanel();
                    // The password travels and is stored encrypted with a key derived from itself.
                    Login credentials = new Login();
                    credentials.Username = textEditUsername.Text;
                    credentials.Password = Encryption_Descryption.Encrypt(Encryption_Descryption.GetHashKey(textEditPassword.Text), textEditPassword.Text);
                    response = await GlobalVariable.httpclient().PostAsJsonAsync("login", credentials);
                    if (response.StatusCode == HttpStatusCode.NotFound)
                    {
                        XtraMessageBox.Show("Invalid username or password!", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        response.EnsureSuccessStatusCode();
                        JObject user = JObject.Parse(await response.Content.ReadAsStringAsync());
                        GlobalVariable.userlogin = user["name"].ToString();
                        GlobalVariable.branch = user["branch"].ToString();
                        GlobalVariable.accessright = user["accessright"].ToString();
                        GlobalVariable.accessmodule = user["accessmodule"].ToString();
                        GlobalVariable.access_dept = user["access_dept"].ToString();

                        // The history id identifies this session when main logs out.
                        LoginHistory his = new LoginHistory();
                        his.Username = user["username"].ToString();
                        his.Branch = GlobalVariable.branch;
                        response = await GlobalVariable.httpclient().PostAsJsonAsync("login/history", his);
                        response.EnsureSuccessStatusCode();
                        GlobalVariable.login_id = int.Parse(JObject.Parse(await response.Content.ReadAsStringAsync())["id"].ToString());

                        main form = new main();
                        form.barStaticItemName.Caption = GlobalVariable.userlogin;
                        form.Text = "Downtime Logs System [" + GlobalVariable.branch + "]";
                        form.Show();
                        // Hidden, not closed: closing a login window ends the program.
                        textEditPassword.Text = "";
                        Hide();
                    }
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CloseProgressPanel(handle);
            }
        }

        /// <summary>
        /// The first login is the program's main form but the one main.cs opens after a logout is
        /// not, so any login window the user closes ends the program itself. Hide raises no
        /// FormClosed, and the closes that Application.Exit makes are let through.
        /// </summary>
        private void login_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (e.CloseReason != CloseReason.ApplicationExitCall)
                Application.Exit();
        }
    }
}
