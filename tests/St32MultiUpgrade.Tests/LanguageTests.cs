/*
 * Checks UiTexts' translation tables and how the main form uses them. Every language must have
 * every text key with matching placeholders, and choosing a language must relabel the window and
 * translate status cells already shown. The chosen language must also be written to settings.ini
 * on close and come back on the next start. UiTexts keeps the current language in static state, so
 * Dispose sets English again for the tests that follow.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using WindowsFormsApplication2;
using Xunit;
using static St32MultiUpgrade.Tests.FormHarness;

namespace St32MultiUpgrade.Tests
{
    public class LanguageTests : TempFolderTest
    {
        private static readonly string[] StatusKeys = { "StatusIdle", "StatusDownloading", "StatusRestarting", "StatusDone", "StatusFailed", "StatusStopped" };

        public override void Dispose()
        {
            UiTexts.SetLanguage(UiLanguage.EnUs);
            base.Dispose();
        }

        /// <summary>
        /// Lists the single-digit {n} tokens, sorted and comma-joined, so a translation may reorder
        /// its placeholders but must use each one as often as the English text does; "{1} of {0}"
        /// gives "{0},{1}".
        /// </summary>
        private static string Placeholders(string text)
        {
            return string.Join(",", Regex.Matches(text, @"\{\d\}").Cast<Match>().Select(m => m.Value).OrderBy(v => v));
        }

        [Fact]
        public void EveryLanguageHasEveryKeyWithTheSamePlaceholdersAndItsOwnStatusTexts()
        {
            // Reads the private key-to-index map and the per-language text arrays by reflection;
            // the count of 103 has to change whenever a key is added or removed.
            var keys = (Dictionary<string, int>)typeof(UiTexts).GetField("KeyIndex", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var tables = (Dictionary<UiLanguage, string[]>)typeof(UiTexts).GetField("Tables", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            string[] english = tables[UiLanguage.EnUs];
            Assert.Equal(103, keys.Count);

            foreach (UiLanguage language in Enum.GetValues(typeof(UiLanguage)))
            {
                string[] table = tables[language];
                Assert.True(table.Length == english.Length, language + " has " + table.Length + " texts");
                foreach (var key in keys)
                {
                    Assert.False(string.IsNullOrWhiteSpace(table[key.Value]), language + " lacks " + key.Key);
                    Assert.True(Placeholders(english[key.Value]) == Placeholders(table[key.Value]), language + " " + key.Key);
                }
                // A status cell written in this language must read back as the same status in English.
                UiTexts.SetLanguage(UiLanguage.EnUs);
                foreach (string status in StatusKeys)
                    Assert.Equal(english[keys[status]], UiTexts.NormalizeStatusText(table[keys[status]]));
            }
        }

        [Fact]
        public void ChoosingALanguageRelabelsTheWindowAndItsStatusCells()
        {
            using (var form = NewForm(Folder))
            {
                Call(form, "ResetPortListForListen");
                Call(form, "AddListenedPort", "/tmp/no-such-port");
                // The status is written in English before the switch, so the test shows that
                // existing cells are translated, not only new ones.
                Grid(form).Rows[0].Cells["colStatus"].Value = "Downloading";

                // Setting SelectedIndex alone applies the choice; index 5 is German, as the de-DE
                // check shows.
                Field<ComboBox>(form, "cmbLanguage").SelectedIndex = 5;

                Assert.Equal("de-DE", UiTexts.LanguageCode(Field<UiLanguage>(form, "_language")));
                Assert.Equal(UiTexts.T("StartDownload"), Field<Button>(form, "btnStart").Text);
                Assert.NotEqual("Start", Field<Button>(form, "btnStart").Text);
                Assert.Equal(UiTexts.T("StatusDownloading"), Cell(form, 0, "colStatus"));
                Assert.NotEqual("Downloading", Cell(form, 0, "colStatus"));
            }
        }

        [Fact]
        public void TheLanguageSavedOnCloseComesBackForEveryChoice()
        {
            Type form = typeof(MultiPortDownloadForm);
            Type choice = form.GetNestedType("LanguageChoice", BindingFlags.NonPublic);
            MethodInfo key = form.GetMethod("GetLanguageSettingKey", BindingFlags.NonPublic | BindingFlags.Static);
            MethodInfo parse = form.GetMethod("ParseLanguageSetting", BindingFlags.NonPublic | BindingFlags.Static);
            // Each LanguageChoice value must survive the trip to its settings key and back through
            // ParseLanguageSetting.
            foreach (object value in Enum.GetValues(choice))
                Assert.Equal(value, parse.Invoke(null, new[] { key.Invoke(null, new[] { value }) }));

            using (var first = NewForm(Folder))
            {
                Field<ComboBox>(first, "cmbLanguage").SelectedIndex = 27;
                first.Close();
            }
            // Closing the form writes settings.ini under the data folder that NewForm points
            // XDG_DATA_HOME at; list index 27 is stored as its code sv-SE, not as the index.
            Assert.Contains("Language=sv-SE", File.ReadAllLines(Path.Combine(Folder, "Stm32MultiComPortUpgrade", "settings.ini")));
            using (var second = NewForm(Folder))
            {
                Assert.Equal(27, Field<ComboBox>(second, "cmbLanguage").SelectedIndex);
                Assert.Equal(UiLanguage.SvSe, Field<UiLanguage>(second, "_language"));
            }
        }
    }
}
