/*
 * Turns an EtherCAT AL status code into three readable strings held in an AlStatusErrorInfo
 * record. GetError creates the record with the code, and a switch then fills meaning, description
 * and solution for each code it knows. Any other value goes to the default branch, so the caller
 * gets a filled object and never null. Nothing is shared between calls: each call builds a new
 * record, so a caller can keep or edit the result without affecting later lookups.
 */
namespace ElvaVia.EtherCAT
{
    /// <summary>
    /// Keeps no cache or table, so two calls with the same code return two separate objects with
    /// equal contents.
    /// </summary>
    public static class AlStatusError
    {
        /// <summary>
        /// The code is matched as a decimal int, so a value read in hex keeps its numeric value;
        /// for example 0x001A arrives as 26 and hits the case whose own text names 0x001A. Negative
        /// numbers and every code without a case go to the default branch, such as 1, 3, 5 to 16,
        /// 46, 47, 56 to 64, 70 to 78, 82 to 95, 98 to 239 and anything above 240.
        /// </summary>
        public static AlStatusErrorInfo GetError(int errorCode)
        {
            // The constructor stores the code before the switch runs, so even the default branch
            // returns the exact value that was looked up, and a caller can show it next to the
            // UNKNOWN text.
            AlStatusErrorInfo alStatusError = new AlStatusErrorInfo(errorCode);

            // Every branch, default included, assigns all three strings, and that is the only
            // thing that keeps them from being null. A new case that skips one of them would leave
            // that field null for any caller that prints it. Several texts contain \r\n escapes,
            // which become real line breaks, so a display must allow multi-line text to show them
            // as intended.
            switch (errorCode)
            {
                // Zero has its own entry and is not the fallback, so a status of 0 gets the
                // "Unspecified error" texts rather than UNKNOWN.
                case 0:
                    alStatusError.meaning = "Unspecified error";
                    alStatusError.description = "No error code is defined for occurred error";
                    alStatusError.solution = "Read user manual or contact device manufacturer";
                    break;

                // Codes 2 and 4 (0x0002 and 0x0004) are the only entries between 0 and 17, so 1, 3
                // and 5 to 16 all resolve to UNKNOWN.
                case 2:
                    alStatusError.meaning = "No Memory";
                    alStatusError.description = "Less hardware memory, slave needs more memory. \r\n Example: For slave configuration, application configuration files are downloaded (possibly via FoE or large CoE objects). The size of those files exceeds the local memory";
                    alStatusError.solution = "Download smaller files or objects. Check user manual.";
                    break;

                case 4:
                    alStatusError.meaning = "Invalid Revision";
                    alStatusError.description = "Output/Input mapping is not valid for this hardware or software revision (0x1018:03)";
                    alStatusError.solution = "Change mapping or use different hardware";
                    break;

                // From here through case 45 the labels run with no gaps, covering 0x0011 to 0x002D
                // in hex.
                case 17:
                    alStatusError.meaning = "Invalid requested state change";
                    alStatusError.description = "The EtherCAT State Machine (ESM) defines which state changes are allowed. All other state changes are not allowed. \r\n Example: If the master requests the slave to go from OP (AL Control = 0x08) directly to BOOT (AL Control = 0x03).";
                    alStatusError.solution = "Go step-by-step from the original state to the desired state.";
                    break;

                // 18 is 0x0012. Its description lists the AL Control values by their low nibble,
                // so the code it names is a requested state outside that list.
                case 18:
                    alStatusError.meaning = "Unknown requested state change";
                    alStatusError.description = "The ESM defines the following states. They are coded with fixed values (only lower (=right) nibble): \r\n BOOT: AL Control = 0x03. \r\n INIT: AL Control = 0x01. \r\n PREOP: AL Control = 0x02. \r\n SAFEOP: AL Control = 0x04. \r\n OP: AL Control = 0x08 \r\n The fifth bit of the AL Control (left nibble is 1) is the “Error Acknowledge Bit”. If the slave is in AL STATUS = 0x14, \r\n i.e. ERROR SAFEOP the master acknowledges this by setting the Acknowledge bit. \r\n Example: If any other value for AL Control than those specified are sent.";
                    alStatusError.solution = "Do only request the defined states";
                    break;

                // 19 is 0x0013 and 20 is 0x0014; the solution for 20 points at CoE object 0x1018,
                // the same object that the Invalid Revision text at code 4 cites.
                case 19:
                    alStatusError.meaning = "Boot state not supported";
                    alStatusError.description = "Device does not support BOOT state, but the master requests the slave to go to BOOT (AL Control = 0x03";
                    alStatusError.solution = "n/a";
                    break;

                case 20:
                    alStatusError.meaning = "No valid firmware";
                    alStatusError.description = "This error code may be returned after a firmware download, if the downloaded file cannot be used by the application controller";
                    alStatusError.solution = "Download a firmware that can be supported by the hardware and bootloader. Check Product Code and Revision Number (CoE object 0x1018). If this cannot be read from the firmware any more you may see this in the network configuration (CoE object dictionary) or probably in the ESI file (element Profile: ObjectDictionary:Objects:Object).";
                    break;

                // 21 and 22 (0x0015 and 0x0016) carry identical meaning and solution strings, and
                // only the description differs, so a caller that groups results by meaning cannot
                // tell the two codes apart.
                case 21:
                    alStatusError.meaning = "Invalid mailbox configuration";
                    alStatusError.description = "Mailbox communication (= acyclic parameter exchange) is done via two memory areas on the EtherCAT Slave Controller (ESC) – the “Output Mailbox” (master -> slave) and the “Input Mailbox” (slave-> master). Those memory areas are protected by SyncManagers to prevent from simultaneous access from master and salve controller at the same time. SyncManagers are hardware entities on the ESC. They are configured via certain registers in the ESC register area (starting at 0x0800). The configuration includes start address, length, and direction (output or input). If those settings differ from those expected by the host controller of the slave this error is returned";
                    alStatusError.solution = "Replace previous network description of old slave with the one of the new slave";
                    break;

                case 22:
                    alStatusError.meaning = "Invalid mailbox configuration";
                    alStatusError.description = "Example: The slave hardware was replaced while the network configuration remained unchanged. The new hardware expects different mailbox SyncManager settings";
                    alStatusError.solution = "Replace previous network description of old slave with the one of the new slave";
                    break;

                // 23 is 0x0017; like 29 and 30 further down, it concerns process-data SyncManager
                // settings rather than the mailbox settings that 21 and 22 describe.
                case 23:
                    alStatusError.meaning = "Invalid Sync Manager configuration";
                    alStatusError.description = "Process data communication (cyclic communication) is done via extra memory areas on the ESC, separated for outputs and inputs. The process data length and the process data SyncManager length have to be the same. If this is not the case or the start address or direction does not match this error is returned. \r\n Example: The process data configuration was changed of the slaves which also changed the length of the data. The change was not activated in the configuration so that the configuration tool would have recalculated the SyncManager settings.";
                    alStatusError.solution = "Issue a re-calculation of the EtherCAT configuration";
                    break;

                case 24:
                    alStatusError.meaning = "No valid inputs available";
                    alStatusError.description = "The slave application cannot provide valid input values \r\n Example: A certain hardware which needs to be connected to the slave was disconnected";
                    alStatusError.solution = "n/a";
                    break;

                case 25:
                    alStatusError.meaning = "No valid outputs available";
                    alStatusError.description = "The slave application cannot recieve valid output values. \r\n Example: The slave has a RxPdoToggle output or an “Output Valid” information in its process data. The RxPdoToggle does not toggle or the OutputValid is not true. Therefore the slave has no process data which the application can use. If supported, check the RxPDO Toggle Failed Counter in object 0x1C3x.0E). Also, the Synchronization may have problems (see object 0x10F1:SI2 Sync Error Counter Limit) so that process data are received too late by the slave so that the local slave cycle misses the toggle event. Another reason can be that the PLC stopped working";
                    alStatusError.solution = "The RxPdoToggle may need to be handled by the PLC program \r\n The outputs valid may have to be set by the PLC program \r\n PLC may have stopped, restart PLC";
                    break;

                // 26 is 0x001A. Its text names 0x2C, 0x2D, 0x32, 0x33 and 0x34, which are the
                // cases 44, 45, 50, 51 and 52 below, so the descriptions refer to one another in
                // hex while the case labels stay decimal.
                case 26:
                    alStatusError.meaning = "Synchronization error";
                    alStatusError.description = "If too many RxPDO Toggle error occur, i.e. the RxPDO Toggle Failed Counter increases the internal limit the slave returns to SAFEPERROR with 0x001A. Multiple synchronization errors. Device is not synchronized any more (used if the causes mirrored by the AL Status Codes 0x2C, 0x2D, 0x32, 0x33, 0x34 cannot be distinguished).";
                    alStatusError.solution = "n/a";
                    break;

                // 27 is 0x001B; the 100 ms watchdog figure in this text is the same default that
                // case 31 gives for the ESC watchdog registers.
                case 27:
                    alStatusError.meaning = "Sync manager watchdog";
                    alStatusError.description = "The slave did not receive process data within the specified watchdog time. Usually, the WD time is 100ms. The WD is re-started every time it receives new process data, usually when the Output SyncManager (SyncManager2) is written. For devices which have only inputs usually no WD is used. Increasing the WD is not a solution. \r\n Reason: PLC stopped";
                    alStatusError.solution = "n/a";
                    break;

                // From 28 onward many entries use the literal "n/a" in description or solution.
                // Because these fields are never null or empty here, a caller that wants to hide
                // an absent hint must compare against that exact string.
                case 28:
                    alStatusError.meaning = "Invalid Sync Manager Types";
                    alStatusError.description = "n/a";
                    alStatusError.solution = "n/a";
                    break;

                case 29:
                    alStatusError.meaning = "Invalid Output Configuration";
                    alStatusError.description = "SM configuration for output process data is invalid";
                    alStatusError.solution = "n/a";
                    break;

                case 30:
                    alStatusError.meaning = "Invalid Input Configuration";
                    alStatusError.description = "SM configuration for input process data is invalid";
                    alStatusError.solution = "n/a";
                    break;

                case 31:
                    alStatusError.meaning = "Invalid Watchdog Configuration";
                    alStatusError.description = "The Watchdog is configured in the ESC register 0x0400 and 0x0420. EtherCAT defines default watchdog settings (100ms) or they are defined in the ESI file. If the slave does not accept a change of the expected settings it returns this AL Status Code Example: A slave may not accept that the WD is deactivated.";
                    alStatusError.solution = "Use default WD settings";
                    break;

                // Codes 32 to 35 (0x0020 to 0x0023) report a state the slave asks for, not a
                // configuration mismatch, and each gives "n/a" as its solution.
                case 32:
                    alStatusError.meaning = "Slave needs cold start";
                    alStatusError.description = "Slave device require a power off - power on reset";
                    alStatusError.solution = "n/a";
                    break;

                case 33:
                    alStatusError.meaning = "Slave needs INIT";
                    alStatusError.description = "Slave application requests INIT state";
                    alStatusError.solution = "n/a";
                    break;

                case 34:
                    alStatusError.meaning = "Slave needs PREOP";
                    alStatusError.description = "Slave application requests PREOP state";
                    alStatusError.solution = "n/a";
                    break;

                case 35:
                    alStatusError.meaning = "Slave needs SAFEOP";
                    alStatusError.description = "Slave application requests SAFEOP state";
                    alStatusError.solution = "n/a";
                    break;

                // 36 and 37 (0x0024 and 0x0025) share their opening PdoConfig explanation word for
                // word and then diverge: 36 goes on to PdoAssign objects 0x1C12/0x1C13, and 37
                // goes on to an example.
                case 36:
                    alStatusError.meaning = "Invalid Input Mapping";
                    alStatusError.description = "The process data are described by the configuration (PdoConfig) and PDO assignment (PdoAssign). \r\n PdoConfig: list of actual variables (usually indexes 0x6nnn for inputs and 0x7nnn for outputs). Variables are also called PDO entries. There can be one or several variables with in one list (i.e. within one PDO). The Input PDOs have the index 0x1Amm. The Output PDOs have the index 0x16mm. \r\n PdoAssign: The list of PDOs (object index 0x16nn, 0x1Amm) which are actually part of the process data and hence, are transferred cyclically, are listed in the PDO Assign Objects 0x1C12 (output PDOs) and 0x1C13 (input PDOs). All this can be seen in the SystemManager on the TAB “Process Data”. If the mapping which was set by the user on the Process Data tab and which was expected by the slave do not match this Status Code is returned.";
                    alStatusError.solution = "n/a";
                    break;

                case 37:
                    alStatusError.meaning = "Invalid Output Mapping";
                    alStatusError.description = "The process data are described by the configuration (PdoConfig) and PDO assignment (PdoAssign). \r\n PdoConfig: list of actual variables (usually indexes 0x6nnn for inputs and 0x7nnn for outputs). Variables are also called PDO entries. There can be one or several variables with in one list (i.e. within one PDO). The Input PDOs have the index 0x1Amm. The Output PDOs have the index 0x16mm. \r\n Example: Slave does only support one or certain PDO combinations but a different setting was made by the user. For a bus coupler the connected terminals differ from the configured terminals in the SystemManager";
                    alStatusError.solution = "n/a";
                    break;

                case 38:
                    alStatusError.meaning = "Inconsistent Settings";
                    alStatusError.description = "General settings mismatch";
                    alStatusError.solution = "n/a";
                    break;

                case 39:
                    alStatusError.meaning = "Freerun not supported";
                    alStatusError.description = "n/a";
                    alStatusError.solution = "n/a";
                    break;

                case 40:
                    alStatusError.meaning = "Synchronization not supported";
                    alStatusError.description = "n/a";
                    alStatusError.solution = "n/a";
                    break;

                case 41:
                    alStatusError.meaning = "Freerun needs 3 Buffer Mode";
                    alStatusError.description = "FreeRun mode, SM has to run in 3-buffer mode";
                    alStatusError.solution = "n/a";
                    break;

                case 42:
                    alStatusError.meaning = "Background Watchdog";
                    alStatusError.description = "n/a";
                    alStatusError.solution = "n/a";
                    break;

                case 43:
                    alStatusError.meaning = "No Valid Inputs and Outputs";
                    alStatusError.description = "n/a";
                    alStatusError.solution = "n/a";
                    break;

                // 44 is 0x002C, the first of the five codes that the text at 26 refers to; its
                // solution is one of the few in this range that is not "n/a".
                case 44:
                    alStatusError.meaning = "Fatal Sync Error";
                    alStatusError.description = "The hardware interrupt signal (so called Sync signal) generated by the ESC is not generated any more. The master sets and activated the cycle time of the Sync signal during state transition from PREOP to SAFEOP. If a slave was disconnected and reconnected (also due to lost frames or CRC errors) the generation of the SyncSignal may be lost.";
                    alStatusError.solution = "Set master to INIT and back to OP so that the DCs are initialized again";
                    break;

                // 45 is 0x002D and ends the unbroken run that began at 17; 46 and 47 have no case
                // and resolve to UNKNOWN.
                case 45:
                    alStatusError.meaning = "ana";
                    alStatusError.description = "SyncSignal not received: In SAFEOP the slave waits for the first Sync0/Sync1 events before switching to OP, if these events were not received during the SAFEOP to OP-Timeout time the slave refuses the state transition to OP";
                    alStatusError.solution = "n/a";
                    break;

                // 48 to 55 (0x0030 to 0x0037) form a second unbroken run about distributed-clock
                // settings; 56 to 64 go to the default branch.
                case 48:
                    alStatusError.meaning = "Invalid DC SYNC Configuration";
                    alStatusError.description = "Distributed Clock Configuration is invalid due to application requirements";
                    alStatusError.solution = "n/a";
                    break;

                case 49:
                    alStatusError.meaning = "Invalid DC Latch Configuration";
                    alStatusError.description = "DC Latch configuration is invalid due to application requirements";
                    alStatusError.solution = "n/a";
                    break;

                // 50, 51 and 52 (0x0032 to 0x0034) are the last three codes that the text at 26
                // refers to.
                case 50:
                    alStatusError.meaning = "PLL Error";
                    alStatusError.description = "Master not synchronized, at least one DC event recieved";
                    alStatusError.solution = "n/a";
                    break;

                // 51 has the only multi-line solution text among the distributed-clock codes, with
                // its four hints separated by \r\n escapes.
                case 51:
                    alStatusError.meaning = "DC Sync IO Error";
                    alStatusError.description = "Multiple Synchronization Errors: At least one SycnSignal was received before. However, the PLL between slave and master is not synchronized any more. This may occur if the master application jitters too much";
                    alStatusError.solution = "Use specific industrial pc, standard office PCs may have power saving options, graphic accelerateds and other system services which disturb the real-time of the master. \r\n CPU power may be too small for the PLC/NC program. \r\n Increase EtherCAT and PLC/NC cycle time. \r\n Use SyncUnits for the slaves using DCs.";
                    break;

                case 52:
                    alStatusError.meaning = "DC Sync Timeout Error";
                    alStatusError.description = "Multiple Synchronization Errors, too much SM events missed";
                    alStatusError.solution = "n/a";
                    break;

                case 53:
                    alStatusError.meaning = "DC Invalid Sync Cycle Time";
                    alStatusError.description = "n/a";
                    alStatusError.solution = "n/a";
                    break;

                case 54:
                    alStatusError.meaning = "DC Sync0 Cycle Time";
                    alStatusError.description = "DC Sync0 cycle time does not fit to the application requirements";
                    alStatusError.solution = "n/a";
                    break;

                case 55:
                    alStatusError.meaning = "DC Sync1 Cycle Time";
                    alStatusError.description = "DC Sync1 cycle time does not fit to the application requirements";
                    alStatusError.solution = "n/a";
                    break;

                // 65 to 69 (0x0041 to 0x0045) are contiguous, and each uses a short MBX_ label as
                // its meaning with "n/a" for both other fields.
                case 65:
                    alStatusError.meaning = "MBX_AOE";
                    alStatusError.description = "n/a";
                    alStatusError.solution = "n/a";
                    break;

                case 66:
                    alStatusError.meaning = "MBX_EOE";
                    alStatusError.description = "n/a";
                    alStatusError.solution = "n/a";
                    break;

                case 67:
                    alStatusError.meaning = "MBX_COE";
                    alStatusError.description = "n/a";
                    alStatusError.solution = "n/a";
                    break;

                case 68:
                    alStatusError.meaning = "MBX_FOE";
                    alStatusError.description = "n/a";
                    alStatusError.solution = "n/a";
                    break;

                case 69:
                    alStatusError.meaning = "MBX_SOE";
                    alStatusError.description = "n/a";
                    alStatusError.solution = "n/a";
                    break;

                // 79 (0x004F) stands alone, with 70 to 78 falling through to UNKNOWN.
                case 79:
                    alStatusError.meaning = "MBX_VOE";
                    alStatusError.description = "n/a";
                    alStatusError.solution = "n/a";
                    break;

                // 80 and 81 (0x0050 and 0x0051) are the two EEPROM entries, and each has a
                // one-line description.
                case 80:
                    alStatusError.meaning = "EEPROM No Access";
                    alStatusError.description = "EEPROM not assigned to PDI";
                    alStatusError.solution = "n/a";
                    break;

                case 81:
                    alStatusError.meaning = "EEPROM Error";
                    alStatusError.description = "EEPROM access error";
                    alStatusError.solution = "n/a";
                    break;

                // 96 and 97 are 0x0060 and 0x0061; nothing between 82 and 95 has an entry.
                case 96:
                    alStatusError.meaning = "Slave Requested Locally";
                    alStatusError.description = "n/a";
                    alStatusError.solution = "n/a";
                    break;

                case 97:
                    alStatusError.meaning = "Device Identification Value updated";
                    alStatusError.description = "n/a";
                    alStatusError.solution = "n/a";
                    break;

                // 240 (0x00F0) is the highest code with an entry; every larger value, and
                // everything from 98 to 239, goes to the default branch.
                case 240:
                    alStatusError.meaning = "Application Controller available";
                    alStatusError.description = "n/a";
                    alStatusError.solution = "n/a";
                    break;

                // The fallback does not throw; it returns "UNKNOWN" with "n/a" texts, so callers
                // never need a try block around the lookup.
                default:
                    alStatusError.meaning = "UNKNOWN";
                    alStatusError.description = "n/a";
                    alStatusError.solution = "n/a";
                    break;
            }

            // Returns the same instance created at the top, which is new on every call.
            return alStatusError;
        }
    }

    /// <summary>
    /// Plain data record with four public mutable fields and no checks, filled by GetError; nothing
    /// ties the strings to errorCode once they are set.
    /// </summary>
    public class AlStatusErrorInfo
    {

        /// <summary>
        /// Holds the code exactly as it was passed to the constructor; if it is reassigned later,
        /// the three texts still describe the old code.
        /// </summary>
        public int errorCode;
        /// <summary>
        /// Stays null until GetError or the caller assigns it, so a record built directly with new
        /// has no text.
        /// </summary>
        public string meaning;
        public string description;
        public string solution;

        /// <summary>
        /// The only constructor requires the code, so every instance has one, while the three
        /// strings start as null.
        /// </summary>
        public AlStatusErrorInfo(int errorCode)
        {
            this.errorCode = errorCode;
        }
    }
}
