/*
 * Reads settings blocks from a metering device with Modbus function code 03 reads and copies the
 * returned values into fields of a caller-supplied ClsTorterix200300PD19MFM object. GetDO picks
 * the link itself (serial when strIP is null or empty, TCP otherwise) and talks to the shared link
 * objects in BaseData.GlobalClass directly. The other four methods pass every connection
 * parameter, a start address and a buffer to SharingFunction.GETorSET and unpack the buffer only
 * when that call returns true. The methods share no state with each other apart from those link
 * objects, so they can be called in any order, and each either returns its bool result or rethrows
 * the exception it caught.
 */
using System;
using System.Data;//Table使用
using System.Windows.Forms;//DateTimePicker 类

//異常處理

namespace MeterRW
{
    public partial class Torterix200300PD19MFM
    {
        #region "2002測控終端機"
        /// <summary>
        /// Fills the digital-output settings of four outputs with two 68-word reads: the block at
        /// "842" feeds outputs 0 and 1, the block at "886" feeds outputs 2 and 3. Returns true only
        /// when the link opens and both reads succeed. Only then is the target object written. On
        /// failure strMsg receives the link's modbusStatus text, and the object keeps whatever
        /// values it had before. strMsg is not touched on success, so callers should look at it
        /// only after a false result. The serial parameters are ignored when strIP is set, and
        /// iPort is ignored when it is not.
        /// </summary>
        public static bool GetDO(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits,
               int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {

            // Starts false and is set true only after the second read succeeds, so any early
            // failure leaves it false and skips the unpacking below.
            bool rst = false;
            try
            {
                // Each buffer holds 68 words, which covers two outputs of 34 words each; the
                // unpacking switches below depend on this length and layout.
                ushort[] usDO1 = new ushort[68];
                // A second buffer of the same size and layout for outputs 2 and 3, filled by the
                // second read.
                ushort[] usDO2 = new ushort[68];
               

                // Shared loop counter for both unpacking loops below.
                int i;


                #region "連線與讀取"
                // A null or empty address selects the serial link; any other string, even one that
                // is not a valid address, selects the TCP link.
                if (string.IsNullOrEmpty(strIP))
                {
                    //串口
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        // The lock on the shared serial object is taken before Open, so the open,
                        // both reads and the close run as one sequence against any other code that
                        // locks the same object. If Open fails, no read is tried.
                        if (BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {

                            // The first read asks for 68 words at "842" from the given device
                            // address; the second read runs only if this one succeeds.
                            if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "842", (ushort)68, ref usDO1))
                            {
                                // The second block is read on the same open connection, so the two
                                // blocks come from one session.
                                if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "886", (ushort)68, ref usDO2))
                                {
                                    // Success requires both reads; if the first read worked but
                                    // this flag stays false, the data already in usDO1 is
                                    // discarded because the unpacking is skipped.
                                    rst = true;
                                }
                                else
                                {
                                    // The second read failed; the status text is taken from the
                                    // shared serial object while the lock is still held, so
                                    // another thread locking it cannot overwrite the text first.
                                    strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                }
                            }
                            else
                            {
                                // The first read failed, so the second is never sent and the
                                // status describes the first read.
                                strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                            }
                            // Close runs on the success path and after either read failure, but
                            // only when Open succeeded; the failed-open branch below does not call
                            // it.
                            BaseData.GlobalClass.mdbs.Close();
                        }
                        else
                        {
                            //開啟port失敗
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        }
                    }
                }
                else
                {
                    //網路

                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        // Same flow as the serial branch, but on the shared TCP object and under
                        // its own lock, so serial and TCP reads can run at the same time while two
                        // TCP reads cannot.
                        if (BaseData.GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {

                            // Same first block, start "842", 68 words, now sent over TCP.
                            if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "842", (ushort)68, ref usDO1))
                            {
                                // Second block, start "886", read on the same open TCP connection.
                                if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "886", (ushort)68, ref usDO2))
                                {
                                    rst = true;
                                }
                                else
                                {
                                    // The second TCP read failed; the status is copied while the
                                    // lock is held.
                                    strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                }
                            }
                            else
                            {
                                strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                            }
                            // Closes the TCP link after the reads whatever their outcome, but only
                            // on the branch where Open succeeded.
                            BaseData.GlobalClass.mdbsTcpIP.Close();
                        }
                        else
                        {
                            //開啟port失敗
                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                        }
                    }
                }

                #endregion


                // Unpacking happens only when both reads succeeded, so the object is either
                // updated from both blocks or left untouched by this call.
                if (rst)
                {

                    // Walks every word of the first block; each output spans 34 words. Offsets 0
                    // and 1 hold model and pulse width, then eight groups of four words follow
                    // from offset 2. In each group the first three words go to project, threshold
                    // and hysteresis; the fourth word is stored only in group 0, as the alarm
                    // delay.
                    for (i = 0; i < usDO1.Length; i++)
                    {
                        // The switch spells out the fixed layout word by word. For a word at
                        // offset j within its output (j = i or i - 34), the group is (j - 2) / 4
                        // and the slot within the group is (j - 2) % 4. Example: i = 44 gives j =
                        // 10, group 2, slot 0, so the word goes to DO_Project[1, 2].
                        switch (i)
                        {
                            #region "DO 1"
                            // The first index of every array written here is the output number: 0
                            // for offsets 0 to 33 of this block and 1 for offsets 34 to 67.
                            case 0:
                                clsTorterix200300PD19MFM.DO_Model[0] = usDO1[i];
                                break;
                            case 1:
                                // Model and pulse width are one-dimensional arrays, one entry per
                                // output, written from offsets 0 and 1.
                                clsTorterix200300PD19MFM.DO_PulseWidth[0] = usDO1[i];
                                break;
                            case 2:
                                // Group 0 starts here: the second index of DO_Project,
                                // DO_AlarmThreshold and DO_Hysteresis is the group number 0 to 7.
                                clsTorterix200300PD19MFM.DO_Project[0, 0] = usDO1[i];
                                break;
                            case 3:
                                clsTorterix200300PD19MFM.DO_AlarmThreshold[0, 0] = usDO1[i];
                                break;
                            case 4:
                                clsTorterix200300PD19MFM.DO_Hysteresis[0, 0] = usDO1[i];
                                break;
                            case 5:
                                // Only group 0 uses its fourth word; offset 5 becomes the output's
                                // single alarm delay.
                                clsTorterix200300PD19MFM.DO_AlarmDelay[0] = usDO1[i];
                                break;
                            case 6:
                                clsTorterix200300PD19MFM.DO_Project[0, 1] = usDO1[i];
                                break;
                            case 7:
                                clsTorterix200300PD19MFM.DO_AlarmThreshold[0, 1] = usDO1[i];
                                break;
                            case 8:
                                clsTorterix200300PD19MFM.DO_Hysteresis[0, 1] = usDO1[i];
                                break;
                            // Offset 9 is the fourth word of group 1. Like offsets 13, 17, 21, 25,
                            // 29 and 33, it is read but not stored.
                            case 9:
                                break;
                            case 10:
                                clsTorterix200300PD19MFM.DO_Project[0, 2] = usDO1[i];
                                break;
                            case 11:
                                clsTorterix200300PD19MFM.DO_AlarmThreshold[0, 2] = usDO1[i];
                                break;
                            case 12:
                                clsTorterix200300PD19MFM.DO_Hysteresis[0, 2] = usDO1[i];
                                break;
                            case 13:
                                break;
                            case 14:
                                clsTorterix200300PD19MFM.DO_Project[0, 3] = usDO1[i];
                                break;
                            case 15:
                                clsTorterix200300PD19MFM.DO_AlarmThreshold[0, 3] = usDO1[i];
                                break;
                            case 16:
                                clsTorterix200300PD19MFM.DO_Hysteresis[0, 3] = usDO1[i];
                                break;
                            case 17:
                                break;
                            case 18:
                                clsTorterix200300PD19MFM.DO_Project[0, 4] = usDO1[i];
                                break;
                            case 19:
                                clsTorterix200300PD19MFM.DO_AlarmThreshold[0, 4] = usDO1[i];
                                break;
                            case 20:
                                clsTorterix200300PD19MFM.DO_Hysteresis[0, 4] = usDO1[i];
                                break;
                            case 21:
                                break;
                            case 22:
                                clsTorterix200300PD19MFM.DO_Project[0, 5] = usDO1[i];
                                break;
                            case 23:
                                clsTorterix200300PD19MFM.DO_AlarmThreshold[0, 5] = usDO1[i];
                                break;
                            case 24:
                                clsTorterix200300PD19MFM.DO_Hysteresis[0, 5] = usDO1[i];
                                break;
                            case 25:
                                break;
                            case 26:
                                clsTorterix200300PD19MFM.DO_Project[0, 6] = usDO1[i];
                                break;
                            case 27:
                                clsTorterix200300PD19MFM.DO_AlarmThreshold[0, 6] = usDO1[i];
                                break;
                            case 28:
                                clsTorterix200300PD19MFM.DO_Hysteresis[0, 6] = usDO1[i];
                                break;
                            case 29:
                                break;
                            case 30:
                                clsTorterix200300PD19MFM.DO_Project[0, 7] = usDO1[i];
                                break;
                            case 31:
                                clsTorterix200300PD19MFM.DO_AlarmThreshold[0, 7] = usDO1[i];
                                break;
                            case 32:
                                clsTorterix200300PD19MFM.DO_Hysteresis[0, 7] = usDO1[i];
                                break;
                            case 33:
                                break;
                            #endregion

                            #region "DO 2"
                            // Output 1 starts at offset 34 and repeats the same 34-word layout, so
                            // every field index here is the offset minus 34. Example: offset 34 →
                            // 0 → DO_Model[1].
                            case 34:
                                clsTorterix200300PD19MFM.DO_Model[1] = usDO1[i];
                                break;
                            case 35:
                                clsTorterix200300PD19MFM.DO_PulseWidth[1] = usDO1[i];
                                break;
                            case 36:
                                clsTorterix200300PD19MFM.DO_Project[1, 0] = usDO1[i];
                                break;
                            case 37:
                                clsTorterix200300PD19MFM.DO_AlarmThreshold[1, 0] = usDO1[i];
                                break;
                            case 38:
                                clsTorterix200300PD19MFM.DO_Hysteresis[1, 0] = usDO1[i];
                                break;
                            case 39:
                                // Offset 39 is 34 + 5, the alarm delay slot of output 1, matching
                                // offset 5 for output 0.
                                clsTorterix200300PD19MFM.DO_AlarmDelay[1] = usDO1[i];
                                break;
                            case 40:
                                clsTorterix200300PD19MFM.DO_Project[1, 1] = usDO1[i];
                                break;
                            case 41:
                                clsTorterix200300PD19MFM.DO_AlarmThreshold[1, 1] = usDO1[i];
                                break;
                            case 42:
                                clsTorterix200300PD19MFM.DO_Hysteresis[1, 1] = usDO1[i];
                                break;
                            // Offset 43 is 34 + 9, the unused fourth word of group 1 for output 1;
                            // offsets 47, 51, 55, 59, 63 and 67 are skipped the same way.
                            case 43:
                                break;
                            case 44:
                                clsTorterix200300PD19MFM.DO_Project[1, 2] = usDO1[i];
                                break;
                            case 45:
                                clsTorterix200300PD19MFM.DO_AlarmThreshold[1, 2] = usDO1[i];
                                break;
                            case 46:
                                clsTorterix200300PD19MFM.DO_Hysteresis[1, 2] = usDO1[i];
                                break;
                            case 47:
                                break;
                            case 48:
                                clsTorterix200300PD19MFM.DO_Project[1, 3] = usDO1[i];
                                break;
                            case 49:
                                clsTorterix200300PD19MFM.DO_AlarmThreshold[1, 3] = usDO1[i];
                                break;
                            case 50:
                                clsTorterix200300PD19MFM.DO_Hysteresis[1, 3] = usDO1[i];
                                break;
                            case 51:
                                break;
                            case 52:
                                clsTorterix200300PD19MFM.DO_Project[1, 4] = usDO1[i];
                                break;
                            case 53:
                                clsTorterix200300PD19MFM.DO_AlarmThreshold[1, 4] = usDO1[i];
                                break;
                            case 54:
                                clsTorterix200300PD19MFM.DO_Hysteresis[1, 4] = usDO1[i];
                                break;
                            case 55:
                                break;
                            case 56:
                                clsTorterix200300PD19MFM.DO_Project[1, 5] = usDO1[i];
                                break;
                            case 57:
                                clsTorterix200300PD19MFM.DO_AlarmThreshold[1, 5] = usDO1[i];
                                break;
                            case 58:
                                clsTorterix200300PD19MFM.DO_Hysteresis[1, 5] = usDO1[i];
                                break;
                            case 59:
                                break;
                            case 60:
                                clsTorterix200300PD19MFM.DO_Project[1, 6] = usDO1[i];
                                break;
                            case 61:
                                clsTorterix200300PD19MFM.DO_AlarmThreshold[1, 6] = usDO1[i];
                                break;
                            case 62:
                                clsTorterix200300PD19MFM.DO_Hysteresis[1, 6] = usDO1[i];
                                break;
                            case 63:
                                break;
                            case 64:
                                clsTorterix200300PD19MFM.DO_Project[1, 7] = usDO1[i];
                                break;
                            case 65:
                                clsTorterix200300PD19MFM.DO_AlarmThreshold[1, 7] = usDO1[i];
                                break;
                            case 66:
                                clsTorterix200300PD19MFM.DO_Hysteresis[1, 7] = usDO1[i];
                                break;
                            case 67:
                                break;
                            #endregion
                        }
                    }


                    // The second block has the same layout as the first but fills outputs 2 and 3,
                    // so the output index is 2 for offsets 0 to 33 and 3 for offsets 34 to 67.
                    for (i = 0; i < usDO2.Length; i++)
                    {
                        switch (i)
                        {
                            #region "DO 3"
                            // Offset 0 of the second block maps to output 2; otherwise the mapping
                            // is the same as offset 0 of the first block with the output index
                            // raised by 2.
                            case 0:
                                clsTorterix200300PD19MFM.DO_Model[2] = usDO2[i];
                                break;
                            case 1:
                                clsTorterix200300PD19MFM.DO_PulseWidth[2] = usDO2[i];
                                break;
                            case 2:
                                clsTorterix200300PD19MFM.DO_Project[2, 0] = usDO2[i];
                                break;
                            case 3:
                                clsTorterix200300PD19MFM.DO_AlarmThreshold[2, 0] = usDO2[i];
                                break;
                            case 4:
                                clsTorterix200300PD19MFM.DO_Hysteresis[2, 0] = usDO2[i];
                                break;
                            case 5:
                                clsTorterix200300PD19MFM.DO_AlarmDelay[2] = usDO2[i];
                                break;
                            case 6:
                                clsTorterix200300PD19MFM.DO_Project[2, 1] = usDO2[i];
                                break;
                            case 7:
                                clsTorterix200300PD19MFM.DO_AlarmThreshold[2, 1] = usDO2[i];
                                break;
                            case 8:
                                clsTorterix200300PD19MFM.DO_Hysteresis[2, 1] = usDO2[i];
                                break;
                            case 9:
                                break;
                            case 10:
                                clsTorterix200300PD19MFM.DO_Project[2, 2] = usDO2[i];
                                break;
                            case 11:
                                clsTorterix200300PD19MFM.DO_AlarmThreshold[2, 2] = usDO2[i];
                                break;
                            case 12:
                                clsTorterix200300PD19MFM.DO_Hysteresis[2, 2] = usDO2[i];
                                break;
                            case 13:
                                break;
                            case 14:
                                clsTorterix200300PD19MFM.DO_Project[2, 3] = usDO2[i];
                                break;
                            case 15:
                                clsTorterix200300PD19MFM.DO_AlarmThreshold[2, 3] = usDO2[i];
                                break;
                            case 16:
                                clsTorterix200300PD19MFM.DO_Hysteresis[2, 3] = usDO2[i];
                                break;
                            case 17:
                                break;
                            case 18:
                                clsTorterix200300PD19MFM.DO_Project[2, 4] = usDO2[i];
                                break;
                            case 19:
                                clsTorterix200300PD19MFM.DO_AlarmThreshold[2, 4] = usDO2[i];
                                break;
                            case 20:
                                clsTorterix200300PD19MFM.DO_Hysteresis[2, 4] = usDO2[i];
                                break;
                            case 21:
                                break;
                            case 22:
                                clsTorterix200300PD19MFM.DO_Project[2, 5] = usDO2[i];
                                break;
                            case 23:
                                clsTorterix200300PD19MFM.DO_AlarmThreshold[2, 5] = usDO2[i];
                                break;
                            case 24:
                                clsTorterix200300PD19MFM.DO_Hysteresis[2, 5] = usDO2[i];
                                break;
                            case 25:
                                break;
                            case 26:
                                clsTorterix200300PD19MFM.DO_Project[2, 6] = usDO2[i];
                                break;
                            case 27:
                                clsTorterix200300PD19MFM.DO_AlarmThreshold[2, 6] = usDO2[i];
                                break;
                            case 28:
                                clsTorterix200300PD19MFM.DO_Hysteresis[2, 6] = usDO2[i];
                                break;
                            case 29:
                                break;
                            case 30:
                                clsTorterix200300PD19MFM.DO_Project[2, 7] = usDO2[i];
                                break;
                            case 31:
                                clsTorterix200300PD19MFM.DO_AlarmThreshold[2, 7] = usDO2[i];
                                break;
                            case 32:
                                clsTorterix200300PD19MFM.DO_Hysteresis[2, 7] = usDO2[i];
                                break;
                            case 33:
                                break;
                            #endregion

                            #region "DO 4"
                            // Output 3 begins at offset 34 of the second block. Example: offset 49
                            // → 15 → group 3, slot 1 → DO_AlarmThreshold[3, 3].
                            case 34:
                                clsTorterix200300PD19MFM.DO_Model[3] = usDO2[i];
                                break;
                            case 35:
                                clsTorterix200300PD19MFM.DO_PulseWidth[3] = usDO2[i];
                                break;
                            case 36:
                                clsTorterix200300PD19MFM.DO_Project[3, 0] = usDO2[i];
                                break;
                            case 37:
                                clsTorterix200300PD19MFM.DO_AlarmThreshold[3, 0] = usDO2[i];
                                break;
                            case 38:
                                clsTorterix200300PD19MFM.DO_Hysteresis[3, 0] = usDO2[i];
                                break;
                            case 39:
                                // Offset 39 again carries the alarm delay, here for output 3.
                                clsTorterix200300PD19MFM.DO_AlarmDelay[3] = usDO2[i];
                                break;
                            case 40:
                                clsTorterix200300PD19MFM.DO_Project[3, 1] = usDO2[i];
                                break;
                            case 41:
                                clsTorterix200300PD19MFM.DO_AlarmThreshold[3, 1] = usDO2[i];
                                break;
                            case 42:
                                clsTorterix200300PD19MFM.DO_Hysteresis[3, 1] = usDO2[i];
                                break;
                            case 43:
                                break;
                            case 44:
                                clsTorterix200300PD19MFM.DO_Project[3, 2] = usDO2[i];
                                break;
                            case 45:
                                clsTorterix200300PD19MFM.DO_AlarmThreshold[3, 2] = usDO2[i];
                                break;
                            case 46:
                                clsTorterix200300PD19MFM.DO_Hysteresis[3, 2] = usDO2[i];
                                break;
                            case 47:
                                break;
                            case 48:
                                clsTorterix200300PD19MFM.DO_Project[3, 3] = usDO2[i];
                                break;
                            case 49:
                                clsTorterix200300PD19MFM.DO_AlarmThreshold[3, 3] = usDO2[i];
                                break;
                            case 50:
                                clsTorterix200300PD19MFM.DO_Hysteresis[3, 3] = usDO2[i];
                                break;
                            case 51:
                                break;
                            case 52:
                                clsTorterix200300PD19MFM.DO_Project[3, 4] = usDO2[i];
                                break;
                            case 53:
                                clsTorterix200300PD19MFM.DO_AlarmThreshold[3, 4] = usDO2[i];
                                break;
                            case 54:
                                clsTorterix200300PD19MFM.DO_Hysteresis[3, 4] = usDO2[i];
                                break;
                            case 55:
                                break;
                            case 56:
                                clsTorterix200300PD19MFM.DO_Project[3, 5] = usDO2[i];
                                break;
                            case 57:
                                clsTorterix200300PD19MFM.DO_AlarmThreshold[3, 5] = usDO2[i];
                                break;
                            case 58:
                                clsTorterix200300PD19MFM.DO_Hysteresis[3, 5] = usDO2[i];
                                break;
                            case 59:
                                break;
                            case 60:
                                clsTorterix200300PD19MFM.DO_Project[3, 6] = usDO2[i];
                                break;
                            case 61:
                                clsTorterix200300PD19MFM.DO_AlarmThreshold[3, 6] = usDO2[i];
                                break;
                            case 62:
                                clsTorterix200300PD19MFM.DO_Hysteresis[3, 6] = usDO2[i];
                                break;
                            case 63:
                                break;
                            case 64:
                                clsTorterix200300PD19MFM.DO_Project[3, 7] = usDO2[i];
                                break;
                            case 65:
                                clsTorterix200300PD19MFM.DO_AlarmThreshold[3, 7] = usDO2[i];
                                break;
                            case 66:
                                clsTorterix200300PD19MFM.DO_Hysteresis[3, 7] = usDO2[i];
                                break;
                            // The final word, offset 67, is the fourth word of group 7 and is not
                            // stored, so the last field written for output 3 is DO_Hysteresis[3,
                            // 7] at offset 66.
                            case 67:
                                break;
                                #endregion


                        }
                    }


                }

                // Returns false without an exception when Open or either read fails; strMsg then
                // explains why.
                return rst;
            }
            catch (Exception ex)
            {

                // Any exception from the link objects or from indexing the target object's arrays
                // is passed on to the caller, so a false result always means a reported link
                // failure rather than an exception.
                throw ex;
            }

        }
        #endregion

        #region "201電表"

        #region "電表 與 費率"
        /// <summary>
        /// Reads an 8-byte block starting at "8CA" with function "03" through
        /// SharingFunction.GETorSET and copies four of its bytes into the MeterReading fields. The
        /// object is written only when the helper returns true. strMsg is passed by reference to
        /// the helper, which is the only code here that can set it.
        /// </summary>
        public static bool GetMeterReading(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits,
          int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {

            bool rst = false;
            try
            {
                // The buffer length of 8 fixes how many bytes the unpacking below expects; indexes
                // 0, 1, 4 and 5 must exist after the call.
                byte[] btMeterReading = new byte[8];


                // The null argument sits where the write data would go, and the buffer is passed
                // by reference, so the helper fills it for this read.
                rst = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress,
                    "03", "8CA", null, ref btMeterReading, ref strMsg);

                // On a false result none of the four fields is touched, so the object keeps the
                // values it had before.
                if (rst)
                {
                    // Byte 0 goes to MeterReading_Day and byte 1 to MeterReading_Hour; each field
                    // gets a single byte, so its value range is 0 to 255.
                    clsTorterix200300PD19MFM.MeterReading_Day = btMeterReading[0];// 最低上次荷載日度數
                    clsTorterix200300PD19MFM.MeterReading_Hour = btMeterReading[1];// 最低上次荷載小時度數
                    // The demand pair comes from bytes 4 and 5, not 2 and 3. Bytes 2, 3, 6 and 7
                    // are read but not copied anywhere.
                    clsTorterix200300PD19MFM.MeterReading_Day_Demand = btMeterReading[4];//   上次荷載日度數
                    clsTorterix200300PD19MFM.MeterReading_Hour_Demand = btMeterReading[5];// 上次荷載小時度數
                }

                // Returns the helper's result unchanged.
                return rst;
            }
            catch (Exception ex)
            {

                throw ex;
            }

        }

        /// <summary>
        /// Reads a 108-byte rate table starting at "8CE" and spreads it over RateMonth and the
        /// three-dimensional Rate array. The first 12 bytes are one entry per month. The remaining
        /// 96 bytes form four blocks of 24, labelled in the regions as peak, deep valley, half-peak
        /// and off-peak. Each block holds 12 pairs of bytes. Nothing is written unless the helper
        /// returns true.
        /// </summary>
        public static bool GetExpenseRate(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits,
          int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {

            bool rst = false;
            try
            {
                // The size 108 = 12 month bytes + 4 blocks × 24 bytes; the switch below has a case
                // for every index from 0 to 107, so changing this length requires changing the
                // switch too.
                byte[] btRate = new byte[108];


                // Same helper call pattern as GetMeterReading, with the table start address and a
                // 108-byte buffer.
                rst = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress,
                    "03", "8CE", null, ref btRate, ref strMsg);

                if (rst)
                {
                    // The loop runs over every byte of the buffer; each index matches exactly one
                    // case, so each byte is stored once.
                    for (int i = 0; i < btRate.Length; i++)
                    {
                        // For index i of 12 or more, the block is (i - 12) / 24 and the in-block
                        // offset is j = (i - 12) % 24, and the byte goes to Rate[block, j % 2, j /
                        // 2]. Example: i = 37 gives block 1, j = 1, so it goes to Rate[1, 1, 0].
                        switch (i)
                        {
                            #region  "(月)切換"
                            // Indexes 0 to 11 copy straight across into RateMonth, so RateMonth[k]
                            // is btRate[k] for k from 0 to 11.
                            case 0:
                                clsTorterix200300PD19MFM.RateMonth[0] = btRate[i];
                                break;
                            case 1:
                                clsTorterix200300PD19MFM.RateMonth[1] = btRate[i];
                                break;
                            case 2:
                                clsTorterix200300PD19MFM.RateMonth[2] = btRate[i];
                                break;
                            case 3:
                                clsTorterix200300PD19MFM.RateMonth[3] = btRate[i];
                                break;
                            case 4:
                                clsTorterix200300PD19MFM.RateMonth[4] = btRate[i];
                                break;
                            case 5:
                                clsTorterix200300PD19MFM.RateMonth[5] = btRate[i];
                                break;
                            case 6:
                                clsTorterix200300PD19MFM.RateMonth[6] = btRate[i];
                                break;
                            case 7:
                                clsTorterix200300PD19MFM.RateMonth[7] = btRate[i];
                                break;
                            case 8:
                                clsTorterix200300PD19MFM.RateMonth[8] = btRate[i];
                                break;
                            case 9:
                                clsTorterix200300PD19MFM.RateMonth[9] = btRate[i];
                                break;
                            case 10:
                                clsTorterix200300PD19MFM.RateMonth[10] = btRate[i];
                                break;
                            case 11:
                                clsTorterix200300PD19MFM.RateMonth[11] = btRate[i];
                                break;
                            #endregion
                            #region  "尖峰"
                            // The first block of the Rate array starts here; the first index is
                            // the block number 0 to 3.
                            case 12:
                                // Within a block, bytes alternate between the second index 0 and 1
                                // while the third index advances every two bytes, from 0 up to 11.
                                clsTorterix200300PD19MFM.Rate[0, 0,0] = btRate[i];
                                break;
                            case 13:
                                // Index 13 is the second byte of pair 0, so it takes second index
                                // 1: Rate[0, 1, 0].
                                clsTorterix200300PD19MFM.Rate[0,1,0] = btRate[i];
                                break;
                            case 14:
                                clsTorterix200300PD19MFM.Rate[0,0,1] = btRate[i];
                                break;
                            case 15:
                                clsTorterix200300PD19MFM.Rate[0, 1, 1] = btRate[i];
                                break;
                            case 16:
                                clsTorterix200300PD19MFM.Rate[0, 0, 2] = btRate[i];
                                break;
                            case 17:
                                clsTorterix200300PD19MFM.Rate[0, 1, 2] = btRate[i];
                                break;
                            case 18:
                                clsTorterix200300PD19MFM.Rate[0, 0, 3] = btRate[i];
                                break;
                            case 19:
                                clsTorterix200300PD19MFM.Rate[0, 1, 3] = btRate[i];
                                break;
                            case 20:
                                clsTorterix200300PD19MFM.Rate[0, 0, 4] = btRate[i];
                                break;
                            case 21:
                                clsTorterix200300PD19MFM.Rate[0, 1, 4] = btRate[i];
                                break;
                            case 22:
                                clsTorterix200300PD19MFM.Rate[0, 0, 5] = btRate[i];
                                break;
                            case 23:
                                clsTorterix200300PD19MFM.Rate[0, 1, 5] = btRate[i];
                                break;
                            case 24:
                                clsTorterix200300PD19MFM.Rate[0, 0, 6] = btRate[i];
                                break;
                            case 25:
                                clsTorterix200300PD19MFM.Rate[0, 1, 6] = btRate[i];
                                break;
                            case 26:
                                clsTorterix200300PD19MFM.Rate[0, 0, 7] = btRate[i];
                                break;
                            case 27:
                                clsTorterix200300PD19MFM.Rate[0, 1, 7] = btRate[i];
                                break;
                            case 28:
                                clsTorterix200300PD19MFM.Rate[0, 0, 8] = btRate[i];
                                break;
                            case 29:
                                clsTorterix200300PD19MFM.Rate[0, 1, 8] = btRate[i];
                                break;
                            case 30:
                                clsTorterix200300PD19MFM.Rate[0, 0, 9] = btRate[i];
                                break;
                            case 31:
                                clsTorterix200300PD19MFM.Rate[0, 1, 9] = btRate[i];
                                break;
                            case 32:
                                clsTorterix200300PD19MFM.Rate[0, 0, 10] = btRate[i];
                                break;
                            case 33:
                                clsTorterix200300PD19MFM.Rate[0, 1, 10] = btRate[i];
                                break;
                            case 34:
                                clsTorterix200300PD19MFM.Rate[0, 0, 11] = btRate[i];
                                break;
                            case 35:
                                clsTorterix200300PD19MFM.Rate[0,1, 11] = btRate[i];
                                break;
                            #endregion
                            #region  "深谷"
                            // Block 1 starts at index 36 = 12 + 24. Example: i = 50 gives j = 14,
                            // so Rate[1, 0, 7].
                            case 36:
                                clsTorterix200300PD19MFM.Rate[1, 0,0] = btRate[i];
                                break;
                            case 37:
                                clsTorterix200300PD19MFM.Rate[1, 1, 0] = btRate[i];
                                break;
                            case 38:
                                clsTorterix200300PD19MFM.Rate[1, 0, 1] = btRate[i];
                                break;
                            case 39:
                                clsTorterix200300PD19MFM.Rate[1, 1, 1] = btRate[i];
                                break;
                            case 40:
                                clsTorterix200300PD19MFM.Rate[1, 0, 2] = btRate[i];
                                break;
                            case 41:
                                clsTorterix200300PD19MFM.Rate[1, 1, 2] = btRate[i];
                                break;
                            case 42:
                                clsTorterix200300PD19MFM.Rate[1, 0, 3] = btRate[i];
                                break;
                            case 43:
                                clsTorterix200300PD19MFM.Rate[1, 1, 3] = btRate[i];
                                break;
                            case 44:
                                clsTorterix200300PD19MFM.Rate[1, 0, 4] = btRate[i];
                                break;
                            case 45:
                                clsTorterix200300PD19MFM.Rate[1, 1, 4] = btRate[i];
                                break;
                            case 46:
                                clsTorterix200300PD19MFM.Rate[1, 0, 5] = btRate[i];
                                break;
                            case 47:
                                clsTorterix200300PD19MFM.Rate[1, 1, 5] = btRate[i];
                                break;
                            case 48:
                                clsTorterix200300PD19MFM.Rate[1, 0, 6] = btRate[i];
                                break;
                            case 49:
                                clsTorterix200300PD19MFM.Rate[1, 1, 6] = btRate[i];
                                break;
                            case 50:
                                clsTorterix200300PD19MFM.Rate[1, 0, 7] = btRate[i];
                                break;
                            case 51:
                                clsTorterix200300PD19MFM.Rate[1, 1, 7] = btRate[i];
                                break;
                            case 52:
                                clsTorterix200300PD19MFM.Rate[1, 0, 8] = btRate[i];
                                break;
                            case 53:
                                clsTorterix200300PD19MFM.Rate[1, 1, 8] = btRate[i];
                                break;
                            case 54:
                                clsTorterix200300PD19MFM.Rate[1, 0, 9] = btRate[i];
                                break;
                            case 55:
                                clsTorterix200300PD19MFM.Rate[1, 1, 9] = btRate[i];
                                break;
                            case 56:
                                clsTorterix200300PD19MFM.Rate[1, 0, 10] = btRate[i];
                                break;
                            case 57:
                                clsTorterix200300PD19MFM.Rate[1, 1, 10] = btRate[i];
                                break;
                            case 58:
                                clsTorterix200300PD19MFM.Rate[1, 0, 11] = btRate[i];
                                break;
                            case 59:
                                clsTorterix200300PD19MFM.Rate[1,1, 11] =btRate[i];
                                break;
                            #endregion
                            #region  "半尖"
                            // Block 2 starts at index 60 = 12 + 2 × 24 and follows the same
                            // pairing.
                            case 60:
                                clsTorterix200300PD19MFM.Rate[2, 0,0] = btRate[i];
                                break;
                            case 61:
                                clsTorterix200300PD19MFM.Rate[2, 1, 0] = btRate[i];
                                break;
                            case 62:
                                clsTorterix200300PD19MFM.Rate[2, 0, 1] = btRate[i];
                                break;
                            case 63:
                                clsTorterix200300PD19MFM.Rate[2, 1, 1] = btRate[i];
                                break;
                            case 64:
                                clsTorterix200300PD19MFM.Rate[2, 0, 2] = btRate[i];
                                break;
                            case 65:
                                clsTorterix200300PD19MFM.Rate[2, 1, 2] = btRate[i];
                                break;
                            case 66:
                                clsTorterix200300PD19MFM.Rate[2, 0, 3] = btRate[i];
                                break;
                            case 67:
                                clsTorterix200300PD19MFM.Rate[2, 1, 3] = btRate[i];
                                break;
                            case 68:
                                clsTorterix200300PD19MFM.Rate[2, 0, 4] = btRate[i];
                                break;
                            case 69:
                                clsTorterix200300PD19MFM.Rate[2, 1, 4] = btRate[i];
                                break;
                            case 70:
                                clsTorterix200300PD19MFM.Rate[2, 0, 5] = btRate[i];
                                break;
                            case 71:
                                clsTorterix200300PD19MFM.Rate[2, 1, 5] = btRate[i];
                                break;
                            case 72:
                                clsTorterix200300PD19MFM.Rate[2, 0, 6] = btRate[i];
                                break;
                            case 73:
                                clsTorterix200300PD19MFM.Rate[2, 1, 6] = btRate[i];
                                break;
                            case 74:
                                clsTorterix200300PD19MFM.Rate[2, 0, 7] = btRate[i];
                                break;
                            case 75:
                                clsTorterix200300PD19MFM.Rate[2, 1, 7] = btRate[i];
                                break;
                            case 76:
                                clsTorterix200300PD19MFM.Rate[2, 0, 8] = btRate[i];
                                break;
                            case 77:
                                clsTorterix200300PD19MFM.Rate[2, 1, 8] = btRate[i];
                                break;
                            case 78:
                                clsTorterix200300PD19MFM.Rate[2, 0, 9] = btRate[i];
                                break;
                            case 79:
                                clsTorterix200300PD19MFM.Rate[2, 1, 9] = btRate[i];
                                break;
                            case 80:
                                clsTorterix200300PD19MFM.Rate[2, 0, 10] = btRate[i];
                                break;
                            case 81:
                                clsTorterix200300PD19MFM.Rate[2, 1, 10] = btRate[i];
                                break;
                            case 82:
                                clsTorterix200300PD19MFM.Rate[2, 0, 11] = btRate[i];
                                break;
                            case 83:
                                clsTorterix200300PD19MFM.Rate[2,1, 11] = btRate[i];
                                break;
                            #endregion
                            #region  "離峰"
                            // Block 3 starts at index 84 = 12 + 3 × 24 and runs to the last byte.
                            case 84:
                                clsTorterix200300PD19MFM.Rate[3, 0, 0] = btRate[i];
                                break;
                            case 85:
                                clsTorterix200300PD19MFM.Rate[3,1, 0] = btRate[i];
                                break;
                            case 86:
                                clsTorterix200300PD19MFM.Rate[3, 0, 1] = btRate[i];
                                break;
                            case 87:
                                clsTorterix200300PD19MFM.Rate[3, 1, 1] = btRate[i];
                                break;
                            case 88:
                                clsTorterix200300PD19MFM.Rate[3, 0, 2] = btRate[i];
                                break;
                            case 89:
                                clsTorterix200300PD19MFM.Rate[3, 1, 2] = btRate[i];
                                break;
                            case 90:
                                clsTorterix200300PD19MFM.Rate[3, 0, 3] = btRate[i];
                                break;
                            case 91:
                                clsTorterix200300PD19MFM.Rate[3, 1, 3] = btRate[i];
                                break;
                            case 92:
                                clsTorterix200300PD19MFM.Rate[3, 0, 4] = btRate[i];
                                break;
                            case 93:
                                clsTorterix200300PD19MFM.Rate[3, 1, 4] = btRate[i];
                                break;
                            case 94:
                                clsTorterix200300PD19MFM.Rate[3,0, 5] = btRate[i];
                                break;
                            case 95:
                                clsTorterix200300PD19MFM.Rate[3, 1, 5] = btRate[i];
                                break;
                            case 96:
                                clsTorterix200300PD19MFM.Rate[3, 0, 6] = btRate[i];
                                break;
                            case 97:
                                clsTorterix200300PD19MFM.Rate[3,1, 6] = btRate[i];
                                break;
                            case 98:
                                clsTorterix200300PD19MFM.Rate[3, 0, 7] = btRate[i];
                                break;
                            case 99:
                                clsTorterix200300PD19MFM.Rate[3,1, 7] = btRate[i];
                                break;
                            case 100:
                                clsTorterix200300PD19MFM.Rate[3, 0, 8] = btRate[i];
                                break;
                            case 101:
                                clsTorterix200300PD19MFM.Rate[3,1, 8] = btRate[i];
                                break;
                            case 102:
                                clsTorterix200300PD19MFM.Rate[3, 0, 9] = btRate[i];
                                break;
                            case 103:
                                clsTorterix200300PD19MFM.Rate[3,1, 9] = btRate[i];
                                break;
                            case 104:
                                clsTorterix200300PD19MFM.Rate[3,0,10] = btRate[i];
                                break;
                            case 105:
                                clsTorterix200300PD19MFM.Rate[3, 1, 10] = btRate[i];
                                break;
                            case 106:
                                clsTorterix200300PD19MFM.Rate[3, 0, 11] = btRate[i];
                                break;
                            case 107:
                                // The last byte, index 107, gives j = 23, so it lands in Rate[3,
                                // 1, 11], the final slot of the array as used here.
                                clsTorterix200300PD19MFM.Rate[3, 1, 11] = btRate[i];
                                break;
                            #endregion

                        }
                    }
                }

                // Returns the helper's result; on true every RateMonth and Rate entry addressed
                // above has been overwritten.
                return rst;
            }
            catch (Exception ex)
            {

                throw ex;
            }

        }
        #endregion

        #region "電能質量"
        /// <summary>
        /// Reads five words starting at "904" and copies them into the voltage limits, the
        /// frequency limits and the three-phase unbalance setting, per the inline comments. The
        /// target fields change only when the helper reports success.
        /// </summary>
        public static bool GetPowerQuality(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits,
        int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {

            bool rst = false;
            try
            {
                // Unlike the two reads above, this buffer is a ushort array, so the same helper is
                // called with word data here and the values keep their 16-bit range.
                ushort[] usPQVals = new ushort[5];


                // Same call shape as the other helper reads; only the start address and the buffer
                // change.
                rst = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress,
                    "03", "904", null, ref usPQVals, ref strMsg);

                if (rst)
                {
                    // Words 0 and 1 are the lower and upper voltage limits; the inline comments
                    // label them under-voltage and over-voltage.
                    clsTorterix200300PD19MFM.PQ_U_Lower = usPQVals[0];//欠壓壓值設定
                    clsTorterix200300PD19MFM.PQ_U_Upper = usPQVals[1];// 過壓壓值設定
                    clsTorterix200300PD19MFM.PQ_F_Lower = usPQVals[2];// 欠頻頻率設定
                    clsTorterix200300PD19MFM.PQ_F_Upper = usPQVals[3];// 過頻頻率設定
                    // The fifth word, index 4, is the last one the buffer holds, so the whole
                    // 5-word read is used.
                    clsTorterix200300PD19MFM.PQ_UnbalanceDegree = usPQVals[4];// 三相電壓不平衡度設定
                }

                return rst;
            }
            catch (Exception ex)
            {

                throw ex;
            }

        }

        #endregion

        #region "擴展模塊"
        /// <summary>
        /// Reads two words starting at "914" and stores them as the expansion module's function and
        /// communication values when the helper returns true.
        /// </summary>
        public static bool GetExpansionModule(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits,
            int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {

            bool rst = false;
            try
            {
                // Two words, one per field below.
                ushort[] usValues = new ushort[2];


                // The same helper read as the other methods, with this block's start address.
                rst = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress,
                    "03", "914", null, ref usValues, ref strMsg);

                if (rst)
                {
                    // Word 0 goes to the function field and word 1 to the communication field;
                    // neither is checked or converted.
                    clsTorterix200300PD19MFM.ExpansionModule_Function = usValues[0];
                    clsTorterix200300PD19MFM.ExpansionModule_Communication = usValues[1];
                    

                
                }

                // Returns the helper's result; on false both fields keep their earlier values.
                return rst;
            }
            catch (Exception ex)
            {

                // As in the other methods, the caught exception is thrown again, so this method
                // never turns an exception into a false result.
                throw ex;
            }

        }

    #endregion
        #endregion

      
    }

  
}
