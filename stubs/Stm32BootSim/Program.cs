// Stand-in for an STM32 board (there is none on these machines): it plays the chip's system
// bootloader (AN3155, UART) on its end of a socat pty pair, with 128 KB of flash in 1 KB pages.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;

namespace Stm32BootSim
{
    internal static class Program
    {
        private const byte Ack = 0x79;
        private const byte Nack = 0x1F;
        private const uint FlashBase = 0x08000000;
        private const int PageSize = 1024;

        private static readonly BlockingCollection<int> _input = new BlockingCollection<int>();
        // Not blank at start: an image written over pages that were not erased must fail its read-back.
        private static readonly byte[] _flash = new byte[128 * 1024];
        private static FileStream _output;
        private static bool _extErase;
        private static int _delayMs;
        private static string _flashFile;

        private static int Main(string[] args)
        {
            string port = null;
            bool silent = false;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--port":
                        port = args[++i];
                        break;
                    case "--ext-erase":
                        _extErase = true;
                        break;
                    case "--silent":
                        silent = true;
                        break;
                    case "--delay-ms":
                        _delayMs = int.Parse(args[++i]);
                        break;
                    case "--flash-file":
                        _flashFile = args[++i];
                        break;
                    default:
                        port = null;
                        i = args.Length;
                        break;
                }
            }
            if (port == null)
            {
                Console.Error.WriteLine("usage: Stm32BootSim --port PATH [--ext-erase] [--silent] [--delay-ms N] [--flash-file PATH]");
                return 2;
            }

            // Plain streams need no serial ioctls, so the sim runs on a pty without the ptyline library;
            // two of them, because one FileStream's buffer cannot be read and written from two threads.
            var reader = new FileStream(port, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            _output = new FileStream(port, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            new Thread(() => Pump(reader)) { IsBackground = true }.Start();
            // Tells a script or test that bytes sent from now on reach the board.
            Log("ready");

            while (true)
            {
                byte code = Next(Timeout.Infinite);
                // Unlike a chip in the bootloader, with --silent the sim reads and drops every
                // byte and never answers.
                if (silent)
                {
                    continue;
                }
                // The pty cannot carry the DTR/RTS reset pulse, so a sync byte stands for a fresh reset.
                if (code == 0x7F)
                {
                    Log("sync");
                    Send(Ack);
                    continue;
                }
                try
                {
                    Serve(code);
                }
                catch (TimeoutException)
                {
                    Log("timeout, command dropped");
                }
            }
        }

        private static void Pump(FileStream reader)
        {
            var buffer = new byte[256];
            try
            {
                int n;
                while ((n = reader.Read(buffer, 0, buffer.Length)) > 0)
                {
                    for (int i = 0; i < n; i++)
                    {
                        _input.Add(buffer[i]);
                    }
                }
            }
            catch (IOException)
            {
            }
            _input.Add(-1);
        }

        private static void Serve(byte code)
        {
            if (Next() != (code ^ 0xFF))
            {
                Refuse("bad complement");
                return;
            }
            byte eraseCode = (byte)(_extErase ? 0x44 : 0x43);
            uint address;
            switch (code)
            {
                case 0x00:
                    Log("get");
                    Send(Ack, 7, 0x22, 0x00, 0x01, 0x02, 0x11, 0x21, 0x31, eraseCode, Ack);
                    break;
                case 0x01:
                    Log("get version");
                    Send(Ack, 0x22, 0x00, 0x00, Ack);
                    break;
                case 0x02:
                    Log("get id");
                    Send(Ack, 0x01, 0x04, (byte)(_extErase ? 0x40 : 0x10), Ack);
                    break;
                // The chip refuses Read Memory while readout protection is active; the sim has no
                // protection state and makes no such check.
                case 0x11:
                    Send(Ack);
                    if (ReadAddress(out address, false))
                    {
                        int n = Next() + 1;
                        if (Next() != ((n - 1) ^ 0xFF))
                        {
                            Refuse("bad checksum");
                        }
                        else if (!InFlash(address, n))
                        {
                            Refuse("read past the end of flash");
                        }
                        else
                        {
                            Log($"read 0x{address:X8} {n} bytes");
                            Send(Ack);
                            _output.Write(_flash, (int)(address - FlashBase), n);
                            _output.Flush();
                        }
                    }
                    break;
                case 0x21:
                    Send(Ack);
                    if (ReadAddress(out address, false))
                    {
                        // Unlike the chip, which leaves the bootloader and starts the code at this
                        // address, the sim only logs it and keeps answering commands.
                        Log($"go 0x{address:X8}");
                    }
                    break;
                case 0x31:
                    Send(Ack);
                    if (ReadAddress(out address, true))
                    {
                        Write(address);
                    }
                    break;
                case 0x43:
                case 0x44:
                    if (code != eraseCode)
                    {
                        goto default;
                    }
                    Send(Ack);
                    Erase();
                    break;
                default:
                    Refuse($"unknown command 0x{code:X2}");
                    break;
            }
        }

        private static bool ReadAddress(out uint address, bool aligned)
        {
            byte[] a = Take(5);
            address = (uint)(a[0] << 24 | a[1] << 16 | a[2] << 8 | a[3]);
            if ((a[0] ^ a[1] ^ a[2] ^ a[3]) != a[4])
            {
                return Refuse("bad checksum");
            }
            if (!InFlash(address, 1))
            {
                return Refuse($"address 0x{address:X8} outside flash");
            }
            if (aligned && address % 4 != 0)
            {
                return Refuse($"unaligned address 0x{address:X8}");
            }
            Send(Ack);
            return true;
        }

        private static void Write(uint address)
        {
            int n = Next() + 1;
            byte[] data = Take(n);
            int sum = n - 1;
            foreach (byte b in data)
            {
                sum ^= b;
            }
            if (Next() != sum)
            {
                Refuse("bad checksum");
                return;
            }
            if (n % 4 != 0 || !InFlash(address, n))
            {
                Refuse($"bad length {n} at 0x{address:X8}");
                return;
            }
            // _delayMs is a fixed wait per write, per erased page and per mass erase, in place of
            // the chip's own programming and erase times.
            Thread.Sleep(_delayMs);
            int offset = (int)(address - FlashBase);
            for (int i = 0; i < n; i++)
            {
                // Flash bits only go from 1 to 0.
                _flash[offset + i] &= data[i];
            }
            Save();
            Log($"write 0x{address:X8} {n} bytes");
            Send(Ack);
        }

        private static void Erase()
        {
            int count = _extErase ? Next() << 8 | Next() : Next();
            if (count == (_extErase ? 0xFFFF : 0xFF))
            {
                if (Next() != 0x00)
                {
                    Refuse("bad checksum");
                    return;
                }
                Thread.Sleep(_delayMs);
                Fill(0, _flash.Length);
                Log("mass erase");
                Send(Ack);
                return;
            }
            int width = _extErase ? 2 : 1;
            byte[] raw = Take((count + 1) * width);
            int sum = count >> 8 ^ count & 0xFF;
            foreach (byte b in raw)
            {
                sum ^= b;
            }
            if (Next() != sum)
            {
                Refuse("bad checksum");
                return;
            }
            var pages = new int[count + 1];
            for (int i = 0; i < pages.Length; i++)
            {
                pages[i] = width == 2 ? raw[2 * i] << 8 | raw[2 * i + 1] : raw[i];
                if (pages[i] >= _flash.Length / PageSize)
                {
                    Refuse($"page {pages[i]} outside flash");
                    return;
                }
            }
            foreach (int page in pages)
            {
                Thread.Sleep(_delayMs);
                Fill(page * PageSize, PageSize);
            }
            Log($"erase {pages.Length} pages from {pages[0]}");
            Send(Ack);
        }

        private static void Fill(int offset, int length)
        {
            for (int i = 0; i < length; i++)
            {
                _flash[offset + i] = 0xFF;
            }
            Save();
        }

        private static void Save()
        {
            if (_flashFile != null)
            {
                File.WriteAllBytes(_flashFile, _flash);
            }
        }

        private static bool InFlash(uint address, int length)
        {
            return address >= FlashBase && address - FlashBase + (long)length <= _flash.Length;
        }

        private static bool Refuse(string reason)
        {
            Log("NACK " + reason);
            Send(Nack);
            return false;
        }

        private static void Send(params byte[] bytes)
        {
            _output.Write(bytes, 0, bytes.Length);
            _output.Flush();
        }

        private static void Log(string line)
        {
            Console.WriteLine(line);
            Console.Out.Flush();
        }

        private static byte[] Take(int count)
        {
            var bytes = new byte[count];
            for (int i = 0; i < count; i++)
            {
                bytes[i] = Next();
            }
            return bytes;
        }

        // A command whose next byte does not come within a second is abandoned, as by the chip.
        private static byte Next(int timeoutMs = 1000)
        {
            int b;
            if (!_input.TryTake(out b, timeoutMs))
            {
                throw new TimeoutException();
            }
            if (b < 0)
            {
                // The port went away: the board is unplugged.
                Environment.Exit(0);
            }
            return (byte)b;
        }
    }
}
