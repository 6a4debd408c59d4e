using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Downtime_Logs_System.Tests
{
    public class LoginTests : IClassFixture<Service>
    {
        [Fact]
        public void The_program_starts_at_the_login_window()
        {
            Ui.Run(() =>
            {
                var form = new login();
                form.Show();
                Ui.Settle(200);
                Assert.True(form.Visible);
                Assert.True(form.textEditPassword.Properties.PasswordChar != '\0' || form.textEditPassword.Properties.UseSystemPasswordChar);
            });
        }
    }
}
