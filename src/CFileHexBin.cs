using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace File_HexToBin.HexAndBin
{
    /// <summary>
    /// Loads a firmware file into one contiguous image: Intel HEX (.hex/.ihex) or raw binary (.bin).
    /// </summary>
    public class CFileHexBin
    {
        private const uint FlashStart = 0x08000000;

        public List<byte> DataList { get; private set; } = new List<byte>();

        public uint FlashStartAddr { get; private set; }

        /// <summary>
        /// False for an unknown extension, a malformed HEX line or a bad checksum.
        /// </summary>
        public bool Loading_OpenUpdateFile(string path)
        {
            DataList = new List<byte>();
            FlashStartAddr = 0;
            string ext = (Path.GetExtension(path) ?? string.Empty).ToLowerInvariant();
            if (ext == ".bin")
            {
                DataList.AddRange(File.ReadAllBytes(path));
                FlashStartAddr = FlashStart;
                return true;
            }
            if (ext != ".hex" && ext != ".ihex")
                return false;

            // Data records are kept by absolute address first, because records need not be in
            // address order; the image is built once the lowest and highest addresses are known.
            var chunks = new List<KeyValuePair<uint, byte[]>>();
            uint upper = 0;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.Length == 0)
                    continue;
                byte[] record = ParseRecord(line);
                if (record == null)
                    return false;
                int count = record[0];
                uint offset = (uint)(record[1] << 8 | record[2]);
                switch (record[3])
                {
                    case 0x00:
                        byte[] data = new byte[count];
                        Array.Copy(record, 4, data, 0, count);
                        chunks.Add(new KeyValuePair<uint, byte[]>(upper + offset, data));
                        break;
                    case 0x01:
                        return Build(chunks);
                    case 0x02:
                        if (count != 2) return false;
                        upper = (uint)(record[4] << 8 | record[5]) << 4;
                        break;
                    case 0x04:
                        if (count != 2) return false;
                        upper = (uint)(record[4] << 8 | record[5]) << 16;
                        break;
                    case 0x03:
                    case 0x05:
                        // Start addresses carry no image data.
                        break;
                    default:
                        return false;
                }
            }
            return Build(chunks);
        }

        // Returns count, address (2), type, data and checksum as bytes, or null when the line is
        // malformed or its checksum does not add up to zero.
        private static byte[] ParseRecord(string line)
        {
            if (line[0] != ':' || line.Length < 11 || line.Length % 2 == 0)
                return null;
            byte[] bytes = new byte[(line.Length - 1) / 2];
            byte sum = 0;
            for (int i = 0; i < bytes.Length; i++)
            {
                if (!byte.TryParse(line.Substring(1 + i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out bytes[i]))
                    return null;
                sum += bytes[i];
            }
            if (bytes.Length != bytes[0] + 5 || sum != 0)
                return null;
            return bytes;
        }

        private bool Build(List<KeyValuePair<uint, byte[]>> chunks)
        {
            if (chunks.Count == 0)
                return false;
            uint low = uint.MaxValue;
            uint high = 0;
            foreach (var chunk in chunks)
            {
                low = Math.Min(low, chunk.Key);
                high = Math.Max(high, chunk.Key + (uint)chunk.Value.Length);
            }
            // Gaps between records stay 0xFF, the value of erased flash.
            byte[] image = new byte[high - low];
            for (int i = 0; i < image.Length; i++)
                image[i] = 0xFF;
            foreach (var chunk in chunks)
                Array.Copy(chunk.Value, 0, image, chunk.Key - low, chunk.Value.Length);
            DataList = new List<byte>(image);
            FlashStartAddr = low;
            return true;
        }
    }
}
