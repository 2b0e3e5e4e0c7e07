/*
 * Checks CFileHexBin.Loading_OpenUpdateFile on small files written into the test folder. Intel hex
 * records must become one contiguous image with its start address, broken hex lines must make it
 * return false, and a binary file must be taken whole. Each test builds its own loader.
 */
using System;
using System.IO;
using System.Linq;
using File_HexToBin.HexAndBin;
using Xunit;

namespace St32MultiUpgrade.Tests
{
    public class HexLoaderTests : TempFolderTest
    {
        private string Write(string name, string text)
        {
            string path = Path.Combine(Folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void HexWithExtendedLinearAddressAndGapIsOneImageFilledWithFF()
        {
            // Two data records 0x10 bytes apart at 0x08000000 (record 04 gives the upper half),
            // then a start-address record (05) and the end record.
            string path = Write("fw.hex",
                ":020000040800F2\n" +
                ":0400000001020304F2\n" +
                ":02001000AABB89\n" +
                ":0400000508000000EF\n" +
                ":00000001FF\n");
            var loader = new CFileHexBin();

            Assert.True(loader.Loading_OpenUpdateFile(path));
            Assert.Equal(0x08000000u, loader.FlashStartAddr);
            // The expected image runs from 0x08000000 to 0x08000011, which is 0x12 bytes, with the
            // 12 bytes between the two records filled with 0xFF; the start-address record adds no
            // data and leaves the start unchanged.
            byte[] expected = new byte[0x12];
            for (int i = 0; i < expected.Length; i++) expected[i] = 0xFF;
            new byte[] { 1, 2, 3, 4 }.CopyTo(expected, 0);
            expected[0x10] = 0xAA;
            expected[0x11] = 0xBB;
            Assert.Equal(expected, loader.DataList.ToArray());
        }

        [Fact]
        public void HexWithBadChecksumOrMalformedLineIsRefused()
        {
            // The first file's data record matches the valid one above except for its checksum
            // byte; in the second, the byte count says four but only three data bytes follow.
            Assert.False(new CFileHexBin().Loading_OpenUpdateFile(Write("bad.hex", ":0400000001020304F3\n:00000001FF\n")));
            Assert.False(new CFileHexBin().Loading_OpenUpdateFile(Write("short.ihex", ":04000000010203F2\n:00000001FF\n")));
        }

        [Fact]
        public void BinIsTheFileAtFlashStartAndOtherExtensionsAreRefused()
        {
            byte[] bytes = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray();
            // The upper-case extension shows the .bin check ignores case; a binary carries no
            // address, so it starts at 0x08000000.
            string bin = Path.Combine(Folder, "fw.BIN");
            File.WriteAllBytes(bin, bytes);
            var loader = new CFileHexBin();

            Assert.True(loader.Loading_OpenUpdateFile(bin));
            Assert.Equal(0x08000000u, loader.FlashStartAddr);
            Assert.Equal(bytes, loader.DataList.ToArray());
            Assert.False(new CFileHexBin().Loading_OpenUpdateFile(Write("fw.elf", "x")));
        }
    }
}
