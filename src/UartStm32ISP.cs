using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace WindowsFormsApplication2
{
    /// <summary>
    /// Client of the STM32 system bootloader over UART (ST AN3155): sync, Get, Get ID, erase,
    /// write, verify and optionally Go, on a background task.
    /// </summary>
    public class Stm32UartISP
    {
        public enum PortRunStatus
        {
            Idle,
            Downloading,
            Restarting,
            Stopped,
            Completed
        }

        public static class ISP
        {
            public static class Stm32Error
            {
                public enum CommandType
                {
                    NONE
                }

                public abstract class ErrorCode
                {
                    private readonly int _code;

                    protected ErrorCode(int code)
                    {
                        _code = code;
                    }

                    public static explicit operator int(ErrorCode code)
                    {
                        return code._code;
                    }
                }

                public class ErrorInfo
                {
                    public ErrorCode Error_code;
                    public string extra_info;
                    public int extra_num;
                    public CommandType Command;
                }

                public static class ErrorInfoFactory
                {
                    public static ErrorInfo CreateSuccessInfo(string text)
                    {
                        // Carries the SUCCESS code 0. extra_num stays 0 and Command stays NONE.
                        return new ErrorInfo { Error_code = new Client.CErr_Init(), extra_info = text };
                    }
                }
            }

            public class Client : Stm32UartISP
            {
                public class CErr_Init : Stm32Error.ErrorCode
                {
                    public enum Err_Initial
                    {
                        SUCCESS = 0,
                        OPEN_PORT_FAILED
                    }

                    public CErr_Init(Err_Initial code = Err_Initial.SUCCESS) : base((int)code)
                    {
                    }
                }

                public class CErr_File_Read : Stm32Error.ErrorCode
                {
                    public enum Err_FileRead
                    {
                        SUCCESS = 0,
                        FILE_NOT_FOUND,
                        FORMAT_INVALID,
                        READ_FAILED
                    }

                    public CErr_File_Read(Err_FileRead code) : base((int)code)
                    {
                    }
                }

                // Only proves the port can be opened; the port is closed again at once.
                public static Stm32Error.ErrorInfo CheckPortOpens(string portName)
                {
                    try
                    {
                        // The baud rate here matters only for opening; no data is sent.
                        using (SerialPort sp = CreatePort(portName, 115200))
                        {
                            sp.Open();
                        }
                        return Stm32Error.ErrorInfoFactory.CreateSuccessInfo("Stm32UartISP: Initialized (" + portName + ")");
                    }
                    catch (Exception ex)
                    {
                        return new Stm32Error.ErrorInfo
                        {
                            Error_code = new CErr_Init(CErr_Init.Err_Initial.OPEN_PORT_FAILED),
                            extra_info = ex.Message,
                            extra_num = (int)CErr_Init.Err_Initial.OPEN_PORT_FAILED,
                            Command = Stm32Error.CommandType.NONE
                        };
                    }
                }
            }
        }

        private sealed class IspException : Exception
        {
            public IspException(string message) : base(message)
            {
            }
        }

        private const byte Ack = 0x79;
        private const byte Nack = 0x1F;
        private const uint FlashBase = 0x08000000;
        private const int EraseTimeoutMs = 30000;
        private const int PagesPerEraseCommand = 64;

        private SerialPort _callerPort;
        private SerialPort _sp;
        private CancellationToken _token;
        private Task _runTask;
        private volatile bool _isRunDownload;
        private volatile PortRunStatus _status = PortRunStatus.Idle;

        public bool AutoRestartAfterUpgrade { get; set; }
        public bool FullChipErase { get; set; }
        public DtrRtsMapping BootPinMapping { get; set; }
        public string LastStage { get; set; }
        public Stm32MCU_info stm32_info = new Stm32MCU_info();

        public bool IsLogSuccess { get; set; }
        public bool DataReceivedEnable { get; set; }
        public bool PortStateChangedEnable { get; set; }
        public int Upload_Firmware_size { get; set; }
        public bool IsTelemetrySentryEnabled { get; set; }

        public event Action<object> DownStartEventHandler;
        public event Action<object, uint, uint, string> DownChangeEventHandler;
        public event Action<object, string> DownErrorEventHandler;
        public event Action<object> DownEndEventHandler;
        public event Action<string> DeviceReplyObserved;

        public Action<int> UploadingCallback;
        public Action<long> UploadedBytesCallback;
        public Action<object> CompletedCallback;
        public Action<object> StopCallback;

        public bool IsRunDownload
        {
            get { return _isRunDownload; }
            set { _isRunDownload = value; }
        }

        private bool StopRequested
        {
            // A run stops either when IsRunDownload is cleared from outside or when the token is
            // cancelled.
            get { return !_isRunDownload || _token.IsCancellationRequested; }
        }

        public PortRunStatus GetCurrentStatus()
        {
            return _status;
        }

        public void mSerialPortInit(SerialPort sp)
        {
            _callerPort = sp;
        }

        public void SetCancellationToken(CancellationToken token)
        {
            _token = token;
        }

        private static SerialPort CreatePort(string portName, int baud)
        {
            return new SerialPort(portName, baud, Parity.Even, 8, StopBits.One) { ReadTimeout = 2000, WriteTimeout = 2000 };
        }

        public bool Download(string portName, int baud, byte[] data, uint addr)
        {
            // Refuses while a run is active or when there is nothing to write, and returns false
            // without touching the port.
            if (_isRunDownload || data == null || data.Length == 0)
            {
                return false;
            }
            // A port made here belongs to the run and is disposed when Run ends. A port passed in
            // through mSerialPortInit is never disposed by this class.
            bool ownsPort = _callerPort == null;
            SerialPort sp = _callerPort ?? CreatePort(portName, baud);
            try
            {
                if (!sp.IsOpen)
                {
                    sp.Open();
                }
            }
            catch
            {
                if (ownsPort)
                {
                    sp.Dispose();
                }
                return false;
            }
            // Chip info and stage are reset for each run so nothing from an earlier board leaks
            // into this one.
            stm32_info = new Stm32MCU_info();
            LastStage = null;
            _isRunDownload = true;
            _status = PortRunStatus.Downloading;
            // LongRunning gives the blocking serial I/O and sleeps their own thread instead of a
            // pool thread.
            _runTask = Task.Factory.StartNew(() => Run(sp, ownsPort, data, addr), TaskCreationOptions.LongRunning);
            return true;
        }

        public async Task Load_Application_File(string port, byte[] data, uint addr, int baud, bool fullErase, bool autoRestart)
        {
            FullChipErase = fullErase;
            AutoRestartAfterUpgrade = autoRestart;
            string error = null;
            Action<object, string> onError = (s, message) => error = message;
            Action<object, uint, uint, string> onChange = (s, all, now, message) =>
            {
                // The multiply is done in long so now * 100 cannot overflow. all is never 0,
                // because the image is at least 4 bytes. For example, 512 of 2048 bytes gives 25.
                UploadingCallback?.Invoke((int)(now * 100L / all));
                UploadedBytesCallback?.Invoke(now);
            };
            DownErrorEventHandler += onError;
            DownChangeEventHandler += onChange;
            // This method opens its own port and hands it to Download, so ownsPort is false there
            // and Run leaves it open. The port is disposed only in the finally below, after the
            // run task ends.
            SerialPort sp = CreatePort(port, baud);
            try
            {
                sp.Open();
                mSerialPortInit(sp);
                if (!Download(port, baud, data, addr))
                {
                    throw new InvalidOperationException("download could not start on " + port);
                }
                // Errors inside Run never reach here as exceptions. The outcome is read from
                // _status once the task ends.
                await _runTask.ConfigureAwait(false);
            }
            finally
            {
                DownErrorEventHandler -= onError;
                DownChangeEventHandler -= onChange;
                sp.Dispose();
            }
            if (_status == PortRunStatus.Completed)
            {
                CompletedCallback?.Invoke(this);
                return;
            }
            if (_status == PortRunStatus.Stopped)
            {
                StopCallback?.Invoke(this);
                throw new OperationCanceledException();
            }
            throw new InvalidOperationException(error ?? "upgrade failed");
        }

        private void Run(SerialPort sp, bool ownsPort, byte[] data, uint addr)
        {
            _sp = sp;
            string error = null;
            try
            {
                DownStartEventHandler?.Invoke(this);
                // Short read slices let a stop request end a long wait (erase) promptly.
                sp.ReadTimeout = 100;
                EnterBootloader();
                // Drops any bytes received during the reset, so the first byte read is the reply
                // to 0x7F.
                sp.DiscardInBuffer();
                Sync();
                ReadChipInfo();

                // Flash wants 4-byte aligned addresses and lengths; 0xFF padding leaves erased flash as it is.
                uint start = addr & ~3u;
                int lead = (int)(addr - start);
                // Pads the image to whole 4-byte words. For addr 0x08000002 and 5 data bytes:
                // start is 0x08000000, lead is 2, and the length is (2 + 5 + 3) & ~3 = 8. So two
                // 0xFF bytes, the 5 data bytes, then one 0xFF byte.
                byte[] image = Enumerable.Repeat((byte)0xFF, (lead + data.Length + 3) & ~3).ToArray();
                Buffer.BlockCopy(data, 0, image, lead, data.Length);

                Erase(start, image.Length);
                Write(start, image);
                Verify(start, image);
                if (AutoRestartAfterUpgrade)
                {
                    _status = PortRunStatus.Restarting;
                    LastStage = "go";
                    // Drops BOOT0 before Go.
                    SetLine(false, false);
                    SendCommand(0x21);
                    // Go jumps to addr as passed in, not to the aligned start.
                    SendAddress(addr);
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }
            finally
            {
                if (ownsPort)
                {
                    try { sp.Dispose(); } catch { }
                }
            }

            // A stop makes Send or Read throw OperationCanceledException, so a stopped run takes
            // the StopRequested branch. That branch raises no error event.
            if (error == null)
            {
                _status = PortRunStatus.Completed;
                stm32_info.Completion = true;
                LastStage = null;
                _isRunDownload = false;
                DownEndEventHandler?.Invoke(this);
            }
            else if (StopRequested)
            {
                _status = PortRunStatus.Stopped;
                _isRunDownload = false;
            }
            else
            {
                // A failure returns to Idle, so the same instance can start again.
                _status = PortRunStatus.Idle;
                // The error goes out before the run flag drops, so a caller polling the flag sees the error first.
                DownErrorEventHandler?.Invoke(this, error);
                _isRunDownload = false;
            }
        }

        // Enable = true is the asserted level on both lines: RESET held low (chip in reset) and
        // BOOT0 high. Default wires DTR to RESET and RTS to BOOT0; Swapped the other way round.
        private void SetLine(bool reset, bool asserted)
        {
            if (BootPinMapping == DtrRtsMapping.None)
            {
                return;
            }
            if ((BootPinMapping == DtrRtsMapping.Default) == reset)
            {
                _sp.DtrEnable = asserted;
            }
            else
            {
                _sp.RtsEnable = asserted;
            }
        }

        private void EnterBootloader()
        {
            if (BootPinMapping == DtrRtsMapping.None)
            {
                return;
            }
            // BOOT0 must already be high when RESET is released, because the chip samples BOOT0 as
            // it leaves reset. RESET is held for 50 ms.
            SetLine(false, true);
            SetLine(true, true);
            Thread.Sleep(50);
            SetLine(true, false);
            // The bootloader needs a moment after reset before it listens for 0x7F.
            Thread.Sleep(100);
        }

        private void Sync()
        {
            LastStage = "sync";
            for (int attempt = 0; attempt < 3; attempt++)
            {
                Send(new byte[] { 0x7F });
                try
                {
                    // Three attempts of 800 ms each, about 2.4 s in total, before giving up.
                    byte reply = Read(1, 800)[0];
                    // NACK means a bootloader that was already synced took 0x7F as a bad command: it is there.
                    if (reply == Ack || reply == Nack)
                    {
                        return;
                    }
                }
                catch (TimeoutException)
                {
                }
            }
            throw new IspException("no answer from the bootloader (sync)");
        }

        private void ReadChipInfo()
        {
            LastStage = "get";
            SendCommand(0x00);
            // The Get reply is N, then N+1 bytes: the bootloader version followed by the command
            // codes. Those codes decide which erase is used.
            int n = Read(1, 1000)[0];
            byte[] reply = Read(n + 1, 1000);
            WaitAck(1000);
            stm32_info.BootloaderVer = reply[0];
            stm32_info.Cmm_ID = reply.Skip(1).ToArray();

            LastStage = "get_id";
            SendCommand(0x02);
            n = Read(1, 1000)[0];
            byte[] pid = Read(n + 1, 1000);
            WaitAck(1000);
            // The PID arrives big-endian in the first two bytes after N.
            stm32_info.Pid = (ushort)((pid[0] << 8) | pid[1]);
        }

        private void Erase(uint start, int length)
        {
            LastStage = "erase";
            // Extended erase (0x44) is preferred when the Get reply lists it. The standard erase
            // (0x43) is used only when 0x44 is absent.
            bool extended = stm32_info.Cmm_ID.Contains((byte)0x44);
            if (!extended && !stm32_info.Cmm_ID.Contains((byte)0x43))
            {
                throw new IspException("the bootloader offers no erase command");
            }
            byte code = extended ? (byte)0x44 : (byte)0x43;
            if (FullChipErase)
            {
                SendCommand(code);
                // Mass erase. Extended erase sends 0xFFFF with XOR checksum 0x00. Standard erase
                // sends 0xFF with its complement 0x00.
                Send(extended ? new byte[] { 0xFF, 0xFF, 0x00 } : new byte[] { 0xFF, 0x00 });
                WaitAck(EraseTimeoutMs);
                return;
            }

            int pageSize = PageSize(stm32_info.Pid);
            if (pageSize == 0)
            {
                throw new IspException("unknown PID 0x" + stm32_info.Pid.ToString("X3") + ": page size unknown, use full chip erase");
            }
            // Page numbers count from FlashBase. With start 0x08000800, length 3000 and 2048-byte
            // pages, firstPage is 1 and lastPage is (0x800 + 2999) / 2048 = 2.
            int firstPage = (int)((start - FlashBase) / pageSize);
            int lastPage = (int)((start + length - 1 - FlashBase) / pageSize);
            // Erases at most 64 pages per command. For 100 pages that is 64 pages, then 36.
            for (int page = firstPage; page <= lastPage; page += PagesPerEraseCommand)
            {
                int count = Math.Min(PagesPerEraseCommand, lastPage - page + 1);
                var body = new List<byte>();
                if (extended)
                {
                    // The extended erase body is count-1 as 16 bits big-endian, then each page as
                    // 16 bits. The standard erase body uses single bytes, so there the page
                    // numbers wrap above 255.
                    body.Add((byte)((count - 1) >> 8));
                    body.Add((byte)(count - 1));
                    for (int p = page; p < page + count; p++)
                    {
                        body.Add((byte)(p >> 8));
                        body.Add((byte)p);
                    }
                }
                else
                {
                    body.Add((byte)(count - 1));
                    for (int p = page; p < page + count; p++)
                    {
                        body.Add((byte)p);
                    }
                }
                body.Add(Xor(body));
                SendCommand(code);
                Send(body.ToArray());
                WaitAck(EraseTimeoutMs);
            }
        }

        /// <summary>
        /// Returns 0 for any PID not listed. Erase then refuses page erase and asks for a full chip
        /// erase.
        /// </summary>
        private static int PageSize(ushort pid)
        {
            switch (pid)
            {
                case 0x412:
                case 0x410:
                case 0x420:
                case 0x440:
                case 0x444:
                case 0x445:
                    return 1024;
                case 0x414:
                case 0x418:
                case 0x430:
                case 0x448:
                case 0x442:
                    return 2048;
                default:
                    return 0;
            }
        }

        private void Write(uint start, byte[] image)
        {
            LastStage = "write";
            for (int offset = 0; offset < image.Length; offset += 256)
            {
                int n = Math.Min(256, image.Length - offset);
                SendCommand(0x31);
                SendAddress(start + (uint)offset);
                byte[] block = new byte[n + 2];
                // A write frame is N-1, N data bytes, then the XOR of both. N is at most 256, so
                // N-1 fits in one byte. The image is word-padded, so every block is a multiple of
                // 4.
                block[0] = (byte)(n - 1);
                Buffer.BlockCopy(image, offset, block, 1, n);
                block[n + 1] = Xor(block.Take(n + 1));
                Send(block);
                WaitAck(5000);
                // Progress counts bytes of the padded image, not of the caller's data.
                DownChangeEventHandler?.Invoke(this, (uint)image.Length, (uint)(offset + n), "write 0x" + (start + offset).ToString("X8"));
            }
        }

        private void Verify(uint start, byte[] image)
        {
            LastStage = "verify";
            for (int offset = 0; offset < image.Length; offset += 256)
            {
                int n = Math.Min(256, image.Length - offset);
                SendCommand(0x11);
                SendAddress(start + (uint)offset);
                // Read Memory takes N-1 and its complement instead of a checksum.
                Send(new byte[] { (byte)(n - 1), (byte)~(n - 1) });
                WaitAck(1000);
                byte[] read = Read(n, 2000);
                for (int i = 0; i < n; i++)
                {
                    // The 0xFF padding is compared too, so those bytes must read back as written.
                    if (read[i] != image[offset + i])
                    {
                        throw new IspException("verify failed at 0x" + (start + offset + i).ToString("X8"));
                    }
                }
            }
        }

        private void SendCommand(byte code)
        {
            // Every command is its code followed by the bitwise complement, and must be ACKed.
            Send(new byte[] { code, (byte)~code });
            WaitAck(1000);
        }

        private void SendAddress(uint address)
        {
            // The address goes out big-endian, followed by the XOR of its four bytes.
            byte[] bytes = { (byte)(address >> 24), (byte)(address >> 16), (byte)(address >> 8), (byte)address, 0 };
            bytes[4] = Xor(bytes.Take(4));
            Send(bytes);
            WaitAck(1000);
        }

        private void WaitAck(int timeoutMs)
        {
            byte reply = Read(1, timeoutMs)[0];
            if (reply == Nack)
            {
                throw new IspException("the device answered NACK (" + LastStage + ")");
            }
            if (reply != Ack)
            {
                throw new IspException("unexpected reply 0x" + reply.ToString("X2") + " (" + LastStage + ")");
            }
        }

        private void Send(byte[] bytes)
        {
            // Checked before every frame, so a stop takes effect between frames and never inside
            // one.
            ThrowIfStopped();
            _sp.Write(bytes, 0, bytes.Length);
        }

        private byte[] Read(int count, int timeoutMs)
        {
            byte[] buffer = new byte[count];
            Stopwatch watch = Stopwatch.StartNew();
            int got = 0;
            while (got < count)
            {
                ThrowIfStopped();
                try
                {
                    // Each port read returns after at most the 100 ms ReadTimeout set in Run. So a
                    // stop is seen within one slice, and timeoutMs bounds the whole read from its
                    // start.
                    got += _sp.Read(buffer, got, count - got);
                }
                catch (TimeoutException)
                {
                    if (watch.ElapsedMilliseconds >= timeoutMs)
                    {
                        throw new TimeoutException("no reply from the device (" + LastStage + ")");
                    }
                }
            }
            if (DataReceivedEnable)
            {
                // Logs the reply as spaced hex pairs, e.g. "79 1F".
                DeviceReplyObserved?.Invoke(BitConverter.ToString(buffer).Replace('-', ' '));
            }
            return buffer;
        }

        private void ThrowIfStopped()
        {
            if (StopRequested)
            {
                throw new OperationCanceledException();
            }
        }

        private static byte Xor(IEnumerable<byte> bytes)
        {
            byte x = 0;
            foreach (byte b in bytes)
            {
                x ^= b;
            }
            return x;
        }
    }
}
