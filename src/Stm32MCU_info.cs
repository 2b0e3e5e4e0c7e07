/*
 * A plain record of public fields with no methods or checks, so each array or string stays null
 * until assigned.
 */
namespace WindowsFormsApplication2
{
    public class Stm32MCU_info
    {
        public bool Completion;
        public ushort FlashSize;
        public byte[] Only96bitID;
        public byte[] Cmm_ID;
        public string Device_ID_Code;
        public ushort Pid;
        public byte BootloaderVer;
        public byte[] OptionBytes;
    }
}
