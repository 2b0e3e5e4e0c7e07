/*
 * Runs Stm32UartISP.Load_Application_File, called the way the form calls it, against simulated
 * boards kept in the test's temporary folder. It then checks the board's flash, the engine's
 * status, the chip ID it read, the stage it reached and its callbacks. Hex images pass through
 * CFileHexBin first, so the engine gets the same data list and start address the form would give
 * it. The assembly-wide attribute below turns off xUnit's parallel runs for every test in this
 * assembly.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using File_HexToBin.HexAndBin;
using WindowsFormsApplication2;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace St32MultiUpgrade.Tests
{
    /// <summary>
    /// The download engine against simulated boards, through Load_Application_File as the form calls it.
    /// </summary>
    public class EngineTests : TempFolderTest
    {
        /// <summary>
        /// Writes the image as a hex file at the given address and loads it back, failing the test
        /// at once if the loader refuses it; every call reuses the name fw.hex in the folder.
        /// </summary>
        private CFileHexBin LoadHex(byte[] image, uint address)
        {
            var loader = new CFileHexBin();
            Assert.True(loader.Loading_OpenUpdateFile(SimBoard.WriteHex(Path.Combine(Folder, "fw.hex"), image, address)));
            return loader;
        }

        [Fact]
        public async Task HexIsFlashedWithPageEraseOnAnEraseChip()
        {
            // 3000 bytes from 0x08000400 cover pages 1 to 3 of 1 KB; page 0 and page 4 stay unerased.
            byte[] image = SimBoard.RandomImage(3000, 1);
            CFileHexBin hex = LoadHex(image, 0x08000400);
            using (var board = new SimBoard(Folder, "b0"))
            {
                var isp = new Stm32UartISP();
                int lastPercent = -1;
                // Keeps only the latest report, so the check after the run shows the last value
                // reported was 100.
                isp.UploadingCallback = p => lastPercent = p;

                await isp.Load_Application_File(board.Port, hex.DataList.ToArray(), hex.FlashStartAddr, 115200, false, true);

                Assert.Equal(Stm32UartISP.PortRunStatus.Completed, isp.GetCurrentStatus());
                Assert.Equal(100, lastPercent);
                Assert.Equal(0x410, isp.stm32_info.Pid);
                Assert.Equal(image, board.Flash(0x08000400, image.Length));
                // An erase turns bytes to 0xFF, as the next test shows, so zeros here mean these
                // pages were never erased; 0x08000400 + 3000 ends at 0x08000FB7, inside page 3.
                Assert.All(board.Flash(0x08000000, 0x400), b => Assert.Equal(0, b));
                Assert.All(board.Flash(0x08001000, 0x400), b => Assert.Equal(0, b));
            }
        }

        [Fact]
        public async Task HexIsFlashedWithFullEraseOnAnExtendedEraseChip()
        {
            byte[] image = SimBoard.RandomImage(5000, 2);
            CFileHexBin hex = LoadHex(image, 0x08000000);
            using (var board = new SimBoard(Folder, "b1", "--ext-erase"))
            {
                var isp = new Stm32UartISP();

                await isp.Load_Application_File(board.Port, hex.DataList.ToArray(), hex.FlashStartAddr, 115200, true, false);

                Assert.Equal(0x440, isp.stm32_info.Pid);
                Assert.Equal(image, board.Flash(0x08000000, image.Length));
                // The 126,072 bytes from the end of the image up to 128 KB all read 0xFF, so the
                // whole 128 KB was erased, not only the pages the 5000 bytes cover.
                Assert.All(board.Flash(0x08000000 + 5000, 128 * 1024 - 5000), b => Assert.Equal(0xFF, b));
            }
        }

        [Fact]
        public async Task SilentBoardFailsAtSync()
        {
            using (var board = new SimBoard(Folder, "b2", "--silent"))
            {
                var isp = new Stm32UartISP();

                var error = await Assert.ThrowsAsync<InvalidOperationException>(
                    () => isp.Load_Application_File(board.Port, new byte[] { 1, 2, 3, 4 }, 0x08000000, 115200, false, false));

                // LastStage names the step that failed, and IsRunDownload is left cleared after
                // the exception.
                Assert.Equal("sync", isp.LastStage);
                Assert.Contains("sync", error.Message);
                Assert.False(isp.IsRunDownload);
            }
        }

        [Fact]
        public async Task ClearingIsRunDownloadMidRunStops()
        {
            using (var board = new SimBoard(Folder, "b3", "--delay-ms 50"))
            {
                var isp = new Stm32UartISP();
                bool stopCallback = false;
                isp.StopCallback = _ => stopCallback = true;
                // The first progress report clears IsRunDownload while each reply is delayed 50
                // ms, so the 8192-byte write is still running; LastStage "write" then shows the
                // flag was noticed during writing.
                isp.UploadingCallback = p => isp.IsRunDownload = false;

                await Assert.ThrowsAnyAsync<OperationCanceledException>(
                    () => isp.Load_Application_File(board.Port, SimBoard.RandomImage(8192, 3), 0x08000000, 115200, false, false));

                Assert.Equal(Stm32UartISP.PortRunStatus.Stopped, isp.GetCurrentStatus());
                Assert.True(stopCallback);
                Assert.Equal("write", isp.LastStage);
            }
        }
    }
}
