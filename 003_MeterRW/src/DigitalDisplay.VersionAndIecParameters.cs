/*
 * Reads factory settings, the firmware version text and IEC 101/104 parameters and telemetry from
 * a digital display device with Modbus function 03, then copies the register values into either a
 * Struct.DigitalDisplay passed by ref or a ClsDigitalDisplay instance, with most readers having
 * one overload per target. The direct readers pick the link from strIP: empty or null uses the
 * shared serial master GlobalClass.mdbs, opened and closed per call inside a lock, and any other
 * value uses the shared TCP master GlobalClass.mdbsTcpIP under its own lock. The IEC readers pass
 * every link setting to SharingFunction.GETorSET instead. A true return means every request
 * succeeded and the fields were filled; on false the readers reset some or all of the fields they
 * fill to zero or empty text.
 */
using System;
using System.Text;
using System.Threading;
using BaseData;
using MeterDataStructure;

namespace MeterRW
{
    /// <summary>
    /// 弱电设备读写类
    /// </summary>
    public partial class DigitalDisplay
    {
        //AO3 获取造价设置信息
        public static bool GetFactorySettingInfo3(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits,
            int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsDigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // flag is the only success signal. It turns true only when the register read succeeds,
            // and it then decides whether the read values or zeros go into the three target
            // fields.
            bool flag = false;
            try
            {
                //AO 1
                //AO 2
                //AO 3
                short[] intRecVData = new short[3];
                // An empty or null strIP selects the serial link with the port settings; any other
                // value selects Modbus TCP with strIP and iPort, and the serial settings are then
                // not used.
                if (string.IsNullOrEmpty(strIP))
                {
                    // The lock serializes every user of the shared serial master, so the Open,
                    // request and Close of one call never interleave with those of another thread.
                    lock (GlobalClass.mdbs)
                    {
                        // Open takes the line settings on every call, so two callers can use
                        // different ports or baud rates one after the other on the same master
                        // object.
                        GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                        // The start address is passed as a hex string, so "1009" means register
                        // 0x1009; the count 3 must match the array length above.
                        if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "1009", 3, ref intRecVData))
                        {
                            flag = true;
                        }
                        else
                        {
                            // On the serial path strMsg is written only on failure, so after a
                            // successful read it keeps whatever text the caller passed in.
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                        // Close runs whether the request returned true or false, releasing the
                        // port before the lock is left.
                        GlobalClass.mdbs.Close();
                    }
                }
                else
                {
                    // The TCP master takes the address and port on each request, so there is no
                    // Open or Close here; the lock keeps concurrent requests through this master
                    // from overlapping.
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        flag = GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "1009", 3, ref intRecVData);
                        // Unlike the serial path, strMsg is overwritten with the TCP status after
                        // every request, success included.
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                // The fields are written only after the lock is released, from the local array.
                if (flag)
                {
                    // The loop and switch amount to three direct assignments; adding a register
                    // means growing the array, raising the count passed to SendFc03 and adding a
                    // case together.
                    for (int i = 0; i < intRecVData.Length; i++)
                    {
                        switch (i)
                        {
                            case 0: DigitalDisplayValue.AO_1_Model = intRecVData[0]; break;
                            case 1: DigitalDisplayValue.AO_2_Model = intRecVData[1]; break;
                            case 2: DigitalDisplayValue.AO_3_Model = intRecVData[2]; break;
                        }
                    }
                }
                else
                {
                    // A failed read zeroes all three fields, and zero can also be a real device
                    // value, so callers should check the return value rather than the fields.
                    DigitalDisplayValue.AO_1_Model = 0;
                    DigitalDisplayValue.AO_2_Model = 0;
                    DigitalDisplayValue.AO_3_Model = 0;
                }
                return flag;
            }
            catch (System.Exception exp)
            {
                // Any exception from the masters is passed on to the caller, and the target fields
                // are not reset on this path.
                throw exp;
            }
        }

        //AO4, DI/DO, 网络中断续传,获取造价设置信息
        public static bool GetFactorySettingInfo4(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits,
            int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Follows the flow of GetFactorySettingInfo3 with four registers from 0x100E. The
            // target is passed by ref, so the writes below reach the caller's variable.
            bool flag = false;
            try
            {
                // Registers 0x100E to 0x1011 land at indices 0 to 3 and go to SPWorkModel, AOs,
                // DIDOs and NetRivet in that order.
                short[] intRecVData = new short[4];
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        // The serial port is opened with the caller's line settings for this
                        // single request and closed again below.
                        GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                        if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "100E", 4, ref intRecVData))
                        {
                            flag = true;
                        }
                        else
                        {
                            // A serial failure copies the master's status text; success leaves
                            // strMsg untouched, as in GetFactorySettingInfo3.
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                        GlobalClass.mdbs.Close();
                    }
                }
                else
                {
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        flag = GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "100E", 4, ref intRecVData);
                        // The TCP path always overwrites strMsg, even when flag is true.
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                if (flag)
                {
                    // Index i selects the field; the array length, the count 4 and the cases must
                    // stay in step.
                    for (int i = 0; i < intRecVData.Length; i++)
                    {
                        switch (i)
                        {
                            case 0: DigitalDisplayValue.SPWorkModel = intRecVData[0]; break;
                            case 1: DigitalDisplayValue.AOs = intRecVData[1]; break;
                            case 2: DigitalDisplayValue.DIDOs = intRecVData[2]; break;
                            case 3: DigitalDisplayValue.NetRivet = intRecVData[3]; break;
                        }
                    }
                }
                else
                {
                    // All four fields are zeroed on failure, so a failed call never leaves values
                    // from an earlier successful read in the caller's variable.
                    DigitalDisplayValue.SPWorkModel = 0;
                    DigitalDisplayValue.AOs = 0;
                    DigitalDisplayValue.DIDOs = 0;
                    DigitalDisplayValue.NetRivet = 0;
                }
                return flag;
            }
            catch (System.Exception exp)
            {
                // Exceptions go to the caller, and the fields keep whatever they held before the
                // call.
                throw exp;
            }
        }

        //AO4, DI/DO, 网络中断续传,获取造价设置信息
        public static bool GetFactorySettingInfo4(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits,
            int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsDigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Performs the same request and mapping as the ref overload above, but writes into a
            // class instance, so the changes are visible to the caller without ref. A null
            // DigitalDisplayValue throws on the first field assignment, and the catch passes that
            // exception on.
            bool flag = false;
            try
            {
                short[] intRecVData = new short[4];
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                        // Function 03, four registers from 0x100E, the same block as the ref
                        // overload.
                        if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "100E", 4, ref intRecVData))
                        {
                            flag = true;
                        }
                        else
                        {
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                        GlobalClass.mdbs.Close();
                    }
                }
                else
                {
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        // As in the other readers, the TCP status text always replaces strMsg.
                        flag = GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "100E", 4, ref intRecVData);
                        strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                    }
                }
                if (flag)
                {
                    for (int i = 0; i < intRecVData.Length; i++)
                    {
                        switch (i)
                        {
                            case 0: DigitalDisplayValue.SPWorkModel = intRecVData[0]; break;
                            case 1: DigitalDisplayValue.AOs = intRecVData[1]; break;
                            case 2: DigitalDisplayValue.DIDOs = intRecVData[2]; break;
                            case 3: DigitalDisplayValue.NetRivet = intRecVData[3]; break;
                        }
                    }
                }
                else
                {
                    // A failed read zeroes all four fields of the instance.
                    DigitalDisplayValue.SPWorkModel = 0;
                    DigitalDisplayValue.AOs = 0;
                    DigitalDisplayValue.DIDOs = 0;
                    DigitalDisplayValue.NetRivet = 0;
                }
                return flag;
            }
            catch (System.Exception exp)
            {
                throw exp;
            }
        }

        //获取软件版本
        public static bool GetSoftWareVersion(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // flag tracks whether the version bytes were obtained. halvesEqual decides whether the
            // final text comes from one 16-register read or from the two 8-register halves joined
            // together.
            bool flag = false;
            bool halvesEqual = true;
            try
            {
                // 32 bytes hold 16 registers at two bytes each, which is the whole version block
                // starting at 0xFF00.
                byte[] intRecVData = new byte[32];
                byte[][] intRecVData_1 = new byte[2][]; //不排除出现这种情况FF00是E120v1.001，但是FF08是E120v1.002的
                // Each half buffer holds 8 registers (16 bytes): index 0 for the block at 0xFF00
                // and index 1 for the block at 0xFF08.
                for (int i = 0; i < 2; i++)
                {
                    intRecVData_1[i] = new byte[16];
                }

                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                        // The second half is requested only after the first succeeds, so flag is
                        // true here only when both 8-register reads returned true.
                        if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "FF00", 8, ref intRecVData_1[0]))
                        {
                            if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "FF08", 8, ref intRecVData_1[1]))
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
                        // The halves are compared only when both were read; otherwise halvesEqual
                        // keeps its initial true.
                        if (flag)
                        {
                            for (int i = 0; i < 16; i++)
                            {
                                // Any differing byte between the FF00 and FF08 halves clears
                                // halvesEqual, and the loop stops at the first mismatch. When
                                // halvesEqual stays true, the whole 32-byte block is re-read from
                                // FF00 in one 16-register request.
                                if (intRecVData_1[0][i] != intRecVData_1[1][i])
                                {
                                    halvesEqual = false;
                                    break;
                                }
                            }
                        }

                        // halvesEqual starts true and is only cleared after both half-reads
                        // succeed, so it is still true after a failed half-read. The 16-register
                        // read then still runs, and its result alone decides flag.
                        if (halvesEqual)
                        {
                            // When this read succeeds, intRecVData holds the fresh 32-byte block
                            // and the two halves are not copied into it below.
                            if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "FF00", 16, ref intRecVData))
                            {
                                flag = true;
                            }
                            else
                            {
                                flag = false;
                                strMsg = GlobalClass.mdbs.modbusStatus;
                            }
                        }
                        // In this overload a failed Close overwrites strMsg with the close status,
                        // even after a successful read; flag is not changed by it.
                        if (!GlobalClass.mdbs.Close())
                        {
                            strMsg = GlobalClass.mdbs.modbusStatus;
                        }
                    }
                }
                else
                {
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        // The TCP branch repeats the two half-reads, the comparison and the
                        // optional full read, without Open or Close.
                        if (GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "FF00", 8, ref intRecVData_1[0]))
                        {
                            if (GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "FF08", 8, ref intRecVData_1[1]))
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
                        if (flag)
                        {
                            // This branch uses the same 16-byte comparison with an early exit as
                            // the serial branch.
                            for (int i = 0; i < 16; i++)
                            {
                                if (intRecVData_1[0][i] != intRecVData_1[1][i])
                                {
                                    halvesEqual = false;
                                    break;
                                }
                            }
                        }
                        if (halvesEqual)
                        {
                            // As on the serial path, a successful full read sets flag to true even
                            // when a half-read had failed before it.
                            if (GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "FF00", 16, ref intRecVData))
                            {
                                flag = true;
                            }
                            else
                            {
                                flag = false;
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            }
                        }
                    }
                }
                if (flag)
                {
                    // Halves that differ are joined in read order: bytes 0 to 15 come from 0xFF00
                    // and bytes 16 to 31 from 0xFF08.
                    if (!halvesEqual)
                    {
                        for (int i = 0; i < 2; i++)
                        {
                            for (int j = 0; j < 16; j++)
                            {
                                intRecVData[i * 16 + j] = intRecVData_1[i][j];
                            }
                        }
                    }
                    // Encoding.Default decodes with the platform's default encoding. NUL
                    // characters are removed wherever they occur, not only as trailing padding;
                    // for example bytes spelling AB1.2.3 followed by zeros give AB1.2.3.
                    DigitalDisplayValue.SoftWareVersion = Encoding.Default.GetString(intRecVData).Replace("\0", "");
                    // MeterType is the text before the first dot, so AB1.2.3 gives AB1. If the
                    // decoded text has no dot, IndexOf returns -1, Substring throws
                    // ArgumentOutOfRangeException, and the catch passes it to the caller.
                    DigitalDisplayValue.MeterType = DigitalDisplayValue.SoftWareVersion.Substring(0, DigitalDisplayValue.SoftWareVersion.IndexOf('.'));

                    // The split is on every dot: AB1.2.3 gives AB1, 2 and 3, so SoftWareVersion1
                    // is 2 and SoftWareVersion2 is 3. With only one dot, SoftWareVersion2 is not
                    // written and keeps its previous value.
                    string[] vsList = DigitalDisplayValue.SoftWareVersion.Split('.');
                    if (vsList.Length >= 2) DigitalDisplayValue.SoftWareVersion1 = vsList[1];
                    if (vsList.Length >= 3) DigitalDisplayValue.SoftWareVersion2 = vsList[2];
                }
                else
                {
                    // Any failure clears all four text fields to empty strings and returns false
                    // at once.
                    DigitalDisplayValue.SoftWareVersion = "";
                    DigitalDisplayValue.MeterType = "";
                    DigitalDisplayValue.SoftWareVersion1 = "";
                    DigitalDisplayValue.SoftWareVersion2 = "";
                    return false;
                }
                return flag;
            }
            catch (System.Exception exp)
            {
                throw exp;
            }
        }
        //获取软件版本
        public static bool GetSoftWareVersion(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsDigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Performs the same two-step version read as the ref overload, but in both branches
            // the half comparison checks only bytes 0 to 7 of each 16-byte half and does not stop
            // at the first mismatch. Here the serial Close result is not checked.
            bool flag = false;
            bool halvesEqual = true;
            try
            {
                byte[] intRecVData = new byte[32];
                byte[][] intRecVData_1 = new byte[2][]; //不排除出现这种情况FF00是E120v1.001，但是FF08是E120v1.002的
                for (int i = 0; i < 2; i++)
                {
                    intRecVData_1[i] = new byte[16];
                }

                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);
                        if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "FF00", 8, ref intRecVData_1[0])) //8表示读8个寄存器,FF00
                        {
                            // The FF08 half is requested only after the FF00 half succeeded.
                            if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "FF08", 8, ref intRecVData_1[1]))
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
                        if (flag)
                        {
                            // Only the first 8 bytes take part, so halves that match in bytes 0 to
                            // 7 but differ in bytes 8 to 15 still count as equal and lead to the
                            // single 16-register read.
                            for (int i = 0; i < 8; i++)
                            {
                                if (intRecVData_1[0][i] != intRecVData_1[1][i])
                                {
                                    halvesEqual = false;
                                }
                            }
                        }
                        if (halvesEqual)
                        {
                            if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "FF00", 16, ref intRecVData))
                            {
                                flag = true;
                            }
                            else
                            {
                                flag = false;
                                strMsg = GlobalClass.mdbs.modbusStatus;
                            }
                        }
                        // The return value of Close is ignored here, so a close failure leaves
                        // strMsg unchanged.
                        GlobalClass.mdbs.Close();
                    }
                }
                else
                {
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        // The TCP branch performs the same two half-reads, with no Open or Close.
                        if (GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "FF00", 8, ref intRecVData_1[0]))
                        {
                            if (GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "FF08", 8, ref intRecVData_1[1]))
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
                        if (flag)
                        {
                            // This branch uses the same 8-byte comparison as the serial branch.
                            for (int i = 0; i < 8; i++)
                            {
                                if (intRecVData_1[0][i] != intRecVData_1[1][i])
                                {
                                    halvesEqual = false;
                                }
                            }
                        }
                        if (halvesEqual)
                        {
                            if (GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "FF00", 16, ref intRecVData))
                            {
                                flag = true;
                            }
                            else
                            {
                                flag = false;
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            }
                        }
                    }
                }
                if (flag)
                {
                    // Differing halves are joined as in the ref overload: FF00 bytes first, then
                    // FF08 bytes.
                    if (!halvesEqual)
                    {
                        for (int i = 0; i < 2; i++)
                        {
                            for (int j = 0; j < 16; j++)
                            {
                                intRecVData[i * 16 + j] = intRecVData_1[i][j];
                            }
                        }
                    }
                    DigitalDisplayValue.SoftWareVersion = Encoding.Default.GetString(intRecVData).Replace("\0", "");
                    // A decoded text without a dot makes Substring throw here, and the exception
                    // reaches the caller.
                    DigitalDisplayValue.MeterType = DigitalDisplayValue.SoftWareVersion.Substring(0, DigitalDisplayValue.SoftWareVersion.IndexOf('.'));

                    // With AB1.2.3 the fields become 2 and 3; missing parts leave the matching
                    // field unchanged.
                    string[] vsList = DigitalDisplayValue.SoftWareVersion.Split('.');
                    if (vsList.Length >= 2) DigitalDisplayValue.SoftWareVersion1 = vsList[1];
                    if (vsList.Length >= 3) DigitalDisplayValue.SoftWareVersion2 = vsList[2];
                }
                else
                {
                    // Failure clears all four text fields of the instance and returns false.
                    DigitalDisplayValue.SoftWareVersion = "";
                    DigitalDisplayValue.MeterType = "";
                    DigitalDisplayValue.SoftWareVersion1 = "";
                    DigitalDisplayValue.SoftWareVersion2 = "";
                    return false;
                }
                return flag;
            }
            catch (System.Exception exp)
            {
                throw exp;
            }
        }


        //获取IEC101基本参数
        public static bool GetIEC101_BaseParameter_1(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,
            ref MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // flag carries the result of the first read and then of the second; the second read
            // runs only when the first succeeded.
            bool flag = false;
            try
            {
                // Twelve registers from 0x0944 cover 0x0944 through 0x094F, one ushort per
                // register, so element 10 is register 0x094E and element 11 is 0x094F.
                ushort[] intRecVData = new ushort[12];//0~11
                // This array receives the single register at 0x0974, which is read on its own.
                ushort[] intRecVData2 = new ushort[1];//1

                //IEC101信息体起始地址
                //Type_YaoCe_104 dword  //IEC104遥测地址属性
                //Type_YaoXin_104 dword # IEC104遥信地址属性
                //Type_YaoKong_104 dword   # IEC104遥控地址属性
                //T0_104 dword # IEC104 t0
                //T1_104 dword # IEC104 t1
                //T2_104 dword # IEC104 t2
                //T3_104 dword # IEC104 t3
                //BackScan_101 dword # những day được hoi lai(IEC101零值不上送)
                //CyclicCirculate_101 dword # Tong hop doi vong(IEC101总召周期)
                //RemoteSet_101 dword # Remote set
                flag = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "0944", null, ref intRecVData, ref strMsg);
                // The block read above passes function code 03 and null write data to
                // SharingFunction.GETorSET, along with every link setting. This 30 ms pause runs
                // even when that read failed.
                Thread.Sleep(30);
                // A false flag may come from either request, and strMsg then holds whatever
                // GETorSET left in it.
                if (flag)
                    flag = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "0974", null, ref intRecVData2, ref strMsg);
                if (flag)
                {
                    // Elements 0 to 7 go in order to the start address and the IEC104 type and
                    // timer fields. The later block elements feed the IEC101 back-scan and cycle
                    // fields, and the lone 0x0974 register feeds RemoteSet_101.
                    DigitalDisplayValue.InformationAdd_101 = intRecVData[0];
                    DigitalDisplayValue.Type_YaoCe_104 = intRecVData[1];
                    DigitalDisplayValue.Type_YaoXin_104 = intRecVData[2];
                    DigitalDisplayValue.Type_YaoKong_104 = intRecVData[3];
                    DigitalDisplayValue.T0_104 = intRecVData[4];
                    DigitalDisplayValue.T1_104 = intRecVData[5];
                    DigitalDisplayValue.T2_104 = intRecVData[6];
                    DigitalDisplayValue.T3_104 = intRecVData[7];
                    DigitalDisplayValue.BackScan_101 = intRecVData[10];
                    DigitalDisplayValue.CyclicCirculate_101 = intRecVData[11];
                    DigitalDisplayValue.RemoteSet_101 = intRecVData2[0];
                }
                else
                {
                    // Only these four fields are reset on failure; the Type_*_104 and T0_104 to
                    // T3_104 fields keep the values they held before the call.
                    DigitalDisplayValue.InformationAdd_101 = 0;
                    DigitalDisplayValue.BackScan_101 = 0;
                    DigitalDisplayValue.CyclicCirculate_101 = 0;
                    DigitalDisplayValue.RemoteSet_101 = 0;
                }
                return flag;
            }
            catch (System.Exception exp)
            {
                // Exceptions from GETorSET or the assignments go to the caller unchanged.
                throw exp;
            }
        }
        //获取IEC101基本参数
        public static bool GetIEC101_BaseParameter_1(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,
            MeterDataStructure.ClsDigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Performs the same two reads, pause and mapping as the ref overload above, but writes
            // into a class instance, which needs no ref.
            bool flag = false;
            try
            {
                // Twelve registers from 0x0944, the same block and index layout as the ref
                // overload.
                ushort[] intRecVData = new ushort[12];//0~11
                ushort[] intRecVData2 = new ushort[1];//1

                //IEC101信息体起始地址
                //Type_YaoCe_104 dword  //IEC104遥测地址属性
                //Type_YaoXin_104 dword # IEC104遥信地址属性
                //Type_YaoKong_104 dword   # IEC104遥控地址属性
                //T0_104 dword # IEC104 t0
                //T1_104 dword # IEC104 t1
                //T2_104 dword # IEC104 t2
                //T3_104 dword # IEC104 t3
                //BackScan_101 dword # những day được hoi lai(IEC101零值不上送)
                //CyclicCirculate_101 dword # Tong hop doi vong(IEC101总召周期)
                //RemoteSet_101 dword # Remote set
                flag = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "0944", null, ref intRecVData, ref strMsg);
                // The pause runs whether or not the block read succeeded.
                Thread.Sleep(30);
                if (flag)
                    flag = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "0974", null, ref intRecVData2, ref strMsg);
                if (flag)
                {
                    // The mapping matches the ref overload: elements 0 to 7 in order, then
                    // elements 10 and 11, then the 0x0974 register.
                    DigitalDisplayValue.InformationAdd_101 = intRecVData[0];
                    DigitalDisplayValue.Type_YaoCe_104 = intRecVData[1];
                    DigitalDisplayValue.Type_YaoXin_104 = intRecVData[2];
                    DigitalDisplayValue.Type_YaoKong_104 = intRecVData[3];
                    DigitalDisplayValue.T0_104 = intRecVData[4];
                    DigitalDisplayValue.T1_104 = intRecVData[5];
                    DigitalDisplayValue.T2_104 = intRecVData[6];
                    DigitalDisplayValue.T3_104 = intRecVData[7];
                    DigitalDisplayValue.BackScan_101 = intRecVData[10];
                    DigitalDisplayValue.CyclicCirculate_101 = intRecVData[11];
                    DigitalDisplayValue.RemoteSet_101 = intRecVData2[0];
                }
                else
                {
                    // As in the ref overload, only these four fields are reset on failure.
                    DigitalDisplayValue.InformationAdd_101 = 0;
                    DigitalDisplayValue.BackScan_101 = 0;
                    DigitalDisplayValue.CyclicCirculate_101 = 0;
                    DigitalDisplayValue.RemoteSet_101 = 0;
                }
                return flag;
            }
            catch (System.Exception exp)
            {
                throw exp;
            }
        }
        //获取IEC104基本参数
        public static bool GetIEC104_BaseParameter(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,
            ref MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Reads the same two register areas as GetIEC101_BaseParameter_1 (the 0x0944 block and
            // 0x0974). It stores the start address, back-scan, cycle and remote-set values in the
            // _104 fields instead of the _101 fields.
            bool flag = false;
            try
            {
                // Twelve registers from 0x0944 through 0x094F, the same layout as the IEC101
                // reader.
                ushort[] intRecVData = new ushort[12];
                ushort[] intRecVData2 = new ushort[1];

                //IEC104信息体起始地址
                //Type_YaoCe_104 dword # IEC104遥测地址属性
                //Type_YaoXin_104 dword # IEC104遥信地址属性
                //Type_YaoKong_104 dword # IEC104遥控地址属性
                //T0_104 dword # IEC104 t0
                //T1_104 dword # IEC104 t1
                //T2_104 dword # IEC104 t2
                //T3_104 dword # IEC104 t3
                //BackScan_104 dword # những day được hoi lai(IEC104零值不上送)
                //CyclicCirculate_104 dword # Tong hop doi vong(IEC104总召周期)
                //RemoteSet_104 dword # Remote set
                flag = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "0944", null, ref intRecVData, ref strMsg);
                // The 30 ms pause separates the block read from the single-register read at
                // 0x0974.
                Thread.Sleep(30);
                if (flag)
                    flag = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "0974", null, ref intRecVData2, ref strMsg);
                if (flag)
                {
                    // Element 0 goes to InformationAdd_104 here, the same register the IEC101
                    // reader stores in InformationAdd_101.
                    DigitalDisplayValue.InformationAdd_104 = intRecVData[0];
                    DigitalDisplayValue.Type_YaoCe_104 = intRecVData[1];
                    DigitalDisplayValue.Type_YaoXin_104 = intRecVData[2];
                    DigitalDisplayValue.Type_YaoKong_104 = intRecVData[3];
                    DigitalDisplayValue.T0_104 = intRecVData[4];
                    DigitalDisplayValue.T1_104 = intRecVData[5];
                    DigitalDisplayValue.T2_104 = intRecVData[6];
                    DigitalDisplayValue.T3_104 = intRecVData[7];
                    DigitalDisplayValue.BackScan_104 = intRecVData[10];
                    DigitalDisplayValue.CyclicCirculate_104 = intRecVData[11];
                    DigitalDisplayValue.RemoteSet_104 = intRecVData2[0];
                }
                else
                {
                    // Failure clears eight fields, including the four timers; the three Type_*_104
                    // fields keep their previous values.
                    DigitalDisplayValue.InformationAdd_104 = 0;
                    DigitalDisplayValue.T0_104 = 0;
                    DigitalDisplayValue.T1_104 = 0;
                    DigitalDisplayValue.T2_104 = 0;
                    DigitalDisplayValue.T3_104 = 0;
                    DigitalDisplayValue.BackScan_104 = 0;
                    DigitalDisplayValue.CyclicCirculate_104 = 0;
                    DigitalDisplayValue.RemoteSet_104 = 0;
                }
                return flag;
            }
            catch (System.Exception exp)
            {
                throw exp;
            }
        }
        //获取IEC104基本参数
        public static bool GetIEC104_BaseParameter(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress,
            MeterDataStructure.ClsDigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Performs the same reads and mapping as the ref overload of GetIEC104_BaseParameter,
            // writing into a class instance.
            bool flag = false;
            try
            {
                ushort[] intRecVData = new ushort[12];
                ushort[] intRecVData2 = new ushort[1];

                //IEC104信息体起始地址
                //Type_YaoCe_104 dword # IEC104遥测地址属性
                //Type_YaoXin_104 dword # IEC104遥信地址属性
                //Type_YaoKong_104 dword # IEC104遥控地址属性
                //T0_104 dword # IEC104 t0
                //T1_104 dword # IEC104 t1
                //T2_104 dword # IEC104 t2
                //T3_104 dword # IEC104 t3
                //BackScan_104 dword # những day được hoi lai(IEC104零值不上送)
                //CyclicCirculate_104 dword # Tong hop doi vong(IEC104总召周期)
                //RemoteSet_104 dword # Remote set
                flag = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "0944", null, ref intRecVData, ref strMsg);
                // The pause runs even after a failed block read; the second read is skipped in
                // that case.
                Thread.Sleep(30);
                if (flag)
                    flag = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "0974", null, ref intRecVData2, ref strMsg);
                if (flag)
                {
                    // The field mapping and scaling are the same as in the ref overload; values
                    // are copied unscaled.
                    DigitalDisplayValue.InformationAdd_104 = intRecVData[0];
                    DigitalDisplayValue.Type_YaoCe_104 = intRecVData[1];
                    DigitalDisplayValue.Type_YaoXin_104 = intRecVData[2];
                    DigitalDisplayValue.Type_YaoKong_104 = intRecVData[3];
                    DigitalDisplayValue.T0_104 = intRecVData[4];
                    DigitalDisplayValue.T1_104 = intRecVData[5];
                    DigitalDisplayValue.T2_104 = intRecVData[6];
                    DigitalDisplayValue.T3_104 = intRecVData[7];
                    DigitalDisplayValue.BackScan_104 = intRecVData[10];
                    DigitalDisplayValue.CyclicCirculate_104 = intRecVData[11];
                    DigitalDisplayValue.RemoteSet_104 = intRecVData2[0];
                }
                else
                {
                    // As in the ref overload, eight fields are cleared on failure and the
                    // Type_*_104 fields keep their previous values.
                    DigitalDisplayValue.InformationAdd_104 = 0;
                    DigitalDisplayValue.T0_104 = 0;
                    DigitalDisplayValue.T1_104 = 0;
                    DigitalDisplayValue.T2_104 = 0;
                    DigitalDisplayValue.T3_104 = 0;
                    DigitalDisplayValue.BackScan_104 = 0;
                    DigitalDisplayValue.CyclicCirculate_104 = 0;
                    DigitalDisplayValue.RemoteSet_104 = 0;
                }
                return flag;
            }
            catch (System.Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Reads IEC104 telemetry settings and values as one 32-register block and turns each raw
        /// unsigned register into a scaled decimal field of the ref target. Success fills all 32
        /// fields, and failure zeroes all of them.
        /// </summary>
        public static bool GetIEC104_Parameter2(string strIP, int iPort,
            string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref MeterDataStructure.Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            bool flag = false;
            try
            {
                // The 32 registers from 0x0960 span 0x0960 to 0x097F. Element 20 is register
                // 0x0974, the same register the base-parameter readers fetch on its own as the
                // remote-set value.
                ushort[] intRecVData = new ushort[32];
                // This is a single request through GETorSET with function code 03, with no pause
                // and no second read.
                flag = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "0960", null, ref intRecVData, ref strMsg);
                if (flag)
                {
                    //Ua_104 dword # IEC104遥测Ua
                    //Ub_104 dword # IEC104遥测Ub
                    //Uc_104 dword # IEC104遥测Uc
                    //Uab_104 dword # IEC104遥测Uab
                    //Ubc_104 dword # IEC104遥测Ubc
                    //Uca_104 dword # IEC104遥测Uca
                    //Ia_104 dword # IEC104遥测Ia
                    //Ib_104 dword # IEC104遥测Ib
                    //Ic_104 dword # IEC104遥测Ic
                    //Pa_104 dword # IEC104遥测Pa
                    //Pb_104 dword # IEC104遥测Pb
                    //Pc_104 dword # IEC104遥测Pc
                    //P_104 dword # IEC104遥测P
                    //Qa_104 dword # IEC104遥测Qa
                    //Qb_104 dword # IEC104遥测Qb
                    //Qc_104 dword # IEC104遥测Qc
                    //Q_104 dword # IEC104遥测Q
                    //S_104 dword # IEC104遥测S
                    //PF_104 dword # IEC104遥测PF
                    //F_104 dword # IEC104遥测F
                    //RemoteSet_104 dword # Remote set
                    //Ulnag_104 dword # IEC104遥测L侧相电压 20190809
                    //Ullag_104 dword # IEC104遥测L侧线电压
                    //Iag_104 dword # IEC104遥测L侧电流
                    //Sa_104 dword # IEC104遥测Sa
                    //Sb_104 dword # IEC104遥测Sb
                    //Sc_104 dword # IEC104遥测Sc
                    //PFa_104 dword # IEC104遥测PFa
                    //PFb_104 dword # IEC104遥测PFb
                    //PFc_104 dword # IEC104遥测PFc
                    //U0_104 dword # IEC104遥测U0  20191018
                    //I0_104 dword # IEC104遥测I0
                    DigitalDisplayValue.Ua_104 = (decimal)intRecVData[0] / 10;
                    // Voltages divide by 10, so raw 2200 gives 220.0; this holds for Ua, Ub, Uc
                    // and the line voltages Uab, Ubc and Uca.
                    DigitalDisplayValue.Ub_104 = (decimal)intRecVData[1] / 10;
                    DigitalDisplayValue.Uc_104 = (decimal)intRecVData[2] / 10;
                    DigitalDisplayValue.Uab_104 = (decimal)intRecVData[3] / 10;
                    DigitalDisplayValue.Ubc_104 = (decimal)intRecVData[4] / 10;
                    DigitalDisplayValue.Uca_104 = (decimal)intRecVData[5] / 10;
                    // Currents, powers and power factors divide by 1000: raw 5000 gives 5.000 for
                    // a current, and raw 866 as a power factor gives 0.866.
                    DigitalDisplayValue.Ia_104 = (decimal)intRecVData[6] / 1000;
                    DigitalDisplayValue.Ib_104 = (decimal)intRecVData[7] / 1000;
                    DigitalDisplayValue.Ic_104 = (decimal)intRecVData[8] / 1000;
                    // The array is ushort, so every scaled value is zero or positive and at most
                    // 65535 before scaling, for example 65.535 for a power.
                    DigitalDisplayValue.Pa_104 = (decimal)intRecVData[9] / 1000;
                    DigitalDisplayValue.Pb_104 = (decimal)intRecVData[10] / 1000;
                    DigitalDisplayValue.Pc_104 = (decimal)intRecVData[11] / 1000;
                    DigitalDisplayValue.P_104 = (decimal)intRecVData[12] / 1000;
                    DigitalDisplayValue.Qa_104 = (decimal)intRecVData[13] / 1000;
                    DigitalDisplayValue.Qb_104 = (decimal)intRecVData[14] / 1000;
                    DigitalDisplayValue.Qc_104 = (decimal)intRecVData[15] / 1000;
                    DigitalDisplayValue.Q_104 = (decimal)intRecVData[16] / 1000;
                    DigitalDisplayValue.S_104 = (decimal)intRecVData[17] / 1000;
                    DigitalDisplayValue.PF_104 = (decimal)intRecVData[18] / 1000;
                    // Frequency divides by 100, so raw 4998 becomes 49.98.
                    DigitalDisplayValue.F_104 = (decimal)intRecVData[19] / 100;
                    // RemoteSet_104 is copied unscaled, as in the base-parameter readers.
                    DigitalDisplayValue.RemoteSet_104 = intRecVData[20];
                    // The L-side voltages use the same divide-by-10 scale as Ua to Uca, and the
                    // L-side current uses divide by 1000 like Ia.
                    DigitalDisplayValue.Ulnag_104 = (decimal)intRecVData[21] / 10;
                    DigitalDisplayValue.Ullag_104 = (decimal)intRecVData[22] / 10;
                    DigitalDisplayValue.Iag_104 = (decimal)intRecVData[23] / 1000;
                    // The per-phase apparent powers and power factors follow the divide-by-1000
                    // scale of S_104 and PF_104.
                    DigitalDisplayValue.Sa_104 = (decimal)intRecVData[24] / 1000;
                    DigitalDisplayValue.Sb_104 = (decimal)intRecVData[25] / 1000;
                    DigitalDisplayValue.Sc_104 = (decimal)intRecVData[26] / 1000;
                    DigitalDisplayValue.PFa_104 = (decimal)intRecVData[27] / 1000;
                    DigitalDisplayValue.PFb_104 = (decimal)intRecVData[28] / 1000;
                    DigitalDisplayValue.PFc_104 = (decimal)intRecVData[29] / 1000;
                    // U0 follows the voltage scale (divide by 10) and I0 the current scale (divide
                    // by 1000).
                    DigitalDisplayValue.U0_104 = (decimal)intRecVData[30] / 10;
                    DigitalDisplayValue.I0_104 = (decimal)intRecVData[31] / 1000;
                }
                else
                {
                    // On failure all 32 target fields are zeroed, including RemoteSet_104.
                    DigitalDisplayValue.Ua_104 = 0;
                    DigitalDisplayValue.Ub_104 = 0;
                    DigitalDisplayValue.Uc_104 = 0;
                    DigitalDisplayValue.Uab_104 = 0;
                    DigitalDisplayValue.Ubc_104 = 0;
                    DigitalDisplayValue.Uca_104 = 0;
                    DigitalDisplayValue.Ia_104 = 0;
                    DigitalDisplayValue.Ib_104 = 0;
                    DigitalDisplayValue.Ic_104 = 0;
                    DigitalDisplayValue.Pa_104 = 0;
                    DigitalDisplayValue.Pb_104 = 0;
                    DigitalDisplayValue.Pc_104 = 0;
                    DigitalDisplayValue.P_104 = 0;
                    DigitalDisplayValue.Qa_104 = 0;
                    DigitalDisplayValue.Qb_104 = 0;
                    DigitalDisplayValue.Qc_104 = 0;
                    DigitalDisplayValue.Q_104 = 0;
                    DigitalDisplayValue.S_104 = 0;
                    DigitalDisplayValue.PF_104 = 0;
                    DigitalDisplayValue.F_104 = 0;
                    DigitalDisplayValue.RemoteSet_104 = 0;
                    DigitalDisplayValue.Ulnag_104 = 0;
                    DigitalDisplayValue.Ullag_104 = 0;
                    DigitalDisplayValue.Iag_104 = 0;
                    DigitalDisplayValue.Sa_104 = 0;
                    DigitalDisplayValue.Sb_104 = 0;
                    DigitalDisplayValue.Sc_104 = 0;
                    DigitalDisplayValue.PFa_104 = 0;
                    DigitalDisplayValue.PFb_104 = 0;
                    DigitalDisplayValue.PFc_104 = 0;
                    DigitalDisplayValue.U0_104 = 0;
                    DigitalDisplayValue.I0_104 = 0;
                }
                // flag is the result of the single block read.
                return flag;
            }
            catch (System.Exception exp)
            {
                // Exceptions from GETorSET or the conversions are passed on to the caller.
                throw exp;
            }
        }


    }
}
