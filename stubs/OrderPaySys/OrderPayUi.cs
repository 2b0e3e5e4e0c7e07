// Stand-in for the OrderPay SDK (sign-in and usage-event service), with no network:
// minimal sign-in and account dialogs.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace OrderPaySys.Sdk.Ui
{
    public static class OrderPayUi
    {
        public static void ShowLoginIfNeeded(OrderPayClient client, IWin32Window owner, OrderPayLoginCallback callback, bool allowAnonymous)
        {
            if (client.IsLoggedIn) return;

            string userId = null;
            bool isAnonymous = false;
            using (var form = CreateForm(client.Config.AppDisplayName))
            {
                var label = new Label { Text = "User name:", Location = new Point(12, 15), AutoSize = true };
                var nameBox = new TextBox { Location = new Point(90, 12), Width = 180 };
                var ok = new Button { Text = "OK", Location = new Point(114, 48) };
                var cancel = new Button { Text = "Cancel", Location = new Point(195, 48), DialogResult = DialogResult.Cancel };
                ok.Click += (s, e) =>
                {
                    string name = nameBox.Text.Trim();
                    if (name.Length > 0)
                        userId = name;
                    else if (allowAnonymous)
                    {
                        userId = "guest";
                        isAnonymous = true;
                    }
                    else
                        return;
                    form.DialogResult = DialogResult.OK;
                };
                form.Controls.AddRange(new Control[] { label, nameBox, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                form.ShowDialog(owner);
            }

            if (userId == null)
            {
                callback?.OnLoginCancelled();
                return;
            }
            client.SignIn(userId, isAnonymous);
            callback?.OnLoginSuccess(userId, isAnonymous);
        }

        public static void ShowAccountCenter(OrderPayClient client, IWin32Window owner, Action onClosed)
        {
            using (var form = CreateForm(client.Config.AppDisplayName))
            {
                var label = new Label { Text = "User: " + (client.CurrentUserId ?? "(not signed in)"), Location = new Point(12, 15), AutoSize = true };
                var signOut = new Button { Text = "Sign out", Location = new Point(114, 48), Enabled = client.IsLoggedIn };
                var close = new Button { Text = "Close", Location = new Point(195, 48), DialogResult = DialogResult.Cancel };
                signOut.Click += (s, e) =>
                {
                    client.SignOut();
                    form.DialogResult = DialogResult.OK;
                };
                form.Controls.AddRange(new Control[] { label, signOut, close });
                form.CancelButton = close;
                form.ShowDialog(owner);
            }
            onClosed?.Invoke();
        }

        private static Form CreateForm(string title)
        {
            return new Form
            {
                Text = title ?? "",
                ClientSize = new Size(284, 84),
                FormBorderStyle = FormBorderStyle.FixedDialog,
                StartPosition = FormStartPosition.CenterParent,
                MaximizeBox = false,
                MinimizeBox = false,
                ShowInTaskbar = false
            };
        }
    }
}
