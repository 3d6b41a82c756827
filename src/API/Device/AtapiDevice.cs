/*
 * Reads machine identity. GetHddInfo opens a physical drive by index and uses the version call to
 * confirm the drive accepts the identify command. It then sends ATA IDENTIFY DEVICE and decodes
 * serial, firmware, model and capacity from the 512-byte reply. The packed structs mirror the
 * native buffers that DeviceIoControl reads and fills, and IdeString undoes the byte order of the
 * text fields. GetMacAddress separately returns the first usable adapter address.
 */
using System;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;

namespace Lorririx.API.Device
{
    /// <summary>
    /// 读取硬盘(IDE/SMART识别命令)和网卡的机器信息
    /// </summary>
    public class AtapiDevice
    {
        const uint DFP_GET_VERSION = 0x00074080;
        const uint DFP_RECEIVE_DRIVE_DATA = 0x0007c088;
        const uint GENERIC_READ_WRITE = 0xC0000000;
        const uint FILE_SHARE_READ_WRITE = 3;
        const uint OPEN_EXISTING = 3;

        /// <summary>
        /// Pack = 1 keeps the fields unpadded so the marshalled bytes match the native layout, and
        /// SizeConst fixes the inline array lengths that Marshal.SizeOf counts.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct SendCmdInParams
        {
            public uint cBufferSize;
            public IdeRegs irDriveRegs;
            public byte bDriveNumber;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public byte[] bReserved;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public uint[] dwReserved;
            public byte bBuffer;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        struct SendCmdOutParams
        {
            public uint cBufferSize;
            public DriverStatus DriverStatus;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
            public byte[] bBuffer; // IDENTIFY 返回的512字节
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        static extern IntPtr CreateFile(string fileName, uint access, uint share, IntPtr security, uint creation, uint flags, IntPtr template);

        [DllImport("kernel32.dll")]
        static extern bool DeviceIoControl(IntPtr device, uint code, IntPtr inBuffer, uint inSize, ref GetVersionOutParams outBuffer, uint outSize, ref uint returned, IntPtr overlapped);

        [DllImport("kernel32.dll")]
        static extern bool DeviceIoControl(IntPtr device, uint code, ref SendCmdInParams inBuffer, uint inSize, ref SendCmdOutParams outBuffer, uint outSize, ref uint returned, IntPtr overlapped);

        [DllImport("kernel32.dll")]
        static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// 读取硬盘信息,读不到时抛出异常
        /// </summary>
        /// <param name="driveIndex">硬盘序号</param>
        public static HardDiskInfo GetHddInfo(byte driveIndex)
        {
            IntPtr device = CreateFile(@"\\.\PhysicalDrive" + driveIndex, GENERIC_READ_WRITE, FILE_SHARE_READ_WRITE, IntPtr.Zero, OPEN_EXISTING, 0, IntPtr.Zero);
            // CreateFile reports failure as handle -1, not zero, and nothing needs closing on this
            // path.
            if (device == new IntPtr(-1))
                throw new Exception("无法打开硬盘！");
            try
            {
                uint returned = 0;
                GetVersionOutParams version = new GetVersionOutParams();
                // A failed call and a clear bit 0 in fCapabilities both count as no identify
                // support.
                if (!DeviceIoControl(device, DFP_GET_VERSION, IntPtr.Zero, 0, ref version, (uint)Marshal.SizeOf(version), ref returned, IntPtr.Zero)
                    || (version.fCapabilities & 1) == 0)
                    throw new Exception("硬盘不支持识别命令！");

                SendCmdInParams inParams = new SendCmdInParams();
                SendCmdOutParams outParams = new SendCmdOutParams();
                inParams.cBufferSize = 512;
                inParams.bDriveNumber = driveIndex;
                inParams.irDriveRegs.bSectorCountReg = 1;
                inParams.irDriveRegs.bSectorNumberReg = 1;
                // Even indices give 0xA0 and odd ones 0xB0, which differ only in bit 4, the ATA
                // device-select bit; for example, index 3 gives 0xB0.
                inParams.irDriveRegs.bDriveHeadReg = (byte)((driveIndex & 1) == 0 ? 0xA0 : 0xB0);
                inParams.irDriveRegs.bCommandReg = 0xEC; // IDENTIFY DEVICE
                if (!DeviceIoControl(device, DFP_RECEIVE_DRIVE_DATA, ref inParams, (uint)Marshal.SizeOf(inParams), ref outParams, (uint)Marshal.SizeOf(outParams), ref returned, IntPtr.Zero))
                    throw new Exception("读取硬盘信息失败！");

                byte[] id = outParams.bBuffer;
                HardDiskInfo info = new HardDiskInfo();
                // These byte offsets are IDENTIFY word numbers times two: words 10, 23 and 27.
                info.SerialNumber = IdeString(id, 20, 20);
                info.Firmware = IdeString(id, 46, 8);
                info.ModuleNumber = IdeString(id, 54, 40);
                // Bytes 120-123 hold a count of 512-byte sectors, and 2048 of them make one MB,
                // with the remainder truncated: 156301488 sectors gives 76319 MB.
                info.Capacity = BitConverter.ToUInt32(id, 120) / 2048; // 扇区数换算为MB
                return info;
            }
            finally
            {
                // Runs on every exit after a successful open, including the exceptions thrown
                // above.
                CloseHandle(device);
            }
        }

        // IDE 字符串每个字的两个字节顺序颠倒
        static string IdeString(byte[] data, int offset, int length)
        {
            byte[] text = new byte[length];
            // Each 16-bit word holds its first character in the high byte, so each pair is
            // swapped: raw 'T','S','3','M' becomes "STM3". The callers pass even lengths, and Trim
            // drops the space padding.
            for (int i = 0; i < length; i += 2)
            {
                text[i] = data[offset + i + 1];
                text[i + 1] = data[offset + i];
            }
            return Encoding.ASCII.GetString(text).Trim();
        }

        /// <summary>
        /// 第一块网卡的MAC地址,没有网卡时返回""
        /// </summary>
        public static string GetMacAddress()
        {
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                string mac = adapter.GetPhysicalAddress().ToString();
                // PhysicalAddress.ToString gives bare hex digits, so an adapter without an address
                // yields "" and is skipped like loopback ones.
                if (adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback && mac != "")
                    return mac;
            }
            return "";
        }
    }
}
