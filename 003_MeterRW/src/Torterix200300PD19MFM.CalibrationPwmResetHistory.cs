/*
 * Runs the meter's service functions over one of two shared link objects: a serial port when strIP
 * is null or empty, a TCP connection otherwise. The command methods build a 14-byte frame in
 * memory and pass it to SendCalibration; that frame holds a group byte, a step byte and filler, or
 * for one analog output point a channel, a mode and a 16-bit value. The pulse output reads call
 * SendFc03 for two registers and copy them into the ClsTorterix200300PD19MFM object the caller
 * passes in. Each of these opens the link, does one exchange and closes it while holding a lock on
 * the link object, so calls from different threads run one at a time and no connection stays open
 * between calls. The module version and history settings go through SharingFunction.GETorSET
 * instead, with "03" for reads and "16" for the write. Every method returns true or false and lets
 * exceptions reach the caller.
 */
using System;
using System.Text;
using BaseData;
using System.Data;
using MeterDataStructure;
namespace MeterRW
{
    //维修指令
    public partial class Torterix200300PD19MFM
    {
        #region Q校准
        /// <summary>
        /// Sends one fixed frame and returns true only when Open, SendCalibration and Close all
        /// succeed. Whenever no exception occurs, strMsg ends up holding modbusStatus from
        /// whichever of those three calls ran last, so the caller always gets a status text.
        /// Nothing is read back into any object.
        /// </summary>
        public static bool SetQCalibration(string strIP,int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            // Starts false and takes the result of SendCalibration, which is returned only after
            // Close has also succeeded.
            bool bln = false;
            try
            {
                // Every command frame is 14 bytes. Bytes 12 and 13 are never set here, so they go
                // to SendCalibration as zero.
                Byte[] sx = new Byte[14];
                // The variable a is a scratch hex string. Each Convert.ToInt16(a, 16) parses it as
                // base 16, and the cast keeps the low 8 bits, so "A0" gives 160 and "0E" gives 14.
                string a = "";
                // Byte 1 is 0x0E, which is 14, the same as the frame length. Byte 2 (0xA0) selects
                // the calibration command group, and byte 3 (0x04) selects the Q step inside it.
                sx[0] = System.Convert.ToByte("00");
                // Convert.ToByte("00") on the line above parses decimal text, so byte 0 is 0. The
                // later bytes go through base-16 parsing, where "55" is 85.
                a = "0E";
                sx[1] = (byte)(System.Convert.ToInt16(a, 16));
                a = "A0";
                sx[2] = (byte)(System.Convert.ToInt16(a, 16));
                a = "04";
                sx[3] = (byte)(System.Convert.ToInt16(a, 16));

                // Bytes 4 to 11 carry no data for this command and are filled with 0x55.
                a = "55";
                // The same string "55" is parsed eight times, once for each filler byte, and each
                // time gives 85.
                sx[4] = (byte)(System.Convert.ToInt16(a, 16));
                sx[5] = (byte)(System.Convert.ToInt16(a, 16));
                sx[6] = (byte)(System.Convert.ToInt16(a, 16));
                sx[7] = (byte)(System.Convert.ToInt16(a, 16));
                sx[8] = (byte)(System.Convert.ToInt16(a, 16));
                sx[9] = (byte)(System.Convert.ToInt16(a, 16));
                sx[10] = (byte)(System.Convert.ToInt16(a, 16));
                sx[11] = (byte)(System.Convert.ToInt16(a, 16));

                // An empty or null IP selects the serial link; anything else selects the TCP link.
                // Each link is one shared object, so the lock keeps another thread from opening,
                // sending or closing it in the middle of this exchange.
                if (String.IsNullOrEmpty(strIP))
                {
                    // GlobalClass.mdbs must exist before this call, because locking on a null
                    // reference throws ArgumentNullException, which the catch below passes on.
                    lock (GlobalClass.mdbs)
                    {
                        // The serial settings come from the caller on every call, so the port is
                        // opened fresh for each command and not kept open between commands. A
                        // false Open skips the send entirely.
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // The message is taken from the send result first, so that a failed
                            // close can overwrite it below.
                            bln = GlobalClass.mdbs.SendCalibration(sx);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            // A failed close turns the whole call into a failure, even when the
                            // frame was sent and acknowledged.
                            if (GlobalClass.mdbs.Close() == false)
                            {
                                strMsg = GlobalClass.mdbs.modbusStatus;
                                return false;
                            }
                            return bln;
                        }
                        else
                        {
                            // Open failed, so nothing was sent and Close is not called. The status
                            // text describes the open failure.
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            return false;
                        }
                    }
                }
                else
                {
                    // The TCP branch follows the serial one step for step but opens with only
                    // strIP and iPort. The serial parameters play no part on this path.
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            // The same 14-byte frame is sent here. Only the transport differs from
                            // the serial branch.
                            bln = GlobalClass.mdbsTcpIP.SendCalibration(sx);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (GlobalClass.mdbsTcpIP.Close() == false)
                            {
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                                return false;
                            }
                            return bln;
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            return false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, whether from hex parsing, the lock or the link objects, leaves
                // the method here and reaches the caller instead of becoming a false result.
                // Callers must handle both outcomes.
                throw e;
            }
        }
        #endregion

        #region 相位校准
        /// <summary>
        /// Follows the same open, send, close and status sequence as SetQCalibration, so a true
        /// result carries the same meaning: the send and the close both succeeded.
        /// </summary>
        public static bool SetPhasicCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            bool bln = false;
            try
            {
                // This frame matches the Q calibration frame except for byte 3, which is 0x05
                // here.
                Byte[] sx = new Byte[14];
                string a = "";
                sx[0] = System.Convert.ToByte("00");
                a = "0E";
                sx[1] = (byte)(System.Convert.ToInt16(a, 16));
                a = "A0";
                sx[2] = (byte)(System.Convert.ToInt16(a, 16));
                a = "05";
                sx[3] = (byte)(System.Convert.ToInt16(a, 16));

                // Bytes 4 to 11 are 0x55 filler again, and bytes 12 and 13 stay zero, as in every
                // frame built in this file.
                a = "55";
                sx[4] = (byte)(System.Convert.ToInt16(a, 16));
                sx[5] = (byte)(System.Convert.ToInt16(a, 16));
                sx[6] = (byte)(System.Convert.ToInt16(a, 16));
                sx[7] = (byte)(System.Convert.ToInt16(a, 16));
                sx[8] = (byte)(System.Convert.ToInt16(a, 16));
                sx[9] = (byte)(System.Convert.ToInt16(a, 16));
                sx[10] = (byte)(System.Convert.ToInt16(a, 16));
                sx[11] = (byte)(System.Convert.ToInt16(a, 16));

                if (String.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // The send result is kept in bln and not returned at once, so the port
                            // is still closed when the send fails.
                            bln = GlobalClass.mdbs.SendCalibration(sx);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (GlobalClass.mdbs.Close() == false)
                            {
                                strMsg = GlobalClass.mdbs.modbusStatus;
                                return false;
                            }
                            return bln;
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            return false;
                        }
                    }
                }
                else
                {
                    // The TCP object is locked separately from the serial one, so a serial
                    // exchange and a TCP exchange can run at the same time on different threads.
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            bln = GlobalClass.mdbsTcpIP.SendCalibration(sx);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (GlobalClass.mdbsTcpIP.Close() == false)
                            {
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                                return false;
                            }
                            return bln;
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            return false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region 保存校准
        /// <summary>
        /// Uses the same transport sequence as the two calibration steps above. Because each step
        /// opens and closes its own link, nothing connects this save to the earlier steps except
        /// the meter receiving them in order.
        /// </summary>
        public static bool SetSaveCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            bool bln = false;
            try
            {
                // Byte 3 is 0x0F in the 0xA0 group, and that stores the calibration steps already
                // sent. Run it after the Q and phase steps.
                Byte[] sx = new Byte[14];
                string a = "";
                sx[0] = System.Convert.ToByte("00");
                a = "0E";
                sx[1] = (byte)(System.Convert.ToInt16(a, 16));
                a = "A0";
                sx[2] = (byte)(System.Convert.ToInt16(a, 16));
                // The step byte 0x0F is also used by the AO save and by the reset below. The group
                // byte in byte 2 is what tells those frames apart.
                a = "0F";
                sx[3] = (byte)(System.Convert.ToInt16(a, 16));

                a = "55";
                sx[4] = (byte)(System.Convert.ToInt16(a, 16));
                sx[5] = (byte)(System.Convert.ToInt16(a, 16));
                sx[6] = (byte)(System.Convert.ToInt16(a, 16));
                sx[7] = (byte)(System.Convert.ToInt16(a, 16));
                sx[8] = (byte)(System.Convert.ToInt16(a, 16));
                sx[9] = (byte)(System.Convert.ToInt16(a, 16));
                sx[10] = (byte)(System.Convert.ToInt16(a, 16));
                sx[11] = (byte)(System.Convert.ToInt16(a, 16));

                if (String.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // A true result here means SendCalibration reported success and the
                            // link closed cleanly. How SendCalibration judges the meter's answer
                            // is decided inside that method.
                            bln = GlobalClass.mdbs.SendCalibration(sx);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (GlobalClass.mdbs.Close() == false)
                            {
                                strMsg = GlobalClass.mdbs.modbusStatus;
                                return false;
                            }
                            return bln;
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            return false;
                        }
                    }
                }
                else
                {
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        // As in every command method, a failed TCP Open returns false without
                        // sending anything.
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            bln = GlobalClass.mdbsTcpIP.SendCalibration(sx);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (GlobalClass.mdbsTcpIP.Close() == false)
                            {
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                                return false;
                            }
                            return bln;
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            return false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region 读PMW_1
        /// <summary>
        /// Reads two holding registers for pulse output 1, starting at 0x2008. The four outputs sit
        /// 4 registers apart (0x2008, 0x200C, 0x2010, 0x2014), even though each read takes only 2.
        /// </summary>
        public static bool GetPMW_1(string strIP,int iPort,string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            // bln controls both the return value and whether the object fields are written, so it
            // stays false on every failure path: a failed Open, or a failed read.
            bool bln = false;
            try
            {
                // On a failed read the array stays zero, but it is never copied, so the object
                // keeps its earlier PWM_1 values.
                UInt16[] iReg = new UInt16[2];
                // An empty IP chooses the serial link, as in the commands above. The register read
                // is the same on both branches.
                if (String.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // SendFc03 receives the device address and the start address as text
                            // and fills iReg by reference. The count of 2 matches the array
                            // length, and the copy below reads both elements.
                            if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "2008", 2, ref iReg))
                            {
                                bln = true;
                            }
                            else
                            {
                                // strMsg is set only when the read fails. After a successful read
                                // it keeps whatever text the caller passed in.
                                strMsg = GlobalClass.mdbs.modbusStatus;
                            }
                            // The return value of Close is ignored here. A failed close does not
                            // change the result, unlike in the calibration commands.
                            GlobalClass.mdbs.Close();
                        }
                        else
                        {
                            // Open failed, so there is no read and no Close, and bln stays false.
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                    }
                }
                else
                {
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            // The TCP branch reads the same start address and register count as
                            // the serial branch, so the copy below does not depend on the
                            // transport.
                            if (GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "2008", 2, ref iReg))
                            {
                                bln = true;
                            }
                            else
                            {
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            }
                            GlobalClass.mdbsTcpIP.Close();
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        }
                    }

                }
                // The register order is reversed: the second register (offset 1) goes to the _4
                // field and the first (offset 0) goes to the _20 field.
                if (bln)
                {
                    clsTorterix200300PD19MFM.PWM_1_4 = iReg[1];
                    clsTorterix200300PD19MFM.PWM_1_20 = iReg[0];
                }
                else
                {
                }
                // Callers should check this result before reading the PWM_1 fields.
                return bln;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region 读PMW_2
        /// <summary>
        /// Same as GetPMW_1, but it reads 0x200C into the PWM_2 fields.
        /// </summary>
        public static bool GetPMW_2(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            bool bln = false;
            // iReg is created before the try here, while the other reads create it inside the try.
            // Either way the array is used only in this method.
            UInt16[] iReg = new UInt16[2];
            try
            {

                if (String.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // "200C" is the only difference from GetPMW_1 on the serial path. The
                            // count and the array are the same.
                            if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "200C", 2, ref iReg))
                            {
                                bln = true;
                            }
                            else
                            {
                                // As in GetPMW_1, strMsg is written only on failure.
                                strMsg = GlobalClass.mdbs.modbusStatus;
                            }
                            GlobalClass.mdbs.Close();
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                    }
                }
                else
                {
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            // The TCP read passes the same "200C" start, so both links fill iReg
                            // the same way.
                            if (GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "200C", 2, ref iReg))
                            {
                                bln = true;
                            }
                            else
                            {
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            }
                            GlobalClass.mdbsTcpIP.Close();
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        }
                    }
                }
                // The second register goes to _4 and the first to _20, the same order as for
                // output 1.
                if (bln)
                {
                    // For example, if the read returns iReg = {100, 200}, PWM_2_20 becomes 100 and
                    // PWM_2_4 becomes 200.
                    clsTorterix200300PD19MFM.PWM_2_4 = iReg[1];
                    clsTorterix200300PD19MFM.PWM_2_20 = iReg[0];
                }
                else
                {
                }
                // A false return leaves both PWM_2 fields as they were before the call.
                return bln;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region 读PMW_3
        /// <summary>
        /// Same as GetPMW_1, but it reads 0x2010 into the PWM_3 fields.
        /// </summary>
        public static bool GetPMW_3(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            bool bln = false;
            try
            {
                // A new zeroed array is created on each call, so no values carry over from an
                // earlier read.
                UInt16[] iReg = new UInt16[2];
                if (String.IsNullOrEmpty(strIP))
                {
                    lock(GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // "2010" is read for output 3. Everything else matches the other pulse
                            // output reads.
                            if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "2010", 2, ref iReg))
                            {
                                bln = true;
                            }
                            else
                            {
                                strMsg = GlobalClass.mdbs.modbusStatus;
                            }
                            GlobalClass.mdbs.Close();
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                    }
                }
                else
                {
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            // The TCP path reads "2010" as well, so both transports fill the PWM_3
                            // fields from the same register pair.
                            if (GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "2010", 2, ref iReg))
                            {
                                bln = true;
                            }
                            else
                            {
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            }
                            GlobalClass.mdbsTcpIP.Close();
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        }
                    }
                }
                // The copy runs only after a successful read. The reversed order matches outputs 1
                // and 2: iReg[1] goes to PWM_3_4 and iReg[0] goes to PWM_3_20.
                if (bln)
                {
                    clsTorterix200300PD19MFM.PWM_3_4 = iReg[1];
                    clsTorterix200300PD19MFM.PWM_3_20 = iReg[0];
                }
                else
                {
                }
                return bln;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region 读PMW_4
        /// <summary>
        /// Same as GetPMW_1, but it reads 0x2014 into the PWM_4 fields.
        /// </summary>
        public static bool GetPMW_4(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            bool bln = false;
            try
            {
                // The two-element array matches the count of 2 passed to SendFc03 below.
                UInt16[] iReg = new UInt16[2];
                if (String.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // "2014" is read for output 4, the last of the four pulse output
                            // reads.
                            if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "2014", 2, ref iReg))
                            {
                                bln = true;
                            }
                            else
                            {
                                strMsg = GlobalClass.mdbs.modbusStatus;
                            }
                            GlobalClass.mdbs.Close();
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                    }
                }
                else
                {
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            if (GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "2014", 2, ref iReg))
                            {
                                bln = true;
                            }
                            else
                            {
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            }
                            GlobalClass.mdbsTcpIP.Close();
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        }
                    }
                }
                // As with the other outputs, nothing is written to the object unless both Open and
                // the read succeeded. A failed Close afterwards still leaves the copy in place.
                if (bln)
                {
                    // For example, if the read returns iReg = {7, 9}, PWM_4_4 becomes 9 and
                    // PWM_4_20 becomes 7.
                    clsTorterix200300PD19MFM.PWM_4_4 = iReg[1];
                    clsTorterix200300PD19MFM.PWM_4_20 = iReg[0];
                }
                else
                {
                }
                return bln;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region AO校准
        /// <summary>
        /// Sends one analog output calibration point. Byte 2 is 0xA1 for the AO group, byte 3 is
        /// the channel, byte 5 is the mode from iModulus, and bytes 6 and 7 are the PWM value.
        /// </summary>
        public static bool SetAOCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, string strChannel, int iPWMvalue, int iModulus, ref string strMsg)
        {
            // bln holds the send result until the close check decides whether it is returned.
            bool bln = false;
            try
            {
                Byte[] sx = new Byte[14];
                string a = "";
                // Bytes 0 to 2 follow the same header pattern as the 0xA0 frames, with 0xA1 as the
                // only change in the header.
                sx[0] = System.Convert.ToByte("00");
                a = "0E";
                sx[1] = (byte)(System.Convert.ToInt16(a, 16));
                a = "A1";
                sx[2] = (byte)(System.Convert.ToInt16(a, 16));
                // The channel is parsed as a decimal string, not hex. Text that is not numeric
                // throws. A value above 255 keeps only its low byte, so "257" sends 1.
                sx[3] = (byte)(System.Convert.ToInt16(strChannel));
                a = "00";
                // Byte 4 is a fixed zero placed before the mode byte. Unlike in the other frames,
                // it is not filled with 0x55.
                sx[4] = (byte)(System.Convert.ToInt16(a, 16));
                // Only 0 and 1 are mapped, to 0x01 and 0x04. Any other iModulus leaves byte 5 at
                // zero and sends the frame anyway.
                switch (iModulus)
                {
                    case 0:
                        a = "01";
                        sx[5] = (byte)(System.Convert.ToInt16(a, 16));
                        break;
                    case 1:
                        a = "04";
                        sx[5] = (byte)(System.Convert.ToInt16(a, 16));
                        break;
                }
                // The PWM value is written big-endian and only its low 16 bits are kept. For
                // example, 1000 (0x03E8) sends 0x03 then 0xE8, and 70000 sends the same bytes as
                // 4464.
                sx[6] = (byte)(iPWMvalue >> 8);
                // With iPWMvalue = -1, both bytes become 0xFF. The >> operator on a negative int
                // keeps the sign bits, and each cast keeps only the low byte.
                sx[7] = (byte)(iPWMvalue);
                // With data in bytes 4 to 7, only bytes 8 to 11 get the 0x55 filler here.
                a = "55";
                sx[8] = (byte)(System.Convert.ToInt16(a, 16));
                sx[9] = (byte)(System.Convert.ToInt16(a, 16));
                sx[10] = (byte)(System.Convert.ToInt16(a, 16));
                sx[11] = (byte)(System.Convert.ToInt16(a, 16));

                // From here on the send matches SetQCalibration: one open, one SendCalibration,
                // one close, and false if either the send or the close fails.
                if (String.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // Each point is sent on its own connection. Sending several points
                            // means calling this method once per point, with the same open and
                            // close overhead each time.
                            bln = GlobalClass.mdbs.SendCalibration(sx);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (GlobalClass.mdbs.Close() == false)
                            {
                                strMsg = GlobalClass.mdbs.modbusStatus;
                                return false;
                            }
                            return bln;
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            return false;
                        }
                    }
                }
                else
                {
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            bln = GlobalClass.mdbsTcpIP.SendCalibration(sx);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (GlobalClass.mdbsTcpIP.Close() == false)
                            {
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                                return false;
                            }
                            return bln;
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            return false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region AO校准保存
        /// <summary>
        /// Stores the AO calibration points. This is byte 3 = 0x0F in the 0xA1 group, the same
        /// pattern as the save in the 0xA0 group.
        /// </summary>
        public static bool SetAOSaveCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            // bln is used in the same way as in the other command methods.
            bool bln = false;
            try
            {
                Byte[] sx = new Byte[14];
                string a = "";
                sx[0] = System.Convert.ToByte("00");
                a = "0E";
                sx[1] = (byte)(System.Convert.ToInt16(a, 16));
                a = "A1";
                sx[2] = (byte)(System.Convert.ToInt16(a, 16));
                a = "0F";
                // Bytes 4 to 11 here are all filler, so none of the point values sent by
                // SetAOCalibration are repeated in the save frame.
                sx[3] = (byte)(System.Convert.ToInt16(a, 16));

                a = "55";
                sx[4] = (byte)(System.Convert.ToInt16(a, 16));
                sx[5] = (byte)(System.Convert.ToInt16(a, 16));
                sx[6] = (byte)(System.Convert.ToInt16(a, 16));
                sx[7] = (byte)(System.Convert.ToInt16(a, 16));
                sx[8] = (byte)(System.Convert.ToInt16(a, 16));
                sx[9] = (byte)(System.Convert.ToInt16(a, 16));
                sx[10] = (byte)(System.Convert.ToInt16(a, 16));
                sx[11] = (byte)(System.Convert.ToInt16(a, 16));

                if (String.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // The send, status and close handling are identical to the other
                            // command methods, so a failed close also turns this save into a false
                            // result.
                            bln = GlobalClass.mdbs.SendCalibration(sx);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (GlobalClass.mdbs.Close() == false)
                            {
                                strMsg = GlobalClass.mdbs.modbusStatus;
                                return false;
                            }
                            return bln;
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            return false;
                        }
                    }
                }
                else
                {
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            bln = GlobalClass.mdbsTcpIP.SendCalibration(sx);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (GlobalClass.mdbsTcpIP.Close() == false)
                            {
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                                return false;
                            }
                            return bln;
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            return false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region 维修复位
        /// <summary>
        /// Byte 2 is 0xA5 with byte 3 = 0x0F. It goes through the same send path as the calibration
        /// frames.
        /// </summary>
        public static bool SetReset(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            // bln is used in the same way as in the calibration commands.
            bool bln = false;
            try
            {
                Byte[] sx = new Byte[14];
                string a = "";
                sx[0] = System.Convert.ToByte("00");
                a = "0E";
                sx[1] = (byte)(System.Convert.ToInt16(a, 16));
                a = "A5";
                // 0xA5 sets this frame apart from the 0xA0 and 0xA1 groups. Everything after byte
                // 3 is filler, as in the save frames.
                sx[2] = (byte)(System.Convert.ToInt16(a, 16));
                a = "0F";
                sx[3] = (byte)(System.Convert.ToInt16(a, 16));

                a = "55";
                sx[4] = (byte)(System.Convert.ToInt16(a, 16));
                sx[5] = (byte)(System.Convert.ToInt16(a, 16));
                sx[6] = (byte)(System.Convert.ToInt16(a, 16));
                sx[7] = (byte)(System.Convert.ToInt16(a, 16));
                sx[8] = (byte)(System.Convert.ToInt16(a, 16));
                sx[9] = (byte)(System.Convert.ToInt16(a, 16));
                sx[10] = (byte)(System.Convert.ToInt16(a, 16));
                sx[11] = (byte)(System.Convert.ToInt16(a, 16));

                if (String.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // The reset is sent through SendCalibration like the other frames, so
                            // its success is judged the same way.
                            bln = GlobalClass.mdbs.SendCalibration(sx);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            if (GlobalClass.mdbs.Close() == false)
                            {
                                strMsg = GlobalClass.mdbs.modbusStatus;
                                return false;
                            }
                            // True only when the send succeeded and the link closed afterwards.
                            return bln;
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            return false;
                        }
                    }
                }
                else
                {
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            bln = GlobalClass.mdbsTcpIP.SendCalibration(sx);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            if (GlobalClass.mdbsTcpIP.Close() == false)
                            {
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                                return false;
                            }
                            return bln;
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            return false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion


        #region 读扩展模块通信正式版本号
        /// <summary>
        /// Reads the module version as raw bytes through the shared function-03 helper at address
        /// 0x9AA, into a 16-byte buffer.
        /// </summary>
        public static bool GetExpansionModule_Communication_Version(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            // bln holds the helper's result and also decides whether the version field is written.
            bool bln = false;
            try
            {
                // mBuffer is passed by ref, and the decoding below uses whatever array mBuffer
                // holds after the call.
                Byte[] mBuffer = new Byte[16];
                // Unlike the pulse output reads, this method does not lock or choose the transport
                // itself. SharingFunction.GETorSET receives every link parameter and handles the
                // exchange.
                bln = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "9AA", null, ref mBuffer, ref strMsg);
                if (bln)
                {
                    // The bytes are decoded with the system default code page, so the result
                    // depends on the machine's locale. NUL padding is removed, so a short version
                    // string does not end in '\0' characters.
                    clsTorterix200300PD19MFM.ExpansionModule_Communication_Version = System.Text.Encoding.Default.GetString(mBuffer).Replace("\0", "");
                }
                // On a false result the version field keeps its earlier value.
                return bln;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region 获取历史记录时间点
        /// <summary>
        /// Only the first byte of the 2-byte read is used as the interval, so the interval lives in
        /// the high byte of register 0x9D2.
        /// </summary>
        public static bool GetHistoryRecordInterval(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            try
            {

                // A fresh two-byte buffer is created for each read, so no bytes carry over from an
                // earlier call.
                Byte[] mBuffer = new Byte[2];
                // "03" requests a read of "9D2". As with the version read, the transport choice
                // and locking happen inside GETorSET.
                if (SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "9D2", null, ref mBuffer, ref strMsg))
                {
                    // The byte is stored as it is, so the interval can range from 0 to 255. For
                    // example, a first byte of 0x0F gives 15.
                    clsTorterix200300PD19MFM.HistoryRecordInterval = mBuffer[0];
                    return true;
                }
                else
                {
                    // A failed read resets the interval to 0 instead of keeping the old value, so
                    // callers cannot tell "not read" from a real zero.
                    clsTorterix200300PD19MFM.HistoryRecordInterval = 0;
                    return false;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region 设置历史记录时间点
        /// <summary>
        /// Writes one register at 0x9D2 with function 16. It overwrites the whole register, so the
        /// low byte is written as zero.
        /// </summary>
        public static bool SetHistoryRecordInterval(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            try
            {

                // One short holds one register. The helper receives the array by ref together with
                // function "16".
                short[] iRegs = new short[1];

                // The value comes from the object, so the caller sets HistoryRecordInterval before
                // calling. A value above 255 loses its upper bits in the shift below: 300 (0x012C)
                // becomes 0x2C00, so a later read returns 44.
                iRegs[0] = (short)clsTorterix200300PD19MFM.HistoryRecordInterval;
                // The interval is moved into the high byte to match the read side. For example, 15
                // becomes 0x0F00 (3840). A value from 128 to 255 sets the sign bit of the short,
                // so 200 is stored as -14336 (0xC800); the bit pattern on the wire stays the same.
                iRegs[0] <<= 8;
                // The helper's result is returned directly. The object is not changed, whether the
                // write succeeds or not.
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "9D2", null, ref iRegs, ref strMsg);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region 获取历史记录参数
        /// <summary>
        /// Reads 10 bytes starting at 0x9D2: the same first byte as the interval, then the
        /// parameter pairs and the start minute.
        /// </summary>
        public static bool GetHistoryRecordPara(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            try
            {

                // Ten bytes cover the interval and parameter bytes in 0 to 7, the start minute in
                // byte 8, and byte 9.
                Byte[] mBuffer = new Byte[10];
                // This reads from the same start address as GetHistoryRecordInterval, so calling
                // both methods reads the interval byte twice, and the later call's value stays in
                // the object.
                if (SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "9D2", null, ref mBuffer, ref strMsg))
                {
                    clsTorterix200300PD19MFM.HistoryRecordInterval = mBuffer[0];
                    // The 4x2 table takes bytes 0 to 7 in row order: row i holds bytes 2i and
                    // 2i+1. HistoryRecordPara[0,0] is therefore the same byte as
                    // HistoryRecordInterval.
                    for (int i = 0; i < 4; i++)
                    {
                        for (int j = 0; j < 2; j++)
                        {
                            // For example, i = 2 and j = 1 read mBuffer[5]. HistoryRecordPara must
                            // already exist with at least 4 rows and 2 columns; a null array
                            // throws NullReferenceException, which the catch passes on.
                            clsTorterix200300PD19MFM.HistoryRecordPara[i, j] = mBuffer[(i * 2 + j)];

                        }
                    }
                    // Byte 8 is the starting minute within the hour. Byte 9 is read but not used.
                    clsTorterix200300PD19MFM.HistoryRecordStartMinutIn1Hour = mBuffer[8];
                    // True means all eleven fields were filled from this one read: the interval,
                    // the eight table cells and the start minute.
                    return true;
                }
                else
                {
                    // On failure every history field is zeroed, unlike the PWM reads, which leave
                    // their fields unchanged.
                    clsTorterix200300PD19MFM.HistoryRecordInterval = 0;
                    // The zeroing loop covers the same 4 by 2 cells as the copy above, so after a
                    // false result every field this method writes reads 0.
                    for (int i = 0; i < 4; i++)
                    {
                        for (int j = 0; j < 2; j++)
                        {
                            clsTorterix200300PD19MFM.HistoryRecordPara[i, j] = 0;

                        }
                    }
                    // The start minute is cleared as well, so a failed read cannot leave a start
                    // minute from an earlier read next to zeroed parameters.
                    clsTorterix200300PD19MFM.HistoryRecordStartMinutIn1Hour = 0;
                    return false;
                }
            }
            catch (Exception e)
            {
                // Exceptions from the helper or from indexing reach the caller here. In that case
                // the object may hold a mix of old and new values.
                throw e;
            }
        }
        #endregion
    }
}
