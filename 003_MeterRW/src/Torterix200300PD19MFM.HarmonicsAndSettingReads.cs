/*
 * Reads groups of power-meter data over Modbus and stores them in a ClsTorterix200300PD19MFM
 * object, one public static method per group: harmonics, demand records, max/min logs, product
 * text, coil and input states, and several setting blocks. Every method picks its transport the
 * same way: a null or empty strIP uses the shared serial master GlobalClass.mdbs, anything else
 * the shared TCP master GlobalClass.mdbsTcpIP. Methods that drive a master directly lock it, open
 * it, issue their reads and close it, so concurrent callers are serialized per master. The other
 * methods delegate to SharingFunction.GETorSET with function code "03" and a start address. Each
 * returns the read result, mostly leaves the target untouched on failure, and rethrows any
 * exception.
 */
using MeterDataStructure;
using System;
using System.Text;
using BaseData;

namespace MeterRW
{
    public partial class Torterix200300PD19MFM
    {
        /// <summary>
        /// Reads two 120-register blocks with FC03, starting at "400" and then "478", and unpacks
        /// them only when both reads succeed. The second read runs only if the first succeeded. The
        /// target needs THD_All and H of at least [2, 3] and each HR array with at least 38
        /// entries: 18 filled from the first block and 20 from the second.
        /// </summary>
        public static bool GetHarmonicWave(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            bool bOK = false;
            try
            {
                // Each buffer matches the 120 registers requested per read, and the unpacking
                // loops below index up to 119 in both.
                ushort[] usData = new ushort[120];
                ushort[] usData1 = new ushort[120];
                // A null or empty address selects the serial branch; any other text, even one that
                // is not a valid IP, selects TCP.
                if (string.IsNullOrEmpty(strIP))
                {
                    // Holding the lock over open, both reads and close stops another thread from
                    // reopening or closing the shared serial master mid-sequence.
                    lock (GlobalClass.mdbs)
                    {
                        // If Open fails, no read is tried, bOK stays false and strMsg keeps the
                        // value the caller passed in.
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "400", 120, ref usData))
                            {
                                if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "478", 120, ref usData1))
                                {
                                    bOK = true;
                                }
                                else
                                {
                                    // Only a failing read stores the master's status text; on full
                                    // success strMsg is not touched.
                                    strMsg = GlobalClass.mdbs.modbusStatus;
                                }
                            }
                            else
                            {
                                strMsg = GlobalClass.mdbs.modbusStatus;
                            }

                            // Close runs after the reads whether they succeeded or not, but only
                            // when Open succeeded.
                            GlobalClass.mdbs.Close();
                        }
                    }
                }
                else
                {
                    // Same sequence as the serial branch, run against the shared TCP master under
                    // its own lock, so serial and TCP calls do not block each other.
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            if (GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "400", 120, ref usData))
                            {
                                if (GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "478", 120, ref usData1))
                                {
                                    bOK = true;
                                }
                                else
                                {
                                    strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                                }
                            }
                            else
                            {
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            }

                            GlobalClass.mdbsTcpIP.Close();
                        }
                    }
                }


                // Nothing in the target object changes unless both reads succeeded, so a
                // half-finished read never mixes old and new harmonic data.
                if (bOK)
                {
                    //Three Phase
                    {
                        //THD
                        //Ua
                        clsTorterix200300PD19MFM.THD_All[0, 0] = usData[0];
                        //Ub
                        clsTorterix200300PD19MFM.THD_All[0, 1] = usData[1];
                        //Uc
                        clsTorterix200300PD19MFM.THD_All[0, 2] = usData[2];

                        //Ia
                        clsTorterix200300PD19MFM.THD_All[1, 0] = usData[3];
                        //Ib
                        clsTorterix200300PD19MFM.THD_All[1, 1] = usData[4];
                        //Ic
                        clsTorterix200300PD19MFM.THD_All[1, 2] = usData[5];

                        //Ua
                        clsTorterix200300PD19MFM.H[0, 0] = usData[6];
                        //Ub
                        clsTorterix200300PD19MFM.H[0, 1] = usData[7];
                        //Uc
                        clsTorterix200300PD19MFM.H[0, 2] = usData[8];

                        //Ia
                        clsTorterix200300PD19MFM.H[1, 0] = usData[9];
                        //Ib
                        clsTorterix200300PD19MFM.H[1, 1] = usData[10];
                        //Ic
                        clsTorterix200300PD19MFM.H[1, 2] = usData[11];

                        // Registers 12..119 of the first block form 18 groups of six values in the
                        // order Ua, Ub, Uc, Ia, Ib, Ic. (i - 12) / 6 turns the register offset
                        // into the group number: i = 12 gives entry 0 and i = 114 gives entry 17.
                        for (int i = 12; i < 120; i += 6)
                        {
                            clsTorterix200300PD19MFM.HRUa[(i - 12) / 6] = usData[i];
                            clsTorterix200300PD19MFM.HRUb[(i - 12) / 6] = usData[i + 1];
                            clsTorterix200300PD19MFM.HRUc[(i - 12) / 6] = usData[i + 2];

                            clsTorterix200300PD19MFM.HRIa[(i - 12) / 6] = usData[i + 3];
                            clsTorterix200300PD19MFM.HRIb[(i - 12) / 6] = usData[i + 4];
                            clsTorterix200300PD19MFM.HRIc[(i - 12) / 6] = usData[i + 5];
                        }

                        // The second block has no header, so all 120 registers form 20 groups of
                        // six. Adding 18 continues right after the first block's entries: i = 0
                        // goes to entry 18 and i = 114 to entry 37.
                        for (int i = 0; i < 120; i += 6)
                        {
                            clsTorterix200300PD19MFM.HRUa[(i / 6) + 18] = usData1[i];
                            clsTorterix200300PD19MFM.HRUb[(i / 6) + 18] = usData1[i + 1];
                            clsTorterix200300PD19MFM.HRUc[(i / 6) + 18] = usData1[i + 2];

                            clsTorterix200300PD19MFM.HRIa[(i / 6) + 18] = usData1[i + 3];
                            clsTorterix200300PD19MFM.HRIb[(i / 6) + 18] = usData1[i + 4];
                            clsTorterix200300PD19MFM.HRIc[(i / 6) + 18] = usData1[i + 5];


                        }
                    }
                }

                // Register values are stored as read, with no scaling applied here.
                return bOK;
            }
            catch (Exception ee)
            {
                // Any exception, from a master or from a target array that is too small, is passed
                // on to the caller; the lock statement has already released the master by then.
                throw ee;
            }
        }

        /// <summary>
        /// Reads 160 bytes from "600" and splits them into 20 records of 8 bytes. Each record holds
        /// a 16-bit demand value followed by six single-byte time fields. On failure the
        /// Demand_Value and Demand_Time arrays keep their previous contents.
        /// </summary>
        public static bool GetSecondValue_Demand(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            bool bOK = false;
            try
            {

                // 20 records of 8 bytes make 160 bytes, so Demand_Value and Demand_Time each need
                // at least 20 entries.
                byte[] byData = new byte[160];

                bOK = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "600", null, ref byData, ref strMsg);
                if (bOK)
                {
                    int i = 0;
                    for (int j = 0; j < 20; j++)
                    {
                        // Record j starts at byte j * 8. For j = 3, the value comes from bytes
                        // 24-25 and the time fields from bytes 26-31.
                        i = j * 8;
                        clsTorterix200300PD19MFM.Demand_Value[j] = BaseData.BaseData.ByteToUInt16(byData, i);
                        // In the custom format "2000", the 2 is a literal and the three zeros pad
                        // the byte, so the first time byte becomes "2" plus three digits. The
                        // other five fields are padded to two digits and joined with '-', a space
                        // and ':'. Bytes are formatted as they are, with no range check.
                        clsTorterix200300PD19MFM.Demand_Time[j] = byData[i + 2].ToString("2000") + "-" + byData[i + 3].ToString("00") + "-" + byData[i + 4].ToString("00") + " " + byData[i + 5].ToString("00") + ":" + byData[i + 6].ToString("00") + ":" + byData[i + 7].ToString("00");
                    }

                }

                return bOK;
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }

        //最大值、最小值
        public static bool GetMaxMin(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            // Reads two 80-register FC03 blocks from "650" and "6A0" as signed shorts. Only when
            // both reads succeed are they copied into DataLog, which must be at least [4, 20, 2]:
            // the first block fills planes 0-1 and the second fills planes 2-3. Locking,
            // open/close order and strMsg handling match GetHarmonicWave.
            bool bOK = false;
            try
            {
                short[] sData = new short[80];
                short[] sData1 = new short[80];
                // Transport choice, as in every method here: empty strIP means serial, otherwise
                // TCP.
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // The read at "6A0" is sent only after "650" succeeds, so a failure in
                            // the first block leaves strMsg describing that block.
                            if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "650", 80, ref sData))
                            {
                                if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "6A0", 80, ref sData1))
                                {
                                    bOK = true;
                                }
                                else
                                {
                                    strMsg = GlobalClass.mdbs.modbusStatus;
                                }

                            }
                            else
                            {
                                strMsg = GlobalClass.mdbs.modbusStatus;
                            }

                            // Close runs after both reads whenever Open succeeded, even when a
                            // read failed.
                            GlobalClass.mdbs.Close();
                        }
                    }
                }
                else
                {
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            if (GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "650", 80, ref sData))
                            {
                                if (GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "6A0", 80, ref sData1))
                                {
                                    bOK = true;
                                }
                                else
                                {
                                    strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                                }

                            }
                            else
                            {
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            }

                            GlobalClass.mdbsTcpIP.Close();
                        }
                    }
                }

                if (bOK)
                {

                    // The innermost index z changes fastest, so sData[k] lands at DataLog[k / 40,
                    // (k / 2) % 20, k % 2]. For example, sData[41] goes to DataLog[1, 0, 1]. The 2
                    // × 20 × 2 loops use exactly all 80 values.
                    int iIndex = 0;
                    for (int j = 0; j < 2; j++)
                    {
                        for (int i = 0; i < 20; i++)
                        {
                            for (int z = 0; z < 2; z++)
                            {
                                clsTorterix200300PD19MFM.DataLog[j, i, z] = sData[iIndex++];
                            }

                        }
                    }

                    // iIndex has to restart at 0 because the second block is read from its own
                    // start. For example, DataLog[2, 3, 1] comes from sData1[7].
                    iIndex = 0;
                    for (int j = 2; j < 4; j++)
                    {
                        for (int i = 0; i < 20; i++)
                        {
                            for (int z = 0; z < 2; z++)
                            {
                                clsTorterix200300PD19MFM.DataLog[j, i, z] = sData1[iIndex++];
                            }

                        }
                    }
                }

                return bOK;
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }

        //74)	产品信息-读程序版本、表计型号。（必须读，用于获取标与通信兼容性）
        public static bool GetProductInfo(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            // Reads 64 bytes from "700". The first 32 bytes become MeterType and the next 32
            // become SoftWareVersion; both are decoded with Encoding.Default, and every NUL
            // character is removed to strip fixed-length padding. VersionArea is then set on every
            // path that returns normally, with "zh-CN" used after a failed read or when the
            // version text does not match.
            bool bOK = false;
            try
            {
                byte[] byData = new byte[64];
                bOK = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "700", null, ref byData, ref strMsg);

                if (bOK)
                {
                    // The byte ranges are fixed at 0-31 and 32-63, so the buffer length of 64 must
                    // not shrink.
                    clsTorterix200300PD19MFM.MeterType = System.Text.Encoding.Default.GetString(byData, 0, 32).Replace("\0", "");
                    clsTorterix200300PD19MFM.SoftWareVersion = System.Text.Encoding.Default.GetString(byData, 32, 32).Replace("\0", "");

                    #region 设置语言区域
                    // The version text must split on '.' into at least three parts, and only the
                    // first two characters of the second part matter. "A.23B.C" yields "23" and so
                    // "th"; "A.B" has only two parts and falls to "zh-CN". A second part shorter
                    // than two characters makes Substring throw, and the catch passes that
                    // exception to the caller.
                    string[] strPN = clsTorterix200300PD19MFM.SoftWareVersion.Split('.');
                    if (strPN.Length > 2)
                    {
                        switch (strPN[1].Substring(0, 2))
                        {
                            case "23":
                                clsTorterix200300PD19MFM.VersionArea = "th";
                                break;
                            default:
                                clsTorterix200300PD19MFM.VersionArea = "zh-CN";
                                break;
                        }
                    }
                    else
                    {
                        // Version text with fewer than three dot-separated parts gets the default
                        // area.
                        clsTorterix200300PD19MFM.VersionArea = "zh-CN";
                    }
                    #endregion
                }
                else
                {

                    #region 设置语言区域
                    // A failed read still sets VersionArea, so callers that read it afterwards
                    // always find a value.
                    clsTorterix200300PD19MFM.VersionArea = "zh-CN";
                    #endregion
                    return false;
                }

                return bOK;
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }

        //76.1)	表型描述
        public static bool GetMeterDescription(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            // Reads 20 bytes from "730" and stores them as MeterDescription text with NUL padding
            // removed. On a failed read the description is set to empty instead of keeping the
            // previous value, so a caller never shows stale text after a failure.
            bool bOK = false;
            try
            {
                byte[] byData = new byte[20];
                bOK = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "730", null, ref byData, ref strMsg);

                if (bOK)
                {
                    clsTorterix200300PD19MFM.MeterDescription = string.Empty;
                    clsTorterix200300PD19MFM.MeterDescription = System.Text.Encoding.Default.GetString(byData, 0, 20).Replace("\0", "");
                }
                else
                {
                    // The field is cleared before returning false, unlike most methods here, which
                    // leave the target alone on failure.
                    clsTorterix200300PD19MFM.MeterDescription = string.Empty;
                    return false;
                }


                return bOK;
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }

        #region Do/Di相关函数

        /// <summary>
        /// 参考GetDI的程序
        /// </summary>
        /// <param name="strIP"></param>
        /// <param name="iPort"></param>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strDeviceAddress"></param>
        /// <param name="iChannels">在此为DO通道数</param>
        /// <param name="clsTorterix200300PD19MFM"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetDOStatus(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, int iChannels, ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            // Reads iChannels coil states with FC01 from address "0" and turns them into the text
            // stored in DOStatus, built byte by byte. Unlike the register reads above, strMsg
            // takes the master's status after every attempt that got past Open, whether it
            // succeeded or not. On failure DOStatus keeps its previous value.
            try
            {
                bool bOK = false;

                // Coil states come packed eight per byte, so the buffer length is iChannels / 8
                // rounded up. 8 channels need 1 byte, 10 need 2, and 0 gives an empty array and
                // therefore an empty status string.
                byte[] byData = new byte[iChannels % 8 == 0 ? iChannels / 8 : (iChannels / 8) + 1];
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // The full channel count is passed to the master, and the packed
                            // result comes back through byData.
                            bOK = GlobalClass.mdbs.SendFc01(strDeviceAddress, "0", iChannels, ref byData);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            GlobalClass.mdbs.Close();
                        }
                    }
                }
                else
                {
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            bOK = GlobalClass.mdbsTcpIP.SendFc01(strDeviceAddress, "0", iChannels, ref byData);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            GlobalClass.mdbsTcpIP.Close();
                        }
                    }
                }

                // DOStatus is rebuilt only after a successful read; it is cleared first so that
                // repeated calls do not append to the previous text.
                if (bOK)
                {
                    clsTorterix200300PD19MFM.DOStatus = "";
                    for (int i = 0; i < byData.Length; i++)
                    {
                        // Convert.ToString(b, 2) drops leading zeros, so 5 gives "101". After
                        // StringDaoZhi, the text is right-padded with '0' to 8 characters.
                        // PadRight only lengthens and never cuts, so each byte normally adds 8
                        // characters; 10 channels give 16, the last 6 being padding.
                        clsTorterix200300PD19MFM.DOStatus += BaseData.BaseData.StringDaoZhi(Convert.ToString(byData[i], 2)).PadRight(8, '0');
                    }
                }


                return bOK;
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }


        /// <summary>
        /// 此函数为读DO/DI当前状态的实现函数.
        /// </summary>
        /// <param name="strIP"></param>
        /// <param name="iPort"></param>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strDeviceAddress"></param>
        /// <param name="iChannels">通道数，DO或DI的个数</param>
        /// <param name="clsTorterix200300PD19MFM"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetDIStatus(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, int iChannels, ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            // Same flow as GetDOStatus, but it reads discrete inputs with FC02 into a ushort
            // buffer and fills DIStatus. The buffer length uses the same round-up by 8, so 10
            // inputs give 2 elements. strMsg again takes the master's status after any attempt
            // that opened, and DIStatus is kept on failure.
            try
            {
                bool bOK = false;

                ushort[] usData =new ushort[ iChannels % 8 == 0 ? iChannels / 8 : (iChannels / 8) + 1];
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            bOK = GlobalClass.mdbs.SendFc02(strDeviceAddress, "0", iChannels, ref usData);
                            strMsg = GlobalClass.mdbs.modbusStatus;
                            GlobalClass.mdbs.Close();
                        }
                    }
                }
                else
                {
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            bOK = GlobalClass.mdbsTcpIP.SendFc02(strDeviceAddress, "0", iChannels, ref usData);
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            GlobalClass.mdbsTcpIP.Close();
                        }
                    }
                }

                // Only a successful read replaces DIStatus; a failed Open or read leaves the old
                // text in place.
                if (bOK)
                {
                    clsTorterix200300PD19MFM.DIStatus = "";
                    for (int i = 0; i < usData.Length; i++)
                    {
                        // The same binary-text, StringDaoZhi and padding steps as for DO are
                        // applied to each element.
                        clsTorterix200300PD19MFM.DIStatus += BaseData.BaseData.StringDaoZhi(Convert.ToString(usData[i], 2)).PadRight(8, '0');
                    }
                }

                return bOK;
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }

        #endregion

        //81）	系统设置
        public static bool GetSystemSetting(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            // Reads 16 bytes from "802" and maps single bytes by position. Bytes 4-6 fill entry 0
            // and bytes 8-10 fill entry 1 of DeviceAddress, BaudRate and DataFormat. Bytes 7, 11
            // and 15 match no case and are ignored. GetCommParameter and GetSignalInput also write
            // some of these fields, so whichever method runs last decides the stored values.
            bool bOK = false;
            try
            {
                byte[] byData = new byte[16];
                bOK = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "802", null, ref byData, ref strMsg);
               
                if (bOK)
               {
                    // Looping over every index with a switch works as a positional map: a new
                    // field needs only a case for its byte offset, and offsets without a case are
                    // skipped.
                    for (int i = 0; i < byData.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                clsTorterix200300PD19MFM.CycShowInterval = byData[i];
                                break;
                            case 1:
                                clsTorterix200300PD19MFM.Light = byData[i];
                                break;
                            case 2:
                                clsTorterix200300PD19MFM.DefalutFormOrLanguage = byData[i];
                                break;
                            case 3:
                                clsTorterix200300PD19MFM.AlertPercent = byData[i];
                                break;
                            case 4:
                                clsTorterix200300PD19MFM.DeviceAddress[0] = byData[i];
                                break;
                            case 5:
                                clsTorterix200300PD19MFM.BaudRate[0] = byData[i];
                                break;
                            case 6:
                                clsTorterix200300PD19MFM.DataFormat[0]= byData[i];
                                break;
                            // Because byte 7 is skipped, the second group of address, baud rate
                            // and format starts at offset 8, four bytes after the first group at
                            // offset 4.
                            case 8:
                                clsTorterix200300PD19MFM.DeviceAddress[1] = byData[i];
                                break;
                            case 9:
                                clsTorterix200300PD19MFM.BaudRate[1] = byData[i];
                                break;
                            case 10:
                                clsTorterix200300PD19MFM.DataFormat[1] = byData[i];
                                break;
                            // Bytes 12-14 carry the same three fields that GetSignalInput reads
                            // from bytes 0-2 of its own block.
                            case 12:
                                clsTorterix200300PD19MFM.ConnectionMode = byData[i];
                                break;
                            case 13:
                                clsTorterix200300PD19MFM.UseTransformer_U = byData[i];
                                break;
                            case 14:
                                clsTorterix200300PD19MFM.UseTransformer_I = byData[i];
                                break;
                        }
                    }
                }
                
                return bOK;
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }

        //82.3)	读通信参数
        public static bool GetCommParameter(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            // Reads 8 bytes from "804" as two groups of four. Bytes 0-2 fill entry 0 and bytes 4-6
            // fill entry 1 of DeviceAddress, BaudRate and DataFormat; bytes 3 and 7 are ignored.
            // These are the same fields GetSystemSetting fills from bytes 4-6 and 8-10 of its
            // block, and the later call overwrites the earlier one.
            bool bOK = false;
            try
            {
                byte[] byData = new byte[8];
                bOK = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "804", null, ref byData, ref strMsg);

                if (bOK)
                {
                    for (int i = 0; i < byData.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                clsTorterix200300PD19MFM.DeviceAddress[0] = byData[i];
                                break;
                            case 1:
                                clsTorterix200300PD19MFM.BaudRate[0] = byData[i];
                                break;
                            case 2:
                                clsTorterix200300PD19MFM.DataFormat[0] = byData[i];
                                break;
                            case 4:
                                clsTorterix200300PD19MFM.DeviceAddress[1] = byData[i];
                                break;
                            case 5:
                                clsTorterix200300PD19MFM.BaudRate[1] = byData[i];
                                break;
                            case 6:
                                clsTorterix200300PD19MFM.DataFormat[1] = byData[i];
                                break;
                        }
                    }
                }

                return bOK;
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }

        //83）	信号输入
        public static bool GetSignalInput(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            // Reads 20 bytes from "808". Bytes 0-2 are single-byte settings. U_Two and I_Two are
            // 16-bit values and U_One and I_One are 32-bit values, each decoded with a BaseData
            // helper from its starting offset. Bytes 3 and 8-11 are not used.
            bool bOK = false;
            try
            {
                byte[] byData = new byte[20];
                bOK = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "808", null, ref byData, ref strMsg);

                if (bOK)
                {
                    for (int i = 0; i < byData.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                clsTorterix200300PD19MFM.ConnectionMode= byData[i];
                                break;
                            case 1:
                                clsTorterix200300PD19MFM.UseTransformer_U = byData[i];
                                break;
                            case 2:
                                clsTorterix200300PD19MFM.UseTransformer_I = byData[i];
                                break;
                            // Multi-byte fields are keyed only by their first byte: case 4 reads
                            // bytes 4-5 and case 12 reads bytes 12-15. The loop still visits the
                            // following indexes, which match no case.
                            case 4:
                                clsTorterix200300PD19MFM.U_Two = BaseData.BaseData.ByteToUInt16(byData, i);
                                break;
                            case 6:
                                clsTorterix200300PD19MFM.I_Two = BaseData.BaseData.ByteToUInt16(byData, i);
                                break;
                            case 12:
                                clsTorterix200300PD19MFM.U_One = BaseData.BaseData.ByteToUInt32(byData, i);
                                break;
                            // The last 32-bit field covers bytes 16-19, which ends exactly at the
                            // 20-byte buffer, so the buffer must not shrink.
                            case 16:
                                clsTorterix200300PD19MFM.I_One = BaseData.BaseData.ByteToUInt32(byData, i);
                                break;
                        }
                    }
                }

                return bOK;
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }
        //84）	模出
        public static bool GetAO(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            // Reads 16 registers from "812" as four groups of four, one group per entry 0-3, in
            // the order Project, Model, Lower, Upper. Register i goes to field i % 4 of entry i /
            // 4; for example, i = 9 sets AO_Model[2]. Each AO array needs at least 4 entries.
            bool bOK = false;
            try
            {
                // A ushort buffer is passed here, so each element is assigned directly with no
                // byte decoding in this method.
                ushort[] usData = new ushort[16];
                bOK = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "812", null, ref usData, ref strMsg);
                if (bOK)
                {
                    for (int i = 0; i < usData.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                clsTorterix200300PD19MFM.AO_Project[0] = usData[i];
                                break;
                            case 1:
                                clsTorterix200300PD19MFM.AO_Model[0] = usData[i];
                                break;
                            case 2:
                                clsTorterix200300PD19MFM.AO_Lower[0] = usData[i];
                                break;
                            case 3:
                                clsTorterix200300PD19MFM.AO_Upper[0] = usData[i];
                                break;
                            case 4:
                                clsTorterix200300PD19MFM.AO_Project[1] = usData[i];
                                break;
                            case 5:
                                clsTorterix200300PD19MFM.AO_Model[1] = usData[i];
                                break;
                            case 6:
                                clsTorterix200300PD19MFM.AO_Lower[1] = usData[i];
                                break;
                            case 7:
                                clsTorterix200300PD19MFM.AO_Upper[1] = usData[i];
                                break;
                            case 8:
                                clsTorterix200300PD19MFM.AO_Project[2] = usData[i];
                                break;
                            case 9:
                                clsTorterix200300PD19MFM.AO_Model[2] = usData[i];
                                break;
                            case 10:
                                clsTorterix200300PD19MFM.AO_Lower[2] = usData[i];
                                break;
                            case 11:
                                clsTorterix200300PD19MFM.AO_Upper[2] = usData[i];
                                break;
                            case 12:
                                clsTorterix200300PD19MFM.AO_Project[3] = usData[i];
                                break;
                            case 13:
                                clsTorterix200300PD19MFM.AO_Model[3] = usData[i];
                                break;
                            case 14:
                                clsTorterix200300PD19MFM.AO_Lower[3] = usData[i];
                                break;
                            case 15:
                                clsTorterix200300PD19MFM.AO_Upper[3] = usData[i];
                                break;
                        }
                    }
                }

                return bOK;
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }
        //85）	需量设置
        public static bool GetDemand(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            // Reads 16 registers from "822" using the same four-by-four layout as GetAO, with
            // fields in the order Project, Model, SlipDifferential, CalculationPeriod. For
            // example, i = 14 sets Demand_SlipDifferential[3]. These settings are separate from
            // the demand records GetSecondValue_Demand reads from "600".
            bool bOK = false;
            try
            {
                ushort[] usData = new ushort[16];
                bOK = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "822", null, ref usData, ref strMsg);
                if (bOK)
                {
                    for (int i = 0; i < usData.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                clsTorterix200300PD19MFM.Demand_Project[0]= usData[i];
                                break;
                            case 1:
                                clsTorterix200300PD19MFM.Demand_Model[0] = usData[i];
                                break;
                            case 2:
                                clsTorterix200300PD19MFM.Demand_SlipDifferential[0] = usData[i];
                                break;
                            case 3:
                                clsTorterix200300PD19MFM.Demand_CalculationPeriod[0] = usData[i];
                                break;
                            case 4:
                                clsTorterix200300PD19MFM.Demand_Project[1] = usData[i];
                                break;
                            case 5:
                                clsTorterix200300PD19MFM.Demand_Model[1] = usData[i];
                                break;
                            case 6:
                                clsTorterix200300PD19MFM.Demand_SlipDifferential[1] = usData[i];
                                break;
                            case 7:
                                clsTorterix200300PD19MFM.Demand_CalculationPeriod[1] = usData[i];
                                break;
                            case 8:
                                clsTorterix200300PD19MFM.Demand_Project[2] = usData[i];
                                break;
                            case 9:
                                clsTorterix200300PD19MFM.Demand_Model[2] = usData[i];
                                break;
                            case 10:
                                clsTorterix200300PD19MFM.Demand_SlipDifferential[2] = usData[i];
                                break;
                            case 11:
                                clsTorterix200300PD19MFM.Demand_CalculationPeriod[2] = usData[i];
                                break;
                            case 12:
                                clsTorterix200300PD19MFM.Demand_Project[3] = usData[i];
                                break;
                            case 13:
                                clsTorterix200300PD19MFM.Demand_Model[3] = usData[i];
                                break;
                            case 14:
                                clsTorterix200300PD19MFM.Demand_SlipDifferential[3] = usData[i];
                                break;
                            case 15:
                                clsTorterix200300PD19MFM.Demand_CalculationPeriod[3] = usData[i];
                                break;
                        }
                    }
                }

                return bOK;
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }

        //86）	关联DI设置
        public static bool GetDI(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            // Reads 16 registers from "832" and copies them one to one into DI_Setting[0..15],
            // which needs at least 16 entries. This reads setting registers with FC03, not the
            // input states that GetDIStatus reads with FC02.
            bool bOK = false;
            try
            {
                ushort[] usData = new ushort[16];
                bOK = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "832", null, ref usData, ref strMsg);
                if (bOK)
                {
                    for (int i = 0; i < usData.Length; i++)
                    {
                        clsTorterix200300PD19MFM.DI_Setting[i] = usData[i];
                    }
                }

                // On failure DI_Setting keeps its previous contents, and the caller gets false
                // together with whatever strMsg was left as.
                return bOK;
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }

    }
}
