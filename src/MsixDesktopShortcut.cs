/*
 * Creates a desktop shortcut that launches the running MSIX package through Explorer, and does
 * nothing when the process has no package identity. EnsureCreated gets the package family name and
 * then runs EnsureCreatedForPackage. That method copies the embedded icon into the package's local
 * cache folder and builds the .lnk file with WScript.Shell. It also keeps a marker file with the
 * path of the last shortcut it wrote, so an old shortcut can be removed after the display name
 * changes. Every failure is swallowed, so the caller never sees an exception.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace WindowsFormsApplication2
{
    internal static class MsixDesktopShortcut
    {
        /// <summary>
        /// Win32 ERROR_INSUFFICIENT_BUFFER: a sizing call with a null buffer returns it and sets
        /// the required length, which includes the terminating null.
        /// </summary>
        private const int ErrorInsufficientBuffer = 122;
        /// <summary>
        /// SHCNE_ASSOCCHANGED sent with null items tells the shell to refresh its icons, so a
        /// replaced app.ico shows up without signing out.
        /// </summary>
        private const int ShcneAssocChanged = 0x08000000;
        private const uint ShcnfIdList = 0x0000;
        /// <summary>
        /// Holds the full path of the last shortcut this code saved, stored next to the icon.
        /// </summary>
        private const string MarkerFileName = "desktop-shortcut.txt";
        private const string FallbackName = "STM32 Multi-Uarts Flasher";

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetCurrentPackageFamilyName(ref int packageFamilyNameLength, StringBuilder packageFamilyName);

        [DllImport("shell32.dll")]
        private static extern void SHChangeNotify(int eventId, uint flags, IntPtr item1, IntPtr item2);

        public static void EnsureCreated(string displayName)
        {
            try
            {
                var familyName = GetPackageFamilyName();
                if (string.IsNullOrEmpty(familyName))
                {
                    return;
                }

                EnsureCreatedForPackage(familyName, displayName);
            }
            catch
            {
                // Desktop shortcut is best-effort; never block the app on shell errors.
            }
        }

        private static string GetPackageFamilyName()
        {
            var length = 0;
            // An unpackaged process gets a different error code here, so the method returns null
            // and EnsureCreated stops quietly.
            if (GetCurrentPackageFamilyName(ref length, null) != ErrorInsufficientBuffer || length <= 0)
            {
                return null;
            }

            var builder = new StringBuilder(length);
            // Zero means success; the second call fills the builder using the length from the
            // first call.
            if (GetCurrentPackageFamilyName(ref length, builder) != 0)
            {
                return null;
            }

            return builder.ToString();
        }

        private static void EnsureCreatedForPackage(string familyName, string displayName)
        {
            var local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            // Sits under the package's LocalCache, so the icon and marker live with the package;
            // CreateDirectory does nothing if the folder already exists.
            var dataFolder = Path.Combine(local, "Packages", familyName, "LocalCache", "Local", "Stm32MultiComPortUpgrade");
            Directory.CreateDirectory(dataFolder);

            var iconPath = Path.Combine(dataFolder, "app.ico");
            var iconWritten = WriteIconIfNeeded(iconPath);
            // WriteIconIfNeeded returns false both when the icon is unchanged and when no resource
            // exists, so only the file on disk shows whether the shortcut has an icon to point to.
            if (!File.Exists(iconPath))
            {
                return;
            }

            var desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            if (string.IsNullOrEmpty(desktop) || !Directory.Exists(desktop))
            {
                return;
            }

            var shortcutPath = Path.Combine(desktop, MakeSafeFileName(displayName) + ".lnk");
            var markerPath = Path.Combine(dataFolder, MarkerFileName);
            // After a rename, the marker still names the old shortcut; it is deleted only if it
            // differs from the new path and still opens an AppsFolder entry.
            var previousPath = ReadMarker(markerPath);
            if (!string.IsNullOrEmpty(previousPath)
                && !SamePath(previousPath, shortcutPath)
                && IsOurShortcut(previousPath))
            {
                TryDelete(previousPath);
            }

            var existed = File.Exists(shortcutPath);
            // A file that already has this name is overwritten only when it looks like one of
            // these launchers; any other .lnk the user made is left untouched.
            var shouldCreate = !existed || IsOurShortcut(shortcutPath);
            var createdNow = false;
            if (shouldCreate)
            {
                createdNow = CreateShortcut(shortcutPath, familyName, iconPath, displayName);
            }

            if (createdNow)
            {
                // The marker changes only after a successful save, so a failed save never loses
                // the path of the working shortcut.
                WriteMarker(markerPath, shortcutPath);
            }

            // Rewriting a shortcut that already existed, with the same icon bytes, sends no shell
            // notification.
            if ((!existed && createdNow) || iconWritten)
            {
                SHChangeNotify(ShcneAssocChanged, ShcnfIdList, IntPtr.Zero, IntPtr.Zero);
            }
        }

        /// <summary>
        /// Returns true only when bytes were written. It takes the first manifest resource whose
        /// name ends in ".app.ico" and compares it byte for byte with the copy on disk, so each
        /// start does not rewrite the file.
        /// </summary>
        private static bool WriteIconIfNeeded(string iconPath)
        {
            var assembly = typeof(MsixDesktopShortcut).Assembly;
            var resourceName = assembly.GetManifestResourceNames()
                .FirstOrDefault(name => name.EndsWith(".app.ico", StringComparison.OrdinalIgnoreCase));
            if (resourceName == null)
            {
                return false;
            }

            using (var stream = assembly.GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                {
                    return false;
                }

                using (var memory = new MemoryStream())
                {
                    stream.CopyTo(memory);
                    var icoBytes = memory.ToArray();
                    if (File.Exists(iconPath))
                    {
                        try
                        {
                            if (File.ReadAllBytes(iconPath).SequenceEqual(icoBytes))
                            {
                                return false;
                            }
                        }
                        catch
                        {
                            // rewrite below
                        }
                    }

                    File.WriteAllBytes(iconPath, icoBytes);
                    return true;
                }
            }
        }

        /// <summary>
        /// Uses late-bound WScript.Shell COM; success means the .lnk file exists after Save, not
        /// just that no exception was thrown.
        /// </summary>
        private static bool CreateShortcut(string shortcutPath, string familyName, string iconPath, string displayName)
        {
            try
            {
                var shellType = Type.GetTypeFromProgID("WScript.Shell");
                if (shellType == null)
                {
                    return false;
                }

                dynamic shell = Activator.CreateInstance(shellType);
                dynamic shortcut = shell.CreateShortcut(shortcutPath);
                var systemDir = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
                var explorerPath = Path.Combine(systemDir, "explorer.exe");
                // If explorer.exe is not in the Windows folder, the bare name is used and resolved
                // through the search path at launch.
                shortcut.TargetPath = File.Exists(explorerPath) ? explorerPath : "explorer.exe";
                // For family name "Pkg_xyz" this gives "shell:AppsFolder\Pkg_xyz!App"; the text
                // after "!" is the application id within the package.
                shortcut.Arguments = "shell:AppsFolder\\" + familyName + "!App";
                // ",0" selects the first icon in the .ico file.
                shortcut.IconLocation = iconPath + ",0";
                shortcut.Description = displayName;
                shortcut.WorkingDirectory = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                shortcut.Save();
                return File.Exists(shortcutPath);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Opening an existing path with CreateShortcut only loads it. Any shortcut that runs
        /// explorer.exe with an AppsFolder argument matches, whatever package it names.
        /// </summary>
        private static bool IsOurShortcut(string shortcutPath)
        {
            try
            {
                if (!File.Exists(shortcutPath))
                {
                    return false;
                }

                var shellType = Type.GetTypeFromProgID("WScript.Shell");
                if (shellType == null)
                {
                    return false;
                }

                dynamic shell = Activator.CreateInstance(shellType);
                dynamic shortcut = shell.CreateShortcut(shortcutPath);
                var target = shortcut.TargetPath as string;
                var args = shortcut.Arguments as string;
                return !string.IsNullOrEmpty(target)
                    && String.Equals(Path.GetFileName(target), "explorer.exe", StringComparison.OrdinalIgnoreCase)
                    && !string.IsNullOrEmpty(args)
                    && args.StartsWith("shell:AppsFolder\\", StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Example: "A/B: C." has '/' and ':' replaced to give "A-B- C.", then the trailing dot is
        /// trimmed to give "A-B- C". Blank names, or names reduced to nothing, fall back to
        /// FallbackName.
        /// </summary>
        private static string MakeSafeFileName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                name = FallbackName;
            }

            foreach (var ch in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(ch, '-');
            }

            name = name.Trim().TrimEnd('.');
            return string.IsNullOrEmpty(name) ? FallbackName : name;
        }

        private static string ReadMarker(string markerPath)
        {
            try
            {
                // Trim drops a trailing newline, so a marker edited by hand still compares
                // correctly.
                return File.Exists(markerPath) ? File.ReadAllText(markerPath).Trim() : null;
            }
            catch
            {
                return null;
            }
        }

        private static void WriteMarker(string markerPath, string shortcutPath)
        {
            try
            {
                File.WriteAllText(markerPath, shortcutPath, Encoding.UTF8);
            }
            catch
            {
                // optional
            }
        }

        private static void TryDelete(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            catch
            {
                // optional
            }
        }

        /// <summary>
        /// Both paths are made absolute and compared without case, since Windows paths ignore case;
        /// GetFullPath can throw on a bad path, and EnsureCreated catches that.
        /// </summary>
        private static bool SamePath(string left, string right)
        {
            return String.Equals(
                Path.GetFullPath(left).TrimEnd('\\'),
                Path.GetFullPath(right).TrimEnd('\\'),
                StringComparison.OrdinalIgnoreCase);
        }
    }
}
