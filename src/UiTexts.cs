/*
 * Holds the interface texts for each UiLanguage and returns the text of a key in the language
 * chosen by SetLanguage. The static constructor turns the English table into key positions and
 * texts, splits each Translations entry into a positional text array, and derives Swiss German
 * from German. T finds a key's English position and reads that position in the current table. It
 * falls back to English for a missing or empty text, or returns the key itself when the key is
 * unknown. The other methods map languages to culture codes and font families, and map status
 * texts from any table back into the current language.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace WindowsFormsApplication2
{
    /// <summary>
    /// Declaration order matters: each value's number indexes Codes, EnUs at 0 gets the English
    /// table, and value i + 1 gets Translations[i]. A new language therefore needs its code at the
    /// same place in Codes.
    /// </summary>
    internal enum UiLanguage
    {
        EnUs, EsEs, EsMx, PtBr, DeDe, FrFr, Ja, Ko, ZhHans, Ru, ItIt, ArSa, Hi, Id, Tr, Vi,
        NlBe, FrCa, CsCz, FiFi, ZhHk, HeIl, MsMy, MtMt, ArMa, FilPh, SvSe, DeCh
    }

    internal static partial class UiTexts
    {
        // Codes in UiLanguage order; each one parses back to the same language choice.
        private static readonly string[] Codes =
        {
            "en-US", "es-ES", "es-MX", "pt-BR", "de-DE", "fr-FR", "ja", "ko", "zh-Hans", "ru", "it-IT", "ar-SA", "hi", "id", "tr", "vi",
            "nl-BE", "fr-CA", "cs-CZ", "fi-FI", "zh-HK", "he-IL", "ms-MY", "mt-MT", "ar-MA", "fil-PH", "sv-SE", "de-CH"
        };

        /// <summary>
        /// Keys that NormalizeStatusText recognises, tried in this order; each must be an English
        /// key, or the KeyIndex lookup there throws.
        /// </summary>
        private static readonly string[] StatusKeys = { "StatusIdle", "StatusDownloading", "StatusRestarting", "StatusDone", "StatusFailed", "StatusStopped" };

        // The English table names every key; the other tables hold only the texts, one a line in
        // the English order, so no key is repeated per language. "\n" stands for a line break.
        private const string English = @"
AccountCenter=Account
AccountLogin=Sign in
AutoRestart=Run after flashing
Baud=Baud rate
BrandTitle=STM32 Multi-Port Flasher
Browse=Browse…
ClearHistory=Clear history
ConfigHelp=Wiring help
DialogClose=Close
DialogExport=Export
DialogNo=No
DialogPortLog=Log
DialogYes=Yes
EmptyPortsHint=Plug in a USB-UART adapter, then press Refresh or Listen.
EmptyPortsTitle=No serial ports found
ErrorPrefix=Error: 
ExportAll=Export logs
File=Firmware
FlashAddr=Flash address
FooterAnnouncement=Boards must be in the STM32 system bootloader (BOOT0 high).
FooterContact=Write to {0}
FooterMarket=Edition: {0}
FooterOpenSite=Open {0}
FooterVersion=Version {0}
FormTitle=STM32 Multi-Port Flasher
FullEraseConfirm=Full chip erase deletes the whole flash, including any data kept there. Continue?
FullEraseOption=Full chip erase
HelpClose=Close
HelpMappingCaption=Which adapter line drives RESET and BOOT0:
HelpMappingDefault=DTR → RESET, RTS → BOOT0
HelpMappingNone=None: set BOOT0 and reset by hand
HelpMappingSwapped=RTS → RESET, DTR → BOOT0
HelpNote=Use 3.3 V levels. Without DTR/RTS wiring, hold BOOT0 high and press reset before Start.
HelpWiringCaption=Adapter TXD → MCU RX (PA10), adapter RXD → MCU TX (PA9), GND → GND.
Index=#
Info=Info
IspEnterIspFailedHint=No answer from the bootloader: check the wiring, BOOT0 and reset.
Lang=Language
LangAuto=Auto
ListenAddedCount=Added: {0}
ListenCurrentPorts=Ports now: {0}
ListenEmpty=No serial port yet.
ListenHeading=Waiting for new serial ports
ListenNewPorts=Listen
ListenSteps=1. Plug in the adapters one by one.\n2. Each new port is added to the list.\n3. Press Stop when done.
ListenStop=Stop
ListenTitle=Listen for new ports
Log=Log
LogEnumPortsFailed=Could not list serial ports: {0}
LogInitFailed=Initialisation failed: {0}
LogListenStart=Listening for new ports…
LogListenStop=Listening stopped, {0} port(s) listed.
LogLoadFileFailed=Could not load the firmware: {0}
LogLoadHistoryFailed=Could not read the file history: {0}
LogLoadSettingsFailed=Could not read the settings: {0}
LogLoadedHex=Firmware loaded: {0} bytes at 0x{1}
LogLoadedRaw=Raw file loaded: {0} bytes
LogPortAdded=Port added: {0}
LogPortDone=[{0}] Done
LogPortError=[{0}] Error: {1}
LogPortException=[{0}] Failed: {1}
LogPortStartFailed=[{0}] Failed to start
LogSaveHistoryFailed=Could not save the file history: {0}
LogSaveSettingsFailed=Could not save the settings: {0}
LogStartPort=[{0}] Starting
LogUserSetFlashAddr=Flash address set by user: 0x{0}
MsgChooseFile=Choose a firmware file first.
MsgClearHistoryFailed=Could not clear the history: 
MsgExportFailed=Export failed: 
MsgExportOk=Saved to 
MsgHistoryCleared=File history cleared.
MsgInvalidBaud=Enter a valid baud rate.
MsgListenBusy=Wait until all downloads have ended.
MsgLoginCancelled=Sign-in cancelled.
MsgLoginRequired=Sign in before flashing.
MsgNoPort=No serial port is listed.
MsgOrderPayInitFailed=Account service unavailable: {0}
MsgSelectPort=Tick at least one port.
MsgSessionExpired=Your session expired; sign in again.
MsgStartFailed=Could not start the download.
MsgStopStatus=Stopped by user.
MsgUpgradeFinishLog=Flashing finished.
Port=Port
PortCount={0} port(s)
Progress=Progress
RefreshPorts=Refresh
SectionLog=Log
SectionPorts=Serial ports
StartDownload=Start
Status=Status
StatusDone=Done
StatusDownloading=Downloading
StatusFailed=Failed
StatusIdle=Idle
StatusRestarting=Restarting
StatusStopped=Stopped
Stop=Stop
StopAll=Stop all
StopStatus=Stopped
TitleError=Error
TitleExport=Export
TitleWarning=Warning
TooltipAddrEdit=Double-click to set the flash address (hex). Empty: the address from the file.";

        /// <summary>
        /// Maps a key to its line position in the English table, which is also the position read in
        /// every other table; the comparison is ordinal, so keys are case-sensitive.
        /// </summary>
        private static readonly Dictionary<string, int> KeyIndex = new Dictionary<string, int>(StringComparer.Ordinal);
        private static readonly Dictionary<UiLanguage, string[]> Tables = new Dictionary<UiLanguage, string[]>();
        /// <summary>
        /// Static and shared by every caller; it stays English until SetLanguage runs.
        /// </summary>
        private static UiLanguage _current = UiLanguage.EnUs;

        static UiTexts()
        {
            string[] lines = SplitTable(English);
            string[] texts = new string[lines.Length];
            for (int i = 0; i < lines.Length; i++)
            {
                // Each line needs an '='. The first one splits key from text, so a text may itself
                // hold '='. Without one, Substring(0, -1) throws and the type fails to initialise.
                // A repeated key keeps its later position.
                int separator = lines[i].IndexOf('=');
                KeyIndex[lines[i].Substring(0, separator)] = i;
                // Only the table's ends lose newlines, so trailing spaces survive: ErrorPrefix
                // gives "Error: " with its space.
                texts[i] = lines[i].Substring(separator + 1);
            }
            Tables[UiLanguage.EnUs] = texts;
            // Translations[0] becomes EsEs, Translations[1] becomes EsMx, and so on. Line n of
            // each is the text of the English key on line n, and a shorter table leaves later keys
            // to T's English fallback. The DeCh assignment runs afterwards, replaces any table the
            // loop stored for DeCh, and throws if no DeDe table exists.
            for (int i = 0; i < Translations.Length; i++)
                Tables[(UiLanguage)(i + 1)] = SplitTable(Translations[i]);
            // Swiss Standard German is German spelt with ss for ß.
            Tables[UiLanguage.DeCh] = Array.ConvertAll(Tables[UiLanguage.DeDe], text => text.Replace("ß", "ss"));
        }

        /// <summary>
        /// Removing carriage returns makes CRLF text split like LF. Trimming newlines drops the
        /// empty first line that the verbatim literals begin with. The two characters backslash and
        /// n then become a real line break, so ListenSteps yields three lines. A blank line inside
        /// a table would still become an empty entry and shift every later position.
        /// </summary>
        private static string[] SplitTable(string table)
        {
            string[] lines = table.Replace("\r", "").Trim('\n').Split('\n');
            for (int i = 0; i < lines.Length; i++)
                lines[i] = lines[i].Replace("\\n", "\n");
            return lines;
        }

        /// <summary>
        /// Null or an unknown key comes back unchanged, so a missing key shows as itself. For a
        /// known key, the current table's text at that position is used. If that table is absent,
        /// too short or holds an empty string there, the English text is returned instead.
        /// </summary>
        public static string T(string key)
        {
            int index;
            if (key == null || !KeyIndex.TryGetValue(key, out index))
                return key;
            string[] table;
            if (Tables.TryGetValue(_current, out table) && index < table.Length && !string.IsNullOrEmpty(table[index]))
                return table[index];
            return Tables[UiLanguage.EnUs][index];
        }

        /// <summary>
        /// Only sets the field; a language with no table still works, because T falls back to
        /// English.
        /// </summary>
        public static void SetLanguage(UiLanguage language)
        {
            _current = language;
        }

        /// <summary>
        /// A value outside the declared range makes the array index throw.
        /// </summary>
        public static string LanguageCode(UiLanguage language)
        {
            return Codes[(int)language];
        }

        public static UiLanguage DetectSystemLanguage()
        {
            string name = CultureInfo.CurrentUICulture.Name;
            string neutral = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            // An exact code wins; otherwise the first language of the same neutral culture, so
            // de-AT reads as German and zh-TW as the first Chinese table.
            for (int i = 0; i < Codes.Length; i++)
                if (string.Equals(Codes[i], name, StringComparison.OrdinalIgnoreCase))
                    return (UiLanguage)i;
            // Example: pt-PT has no exact code, so its neutral "pt" matches pt-BR. The invariant
            // culture has an empty name, skips this loop and gives EnUs.
            for (int i = 0; i < Codes.Length; i++)
                if (!string.IsNullOrEmpty(name) && (Codes[i] == neutral || Codes[i].StartsWith(neutral + "-", StringComparison.OrdinalIgnoreCase)))
                    return (UiLanguage)i;
            return UiLanguage.EnUs;
        }

        public static string FontFamilyName(UiLanguage language)
        {
            switch (language)
            {
                case UiLanguage.ZhHans: return "Microsoft YaHei UI";
                case UiLanguage.ZhHk: return "Microsoft JhengHei UI";
                case UiLanguage.Ja: return "Yu Gothic UI";
                case UiLanguage.Ko: return "Malgun Gothic";
                case UiLanguage.Hi: return "Nirmala UI";
                // Segoe UI carries Latin, Cyrillic, Arabic and Hebrew.
                default: return "Segoe UI";
            }
        }

        /// <summary>
        /// Maps a status text written in any language to the current language's text of the same
        /// status; null when the text is no known status.
        /// </summary>
        public static string NormalizeStatusText(string text)
        {
            // Every table is searched, so a text stored in one language, such as "Done" from
            // English, still maps after a switch. Which table matched does not matter, only the
            // key; when two statuses share a text, the one earlier in StatusKeys wins.
            if (string.IsNullOrEmpty(text))
                return null;
            string trimmed = text.Trim();
            foreach (string key in StatusKeys)
            {
                int index = KeyIndex[key];
                foreach (string[] table in Tables.Values)
                    if (index < table.Length && string.Equals(table[index], trimmed, StringComparison.Ordinal))
                        return T(key);
            }
            return null;
        }
    }
}
