/*
 * Asks for the cloud user name and password, prefilled with the remembered login.
 */
using ElreTec.Model;
using System.Windows.Forms;

namespace ElreTec.View
{
    public class LoginDialog : SEdialog
    {
        private readonly TextBox _user = new TextBox { Width = 420 };
        private readonly TextBox _pass = new TextBox { Width = 420, UseSystemPasswordChar = true };

        public LoginDialog()
        {
            Title = "Sign in";
            Message = "User name and password";
            ClientSize = new System.Drawing.Size(460, 240);
            Body.Controls.Add(_user);
            Body.Controls.Add(_pass);
        }

        public void SetContent(Common.LoginDetails login)
        {
            _user.Text = login.Username;
            _pass.Text = login.Password;
        }

        public Common.LoginDetails GetContent()
        {
            return new Common.LoginDetails { Username = _user.Text, Password = _pass.Text };
        }
    }
}
