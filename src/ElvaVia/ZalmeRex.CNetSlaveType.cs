/*
 * Maps the 6-bit C-Net slave type code extracted by DeviceLoad_CNet to a display name, which that
 * loader matches in its switch to choose DI, DO, DIO or analog handling.
 */
using ElvaVia.IO;
using System;
using System.Collections.Generic;
using ElvaVia.CNet;

namespace ElvaVia
{
    public class CNetSlaveType
    {
        public static CNetSlaveType T
        {
            get
            {
                return instance.Value;
            }
        }
        public CNetSlaveType() { }
        private static readonly Lazy<CNetSlaveType> instance = new Lazy<CNetSlaveType>(() => new CNetSlaveType());
        /// <summary>
        /// These strings must equal the loader's case labels exactly, or the slave gets no channel
        /// entry.
        /// </summary>
        Dictionary<int, string> dic = new Dictionary<int, string>()
        {
            { 0 , "00-32 (DO)"},
            { 1 , "08-08 (DIO)" },
            { 2 , "16-16 (DIO)" },
            { 3 , "16-00 (DI)" },
            { 4 , "32-00 (DI)" },
            { 5 , "00-16 (DO)" },
            { 6 , "00-24 (DO)" },
            { 11 , "DEV_DATA" },
            { 17 , "AI08A" },
            { 24 , "AO04V" },
            { 32 , "AIRTD" },
            { 33 , "AITC" },
            { 46 , "SC04_I232" },
            { 47 , "SC04_I485" },
        };

        /// <summary>
        /// Throws KeyNotFoundException for codes absent from the table.
        /// </summary>
        public string this[int keyCode] { get { return dic[keyCode]; } }
    }

    public static partial class ZalmeRex
    {

    }
}
