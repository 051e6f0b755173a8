/*
 * Builds and parses CANopen-over-EtherCAT (CoE) SDO mailbox frames for upload (read) transfers.
 * The nested structs pack mailbox, CoE and SDO control fields into bits and mirror the wire layout
 * for marshalling. The private delegates read and write the bit fields of a TCoeSdoHeader. A
 * request header is prepared by one of the coeInitSdoHeader_* methods and serialized into an
 * unmanaged buffer by coeSDO_Encode_UpldReq. The same header is later passed to
 * coeSDO_Decode_UpldRes as pSdoHead_Req, so the response's command, toggle and index can be
 * matched against the request.
 */
using System;
using System.Runtime.InteropServices;

#region TcEtherCAT_CoeSdo
namespace ElvaVia.EtherCAT.CoeSDO
{
    /// <summary>
    /// Holds the SDO wire constants, the packed frame structs and the encode/decode helpers; every
    /// member is an instance member, including the delegate accessors, so an instance is needed
    /// before any helper is called.
    /// </summary>
    class CoeSdo
    {
        #region Error Code

        /// <summary>
        /// Negative error codes, distinct from the 0 that coeSDO_Encode_UpldReq returns on success.
        /// </summary>
        const int ERR_INVALID_SM_IDX = -999;
        const int ERR_INVALID_SM_SIZE = -998;
        const int ERR_MBX_TIMEOUT = -997;

        #endregion
        #region MailBox

        const int MAX_MBX_SIZE = 4096;

        /// <summary>
        /// Per-frame payload limits; 128 matches the SizeConst of E_Data and 384 matches SDOIData
        /// in the datagram structs below.
        /// </summary>
        const int MAX_SIZE_CoE_OBJ_DATA = 128;
        const int MAX_SIZE_SDO_DATA_PER_FRAME = 128;
        const int MAX_SIZE_SDOINFO_DATA = 384;

        #endregion
        #region Packet Format

        /// <summary>
        /// Byte sizes of EtherCAT frame parts: Ethernet header 14, EtherCAT frame header 2,
        /// datagram header 10 and datagram tail 2, followed by the 6-byte mailbox header and the
        /// 2-byte CoE header.
        /// </summary>
        const int SIZE_ETHERNET_HEADER = 0x0e;
        const int SIZE_ECAT_FRAME_HEADER = 0x02;
        /// <summary>
        /// SIZE_DGRAM_HEADER (10) is also used as a mailbox length. It equals the 2-byte CoE header
        /// plus the 8-byte standard SDO (SIZE_STD_SDO), the fixed part of an SDO frame.
        /// </summary>
        const int SIZE_DGRAM_HEADER = 0x0a;
        const int SIZE_DGRAM_TAIL = 0x02;
        const int SIZE_MBX_HEADER = 0x06;
        const int SIZE_COE_HEADER = 0x02;
        /// <summary>
        /// Four bytes: in the SDO frames used here these are sdoCtl, the two index bytes and
        /// subIdx, and the decode offsets rely on that.
        /// </summary>
        const int SIZE_SDOINFO_HEADER = 4;
        const int SIZE_STD_SDO = 8;

        /// <summary>
        /// Each sync manager owns an 8-byte register block, so per-SM register addresses step by
        /// this amount.
        /// </summary>
        const int SIZE_REG_SPACE_OF_SM = 8;

        #endregion
        #region Mailbox protocols

        const int MBX_TYPE_CoE = 0x03;

        #endregion
        #region CoE commands

        const int COE_CMDTYPE_SDOREQ = 0x02;
        const int COE_CMDTYPE_SDORES = 0x03;
        const int COE_CMDTYPE_SDOINFO = 0x08;

        #endregion
        #region SDO commands

        /// <summary>
        /// Client command specifiers, written into bits 5-7 of sdoCtl, for example CCS_UPLD_INI_REQ
        /// 2 &lt;&lt; 5 = 0x40.
        /// </summary>
        const int CCS_DNLD_SEG_REQ = 0;
        const int CCS_DNLD_INI_REQ = 1;
        const int CCS_UPLD_INI_REQ = 2;
        const int CCS_UPLD_SEG_REQ = 3;
        const int CCS_ABORT_TXFER = 4;
        const int CCS_UPLD_BLK_REQ = 5;
        const int CCS_DNLD_BLK_REQ = 6;

        /// <summary>
        /// Server command specifiers read back from bits 5-7 of a response's sdoCtl;
        /// SCS_ABORT_TXFER shares the value 4 with CCS_ABORT_TXFER.
        /// </summary>
        const int SCS_UPLD_SEG_RES = 0;
        const int SCS_DNLD_SEG_RES = 1;
        const int SCS_UPLD_INI_RES = 2;
        const int SCS_DNLD_INI_RES = 3;
        const int SCS_ABORT_TXFER = 4;
        const int SCS_DNLD_BLK_RES = 5;
        const int SCS_UPLD_BLK_RES = 6;

        #endregion
        #region SDO specific values

        /// <summary>
        /// Size field codes for expedited transfers, stored as 4 minus the byte count. 1 byte gives
        /// 3 and 4 bytes give 0, which is why the decoder computes 4 - SIZE.
        /// </summary>
        const int SDO_DATASIZE_1B = 0x3;
        const int SDO_DATASIZE_2B = 0x2;
        const int SDO_DATASIZE_3B = 0x1;
        const int SDO_DATASIZE_4B = 0x0;

        #endregion
        #region Structs

        #region Mailbox Structure

        /// <summary>
        /// With Pack = 1 this is exactly 6 bytes (SIZE_MBX_HEADER). coeSDO_Encode_UpldReq does not
        /// marshal it; it copies Len, Add and data out byte by byte, low byte first.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TMbxHead
        {
            public ushort Len;
            public ushort Add;      // Station address = Source address
            public ushort data;     // 6bits Chan, 2bits Prio, 4bits Type, 4bits Cntr

            public ushort Chan
            {
                // Each setter masks the incoming value to its field width before merging, so
                // oversized values are truncated, not spilled into neighbours. Setting Cntr to 17
                // stores 1.
                get { return (ushort)(data & 0x003F); }
                set { data = (ushort)((data & 0xFFC0) | (value & 0x003F)); }
            }
            public ushort Prio
            {
                get { return (ushort)((data >> 6) & 0x0003); }
                set { data = (ushort)((data & 0xFF3F) | ((value & 0x0003) << 6)); }
            }
            public ushort Type
            {
                get { return (ushort)((data >> 8) & 0x000F); }
                set { data = (ushort)((data & 0xF0FF) | ((value & 0x000F) << 8)); }
            }
            public ushort Cntr
            {
                get { return (ushort)((data >> 12) & 0x000F); }
                set { data = (ushort)((data & 0x0FFF) | ((value & 0x000F) << 12)); }
            }
        }


        #endregion
        #region CoE Header

        /// <summary>
        /// Single little-endian 16-bit word: Number in bits 0-8, Res in bits 9-11, Type in bits
        /// 12-15. The 0xF1FF mask in Res clears exactly bits 9-11.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TCoeHead
        {
            ushort data;        // 9bits address, 3bits reserved, 4bits type

            public ushort Number
            {
                get { return (ushort)(data & 0x01FF); }
                set { data = (ushort)((data & 0xFE00) | (value & 0x01FF)); }
            }
            public ushort Res
            {
                get { return (ushort)((data >> 9) & 0x0007); }
                set { data = (ushort)((data & 0xF1FF) | ((value & 0x0007) << 9)); }
            }
            public ushort Type
            {
                get { return (ushort)((data >> 12) & 0x000F); }
                set { data = (ushort)((data & 0x0FFF) | ((value & 0x000F) << 12)); }
            }
        }

        #endregion
        #region Structs of SdoCtl : Description

        // client : master, server : slave

        // SdoCtl; CCS indicates the service that the client wants to use
        //         SCS indicates the service that the server wants/is able to execute

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TSdoCtl_DnldIniReq                     // byte SdoCtl : init. SDO download
        {
            /// <summary>
            /// Layout shared by the SdoCtl structs: bit 0 SI or Last, bit 1 E, bits 2-3 Size, bits
            /// 1-3 SegSize, bit 4 CA or Toggle, bits 5-7 the command specifier. Which reading
            /// applies depends on the command.
            /// </summary>
            byte data;

            public byte SI
            {
                get { return (byte)(data & 0x01); }
                set { data = (byte)((data & 0xFE) | (value & 0x01)); }
            }
            public byte E
            {
                get { return (byte)((data >> 1) & 0x01); }
                set { data = (byte)((data & 0xFD) | ((value & 0x01) << 1)); }
            }
            public byte Size
            {
                get { return (byte)((data >> 2) & 0x03); }
                set { data = (byte)((data & 0xF3) | ((value & 0x03) << 2)); }
            }
            public byte CA
            {
                get { return (byte)((data >> 4) & 0x1); }
                set { data = (byte)((data & 0xEF) | ((value & 0x01) << 4)); }
            }
            public byte CS
            {
                get { return (byte)((data >> 5) & 0x07); } //this value must be 1
                set { data = (byte)((data & 0x1F) | ((value & 0x07) << 5)); }
            }
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TSdoCtl_DnldIniRes                     // byte SdoCtl : init. SDO download response
        {
            byte data;

            public byte SI
            {
                get { return (byte)(data & 0x01); }
                set { data = (byte)((data & 0xFE) | (value & 0x01)); }
            }
            public byte E
            {
                get { return (byte)((data >> 1) & 0x01); }
                set { data = (byte)((data & 0xFD) | ((value & 0x01) << 1)); }
            }
            public byte Size
            {
                get { return (byte)((data >> 2) & 0x03); }
                set { data = (byte)((data & 0xF3) | ((value & 0x03) << 2)); }
            }
            public byte CA
            {
                get { return (byte)((data >> 4) & 0x1); }
                set { data = (byte)((data & 0xEF) | ((value & 0x01) << 4)); }
            }
            public byte CS
            {
                get { return (byte)((data >> 5) & 0x07); }  //this value must be 3
                set { data = (byte)((data & 0x1F) | ((value & 0x07) << 5)); }
            }
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TSdoCtl_DnldSegReq                     // byte SdoCtl : SDO download segment
        {
            byte data;

            public byte Last
            {
                get { return (byte)(data & 0x01); }
                set { data = (byte)((data & 0xFE) | (value & 0x01)); }
            }
            public byte SegSize
            {
                get { return (byte)((data >> 1) & 0x07); }
                set { data = (byte)((data & 0xF1) | ((value & 0x07) << 1)); }
            }
            public byte Toggle
            {
                get { return (byte)((data >> 4) & 0x01); }
                set { data = (byte)((data & 0xEF) | ((value & 0x01) << 4)); }
            }
            public byte CS
            {
                get { return (byte)((data >> 5) & 0x07); }      //this value must be 0
                set { data = (byte)((data & 0x1F) | ((value & 0x07) << 5)); }
            }
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TSdoCtl_DnldSegRes                     // byte SdoCtl : SDO download segment response
        {
            byte data;

            public byte Resv
            {
                get { return (byte)(data & 0x0F); }
                set { data = (byte)((data & 0xF0) | (value & 0x0F)); }
            }
            public byte Toggle
            {
                get { return (byte)((data >> 4) & 0x01); }
                set { data = (byte)((data & 0xEF) | ((value & 0x01) << 4)); }
            }
            public byte CS
            {
                get { return (byte)((data >> 5) & 0x07); }      //this value must be 1
                set { data = (byte)((data & 0x1F) | ((value & 0x07) << 5)); }
            }
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TSdoCtl_UpldIniReq                     // byte SdoCtl : init. SDO upload
        {
            byte data;

            public byte Resv
            {
                get { return (byte)(data & 0x0F); }
                set { data = (byte)((data & 0xF0) | (value & 0x0F)); }
            }
            public byte CA
            {
                get { return (byte)((data >> 4) & 0x1); }
                set { data = (byte)((data & 0xEF) | ((value & 0x01) << 4)); }
            }
            public byte CS
            {
                get { return (byte)((data >> 5) & 0x07); }      //this value must be 2
                set { data = (byte)((data & 0x1F) | ((value & 0x07) << 5)); }
            }
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TSdoCtl_UpldIniRes                     // byte SdoCtl : init. SDO upload response
        {
            byte data;

            public byte SI
            {
                get { return (byte)(data & 0x01); }
                set { data = (byte)((data & 0xFE) | (value & 0x01)); }
            }
            public byte E
            {
                get { return (byte)((data >> 1) & 0x01); }
                set { data = (byte)((data & 0xFD) | ((value & 0x01) << 1)); }
            }
            public byte Size
            {
                get { return (byte)((data >> 2) & 0x03); }
                set { data = (byte)((data & 0xF3) | ((value & 0x03) << 2)); }
            }
            public byte CA
            {
                get { return (byte)((data >> 4) & 0x1); }
                set { data = (byte)((data & 0xEF) | ((value & 0x01) << 4)); }
            }
            public byte CCS
            {
                get { return (byte)((data >> 5) & 0x07); }      //this value must be 2
                set { data = (byte)((data & 0x1F) | ((value & 0x07) << 5)); }
            }
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TSdoCtl_DnldRes                        // byte SdoCtl : SDO download response
        {
            byte data;

            public byte Resv
            {
                get { return (byte)(data & 0x0F); }
                set { data = (byte)((data & 0xF0) | (value & 0x0F)); }
            }
            public byte CA
            {
                get { return (byte)((data >> 4) & 0x1); }
                set { data = (byte)((data & 0xEF) | ((value & 0x01) << 4)); }
            }
            public byte SCS
            {
                get { return (byte)((data >> 5) & 0x07); }      //this value must be 3
                set { data = (byte)((data & 0x1F) | ((value & 0x07) << 5)); }
            }
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TSdoCtl_UpldSegReq                     // byte SdoCtl : SDO upload segment
        {
            byte data;

            public byte Resv
            {
                get { return (byte)(data & 0x0F); }
                set { data = (byte)((data & 0xF0) | (value & 0x0F)); }
            }
            public byte Toggle
            {
                get { return (byte)((data >> 4) & 0x01); }
                set { data = (byte)((data & 0xEF) | ((value & 0x01) << 4)); }
            }
            public byte CS
            {
                get { return (byte)((data >> 5) & 0x07); }      //this value must be 3
                set { data = (byte)((data & 0x1F) | ((value & 0x07) << 5)); }
            }
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TSdoCtl_UpldSegRes                     // byte SdoCtl : SDO upload segment response
        {
            byte data;

            public byte Last
            {
                get { return (byte)(data & 0x01); }
                set { data = (byte)((data & 0xFE) | (value & 0x01)); }
            }
            public byte SegSize
            {
                get { return (byte)((data >> 1) & 0x07); }
                set { data = (byte)((data & 0xF1) | ((value & 0x07) << 1)); }
            }
            public byte Toggle
            {
                get { return (byte)((data >> 4) & 0x01); }
                set { data = (byte)((data & 0xEF) | ((value & 0x01) << 4)); }
            }
            public byte CS
            {
                get { return (byte)((data >> 5) & 0x07); }      //this value must be 0
                set { data = (byte)((data & 0x1F) | ((value & 0x07) << 5)); }
            }
        }

        #endregion
        #region Structs - CoeSdoHeader

        /// <summary>
        /// Working form of one SDO header (control byte, little-endian index, subindex). The index
        /// array is not allocated by default, so callers must set index to a 2-byte array before
        /// MemReset or any init method writes to it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TCoeSdoHeader
        {
            public byte sdoCtl;     // CCS or SCS
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] index;    // Access to specific object by 2bytes index
            public byte subIdx;
        }

        #endregion

        #region DataGram frames

        /// <summary>
        /// Marshalled size is 6 + 2 + 1 + 2 + 1 + 4 + 128 = 144 bytes. Any buffer passed to the
        /// encode and decode methods must hold at least that many bytes, because PtrToStructure
        /// reads the full layout. Data starts at offset 12 and E_Data at offset 16.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TMboxDgrm_CoeCommon
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public byte[] MbxHead;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] CoeHead;

            public byte SdoCtl;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] Index;
            public byte SubIdx;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Data;

            // In case of expedited transfer
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
            public byte[] E_Data;
        }

        /// <summary>
        /// Marshalled size is 6 + 2 + 4 + 384 = 396 bytes. This is the SDO Information variant,
        /// with a 4-byte SDOIHeader in place of the standard SDO fields.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TMboxDgrm_CoeSDOInfo
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public byte[] MbxHead;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] CoeHead;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] SDOIHeader;

            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 384)]
            public byte[] SDOIData;
        }

        #endregion
        #endregion

        #region Meccesors of SdoCtl

        /// <summary>
        /// Bit readers for a raw sdoCtl value. SI and LAST read the same bit 0, CA and T the same
        /// bit 4, and SEGS (bits 1-3) overlaps E and SIZE. The caller must choose the reader that
        /// matches the command specifier.
        /// </summary>
        private Func<int, int> SDOC_GET_SI = (SdoCtl) => SdoCtl & 0x01;
        private Func<int, int> SDOC_GET_LAST = (SdoCtl) => SdoCtl & 0x01;
        private Func<int, int> SDOC_GET_E = (SdoCtl) => (SdoCtl >> 1) & 0x01;
        private Func<int, int> SDOC_GET_SIZE = (SdoCtl) => (SdoCtl >> 2) & 0x03;
        private Func<int, int> SDOC_GET_SEGS = (SdoCtl) => (SdoCtl >> 1) & 0x07;
        private Func<int, int> SDOC_GET_CA = (SdoCtl) => (SdoCtl >> 4) & 0x01;
        private Func<int, int> SDOC_GET_T = (SdoCtl) => (SdoCtl >> 4) & 0x01;
        private Func<int, int> SDOC_GET_CS = (SdoCtl) => (SdoCtl >> 5) & 0x07;

        /// <summary>
        /// The header is passed by ref so each lambda modifies the caller's struct in place; a
        /// by-value parameter would change only a copy.
        /// </summary>
        delegate void SdoCtlSetter(ref TCoeSdoHeader header, int d);
        /// <summary>
        /// Every setter clears only its own bits and masks d to the field width, so calls can be
        /// made in any order without disturbing other fields.
        /// </summary>
        private SdoCtlSetter SDOC_SET_SI = (ref TCoeSdoHeader header, int d) => header.sdoCtl = (byte)((header.sdoCtl & 0xFE) | (d & 0x01));
        private SdoCtlSetter SDOC_SET_LAST = (ref TCoeSdoHeader header, int d) => header.sdoCtl = (byte)((header.sdoCtl & 0xFE) | (d & 0x01));
        private SdoCtlSetter SDOC_SET_E = (ref TCoeSdoHeader header, int d) => header.sdoCtl = (byte)((header.sdoCtl & 0xFD) | ((d & 0x01) << 1));
        private SdoCtlSetter SDOC_SET_SIZE = (ref TCoeSdoHeader header, int d) => header.sdoCtl = (byte)((header.sdoCtl & 0XF3) | ((d & 0x03) << 2));
        private SdoCtlSetter SDOC_SET_SEGS = (ref TCoeSdoHeader header, int d) => header.sdoCtl = (byte)((header.sdoCtl & 0xF1) | ((d & 0x7) << 1));
        private SdoCtlSetter SDOC_SET_CA = (ref TCoeSdoHeader header, int d) => header.sdoCtl = (byte)((header.sdoCtl & 0xEF) | ((d & 0x01) << 4));
        private SdoCtlSetter SDOC_SET_T = (ref TCoeSdoHeader header, int d) => header.sdoCtl = (byte)((header.sdoCtl & 0xEF) | ((d & 0x01) << 4));
        private SdoCtlSetter SDOC_SET_CS = (ref TCoeSdoHeader header, int d) => header.sdoCtl = (byte)((header.sdoCtl & 0x1F) | ((d & 0x7) << 5));

        #endregion

        #region Functions

        /// <summary>
        /// Zeroes the control byte, both index bytes and subIdx. Writing index[0] on an unallocated
        /// array throws, so the array must exist first.
        /// </summary>
        void MemReset(ref TCoeSdoHeader sdoHead)
        {
            sdoHead.index[0] = 0;
            sdoHead.index[1] = 0;
            sdoHead.sdoCtl = 0;
            sdoHead.subIdx = 0;
        }

        /// <summary>
        /// Builds an initiate-download header. With isComptAccess set, CS 1 gives 0x20 and CA adds
        /// 0x10, so sdoCtl is 0x30. The index is split low byte first: 0x1234 becomes index[0] =
        /// 0x34 and index[1] = 0x12.
        /// </summary>
        void coeInitSdoHeader_DnldIni(ref TCoeSdoHeader sdoHead, bool isComptAccess, ushort index, byte subIdx)
        {
            MemReset(ref sdoHead);

            SDOC_SET_CS(ref sdoHead, CCS_DNLD_INI_REQ);
            SDOC_SET_CA(ref sdoHead, isComptAccess ? 1 : 0);

            sdoHead.index[0] = (byte)(index & (0xFF));
            sdoHead.index[1] = (byte)((index >> 8) & (0xFF));
            sdoHead.subIdx = subIdx;
        }

        /// <summary>
        /// Builds a download-segment control byte with CS 0. Last in bit 0 and toggle in bit 4 give
        /// 0x11 when both are true.
        /// </summary>
        void coeInitSdoHeader_DnldSeg(ref TCoeSdoHeader sdoHead, bool isLast, bool toggle, ushort index, byte subIdx)
        {
            MemReset(ref sdoHead);
            SDOC_SET_CS(ref sdoHead, CCS_DNLD_SEG_REQ);
            SDOC_SET_LAST(ref sdoHead, isLast ? 1 : 0);
            SDOC_SET_T(ref sdoHead, toggle ? 1 : 0);
        }

        /// <summary>
        /// Builds an initiate-upload header. CS 2 yields 0x40, or 0x50 with complete access, and
        /// the index is stored little-endian as in coeInitSdoHeader_DnldIni.
        /// </summary>
        void coeInitSdoHeader_UpldIni(ref TCoeSdoHeader sdoHead, bool isComptAccess, ushort index, byte subIdx)
        {
            MemReset(ref sdoHead);

            SDOC_SET_CS(ref sdoHead, CCS_UPLD_INI_REQ);
            SDOC_SET_CA(ref sdoHead, isComptAccess ? 1 : 0);

            sdoHead.index[0] = (byte)(index & (0xFF));
            sdoHead.index[1] = (byte)((index >> 8) & (0xFF));
            sdoHead.subIdx = subIdx;
        }

        /// <summary>
        /// Only the CS bits (set to 3, i.e. 0x60) and the toggle bit (0x10) are rewritten. The
        /// index, subIdx and the low four bits of sdoCtl keep whatever the header already held. A
        /// toggle of 1 on a zeroed header gives 0x70.
        /// </summary>
        void coeInitSdoHeader_UpldSeg(ref TCoeSdoHeader sdoHead, bool toggle, ushort index, byte subIdx)
        {
            SDOC_SET_CS(ref sdoHead, CCS_UPLD_SEG_REQ);
            SDOC_SET_T(ref sdoHead, toggle ? 1 : 0);
        }

        /// <summary>
        /// Serializes an upload request into pDestBuf and returns 0. The buffer is read into a
        /// managed copy first and written back at the end, so bytes this method does not set, such
        /// as Data and E_Data, keep their previous contents.
        /// </summary>
        int coeSDO_Encode_UpldReq(ref TCoeSdoHeader sdoHead, IntPtr pDestBuf, ushort seqIdx)
        {
            TMbxHead mbxHead = new TMbxHead();
            TCoeHead head = new TCoeHead();

            byte SdoCS;

            TMboxDgrm_CoeCommon pDest = new TMboxDgrm_CoeCommon();
            pDest = (TMboxDgrm_CoeCommon)Marshal.PtrToStructure(pDestBuf, typeof(TMboxDgrm_CoeCommon));

            head.Number = 0;                // for future using
            head.Type = COE_CMDTYPE_SDOREQ;   // not SDOINFO
            pDest.CoeHead[0] = (byte)head.Number;
            // Hand-packs the CoE word little-endian: byte 0 is the low 8 bits of Number, byte 1
            // holds Number bit 8 and Type in the upper nibble. Type 2 gives 0x20.
            pDest.CoeHead[1] = (byte)((head.Number >> 8) | (head.Type << 4));

            pDest.SdoCtl = sdoHead.sdoCtl;

            // The command specifier is read from the copied control byte and decides whether
            // addressing fields are written.
            SdoCS = (byte)SDOC_GET_CS(pDest.SdoCtl);

            // Only an initiate upload carries index and subindex here. For a segment request,
            // Index and SubIdx stay as they were in the buffer.
            if (SdoCS == CCS_UPLD_INI_REQ)
            {
                pDest.Index[0] = sdoHead.index[0];
                pDest.Index[1] = sdoHead.index[1];
                pDest.SubIdx = sdoHead.subIdx;
            }

            // 10 covers the CoE header plus the 8-byte SDO part, the length of a standard upload
            // request after the mailbox header.
            mbxHead.Len = SIZE_DGRAM_HEADER;    // Total size of additional ADS command     from coeHead to coeData
            mbxHead.Type = MBX_TYPE_CoE;
            // Cntr keeps only the low 4 bits of seqIdx, so sequence index 17 is sent as 1.
            mbxHead.Cntr = seqIdx;

            // Each 16-bit mailbox field is written low byte first. Add is never set here, so its
            // two bytes are 0.
            pDest.MbxHead[0] = (byte)(mbxHead.Len & 0xFF);
            pDest.MbxHead[1] = (byte)((mbxHead.Len >> 8) & 0xFF);
            pDest.MbxHead[2] = (byte)(mbxHead.Add & 0xFF);
            pDest.MbxHead[3] = (byte)((mbxHead.Add >> 8) & 0xFF);
            pDest.MbxHead[4] = (byte)(mbxHead.data & 0xFF);
            pDest.MbxHead[5] = (byte)((mbxHead.data >> 8) & 0xFF);

            // fDeleteOld is false, so the unmanaged memory is simply overwritten with the
            // marshalled struct, including the byte arrays.
            Marshal.StructureToPtr(pDest, pDestBuf, false);
            return 0;
        }

        /// <summary>
        /// Parses an upload response in pSrcFrmBuf against the request header. It returns a pointer
        /// to the start of the payload inside pSrcFrmBuf, or IntPtr.Zero if the response is
        /// rejected. pFragSize and, for segmented initiation, pComptSize are set only on success
        /// paths.
        /// </summary>
        IntPtr coeSDO_Decode_UpldRes(IntPtr pSrcFrmBuf,
                                     ref TCoeSdoHeader pSdoHead_Req, ref TCoeSdoHeader pSdoHead_Res,
                                     ref uint pComptSize, ref ushort pFragSize)
        {
            byte cmdSpec;
            TMboxDgrm_CoeCommon noExpdDgrm = new TMboxDgrm_CoeCommon();
            noExpdDgrm = (TMboxDgrm_CoeCommon)Marshal.PtrToStructure(pSrcFrmBuf, typeof(TMboxDgrm_CoeCommon));

            cmdSpec = (byte)SDOC_GET_CS(noExpdDgrm.SdoCtl);

            // The received header is copied into pSdoHead_Res before any check. A rejected
            // response, such as an abort, still leaves its control byte, index and subindex there
            // for the caller.
            pSdoHead_Res.sdoCtl = noExpdDgrm.SdoCtl;    //SdoCtl
            pSdoHead_Res.index[0] = noExpdDgrm.Index[0];    //index
            pSdoHead_Res.index[1] = noExpdDgrm.Index[1];
            pSdoHead_Res.subIdx = noExpdDgrm.SubIdx;    //subIdx

            byte requestCmdSpec = (byte)SDOC_GET_CS(pSdoHead_Req.sdoCtl);

            // case for Expedited : catch error and premature abortion ///////////////////////////
            if (requestCmdSpec == CCS_UPLD_INI_REQ && cmdSpec != SCS_UPLD_INI_RES)
            {
                // An initiate-upload request answered by anything other than SCS 2, for instance
                // an abort with SCS 4, is rejected here.
                return IntPtr.Zero;
            }
            else if (requestCmdSpec == CCS_UPLD_SEG_REQ && cmdSpec != SCS_UPLD_SEG_RES)
            {
                // Likewise an upload-segment request must be answered with SCS 0; any other
                // specifier returns IntPtr.Zero.
                return IntPtr.Zero;
            }
            else
            {
                // case for Segmented : catch error and premature abortion of next frame //////////
                if (cmdSpec == SCS_UPLD_SEG_RES)
                {
                    // Segment responses must echo the toggle bit of the request. A response toggle
                    // of 0 to a request toggle of 1 is rejected, which catches repeated or skipped
                    // segments.
                    bool T_req = (SDOC_GET_T(pSdoHead_Req.sdoCtl) == 1);
                    bool T_cmd = (SDOC_GET_T(noExpdDgrm.SdoCtl) == 1);
                    if (T_req != T_cmd)
                    {
                        return IntPtr.Zero;
                    }
                }
                else
                {
                    // Non-segment responses must echo the requested index and subindex exactly;
                    // one differing byte rejects the frame.
                    if (noExpdDgrm.Index[0] != pSdoHead_Req.index[0] ||
                        noExpdDgrm.Index[1] != pSdoHead_Req.index[1] ||
                        noExpdDgrm.SubIdx != pSdoHead_Req.subIdx)
                    {
                        return IntPtr.Zero;
                    }
                }

                // An initiate response is either expedited (E = 1, data in the 4-byte Data field)
                // or the start of a segmented transfer (E = 0, Data holds the total size).
                if (cmdSpec == SCS_UPLD_INI_RES)
                {
                    bool isE = SDOC_GET_E(noExpdDgrm.SdoCtl) == 1;
                    ushort mbxHead0;

                    if (isE)
                    {
                        // Expedited size is 4 minus the SIZE field. SIZE 2 means 2 valid bytes,
                        // and SIZE 0 means all 4.
                        pFragSize = (ushort)(4 - SDOC_GET_SIZE(noExpdDgrm.SdoCtl));

                        IntPtr cmd = pSrcFrmBuf;
                        // 6 + 2 + 4 = 12 bytes: mailbox, CoE and the 4 SDO header bytes, landing
                        // on the Data field.
                        cmd += SIZE_MBX_HEADER + SIZE_COE_HEADER + SIZE_SDOINFO_HEADER;     // mailbox + CoE + sdoCtl + index(2) + subidx

                        return cmd;
                    }
                    else // Segmented SDO
                    {
                        {   // get complete size of SDO
                            // Total size is read little-endian from Data: bytes 0x00, 0x01, 0x00,
                            // 0x00 give 256.
                            pComptSize = 0;
                            pComptSize += noExpdDgrm.Data[0];
                            pComptSize += (uint)(noExpdDgrm.Data[1] << 8);
                            pComptSize += (uint)(noExpdDgrm.Data[2] << 16);
                            pComptSize += (uint)(noExpdDgrm.Data[3] << 24);
                        }

                        {   // store Size of current SDO frame
                            // Rebuilds the mailbox Len from its two bytes. With a length of 138,
                            // 138 - 10 gives a fragment size of 128.
                            mbxHead0 = (ushort)(noExpdDgrm.MbxHead[0] + (noExpdDgrm.MbxHead[1] << 8));
                            pFragSize = (ushort)(mbxHead0 - SIZE_DGRAM_HEADER);
                        }

                        {
                            IntPtr cmd = pSrcFrmBuf;
                            // 2 + 4 + 4 + 6 = 16 bytes, which is the offset of E_Data, skipping
                            // the size word that was just read.
                            cmd += SIZE_COE_HEADER + SIZE_SDOINFO_HEADER + 4;     // 4bytes = sdoCtl + index(2) + subidx, 4bytes = complete size
                            cmd += SIZE_MBX_HEADER; // for E/S

                            return cmd;
                        }
                    }
                }
                else if (cmdSpec == SCS_UPLD_SEG_RES)
                {
                    {
                        // Segment responses take their fragment size from the mailbox length; the
                        // 10-byte minimum needs the control byte instead.
                        ushort mbxHead0 = (ushort)(noExpdDgrm.MbxHead[0] + (noExpdDgrm.MbxHead[1] << 8));

                        // A length of exactly 10 is the minimal segment frame with a 7-byte data
                        // field. SEGS then counts unused bytes, so SEGS 4 leaves 7 - 4 = 3 valid
                        // bytes.
                        if (mbxHead0 == SIZE_DGRAM_HEADER)
                        {
                            // Last frame size can be determined by Seg_Last bit
                            pFragSize = (ushort)(7 - SDOC_GET_SEGS(noExpdDgrm.SdoCtl));
                        }
                        else
                        {
                            // Larger mailboxes take their fragment size from the length instead,
                            // e.g. Len 74 gives 64.
                            pFragSize = (ushort)(mbxHead0 - SIZE_DGRAM_HEADER);
                        }
                    }

                    {
                        IntPtr cmd = pSrcFrmBuf;
                        // 6 + 2 + 1 = 9 bytes. Segment data follows the control byte directly
                        // because a segment response carries no index or subindex.
                        cmd += SIZE_MBX_HEADER + SIZE_COE_HEADER + 1;     // mailbox + CoE + sdoCtl
                        return cmd;
                    }
                }
                else
                {
                    // Reached for any other server specifier on a request that passed the checks
                    // above.
                    return IntPtr.Zero;
                }
            }
        }

        /// <summary>
        /// Reports the mailbox-full flag of a sync manager as 0 or 1, taken from bit 3 of the
        /// status value.
        /// </summary>
        int IsMbxFull(int NetId, int SlvIdx, int MbxSmIdx, ref int pErrCode)
        {
            int pSMStatus = 0;

            // Status registers start at 0x0805 and repeat every SIZE_REG_SPACE_OF_SM bytes: SM
            // index 1 gives 0x0805 + 8 = 0x080D.
            int ADPFSM = 0x0805 + (MbxSmIdx * SIZE_REG_SPACE_OF_SM);

            // Shifting right by 3 and masking with 1 isolates bit 3; a status of 0x08 returns 1
            // and 0x00 returns 0.
            return ((pSMStatus >> 3) & 1);
        }

        #endregion
    }
}
#endregion
