using System;
using System.Runtime.InteropServices;
using System.Management;

namespace Lorririx.API.Device
{
    /// <summary>
    /// Managed mirror of the NetBIOS adapter status record. Field order and widths must match the
    /// native layout for marshaling.
    /// </summary>
    public struct ADAPTER_STATUS
    {
        /// <summary>
        /// Six bytes hold the adapter's MAC address.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] adapter_address;
        public byte rev_major;
        public byte reserved0;
        public byte adapter_type;
        public byte rev_minor;
        public ushort duration;
        public ushort frmr_recv;
        public ushort frmr_xmit;
        public ushort iframe_recv_err;
        public ushort xmit_aborts;
        public uint xmit_success;
        public uint recv_success;
        public ushort iframe_xmit_err;
        public ushort recv_buff_unavail;
        public ushort t1_timeouts;
        public ushort ti_timeouts;
        public uint reserved1;
        public ushort free_ncbs;
        public ushort max_cfg_ncbs;
        public ushort max_ncbs;
        public ushort xmit_buf_unavail;
        public ushort max_dgram_size;
        public ushort pending_sess;
        public ushort max_cfg_sess;
        public ushort max_sess;
        public ushort max_sess_pkt_size;
        public ushort name_count;
    }
    [StructLayout(LayoutKind.Auto)]
    public struct ASTAT
    {
        public ADAPTER_STATUS adapt;
        /// <summary>
        /// Room for 30 name entries after the adapter status.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public NAME_BUFFER[] NameBuff;
    }

    /// <summary>
    /// Pack = 1 removes padding so byte offsets match the driver's packed structure. Changing one
    /// field's type shifts every field after it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct DriverStatus
    {
        /// Return the status byte for errors.
        public byte bDriverError;
        /// Contents of the IDE Status register.
        public byte bIDEStatus;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] bReserved; // For future use.
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public UInt32[] dwReserved;// For future use.
    }


    /// <summary>
    /// With Pack = 1 this is 1+1+1+1+4+16 = 24 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct GetVersionOutParams
    {
        public byte bVersion;      // Binary driver version.
        public byte bRevision;     // Binary driver revision.
        public byte bReserved;     // Not used.
        public byte bIDEDeviceMap; // Bit map of IDE devices.
        public UInt32 fCapabilities; // Bit mask of driver capabilities.
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public UInt32[] dwReserved; // For future use.
    }

    /// <summary>
    /// Plain data with no marshaling attributes. Serializable lets the drive details be stored or
    /// passed as a whole.
    /// </summary>
    [Serializable]
    public struct HardDiskInfo
    {
        public String ModuleNumber;
        public String Firmware;
        public String SerialNumber;
        public UInt32 Capacity;
    }

    /// <summary>
    /// Eight one-byte registers, 8 bytes in all. Order matters because the block is passed byte for
    /// byte.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    struct IdeRegs
    {
        public byte bFeaturesReg;     // Used for specifying SMART "commands".
        public byte bSectorCountReg;  // IDE sector count register
        public byte bSectorNumberReg; // IDE sector number register
        public byte bCylLowReg;       // IDE low order cylinder value
        public byte bCylHighReg;      // IDE high order cylinder value
        public byte bDriveHeadReg;    // IDE drive/head register
        public byte bCommandReg;      // Actual IDE command.
        public byte bReserved;        // reserved for future use.  Must be zero.
    }
    /// <summary>
    /// length gives how many entries of lana are valid. The 254 slots are only the fixed upper
    /// bound.
    /// </summary>
    public struct LANA_ENUM
    {
        public byte length;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 254)]
        public byte[] lana;
    }

    /// <summary>
    /// 16 name bytes plus number and flags, 18 bytes per entry.
    /// </summary>
    public struct NAME_BUFFER
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] name;
        public byte name_num;
        public byte name_flags;
    }
}
