/*
 * Drives the EtherCAT slave services of EtherCAT_ref and SwEtherCAT_ref on boards loaded by
 * Boards.Load, and checks that each written value comes back unchanged. Written values are drawn
 * from Environment.TickCount, so a read that returns zeros or data from an earlier run is likely
 * to differ. Most services come in two forms, by slave index (the _A variants) and by physical
 * station address. Tests write through one form and read through the other, showing that both
 * reach the same slave. The error code e is shared across a test's calls and checked after them.
 * Later tests cover the PDO buffers of a slave axis, device version data, and a version comparison
 * run by a separately compiled program.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using ElvaVia.EtherCAT;
using ElvaVia.EtherCAT.Slave;
using Xunit;

namespace ElvaVia.Tests
{
    /// <summary>EtherCAT slave services (SDO, EEPROM, registers, PDO) and device information on the stand-in boards.</summary>
    public class EtherCatServiceTests
    {
        const ushort ServoAddr = 0x1001, IoAddr = 0x1002;     // slaves 0 and 1 of network 0 (stubs/ecat.c)

        [Fact]
        public void Sdo_WrittenByIndex_AndByAddress_ReadsBack()
        {
            // The EtherCAT board's ID serves as the network number for the slave calls.
            int net = Boards.Load(DevType.EtherCAT).ID, e = 0;
            // The mask keeps i in 0 to 65535, so i / 4f is exact in a float and the float
            // comparison below can be exact. For example, a TickCount ending in 0x12345 gives i =
            // 0x2345.
            int i = Environment.TickCount & 0xFFFF, ri = 0;
            // l carries i in its upper 32 bits and 7 in its lower ones, so an 8-byte transfer that
            // lost either half would differ. With i = 5, l is 0x500000007.
            long l = (long)i << 32 | 7, rl = 0;
            float f = i / 4f, rf = 0;
            byte[] a = { 1, 2, (byte)i, 4 }, ra = new byte[4];

            // Subindexes 1 to 4 of object 0x2000 on slave 0 each hold a different type, so mixing
            // up the types would show in the read-back.
            EtherCAT_ref.ecSlv_WriteCoeSdo_A(net, 0, 0x2000, 1, 0, 4, ref i, ref e);
            EtherCAT_ref.ecSlv_WriteCoeSdo_A_L(net, 0, 0x2000, 2, 0, 8, ref l, ref e);
            EtherCAT_ref.ecSlv_WriteCoeSdo_A_Float(net, 0, 0x2000, 3, 0, 4, ref f, ref e);
            EtherCAT_ref.ecSlv_WriteCoeSdo_A_Array(net, 0, 0x2000, 4, 0, 4, a, ref e);
            EtherCAT_ref.ecSlv_ReadCoeSdo_A(net, 0, 0x2000, 1, 0, 4, ref ri, ref e);
            EtherCAT_ref.ecSlv_ReadCoeSdo_A_L(net, 0, 0x2000, 2, 0, 8, ref rl, ref e);
            EtherCAT_ref.ecSlv_ReadCoeSdo_A_Float(net, 0, 0x2000, 3, 0, 4, ref rf, ref e);
            EtherCAT_ref.ecSlv_ReadCoeSdo_A_Array(net, 0, 0x2000, 4, 0, 4, ra, ref e);
            Assert.Equal(0, e);
            Assert.Equal((i, l, f), (ri, rl, rf));
            Assert.Equal(a, ra);

            // by physical address: the I/O slave's dictionary, read back through its address and its index
            int j = i + 1, rj = 0, rjIdx = 0;
            float g = f + 1, rg = 0;
            byte[] b = { 9, (byte)i }, rb = new byte[2];
            EtherCAT_ref.ecSlv_WriteCoeSdo(net, IoAddr, 0x2100, 1, 0, 4, ref j, ref e);
            EtherCAT_ref.ecSlv_WriteCoeSdo_Float(net, IoAddr, 0x2100, 2, 0, 4, ref g, ref e);
            EtherCAT_ref.ecSlv_WriteCoeSdo_Array(net, IoAddr, 0x2100, 3, 0, 2, b, ref e);
            EtherCAT_ref.ecSlv_ReadCoeSdo(net, IoAddr, 0x2100, 1, 0, 4, ref rj, ref e);
            EtherCAT_ref.ecSlv_ReadCoeSdo_Float(net, IoAddr, 0x2100, 2, 0, 4, ref rg, ref e);
            EtherCAT_ref.ecSlv_ReadCoeSdo_Array(net, IoAddr, 0x2100, 3, 0, 2, rb, ref e);
            // Subindex 1 is read again by slave index 1, which shows that IoAddr and index 1 name
            // the same dictionary.
            EtherCAT_ref.ecSlv_ReadCoeSdo_A(net, 1, 0x2100, 1, 0, 4, ref rjIdx, ref e);
            Assert.Equal(0, e);
            Assert.Equal((j, g, j), (rj, rg, rjIdx));
            Assert.Equal(b, rb);
        }

        [Fact]
        public void Eeprom_WrittenByIndex_ReadsBackByAddress()
        {
            int net = Boards.Load(DevType.EtherCAT).ID, e = 0;
            int v = Environment.TickCount & 0x7FFF, r = 0, r2 = 0;
            // Word 0x40 is written by slave index 0 and read at ServoAddr. Word 0x41 goes the
            // other way, so both directions are checked.
            EtherCAT_ref.ecSlv_WriteEEPR_A(net, 0, 0x40, 2, ref v, ref e);
            EtherCAT_ref.ecSlv_ReadEEPR(net, ServoAddr, 0x40, 2, ref r, ref e);
            int w = v + 1;
            EtherCAT_ref.ecSlv_WriteEEPR(net, ServoAddr, 0x41, 2, ref w, ref e);
            EtherCAT_ref.ecSlv_ReadEEPR_A(net, 0, 0x41, 2, ref r2, ref e);
            Assert.Equal(0, e);
            Assert.Equal((v, w), (r, r2));
        }

        [Fact]
        public void Register_WrittenByIndex_ReadsBackByAddress()
        {
            int net = Boards.Load(DevType.EtherCAT).ID, e = 0;
            int v = Environment.TickCount & 0xFFFF, r = 0, r2 = 0, station = 0;
            // Register 0x0F80 of slave 1 is written by index and read at IoAddr. Register 0x0F82
            // is written at IoAddr and read by index.
            EtherCAT_ref.ecSlv_WriteReg_A(net, 1, 0x0F80, 2, ref v, ref e);
            EtherCAT_ref.ecSlv_ReadReg(net, IoAddr, 0x0F80, 2, ref r, ref e);
            // w differs from v in its low byte, so the second register cannot pass by holding the
            // first value.
            int w = v ^ 0xFF;
            EtherCAT_ref.ecSlv_WriteReg(net, IoAddr, 0x0F82, 2, ref w, ref e);
            EtherCAT_ref.ecSlv_ReadReg_A(net, 1, 0x0F82, 2, ref r2, ref e);
            EtherCAT_ref.ecSlv_ReadReg_A(net, 1, 0x0010, 2, ref station, ref e);     // ESC station address register
            Assert.Equal(0, e);
            // station must equal IoAddr, which ties slave index 1 to that address through the
            // slave's own register.
            Assert.Equal((v, w, (int)IoAddr), (r, r2, station));
        }

        [Fact]
        public void SoftEtherCat_SdoEepromRegister_ReadBack()
        {
            int net = Boards.Load(DevType.Soft_EtherCAT).ID, e = 0;
            int v = Environment.TickCount & 0xFFFF, sdo = 0, eep = 0, reg = 0;
            // Unlike the EtherCAT_ref results, which are ignored, the soft stack's SDO write
            // result is kept and must be 1. Slave indexes 1 and 2 are used here.
            int written = SwEtherCAT_ref.ecSlv_WriteCoeSdo_A(net, 1, 0x2000, 1, 0, 4, ref v, ref e);
            SwEtherCAT_ref.ecSlv_ReadCoeSdo_A(net, 1, 0x2000, 1, 0, 4, ref sdo, ref e);
            SwEtherCAT_ref.ecSlv_WriteEEPR_A(net, 2, 0x40, 2, ref v, ref e);
            SwEtherCAT_ref.ecSlv_ReadEEPR_A(net, 2, 0x40, 2, ref eep, ref e);
            SwEtherCAT_ref.ecSlv_WriteReg_A(net, 2, 0x0F80, 2, ref v, ref e);
            SwEtherCAT_ref.ecSlv_ReadReg_A(net, 2, 0x0F80, 2, ref reg, ref e);
            Assert.Equal(0, e);
            Assert.Equal((1, v, v, v), (written, sdo, eep, reg));
        }

        [Fact]
        public void Pdo_OutReachesTheSlaveBuffer_InIsReadFromIt()
        {
            Boards.Load(DevType.EtherCAT);
            // the second network's CMC step controller: its axes are PDO slave axes; the last one sits at an offset in the buffers
            Info_Dev dev = ZalmeRex.Devices.First(d => d.HasMotion && d.Motion[0].info.isSlave);
            Info_Axis axis = dev.Motion[dev.Motion.AxisCount - 1];
            Assert.Equal(Item.ServoType.CMC, axis.info.servoType);
            int net = dev.ID, e = 0;
            // Adds one OutPDO size for each earlier axis on the same slave to the slave's buffer
            // address. For example, IndexOnSlave 2 lands two structures in.
            IntPtr outBuf = EtherCAT.SafeNativeMethods.ecSlv_OutPDO_GetBufPtr(net, axis.info.physAddr, 0, ref e) + Marshal.SizeOf(typeof(CMC.OutPDO)) * axis.IndexOnSlave;
            IntPtr inBuf = EtherCAT.SafeNativeMethods.ecSlv_InPDO_GetBufPtr(net, axis.info.physAddr, 0, ref e) + Marshal.SizeOf(typeof(CMC.InPDO)) * axis.IndexOnSlave;

            int target = Environment.TickCount & 0xFFFFF;
            axis.outPDO.Target_Position = target;
            axis.WriteOutPDO();
            // The raw buffer is read rather than the axis fields, so this shows the data reached
            // the slave side.
            var sent = (CMC.OutPDO)Marshal.PtrToStructure(outBuf, typeof(CMC.OutPDO));
            Assert.Equal((6, 1, target), (sent.Control_Word, sent.Modes_of_Operation, sent.Target_Position));   // servo on, mode set at load

            // the slave answers in its input PDO
            Marshal.StructureToPtr(new CMC.InPDO { Status_Word = 0x237, Position_Actual_Value = target - 3 }, inBuf, false);
            // ReadInPDO copies the buffer into inPDO, so the values placed in it just above must
            // appear there.
            axis.ReadInPDO();
            Assert.Equal((0x237, target - 3), ((int)axis.inPDO.Status_Word, (int)axis.inPDO.Position_Actual_Value));
        }

        [Fact]
        public void EtherCat_DeviceInformation_FromTheSdk()
        {
            Info_Dev dev = Boards.Load(DevType.EtherCAT);
            // BLEND is set beforehand, so the NONE check below shows that GetVersion recomputes
            // supportedFunction.
            dev.supportedFunction = SupportedFunction.BLEND;
            Assert.Equal(0, dev.GetVersion());
            Assert.Equal(("1.90.0.0", 1900000, "OK", "OK"), (dev.ver_Fw, dev.curVer_FW, dev.comp_Fw_Lib, dev.comp_Fw_Drv));
            // no SDK file here, so the library version is 0 and no firmware function is enabled
            Assert.Equal(SupportedFunction.NONE, dev.supportedFunction);
            // The 16 DI and 16 DO channels match the di16 and do16 lists of the first EtherCAT
            // device.
            Assert.Equal((16, 16), (dev.DiChCount, dev.DoChCount));
        }

        /// <summary>
        /// GetVersion compares with Data\VersionCompability\&lt;family&gt;.csv in Application.StartupPath, the folder of the
        /// program that runs. Under dotnet test that is the SDK's test host, so a small user program runs it from its own folder.
        /// </summary>
        [Fact]
        public void GetVersion_ComparesWithTheVersionList_FromTheProgramFolder()
        {
            // The test's own output folder supplies the .so libraries and the version lists.
            string here = Path.GetDirectoryName(typeof(ZalmeRex).Assembly.Location);
            string dir = Path.Combine(Path.GetTempPath(), "ElvaVia-version-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "Data", "VersionCompability"));
            try
            {
                // The libraries and ElvaVia.dll are copied next to P.exe, so the program loads
                // them from its own folder.
                foreach (string f in Directory.GetFiles(here, "*.so").Append(typeof(ZalmeRex).Assembly.Location))
                    File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
                foreach (string f in Directory.GetFiles(Path.Combine(here, "Data", "VersionCompability")))
                    File.Copy(f, Path.Combine(dir, "Data", "VersionCompability", Path.GetFileName(f)));

                // RTEX reports firmware 1.0.0.0, listed in RTEX.csv; PCI_Pulse's and the LX101's driver version (none here) is not in their list
                string program = @"using System; using System.Collections.Generic; using ElvaVia;
                    class P { static void Main() {
                        ZalmeRex.installedDevList = new List<string[]> { new[] { ""A5205032"", ""WELREDEX-LX520"", ""RTEX"" }, new[] { ""A5045032"", ""WELREDEX-LX504"", ""PCI_Pulse"" }, new[] { ""A1015032"", ""WELREDEX-LX101"", ""DAQ_LX"" } };
                        ZalmeRex.DeviceLoad();
                        foreach (Info_Dev d in ZalmeRex.Devices) Console.WriteLine(d.DeviceType + ""|"" + d.ver_Fw + ""|"" + d.comp_Fw_Drv + ""|"" + d.comp_Drv_Lib);
                    } }";
                // The program is compiled against System.dll and the copied ElvaVia.dll, and P.exe
                // is written into dir beside them.
                var options = new CompilerParameters(new[] { "System.dll", Path.Combine(dir, "ElvaVia.dll") }, Path.Combine(dir, "P.exe")) { GenerateExecutable = true };
                CompilerResults built = CodeDomProvider.CreateProvider("CSharp").CompileAssemblyFromSource(options, program);
                Assert.False(built.Errors.HasErrors, string.Join("\n", built.Errors.Cast<CompilerError>()));

                // Standard output is redirected so that each printed device can be matched as a
                // line.
                var start = new ProcessStartInfo("mono", "P.exe") { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardOutput = true };
                // MONO_IOMAP=all makes Mono accept backslashes and ignore case in paths, so
                // Data\VersionCompability resolves on Linux.
                start.EnvironmentVariables["MONO_IOMAP"] = "all";
                string[] lines;
                using (Process run = Process.Start(start))
                {
                    // Output is read to the end before WaitForExit, so a full pipe cannot block
                    // the child process.
                    lines = run.StandardOutput.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    run.WaitForExit();
                }
                // Each line is type|ver_Fw|comp_Fw_Drv|comp_Drv_Lib. PCI_Pulse and DAQ_LX1 report
                // no firmware version and UNKNOWN library compatibility.
                Assert.Contains("RTEX|1.0.0.0|Driver version is lower than the Firmware|Not compared", lines);
                Assert.Contains("PCI_Pulse||Not compared|UNKNOWN", lines);
                Assert.Contains("DAQ_LX1||Not compared|UNKNOWN", lines);   // DAQ_LX.csv is read like DAQ_SD.csv
            }
            finally { Directory.Delete(dir, true); }
        }
    }
}
