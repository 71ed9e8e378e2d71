/*
 * The editor of the e-mail sender settings on the e-mail configuration page: the sender address
 * and its password, the SMTP server, its port and whether it takes SSL. SetContent shows a
 * Common.EmailConfig, GetContent makes a new one from the fields.
 */
using System.Drawing;
using System.Windows.Forms;
using static ElreTec.Model.Common;

namespace ElreTec.View
{
    public class EmailConfiguration : UserControl
    {
        private readonly TextBox _sender = new TextBox { Width = 260 };
        private readonly TextBox _password = new TextBox { Width = 260, PasswordChar = '*' };
        private readonly TextBox _host = new TextBox { Width = 260 };
        private readonly NumericUpDown _port = new NumericUpDown { Minimum = 1, Maximum = 65535, Value = 25, Width = 100 };
        private readonly CheckBox _ssl = new CheckBox { AutoSize = true };

        public EmailConfiguration()
        {
            var table = new NoFlickerTableLayout { Dock = DockStyle.Fill, ColumnCount = 2, Font = new Font("Arial", 12F) };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 180F));
            object[] rows = { "Sender address", _sender, "Password", _password, "SMTP server", _host, "Port", _port, "Use SSL", _ssl };
            for (int i = 0; i < rows.Length; i += 2)
            {
                table.Controls.Add(new Label { Text = (string)rows[i], AutoSize = true, Margin = new Padding(3, 10, 3, 3) }, 0, i / 2);
                table.Controls.Add((Control)rows[i + 1], 1, i / 2);
                ((Control)rows[i + 1]).Margin = new Padding(3, 6, 3, 6);
            }
            Controls.Add(table);
        }

        public void SetContent(EmailConfig config)
        {
            _sender.Text = config.Sender;
            _password.Text = config.Password;
            _host.Text = config.Host;
            _port.Value = config.Port;
            _ssl.Checked = config.UseSSL;
        }

        public EmailConfig GetContent()
        {
            return new EmailConfig { Sender = _sender.Text, Password = _password.Text, Host = _host.Text, Port = (int)_port.Value, UseSSL = _ssl.Checked };
        }
    }
}
