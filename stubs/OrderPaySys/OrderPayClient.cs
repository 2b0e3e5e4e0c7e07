// Stand-in for the OrderPay SDK (sign-in and usage-event service), with no network:
// the session lives in memory and events are appended to a local log file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace OrderPaySys.Sdk
{
    public sealed class OrderPayConfig
    {
        public OrderPayConfig(string baseUrl)
        {
            BaseUrl = baseUrl;
        }

        public string BaseUrl { get; }
        public string AppId { get; set; }
        public string AppSecret { get; set; }
        public string AppName { get; set; }
        public string AppDisplayName { get; set; }
        public string DeviceName { get; set; }
        public string AppVersion { get; set; }
        public string Market { get; set; } = "standard";
    }

    public abstract class SessionListener
    {
        public abstract void OnLogin(string userId, bool isAnonymous);
        public abstract void OnLogout();
        public abstract void OnSessionExpired();
    }

    public abstract class OrderPayLoginCallback
    {
        public abstract void OnLoginSuccess(string userId, bool isAnonymous);
        public abstract void OnLoginCancelled();
    }

    public static class ErrorText
    {
        public static string Language { get; set; }
    }

    public sealed class OrderPayClient : IDisposable
    {
        // One lock for all clients: events from several threads must not interleave lines in the shared file.
        private static readonly object _logLock = new object();
        private readonly List<SessionListener> _listeners = new List<SessionListener>();

        public OrderPayClient(OrderPayConfig config, HttpClient http)
        {
            Config = config;
        }

        public OrderPayConfig Config { get; }
        public bool IsLoggedIn { get; private set; }
        public string CurrentUserId { get; private set; }

        public void AddSessionListener(SessionListener listener)
        {
            _listeners.Add(listener);
        }

        public void SignIn(string userId, bool isAnonymous)
        {
            CurrentUserId = userId;
            IsLoggedIn = true;
            foreach (var listener in _listeners.ToArray())
                listener.OnLogin(userId, isAnonymous);
        }

        public void SignOut()
        {
            CurrentUserId = null;
            IsLoggedIn = false;
            foreach (var listener in _listeners.ToArray())
                listener.OnLogout();
        }

        public void TriggerEventKV(string eventName, string[] keyValues)
        {
            var line = new StringBuilder(Clean(eventName));
            for (int i = 0; i + 1 < keyValues.Length; i += 2)
                line.Append('\t').Append(Clean(keyValues[i])).Append('=').Append(Clean(keyValues[i + 1]));
            line.Append('\n');

            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "OrderPaySys");
            lock (_logLock)
            {
                Directory.CreateDirectory(dir);
                File.AppendAllText(Path.Combine(dir, "events.log"), line.ToString(), new UTF8Encoding(false));
            }
        }

        public void Dispose()
        {
        }

        // Tabs and line breaks would split a field or a line of the log.
        private static string Clean(string s)
        {
            return (s ?? "").Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ');
        }
    }
}
