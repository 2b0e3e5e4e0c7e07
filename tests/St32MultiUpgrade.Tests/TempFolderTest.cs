using System;
using System.IO;

namespace St32MultiUpgrade.Tests
{
    /// <summary>
    /// Gives each test a fresh temporary folder and deletes it afterwards.
    /// </summary>
    public abstract class TempFolderTest : IDisposable
    {
        protected TempFolderTest()
        {
            Directory.CreateDirectory(Folder);
        }

        protected string Folder { get; } = Path.Combine(Path.GetTempPath(), "st32-test-" + Guid.NewGuid().ToString("N"));

        public virtual void Dispose()
        {
            Directory.Delete(Folder, true);
        }
    }
}
