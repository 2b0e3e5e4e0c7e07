/*
 * Runs one simulated board for tests. socat joins two pseudo-terminal links: the program under
 * test opens Port, and the simulator, started under mono, serves the other end and keeps its
 * memory in FlashFile. The constructor returns only after the simulator prints "ready". Dispose
 * stops both processes and removes the links. Static helpers build Intel HEX files and seeded
 * data, so a test can check FlashFile through Flash.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace St32MultiUpgrade.Tests
{
    /// <summary>
    /// One simulated STM32 board (stubs/Stm32BootSim) on a socat pty pair; Port is the program's end.
    /// </summary>
    internal sealed class SimBoard : IDisposable
    {
        private readonly Process _socat;
        private readonly Process _sim;
        private readonly string _device;

        /// <param name="portDir">where the program's end goes; /dev puts it in the port listing</param>
        public SimBoard(string dir, string name, string options = "", string portDir = null)
        {
            Port = Path.Combine(portDir ?? dir, name);
            FlashFile = Path.Combine(dir, name + ".flash");
            _device = Path.Combine(dir, name + ".board");
            // Each pty end gets a symlink at the given path, and raw with echo off passes bytes
            // through unaltered.
            _socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + Port + " pty,raw,echo=0,link=" + _device) { UseShellExecute = false });
            // Polls up to 100 times at 50 ms, about 5 seconds in all, for both links to exist
            // before the simulator is given one.
            for (int i = 0; i < 100 && !(File.Exists(Port) && File.Exists(_device)); i++)
                Thread.Sleep(50);
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Stm32BootSim.exe");
            _sim = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" --port " + _device + " --flash-file " + FlashFile + " " + options)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            var ready = new ManualResetEventSlim();
            // The handler is attached before BeginOutputReadLine starts reading, so the ready line
            // cannot arrive unseen.
            _sim.OutputDataReceived += (s, e) =>
            {
                if (e.Data == "ready") ready.Set();
            };
            _sim.BeginOutputReadLine();
            if (!ready.Wait(15000))
                throw new InvalidOperationException("the simulated board did not start");
        }

        public string Port { get; }

        public string FlashFile { get; }

        public byte[] Flash(uint address, int length)
        {
            byte[] flash = File.ReadAllBytes(FlashFile);
            byte[] part = new byte[length];
            // The file begins at address 0x08000000, so address 0x08000100 reads from offset 256,
            // and a range past the file end makes Array.Copy throw.
            Array.Copy(flash, (int)(address - 0x08000000), part, 0, length);
            return part;
        }

        public void Dispose()
        {
            foreach (Process p in new[] { _sim, _socat })
            {
                // Kill or WaitForExit may throw, for example when the process has already exited;
                // that is ignored so the other process is still stopped and both links deleted.
                try { p.Kill(); p.WaitForExit(5000); } catch { }
                p.Dispose();
            }
            // A killed socat leaves its links behind; a stale one would still be listed as a port.
            File.Delete(Port);
            File.Delete(_device);
        }

        /// <summary>
        /// Writes bytes as an Intel HEX file with an extended linear address record.
        /// </summary>
        public static string WriteHex(string path, byte[] data, uint address)
        {
            var text = new StringBuilder();
            // The type 4 record holds the upper 16 bits of the address, so 0x08000000 gives
            // payload 08 00, and each data record's offset keeps only the low 16 bits.
            text.AppendLine(Record(0, 4, new[] { (byte)(address >> 24), (byte)(address >> 16) }));
            for (int i = 0; i < data.Length; i += 16)
            {
                byte[] chunk = new byte[Math.Min(16, data.Length - i)];
                Array.Copy(data, i, chunk, 0, chunk.Length);
                text.AppendLine(Record((int)(address & 0xFFFF) + i, 0, chunk));
            }
            text.AppendLine(Record(0, 1, new byte[0]));
            File.WriteAllText(path, text.ToString());
            return path;
        }

        private static string Record(int offset, int type, byte[] payload)
        {
            var bytes = new byte[payload.Length + 4];
            bytes[0] = (byte)payload.Length;
            bytes[1] = (byte)(offset >> 8);
            bytes[2] = (byte)offset;
            bytes[3] = (byte)type;
            payload.CopyTo(bytes, 4);
            int sum = 0;
            foreach (byte b in bytes) sum += b;
            // The checksum is the two's complement of the byte sum: the end record 00 00 00 01
            // sums to 1, gets FF, and becomes :00000001FF.
            return ":" + BitConverter.ToString(bytes).Replace("-", "") + ((byte)-sum).ToString("X2");
        }

        public static byte[] RandomImage(int length, int seed)
        {
            var data = new byte[length];
            // The same seed yields the same bytes, so an expected image can be rebuilt.
            new Random(seed).NextBytes(data);
            return data;
        }
    }
}
