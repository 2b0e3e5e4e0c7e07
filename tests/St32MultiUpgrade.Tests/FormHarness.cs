using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using OrderPaySys.Sdk;
using WindowsFormsApplication2;

namespace St32MultiUpgrade.Tests
{
    /// <summary>
    /// Builds the main form as Program.Main does, with its files in a temporary data folder, and
    /// reaches its private handlers and fields.
    /// </summary>
    internal static class FormHarness
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static MultiPortDownloadForm NewForm(string dataHome)
        {
            // Mono puts LocalApplicationData under $XDG_DATA_HOME.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
            var form = new MultiPortDownloadForm();
            // Background threads reach the grid through Invoke, which needs the window handle.
            IntPtr handle = form.Handle;
            return form;
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, Any).GetValue(target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethods(Any).Single(m => m.Name == name && m.GetParameters().Length == args.Length);
            return method.Invoke(target, args);
        }

        public static void Click(object form, string handler)
        {
            Call(form, handler, null, EventArgs.Empty);
        }

        /// <summary>
        /// Signs in through the OrderPay stand-in's own call, as its dialog would.
        /// </summary>
        public static OrderPayClient SignIn(object form)
        {
            var client = Field<OrderPayClient>(Field<object>(form, "_orderPay"), "_client");
            client.SignIn("tester", false);
            return client;
        }

        public static DataGridView Grid(object form)
        {
            return Field<DataGridView>(form, "dgvPorts");
        }

        public static string Cell(object form, int row, string column)
        {
            return Convert.ToString(Grid(form).Rows[row].Cells[column].Value);
        }

        /// <summary>
        /// Handles window messages until the condition holds; false after the time is up.
        /// </summary>
        public static bool PumpUntil(Func<bool> condition, int milliseconds = 30000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds) return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        public static string[] Events(string dataHome)
        {
            string path = Path.Combine(dataHome, "OrderPaySys", "events.log");
            return File.Exists(path) ? File.ReadAllLines(path) : new string[0];
        }
    }
}
