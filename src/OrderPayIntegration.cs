/*
 * Wraps an OrderPayClient, configured once in the constructor with app identity, machine name and
 * product version, and gives the form login state, account dialogs and event tracking. A nested
 * listener bridge turns the client's session callbacks into one LoginStateChanged event carrying a
 * reason string and an anonymous flag. Login queries, dialogs and tracking check _disposed first,
 * so after Dispose they return early or yield null or false instead of reaching the client.
 */
using System;
using System.Windows.Forms;
using OrderPaySys.Sdk;

namespace WindowsFormsApplication2
{
    internal sealed class OrderPayIntegration : IDisposable
    {
        private const string AppId = "YOUR_APP_ID";
        private const string AppSecret = "YOUR_APP_SECRET";
        private const string BaseUrl = "https://www.orderpay.example/OrderPaySys";

        private readonly OrderPayClient _client;
        private bool _disposed;

        internal string MarketName
        {
            // Falls back to "standard" only when there is no client; unlike IsLoggedIn, this
            // property ignores _disposed.
            get { return _client != null ? _client.Config.Market : "standard"; }
        }

        /// <summary>
        /// Handlers get a reason ("login", "logout" or "expired") and whether the session is
        /// anonymous; logout and expiry always pass false.
        /// </summary>
        public event Action<string, bool> LoginStateChanged;

        public OrderPayIntegration()
        {
            var config = new OrderPayConfig(BaseUrl)
            {
                AppId = AppId,
                AppSecret = AppSecret,
                AppName = "STM32 Multi-Uarts Flasher",
                AppDisplayName = UiTexts.T("FormTitle"),
                DeviceName = Environment.MachineName,
                AppVersion = System.Windows.Forms.Application.ProductVersion
            };

            _client = new OrderPayClient(config, null);
            // The bridge keeps a reference back to this instance so SDK session callbacks end up
            // raising LoginStateChanged.
            _client.AddSessionListener(new SessionListenerBridge(this));
        }

        public bool IsLoggedIn
        {
            get { return !_disposed && _client != null && _client.IsLoggedIn; }
        }

        public string UserId
        {
            get { return _disposed || _client == null ? null : _client.CurrentUserId; }
        }

        public void SetLanguage(UiLanguage language)
        {
            // The SDK error-text language is static, so this affects every client; the display
            // name is then refreshed so it follows the new UI language.
            OrderPaySys.Sdk.ErrorText.Language = UiTexts.LanguageCode(language);
            if (_client != null && _client.Config != null)
                _client.Config.AppDisplayName = UiTexts.T("FormTitle");
        }

        public void ShowLoginIfNeeded(IWin32Window owner, OrderPayLoginCallback callback)
        {
            if (_disposed) return;
            OrderPaySys.Sdk.Ui.OrderPayUi.ShowLoginIfNeeded(_client, owner, callback, true);
        }

        public void ShowAccountCenter(IWin32Window owner)
        {
            if (_disposed) return;
            OrderPaySys.Sdk.Ui.OrderPayUi.ShowAccountCenter(_client, owner, null);
        }

        public void Track(string eventName, params string[] keyValues)
        {
            if (_disposed || _client == null) return;
            // Values are flattened key/value pairs: Track("flash", "port", "COM3") has 2 entries
            // and is sent, while 0, 1 or 3 entries are dropped silently.
            if (keyValues == null || keyValues.Length < 2 || keyValues.Length % 2 != 0) return;

            try
            {
                _client.TriggerEventKV(eventName, keyValues);
            }
            catch
            {
                // Account analytics must never interrupt firmware download.
            }
        }

        private void RaiseLoginStateChanged(string reason, bool isAnonymous)
        {
            // Copying to a local keeps a handler that unsubscribes between the check and the call
            // from causing a null invocation.
            var handler = LoginStateChanged;
            if (handler != null) handler(reason, isAnonymous);
        }

        public void Dispose()
        {
            if (_disposed) return;
            // Set before disposing the client so a second Dispose returns above and the client is
            // disposed only once.
            _disposed = true;
            try { _client.Dispose(); } catch { }
        }

        private sealed class SessionListenerBridge : SessionListener
        {
            private readonly OrderPayIntegration _owner;

            internal SessionListenerBridge(OrderPayIntegration owner)
            {
                _owner = owner;
            }

            public override void OnLogin(string userId, bool isAnonymous)
            {
                _owner.RaiseLoginStateChanged("login", isAnonymous);
            }

            public override void OnLogout()
            {
                _owner.RaiseLoginStateChanged("logout", false);
            }

            public override void OnSessionExpired()
            {
                _owner.RaiseLoginStateChanged("expired", false);
            }
        }
    }
}
