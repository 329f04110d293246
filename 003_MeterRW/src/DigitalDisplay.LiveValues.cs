/*
 * Polls one digital meter for its live values and copies them into a display record, over IEC
 * 101/104 general interrogation or Modbus function-03 register reads. Each method picks its
 * channel from strIP: a null or empty IP selects the shared serial object (GlobalClass.iec101 or
 * GlobalClass.mdbs), any other value the network object (GlobalClass.iec104[iRow] or
 * GlobalClass.mdbsTcpIP). The channel object stays locked for the whole exchange, so callers
 * sharing it run one at a time. On success, values are mapped by position into record fields; on a
 * failed step, the mapped fields are zeroed, strMsg takes the channel status and false is
 * returned.
 */
using System;
using System.Text;
using MeterDataStructure;
using BaseData;

namespace MeterRW
{
    /// <summary>
    /// 数字表测试
    /// </summary>
    public partial class DigitalDisplay
    {
        /// <summary>
        /// 获取数字表的第一屏值
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="databits"></param>
        /// <param name="parity"></param>
        /// <param name="stopBits"></param>
        /// <param name="iWriteTimeOut"></param>
        /// <param name="iReadTimeOut"></param>
        /// <param name="strDeviceAddress"></param>
        /// <param name="DigitalDisplayValue"></param>
        /// <returns></returns>
        public static bool GetFirstValue_IEC101104(string strIP, int iPort, int iRow, 
            string portName, int baudRate, int databits, string parity, string stopBits,
            int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ref Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // The catch only rethrows, so an exception from a channel object, or from an iRow
            // outside the bounds of GlobalClass.iec104, reaches the caller. The record is then
            // left exactly as it was, because the mapping below runs only after the exchange has
            // finished.
            try
            {
                // flag is true only when every step of the chosen path succeeded. It picks the
                // copy branch or the zeroing branch below and is also the return value.
                bool flag = false;
                //101,104通信首先需要初始化
                int[] DIStatus = new int[32];
                int[] DOStatus = new int[32];
                // Forty slots are allocated, but only positions 0 to 35 are read below, and
                // position 20 is skipped. A new array starts zero-filled, so any slot CallAll does
                // not set is copied as 0.
                float[] dFloat = new float[40];
                // chClass is passed by ref to LinkInitialization and then to CallAll on the serial
                // path, so CallAll receives whatever value link initialization leaves in it. The
                // network path never uses it.
                int chClass = 0;
                string strDI, strDO;
                int i;
                //104需要发召唤总数的测试报文
                if (string.IsNullOrEmpty(strIP))
                {
                    // Serial IEC 101 path. Locking the single shared iec101 object keeps one
                    // caller's open, link initialization, interrogation and close from
                    // interleaving with another caller's on the same port.
                    lock (GlobalClass.iec101)
                    {
                        // The port is reopened on every call with the caller's settings. If Open
                        // fails, neither protocol step is attempted and the channel status is
                        // reported.
                        if (GlobalClass.iec101.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // Link initialization has to succeed before the general interrogation
                            // is sent. If it fails, CallAll is never called.
                            if (GlobalClass.iec101.LinkInitialization(strDeviceAddress, ref chClass))//链路初始化
                            {
                                // One general interrogation returns the digital states and all
                                // measured floats together.
                                if (GlobalClass.iec101.CallAll(strDeviceAddress, ref chClass, ref DIStatus, ref DOStatus, ref dFloat))
                                {
                                    flag = true;
                                }
                                else
                                {
                                    // strMsg is written only on failure. On success it keeps
                                    // whatever text the caller passed in.
                                    strMsg = GlobalClass.iec101.IECStatus;
                                    flag = false;
                                }
                            }
                            else
                            {
                                strMsg = GlobalClass.iec101.IECStatus;
                                flag = false;
                            }
                            // Close is reached after both success and failure of link
                            // initialization and CallAll, but only when Open returned true.
                            GlobalClass.iec101.Close();
                        }
                        else
                        {
                            strMsg = GlobalClass.iec101.IECStatus;
                            flag = false;
                        }
                    }
                }
                else
                {
                    // Network IEC 104 path. iRow selects one channel object from
                    // GlobalClass.iec104, and the lock is taken on that object only, so calls for
                    // the same row queue behind each other.
                    lock (GlobalClass.iec104[iRow])
                    {
                        // This path has no link initialization step, and this method never closes
                        // the connection it opens.
                        if (GlobalClass.iec104[iRow].Open(strIP, iPort))
                        {
                            // Unlike the serial CallAll, this call takes no chClass argument.
                            if (GlobalClass.iec104[iRow].CallAll(strDeviceAddress, ref DIStatus, ref DOStatus, ref dFloat))
                            {
                                flag = true;
                            }
                            else
                            {
                                strMsg = GlobalClass.iec104[iRow].IECStatus;
                                flag = false;
                            }
                        }
                        else
                        {
                            strMsg = GlobalClass.iec104[iRow].IECStatus;
                            flag = false;
                        }
                    }
                }

                // The copy branch runs only when Open and CallAll succeeded, and on the serial
                // path link initialization as well.
                if (flag)
                {
                    // For example, DIStatus beginning {1, 0, 1, 1} produces a string beginning
                    // "1011", one character per state while every state is a single digit.
                    strDI = "";
                    for (i = 0; i < DIStatus.Length; i++)
                        strDI += DIStatus[i];
                    DigitalDisplayValue.DIStatus = strDI;                    
                    strDO = "";
                    for (i = 0; i < DOStatus.Length; i++)
                        strDO += DOStatus[i];
                    DigitalDisplayValue.DOStatus = strDO;                    
                    // dFloat is mapped by fixed position: positions 0 to 19 and 21 to 35 each go
                    // to one field in the order below, and positions 36 to 39 are never read.
                    DigitalDisplayValue.Ua1 = dFloat[0];
                    DigitalDisplayValue.Ub1 = dFloat[1];
                    DigitalDisplayValue.Uc1 = dFloat[2];
                    DigitalDisplayValue.Uab1 = dFloat[3];
                    DigitalDisplayValue.Ubc1 = dFloat[4];
                    DigitalDisplayValue.Uca1 = dFloat[5];
                    DigitalDisplayValue.Ia1 = dFloat[6];
                    DigitalDisplayValue.Ib1 = dFloat[7];
                    DigitalDisplayValue.Ic1 = dFloat[8];
                    DigitalDisplayValue.Pa1 = dFloat[9];
                    DigitalDisplayValue.Pb1 = dFloat[10];
                    DigitalDisplayValue.Pc1 = dFloat[11];
                    DigitalDisplayValue.P1 = dFloat[12];
                    DigitalDisplayValue.Qa1 = dFloat[13];
                    DigitalDisplayValue.Qb1 = dFloat[14];
                    DigitalDisplayValue.Qc1 = dFloat[15];
                    DigitalDisplayValue.Q1 = dFloat[16];
                    DigitalDisplayValue.S1 = dFloat[17];
                    DigitalDisplayValue.PF1 = dFloat[18];
                    DigitalDisplayValue.F1 = dFloat[19];
                    // EP1 is set to 0 even on success, so the value in dFloat[20] is dropped.
                    DigitalDisplayValue.EP1 = 0;
                    DigitalDisplayValue.Une1 = dFloat[21];
                    DigitalDisplayValue.Ule1 = dFloat[22];
                    DigitalDisplayValue.Ie1 = dFloat[23];
                    DigitalDisplayValue.Sa1 = dFloat[24];
                    DigitalDisplayValue.Sb1 = dFloat[25];
                    DigitalDisplayValue.Sc1 = dFloat[26];
                    DigitalDisplayValue.PFa1 = dFloat[27];
                    DigitalDisplayValue.PFb1 = dFloat[28];
                    DigitalDisplayValue.PFc1 = dFloat[29];
                    DigitalDisplayValue.U_Zero1 = dFloat[30];
                    DigitalDisplayValue.I_Zero1 = dFloat[31];
                    DigitalDisplayValue.U_Positive1 = dFloat[32];
                    DigitalDisplayValue.I_Positive1 = dFloat[33];
                    DigitalDisplayValue.U_Negative1 = dFloat[34];
                    DigitalDisplayValue.I_Negative1 = dFloat[35];
                }
                else
                {
                    // On failure, DIStatus and DOStatus become empty strings rather than strings
                    // of zeros, so an empty value shows that nothing was read.
                    DigitalDisplayValue.DIStatus = "";
                    DigitalDisplayValue.DOStatus = "";
                    DigitalDisplayValue.Ua1 = 0;
                    DigitalDisplayValue.Ub1 = 0;
                    DigitalDisplayValue.Uc1 = 0;
                    DigitalDisplayValue.Uab1 = 0;
                    DigitalDisplayValue.Ubc1 = 0;
                    DigitalDisplayValue.Uca1 = 0;
                    DigitalDisplayValue.Ia1 = 0;
                    DigitalDisplayValue.Ib1 = 0;
                    DigitalDisplayValue.Ic1 = 0;
                    DigitalDisplayValue.Pa1 = 0;
                    DigitalDisplayValue.Pb1 = 0;
                    DigitalDisplayValue.Pc1 = 0;
                    DigitalDisplayValue.P1 = 0;
                    DigitalDisplayValue.Qa1 = 0;
                    DigitalDisplayValue.Qb1 = 0;
                    DigitalDisplayValue.Qc1 = 0;
                    DigitalDisplayValue.Q1 = 0;
                    DigitalDisplayValue.S1 = 0;
                    DigitalDisplayValue.PF1 = 0;
                    DigitalDisplayValue.F1 = 0;
                    DigitalDisplayValue.EP1 = 0;
                    DigitalDisplayValue.Une1 = 0;
                    DigitalDisplayValue.Ule1 = 0;
                    DigitalDisplayValue.Ie1 = 0;
                    DigitalDisplayValue.Sa1 = 0;
                    DigitalDisplayValue.Sb1 = 0;
                    DigitalDisplayValue.Sc1 = 0;
                    DigitalDisplayValue.PFa1 = 0;
                    DigitalDisplayValue.PFb1 = 0;
                    DigitalDisplayValue.PFc1 = 0;
                    DigitalDisplayValue.U_Zero1 = 0;
                    DigitalDisplayValue.I_Zero1 = 0;
                    DigitalDisplayValue.U_Positive1 = 0;
                    DigitalDisplayValue.I_Positive1 = 0;
                    DigitalDisplayValue.U_Negative1 = 0;
                    DigitalDisplayValue.I_Negative1 = 0;
                }
                return flag;                
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 数字表第一屏组包发送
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
        /// <param name="DigitalDisplayValue"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetFirstValue2(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits,
            int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ref Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // flag is set only when both Modbus reads succeed. It picks the decode branch or the
            // zeroing branch and is the return value.
            bool flag = false;
            try
            {
                // frame holds the two 30-register replies end to end, 60 registers in all, which
                // decode into 30 floats of two registers each.
                ushort[] frame=new ushort[60];//定义临时变量
                // Each SendFc03 call fills one 30-element row by ref, and the rows are joined into
                // frame only after both reads succeed.
                ushort[][] frames = new ushort[2][];
                for(int tframe = 0;tframe < 2;tframe++)
                {
                    frames[tframe] = new ushort[30];
                }
                int tid;
                if (string.IsNullOrEmpty(strIP))
                {
                    // Monitor.Enter with a finally that calls Monitor.Exit plays the role of lock.
                    // The shared serial Modbus object is held for the open, both reads and the
                    // close, and is released even if a call throws.
                    System.Threading.Monitor.Enter(GlobalClass.mdbs);
                    try
                    {
                        // The result of Open is not checked here. Success is judged only by the
                        // two SendFc03 calls and their modbusStatus.
                        GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                        // The first block reads 30 registers starting at "06". Read as
                        // hexadecimal, 0x06 + 30 = 0x24, so the second block starts right after
                        // the first and together they form one run of 60 registers.
                        if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "06", 30, ref frames[0]))
                        {
                            // The second request is sent only after the first succeeds, and only
                            // after a 111 ms pause.
                            System.Threading.Thread.Sleep(111);
                            if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "24",30,ref frames[1]))
                            {
                                flag = true;
                                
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
                        // Close runs after both success and failure of the reads.
                        GlobalClass.mdbs.Close();
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(GlobalClass.mdbs);
                    }
                }
                else
                {
                    // One mdbsTcpIP object serves every IP and port, so TCP reads to different
                    // meters are also serialized by this monitor.
                    System.Threading.Monitor.Enter(GlobalClass.mdbsTcpIP);
                    try
                    {
                        // The address and port are passed with every request. Nothing is opened or
                        // closed by this method on the TCP path.
                        if (GlobalClass.mdbsTcpIP.SendFc03(strIP,iPort,strDeviceAddress, "06", 30, ref frames[0]))
                        {
                            System.Threading.Thread.Sleep(111);
                            if (GlobalClass.mdbsTcpIP.SendFc03(strIP,iPort,strDeviceAddress, "24", 30, ref frames[1]))
                            {
                                flag = true;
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
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(GlobalClass.mdbsTcpIP);
                    }
                }
                if(flag)
                {
                    // This joins the two blocks: frames[0][29] lands in frame[29] and frames[1][0]
                    // in frame[30].
                    for(int tframe = 0;tframe < 2;tframe ++)
                    {
                        for(tid = 0;tid < 30;tid ++)
                        {
                            frame[tframe*30 + tid]=frames[tframe][tid];
                        }
                    }
                    // Each pair of registers forms one 32-bit value, with the first register as
                    // the high word. For example, 0x4348 followed by 0x0000 gives 0x43480000.
                    // GetBytes and ToSingle use the same byte order, so the bit pattern is reread
                    // as the float 200.0.
                    for (int j = 0; j < frame.Length / 2; j++)
                    {
                        tid = 0;
                        tid = frame[2 * j];
                        // When the high word is 0x8000 or more, the shift makes tid negative.
                        // Adding the low word still gives the exact bit pattern, so the float's
                        // sign comes through: 0xC348 with 0x0000 decodes to -200.0.
                        tid <<= 16;
                        tid += frame[2 * j + 1];
                        // The pair index j selects the field, and every pair from 0 to 29 has a
                        // case, so all 30 decoded values are stored.
                        switch (j)
                        {
                            case 0:
                                // The float is widened and rounded by Math.Round on a double,
                                // formatted with a fixed number of decimals, then parsed back to
                                // float. The stored value is therefore the float nearest the
                                // rounded decimal. ToString and float.Parse both use the current
                                // culture, so the decimal separator matches in the round trip.
                                DigitalDisplayValue.Ua1 = float.Parse(Math.Round((float)BitConverter.ToSingle(BitConverter.GetBytes(tid), 0), 3).ToString("F3"));
                                break;
                            case 1:
                                DigitalDisplayValue.Ub1 = float.Parse(Math.Round((float)BitConverter.ToSingle(BitConverter.GetBytes(tid), 0), 3).ToString("F3"));
                                break;
                            case 2:
                                DigitalDisplayValue.Uc1 = float.Parse(Math.Round((float)BitConverter.ToSingle(BitConverter.GetBytes(tid), 0), 3).ToString("F3"));
                                break;
                            case 3:
                                DigitalDisplayValue.Uab1 = float.Parse(Math.Round((float)BitConverter.ToSingle(BitConverter.GetBytes(tid), 0), 3).ToString("F3"));
                                break;
                            case 4:
                                DigitalDisplayValue.Ubc1 = float.Parse(Math.Round((float)BitConverter.ToSingle(BitConverter.GetBytes(tid), 0), 3).ToString("F3"));
                                break;
                            case 5:
                                DigitalDisplayValue.Uca1 = float.Parse(Math.Round((float)BitConverter.ToSingle(BitConverter.GetBytes(tid), 0), 3).ToString("F3"));
                                break;
                            case 6:
                                DigitalDisplayValue.Ia1 = float.Parse(Math.Round((float)BitConverter.ToSingle(BitConverter.GetBytes(tid), 0), 3).ToString("F3"));
                                break;
                            case 7:
                                DigitalDisplayValue.Ib1 = float.Parse(Math.Round((float)BitConverter.ToSingle(BitConverter.GetBytes(tid), 0), 3).ToString("F3"));
                                break;
                            case 8:
                                DigitalDisplayValue.Ic1 = float.Parse(Math.Round((float)BitConverter.ToSingle(BitConverter.GetBytes(tid), 0), 3).ToString("F3"));
                                break;
                            case 9:
                                // The power and apparent power values at positions 9 to 17 and 24
                                // to 26 keep six decimals. The voltages, currents, power factors
                                // and the remaining values keep three.
                                DigitalDisplayValue.Pa1 = float.Parse(Math.Round((float)BitConverter.ToSingle(BitConverter.GetBytes(tid), 0), 6).ToString("F6"));
                                break;
                            case 10:
                                DigitalDisplayValue.Pb1 = float.Parse(Math.Round((float)BitConverter.ToSingle(BitConverter.GetBytes(tid), 0), 6).ToString("F6"));
                                break;
                            case 11:
                                DigitalDisplayValue.Pc1 = float.Parse(Math.Round((float)BitConverter.ToSingle(BitConverter.GetBytes(tid), 0), 6).ToString("F6"));
                                break;
                            case 12:
                                DigitalDisplayValue.P1 = float.Parse(Math.Round((float)BitConverter.ToSingle(BitConverter.GetBytes(tid), 0), 6).ToString("F6"));
                                break;
                            case 13:
                                DigitalDisplayValue.Qa1 = float.Parse(Math.Round((float)BitConverter.ToSingle(BitConverter.GetBytes(tid), 0), 6).ToString("F6"));
                                break;
                            case 14:
                                DigitalDisplayValue.Qb1 = float.Parse(Math.Round((float)BitConverter.ToSingle(BitConverter.GetBytes(tid), 0), 6).ToString("F6"));
                                break;
                            case 15:
                                DigitalDisplayValue.Qc1 = float.Parse(Math.Round((float)BitConverter.ToSingle(BitConverter.GetBytes(tid), 0), 6).ToString("F6"));
                                break;
                            case 16:
                                DigitalDisplayValue.Q1 = float.Parse(Math.Round((float)BitConverter.ToSingle(BitConverter.GetBytes(tid), 0), 6).ToString("F6"));
                                break;
                            case 17:
                                DigitalDisplayValue.S1 = float.Parse(Math.Round((float)BitConverter.ToSingle(BitConverter.GetBytes(tid), 0), 6).ToString("F6"));
                                break;
                            case 18:
                                DigitalDisplayValue.PF1 = float.Parse(Math.Round((float)BitConverter.ToSingle(BitConverter.GetBytes(tid), 0), 3).ToString("F3"));
                                break;
                            case 19:
                                // F1 is rounded to three decimals but formatted with "F2", so it
                                // ends up with two. For example, 49.996 stays 49.996 after
                                // rounding, formats as "50.00" and is stored as 50.
                                DigitalDisplayValue.F1 = float.Parse(Math.Round((float)BitConverter.ToSingle(BitConverter.GetBytes(tid), 0), 3).ToString("F2"));
                                break;
                            case 20:
                                // This path decodes EP1 from pair 20, while the IEC path above
                                // always stores 0 there.
                                DigitalDisplayValue.EP1 = float.Parse(Math.Round((float)BitConverter.ToSingle(BitConverter.GetBytes(tid), 0), 3).ToString("F3"));
                                break;
                            case 21:
                                DigitalDisplayValue.Une1 = float.Parse(Math.Round((float)BitConverter.ToSingle(BitConverter.GetBytes(tid), 0), 3).ToString("F3"));
                                break;
                            case 22:
                                DigitalDisplayValue.Ule1 = float.Parse(Math.Round((float)BitConverter.ToSingle(BitConverter.GetBytes(tid), 0), 3).ToString("F3"));
                                break;
                            case 23:
                                DigitalDisplayValue.Ie1 = float.Parse(Math.Round((float)BitConverter.ToSingle(BitConverter.GetBytes(tid), 0), 3).ToString("F3"));
                                break;
                            case 24:
                                DigitalDisplayValue.Sa1 = float.Parse(Math.Round((float)BitConverter.ToSingle(BitConverter.GetBytes(tid), 0), 6).ToString("F6"));
                                break;
                            case 25:
                                DigitalDisplayValue.Sb1 = float.Parse(Math.Round((float)BitConverter.ToSingle(BitConverter.GetBytes(tid), 0), 6).ToString("F6"));
                                break;
                            case 26:
                                DigitalDisplayValue.Sc1 = float.Parse(Math.Round((float)BitConverter.ToSingle(BitConverter.GetBytes(tid), 0), 6).ToString("F6"));
                                break;
                            case 27:
                                DigitalDisplayValue.PFa1 = float.Parse(Math.Round((float)BitConverter.ToSingle(BitConverter.GetBytes(tid), 0), 3).ToString("F3"));
                                break;
                            case 28:
                                DigitalDisplayValue.PFb1 = float.Parse(Math.Round((float)BitConverter.ToSingle(BitConverter.GetBytes(tid), 0), 3).ToString("F3"));
                                break;
                            case 29:
                                DigitalDisplayValue.PFc1 = float.Parse(Math.Round((float)BitConverter.ToSingle(BitConverter.GetBytes(tid), 0), 3).ToString("F3"));
                                break;
                        }
                    }
                }
                else
                {
                    // Failure zeros only the 30 fields this method decodes. DIStatus, DOStatus and
                    // the zero- and sequence-component fields keep their previous values.
                    DigitalDisplayValue.Ua1 = 0;
                    DigitalDisplayValue.Ub1 = 0;
                    DigitalDisplayValue.Uc1 = 0;
                    DigitalDisplayValue.Uab1 = 0;
                    DigitalDisplayValue.Ubc1 = 0;
                    DigitalDisplayValue.Uca1 = 0;
                    DigitalDisplayValue.Ia1 = 0;
                    DigitalDisplayValue.Ib1 = 0;
                    DigitalDisplayValue.Ic1 = 0;
                    DigitalDisplayValue.Pa1 = 0;
                    DigitalDisplayValue.Pb1 = 0;
                    DigitalDisplayValue.Pc1 = 0;
                    DigitalDisplayValue.P1 = 0;
                    DigitalDisplayValue.Qa1 = 0;
                    DigitalDisplayValue.Qb1 = 0;
                    DigitalDisplayValue.Qc1 = 0;
                    DigitalDisplayValue.Q1 = 0;
                    DigitalDisplayValue.S1 = 0;
                    DigitalDisplayValue.PF1 = 0;
                    DigitalDisplayValue.F1 = 0;
                    DigitalDisplayValue.EP1 = 0;
                    DigitalDisplayValue.Une1 = 0;
                    DigitalDisplayValue.Ule1 = 0;
                    DigitalDisplayValue.Ie1 = 0;
                    DigitalDisplayValue.Sa1 = 0;
                    DigitalDisplayValue.Sb1 = 0;
                    DigitalDisplayValue.Sc1 = 0;
                    DigitalDisplayValue.PFa1 = 0;
                    DigitalDisplayValue.PFb1 = 0;
                    DigitalDisplayValue.PFc1 = 0;
                }
                return flag;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取数字表的第二屏值（读取寄存器1）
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
        /// <param name="DigitalDisplayValue"></param>
        /// <param name="strMsg"></param>
        /// <returns></returns>
        public static bool GetSecondValue1(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits,
            int iWriteTimeOut, int iReadTimeOut,
            string strDeviceAddress, ref Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // flag becomes true only after all three reads succeed.
            bool flag = false;
            try
            {
                // _Frame holds 27 signed 16-bit registers from three reads of 9. Each register is
                // stored directly as one field value, with no scaling or pairing.
                Int16[] _Frame = new Int16[27];//定义帧
                Int16[][] Frames = new Int16[3][];
                int i, j;
                // Three rows of 9, one per SendFc03 reply, filled by ref.
                for (j = 0; j < 3; j++)
                {
                    Frames[j] = new Int16[9];
                }
                if (string.IsNullOrEmpty(strIP))
                {
                    // The same monitor pattern as in GetFirstValue2 holds the shared serial Modbus
                    // object for the open, all three reads and the close.
                    System.Threading.Monitor.Enter(GlobalClass.mdbs);
                    try
                    {
                        GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                        // Reads start at "106", "10F" and "118". Read as hexadecimal, 0x106 + 9 =
                        // 0x10F and 0x10F + 9 = 0x118, so the three blocks make one run of 27
                        // registers.
                        if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "106", 9, ref Frames[0]))
                        {
                            // Each later read is sent only after the one before it succeeds and a
                            // 111 ms pause.
                            System.Threading.Thread.Sleep(111);
                            if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "10F", 9, ref Frames[1]))
                            {
                                System.Threading.Thread.Sleep(111);
                                if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "118", 9, ref Frames[2]))
                                {
                                    flag = true;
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

                        }
                        else
                        {
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                        // The port is closed after all outcomes of the reads, before the monitor
                        // is released.
                        GlobalClass.mdbs.Close();
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(GlobalClass.mdbs);
                    }
                }
                else
                {
                    // The TCP branch serializes on the single mdbsTcpIP object and sends the same
                    // three reads to strIP and iPort.
                    System.Threading.Monitor.Enter(GlobalClass.mdbsTcpIP);
                    try
                    {
                        if (GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "106", 9, ref Frames[0]))
                        {
                            System.Threading.Thread.Sleep(111);
                            if (GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "10F", 9, ref Frames[1]))
                            {
                                System.Threading.Thread.Sleep(111);
                                if (GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "118", 9, ref Frames[2]))
                                {
                                    flag = true;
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

                        }
                        else
                        {
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        }
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(GlobalClass.mdbsTcpIP);
                    }
                }
                // The fields are assigned only when all three blocks arrived. A partial read
                // changes none of them and is handled by the zeroing branch.
                if (flag)
                {
                    // This joins the rows: Frames[1][0] lands in _Frame[9] and Frames[2][0] in
                    // _Frame[18].
                    for (j = 0; j < 3; j++)
                    {
                        for (i = 0; i < 9; i++)
                        {
                            _Frame[j * 9 + i] = Frames[j][i];
                        }
                    }
                    // Only 20 of the 27 positions have a case. Positions 9, 18, 19, 20, 22, 23 and
                    // 24 are read but never assigned. For example, position 13 goes to P2, 21 to
                    // S2 and 26 to F2.
                    for (i = 0; i < _Frame.Length; i++)
                    {                        
                        switch (i)
                        {
                            case 0:
                                // Each register is assigned as a signed 16-bit value, so a stored
                                // field ranges from -32768 to 32767.
                                DigitalDisplayValue.Ua2 = _Frame[i];
                                break;
                            case 1:
                                DigitalDisplayValue.Ub2 = _Frame[i];
                                break;
                            case 2:
                                DigitalDisplayValue.Uc2 = _Frame[i];
                                break;
                            case 3:
                                DigitalDisplayValue.Uab2 = _Frame[i];
                                break;
                            case 4:
                                DigitalDisplayValue.Ubc2 = _Frame[i];
                                break;
                            case 5:
                                DigitalDisplayValue.Uca2 = _Frame[i];
                                break;
                            case 6:
                                DigitalDisplayValue.Ia2 = _Frame[i];
                                break;
                            case 7:
                                DigitalDisplayValue.Ib2 = _Frame[i];
                                break;
                            case 8:
                                DigitalDisplayValue.Ic2 = _Frame[i];
                                break;
                            case 10:
                                DigitalDisplayValue.Pa2 = _Frame[i];
                                break;
                            case 11:
                                DigitalDisplayValue.Pb2 = _Frame[i];
                                break;
                            case 12:
                                DigitalDisplayValue.Pc2 = _Frame[i];
                                break;
                            case 13:
                                DigitalDisplayValue.P2 = _Frame[i];
                                break;
                            case 14:
                                DigitalDisplayValue.Qa2 = _Frame[i];
                                break;
                            case 15:
                                DigitalDisplayValue.Qb2 = _Frame[i];
                                break;
                            case 16:
                                DigitalDisplayValue.Qc2 = _Frame[i];
                                break;
                            case 17:
                                DigitalDisplayValue.Q2 = _Frame[i];
                                break;
                            case 21:
                                DigitalDisplayValue.S2 = _Frame[i];
                                break;
                            case 25:
                                DigitalDisplayValue.PF2 = _Frame[i];
                                break;
                            case 26:
                                DigitalDisplayValue.F2 = _Frame[i];
                                break;
                        }
                    }
                }
                else
                {
                    // Failure zeros exactly the 20 fields the success branch maps. Nothing else in
                    // the record is touched.
                    DigitalDisplayValue.Ua2 = 0;
                    DigitalDisplayValue.Ub2 = 0;
                    DigitalDisplayValue.Uc2 = 0;
                    DigitalDisplayValue.Uab2 = 0;
                    DigitalDisplayValue.Ubc2 = 0;
                    DigitalDisplayValue.Uca2 = 0;
                    DigitalDisplayValue.Ia2 = 0;
                    DigitalDisplayValue.Ib2 = 0;
                    DigitalDisplayValue.Ic2 = 0;
                    DigitalDisplayValue.Pa2 = 0;
                    DigitalDisplayValue.Pb2 = 0;
                    DigitalDisplayValue.Pc2 = 0;
                    DigitalDisplayValue.P2 = 0;
                    DigitalDisplayValue.Qa2 = 0;
                    DigitalDisplayValue.Qb2 = 0;
                    DigitalDisplayValue.Qc2 = 0;
                    DigitalDisplayValue.Q2 = 0;
                    DigitalDisplayValue.S2 = 0;
                    DigitalDisplayValue.PF2 = 0;
                    DigitalDisplayValue.F2 = 0;
                }
                return flag;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// This overload does the same three-block exchange and 20-field mapping. It writes into a
        /// ClsDigitalDisplay passed without ref instead of the ref struct record.
        /// </summary>
        public static bool GetSecondValue1(string strIP, int iPort,
           string portName, int baudRate, int databits, string parity, string stopBits,
           int iWriteTimeOut, int iReadTimeOut,
           string strDeviceAddress, ClsDigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            bool flag = false;
            try
            {
                // The buffer layout matches the overload above: 27 signed registers joined from
                // three 9-register replies.
                Int16[] _Frame = new Int16[27];//定义帧
                Int16[][] Frames = new Int16[3][];
                int i, j;
                for (j = 0; j < 3; j++)
                {
                    Frames[j] = new Int16[9];
                }
                if (string.IsNullOrEmpty(strIP))
                {
                    // The shared serial Modbus object is held for the open, the three reads and
                    // the close, and released in the finally.
                    System.Threading.Monitor.Enter(GlobalClass.mdbs);
                    try
                    {
                        GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                        // The same contiguous starts, "106", "10F" and "118", are used, each 9
                        // registers long.
                        if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "106", 9, ref Frames[0]))
                        {
                            // A 111 ms pause separates the requests, and each read runs only if
                            // the one before it succeeded.
                            System.Threading.Thread.Sleep(111);
                            if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "10F", 9, ref Frames[1]))
                            {
                                System.Threading.Thread.Sleep(111);
                                if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "118", 9, ref Frames[2]))
                                {
                                    flag = true;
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

                        }
                        else
                        {
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                        // The port is closed after all outcomes of the reads.
                        GlobalClass.mdbs.Close();
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(GlobalClass.mdbs);
                    }
                }
                else
                {
                    // The TCP branch serializes on the shared mdbsTcpIP object and does not open
                    // or close a connection here.
                    System.Threading.Monitor.Enter(GlobalClass.mdbsTcpIP);
                    try
                    {
                        if (GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "106", 9, ref Frames[0]))
                        {
                            System.Threading.Thread.Sleep(111);
                            if (GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "10F", 9, ref Frames[1]))
                            {
                                System.Threading.Thread.Sleep(111);
                                if (GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "118", 9, ref Frames[2]))
                                {
                                    flag = true;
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

                        }
                        else
                        {
                            strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                        }
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(GlobalClass.mdbsTcpIP);
                    }
                }
                // The fields are written only when all three replies arrived.
                if (flag)
                {
                    for (j = 0; j < 3; j++)
                    {
                        for (i = 0; i < 9; i++)
                        {
                            _Frame[j * 9 + i] = Frames[j][i];
                        }
                    }
                    // Positions 9, 18, 19, 20, 22, 23 and 24 have no case and are skipped, exactly
                    // as in the overload above.
                    for (i = 0; i < _Frame.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                DigitalDisplayValue.Ua2 = _Frame[i];
                                break;
                            case 1:
                                DigitalDisplayValue.Ub2 = _Frame[i];
                                break;
                            case 2:
                                DigitalDisplayValue.Uc2 = _Frame[i];
                                break;
                            case 3:
                                DigitalDisplayValue.Uab2 = _Frame[i];
                                break;
                            case 4:
                                DigitalDisplayValue.Ubc2 = _Frame[i];
                                break;
                            case 5:
                                DigitalDisplayValue.Uca2 = _Frame[i];
                                break;
                            case 6:
                                DigitalDisplayValue.Ia2 = _Frame[i];
                                break;
                            case 7:
                                DigitalDisplayValue.Ib2 = _Frame[i];
                                break;
                            case 8:
                                DigitalDisplayValue.Ic2 = _Frame[i];
                                break;
                            case 10:
                                DigitalDisplayValue.Pa2 = _Frame[i];
                                break;
                            case 11:
                                DigitalDisplayValue.Pb2 = _Frame[i];
                                break;
                            case 12:
                                DigitalDisplayValue.Pc2 = _Frame[i];
                                break;
                            case 13:
                                DigitalDisplayValue.P2 = _Frame[i];
                                break;
                            case 14:
                                DigitalDisplayValue.Qa2 = _Frame[i];
                                break;
                            case 15:
                                DigitalDisplayValue.Qb2 = _Frame[i];
                                break;
                            case 16:
                                DigitalDisplayValue.Qc2 = _Frame[i];
                                break;
                            case 17:
                                DigitalDisplayValue.Q2 = _Frame[i];
                                break;
                            case 21:
                                DigitalDisplayValue.S2 = _Frame[i];
                                break;
                            case 25:
                                DigitalDisplayValue.PF2 = _Frame[i];
                                break;
                            case 26:
                                DigitalDisplayValue.F2 = _Frame[i];
                                break;
                        }
                    }
                }
                else
                {
                    // Failure zeros the same 20 fields the success branch would have written.
                    DigitalDisplayValue.Ua2 = 0;
                    DigitalDisplayValue.Ub2 = 0;
                    DigitalDisplayValue.Uc2 = 0;
                    DigitalDisplayValue.Uab2 = 0;
                    DigitalDisplayValue.Ubc2 = 0;
                    DigitalDisplayValue.Uca2 = 0;
                    DigitalDisplayValue.Ia2 = 0;
                    DigitalDisplayValue.Ib2 = 0;
                    DigitalDisplayValue.Ic2 = 0;
                    DigitalDisplayValue.Pa2 = 0;
                    DigitalDisplayValue.Pb2 = 0;
                    DigitalDisplayValue.Pc2 = 0;
                    DigitalDisplayValue.P2 = 0;
                    DigitalDisplayValue.Qa2 = 0;
                    DigitalDisplayValue.Qb2 = 0;
                    DigitalDisplayValue.Qc2 = 0;
                    DigitalDisplayValue.Q2 = 0;
                    DigitalDisplayValue.S2 = 0;
                    DigitalDisplayValue.PF2 = 0;
                    DigitalDisplayValue.F2 = 0;
                }
                return flag;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
    }
}
