/*
 * Reads measurement registers from a digital display device over Modbus, either through a shared
 * serial master or a shared TCP master, and copies the decoded values into a caller-supplied
 * object. GetBaseData reads one raw register through SharingFunction.GETorSET and stores it
 * unchanged. GetFirstValue reads 60 holding registers in five 12-register requests, joins each
 * register pair into a 32-bit float and writes 30 rounded values. Each public method comes in two
 * forms: one fills a ClsDigitalDisplay instance and the other fills a Struct.DigitalDisplay passed
 * by ref. Both forms of GetFirstValue lock the shared master object for the whole request
 * sequence, so concurrent callers using the same transport are serialized.
 */
using System;
using System.Text;
using MeterDataStructure;
using BaseData;
using System.Threading;

namespace MeterRW
{
    public partial class DigitalDisplay
    {
        ///  <summary>
        ///  数显装置基础数据读取 地址：0038，共1个
        ///  <para>开始地址：00 38FFFF 地址长度：01</para>
        ///  <para>地址：0038 参数：超过38400</para>
        ///  </summary>
        public static bool GetBaseData(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsDigitalDisplay clsDigitalDisplayValue, ref string strMsg)
        {
            // Result flag for the single-register read; it stays false unless GETorSET reports
            // success, and it is returned as is so the caller can tell a failed read from a real
            // value.
            bool bl = false;

            try
            {
                //地址：0038 参数：超过38400
                ushort[] ModBusValue = new ushort[1];
                // Function code "03" with start address "38" and no write data asks for a read.
                // ModBusValue is sized to one word, so exactly one register is expected back in
                // slot 0. On failure strMsg receives the error text from GETorSET.
                bl = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "38", null, ref ModBusValue, ref strMsg);
                // Have38400 is only assigned on success. On failure the previous value stays in
                // the object, unlike GetFirstValue, which zeroes its fields when a read fails.
                if (bl == true)
                {
                    clsDigitalDisplayValue.Have38400 = (ushort)(ModBusValue[0]);
                }
                return bl;
            }
            catch (Exception ex)
            {
                // Exceptions from the transport are not turned into a false return; they reach the
                // caller.
                throw ex;
            }
        }

        ///  <summary>
        ///  数显装置基础数据读取 地址：0038，共1个
        ///  <para>开始地址：00 38FFFF 地址长度：01</para>
        ///  <para>地址：0038 参数：超过38400</para>
        ///  </summary>
        public static bool GetBaseData(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Same read as the overload above, but the target is a ref parameter, so the
            // assignment updates the caller's own variable rather than an object it shares.
            bool bl = false;

            try
            {
                //地址：0038 参数：超过38400
                ushort[] ModBusValue = new ushort[1];
                bl = SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "03", "38", null, ref ModBusValue, ref strMsg);
                if (bl == true)
                {
                    // The raw 16-bit register value is stored without scaling or float decoding.
                    DigitalDisplayValue.Have38400 = (ushort)(ModBusValue[0]);
                }
                return bl;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        ///  <summary>
        ///  数显装置实时数据读取-第一屏数据 地址：0006，共60个
        ///  <para>开始地址：00 06FFFF 地址长度：3C</para>
        ///  <para>地址：0006    参数：Ua</para>
        ///  <para>地址：0008    参数：Ub</para>
        ///  <para>地址：000A    参数：Uc</para>
        ///  <para>地址：000C    参数：Uab</para>
        ///  <para>地址：000E    参数：Ubc</para>
        ///  <para>地址：0010    参数：Uca</para>
        ///  <para>地址：0012    参数：Ia</para>
        ///  <para>地址：0014    参数：Ib</para>
        ///  <para>地址：0016    参数：Ic</para>
        ///  <para>地址：0018    参数：Pa</para>
        ///  <para>地址：001A    参数：Pb</para>
        ///  <para>地址：001C    参数：Pc</para>
        ///  <para>地址：001E    参数：P</para>
        ///  <para>地址：0020    参数：Qa</para>
        ///  <para>地址：0022    参数：Qb</para>
        ///  <para>地址：0024    参数：Qc</para>
        ///  <para>地址：0026    参数：Q</para>
        ///  <para>地址：0028    参数：S</para>
        ///  <para>地址：002A    参数：PF</para>
        ///  <para>地址：002C    参数：F</para>
        ///  <para>地址：002E    参数：EP</para>
        ///  <para>地址：0030    参数：Une</para>
        ///  <para>地址：0032    参数：Ule</para>
        ///  <para>地址：0034    参数：Ie</para>
        ///  <para>地址：0036    参数：Sa</para>
        ///  <para>地址：0038    参数：Sb</para>
        ///  <para>地址：003A    参数：Sc</para>
        ///  <para>地址：003C    参数：PFa</para>
        ///  <para>地址：003E    参数：PFb</para>
        ///  <para>地址：0040    参数：PFc</para>
        /// </summary>
        public static bool GetFirstValue(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsDigitalDisplay clsDigitalDisplayValue, ref string strMsg)
        {
            // Reads registers 0x06 through 0x41 and decodes them into the "1"-suffixed fields. It
            // returns true only when all five block reads succeed. Otherwise it returns false,
            // puts the master's status text in strMsg and zeroes every field.
            bool bl = false;

            try
            {
                // Flat buffer of all 60 registers in address order, filled only after every block
                // has been read.
                ushort[] DataBuf = new ushort[60];

                // Five receive buffers of 12 words each, one per request. Five blocks of 12
                // registers give the 60 registers that the decode loop expects.
                ushort[][] Object = new ushort[5][];
                for (int k = 0; k < 5; k++)
                {
                    Object[k] = new ushort[12];
                }

                // A null or empty IP selects the serial master; any other value selects the TCP
                // master, and the serial-port arguments are then not used.
                if (string.IsNullOrEmpty(strIP))
                {
                    // The lock covers Open, all five reads, the pauses between them and Close, so
                    // another thread cannot use the port in the middle of the sequence.
                    lock (GlobalClass.mdbs)
                    {
                        // The serial port is opened with this call's settings on every call and
                        // closed again after the reads, so each call can use its own port
                        // parameters.
                        GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);

                        // First block: 12 registers from 0x06, covering Ua through Ic (0x06 to
                        // 0x11). Each later request is nested inside the success branch of the one
                        // before it, so the first failure stops the chain.
                        if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "06", 12, ref Object[0]))
                        {
                            // A 111 ms pause separates consecutive requests. Over the four pauses
                            // this holds the lock for at least about 444 ms per call, plus
                            // transfer time.
                            Thread.Sleep(111);

                            // Second block starts at 0x12, which is 0x06 + 12, and covers Pa
                            // through Qc.
                            if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "12", 12, ref Object[1]))
                            {
                                Thread.Sleep(111);

                                // Third block starts at 0x1E and covers P through EP.
                                if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "1E", 12, ref Object[2]))
                                {
                                    Thread.Sleep(111);

                                    // Fourth block starts at 0x2A. Its range is 0x2A to 0x35.
                                    if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "2A", 12, ref Object[3]))
                                    {
                                        Thread.Sleep(111);

                                        // Fifth block starts at 0x36 and ends at 0x41, the low
                                        // word of PFc. Only reaching this point with success sets
                                        // bl.
                                        if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "36", 12, ref Object[4]))
                                        {
                                            bl = true;
                                        }
                                        else
                                        {
                                            // Each failure branch copies the same modbusStatus
                                            // text. strMsg therefore carries the master's last
                                            // status, not which of the five blocks failed.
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
                        // Close runs after the chain whether it succeeded or stopped early, so the
                        // port is released before the lock is.
                        GlobalClass.mdbs.Close();
                    }
                }
                else
                {
                    // The TCP path locks the shared TCP master and passes IP and port with every
                    // request. There is no Open or Close step here.
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        // Same five-block layout and addresses as the serial path, so both
                        // transports fill Object identically.
                        if (GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "06", 12, ref Object[0]))
                        {
                            Thread.Sleep(111);

                            if (GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "12", 12, ref Object[1]))
                            {
                                Thread.Sleep(111);

                                if (GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "1E", 12, ref Object[2]))
                                {
                                    Thread.Sleep(111);

                                    if (GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "2A", 12, ref Object[3]))
                                    {
                                        Thread.Sleep(111);

                                        if (GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "36", 12, ref Object[4]))
                                        {
                                            bl = true;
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
                }

                // Decoding happens only when all five blocks arrived. Partial data from an
                // interrupted chain is discarded.
                if (bl == true)
                {
                    // Block i, word j goes to DataBuf[i*12+j], for example Object[1][0] becomes
                    // DataBuf[12], the register at 0x06 + 12 = 0x12, so the flat index equals the
                    // register address minus 0x06.
                    for (int i = 0; i < 5; i++)
                    {
                        for (int j = 0; j < 12; j++)
                        {
                            DataBuf[i * 12 + j] = Object[i][j];
                        }
                    }

                    // 60 words give 30 pairs. Pair i holds the value whose register address is
                    // 0x06 + 2*i, high word first.
                    for (int i = 0; i < (DataBuf.Length / 2); i++)
                    {
                        // The high word is shifted into the upper 16 bits and the low word is
                        // added. Because the low 16 bits are zero after the shift, the addition
                        // cannot carry. A high word of 0x8000 or more simply lands in the sign
                        // bit, which is fine because only the bit pattern is kept.
                        int intReal = new int();

                        //获得数据1个数据的2个数据帧
                        intReal = DataBuf[2 * i];

                        // 对intReal高位进行操作
                        intReal = intReal << 16;
                        // 对intReal进行操作
                        intReal += DataBuf[2 * i + 1];

                        // Case i matches pair i, so case 9 is 0x06 + 18 = 0x18, the Pa register.
                        // Values read with no matching case are not possible here because i runs 0
                        // to 29.
                        switch (i)
                        {
                            case 0:
                                // GetBytes and ToSingle reinterpret the same 32 bits as an IEEE
                                // float. For example, registers 0x4348 and 0x0000 give 0x43480000,
                                // which decodes to 200.0, and rounding to 3 places leaves 200.0.
                                clsDigitalDisplayValue.Ua1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 3);
                                break;
                            case 1:
                                clsDigitalDisplayValue.Ub1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 3);
                                break;
                            case 2:
                                clsDigitalDisplayValue.Uc1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 3);
                                break;
                            case 3:
                                clsDigitalDisplayValue.Uab1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 3);
                                break;
                            case 4:
                                clsDigitalDisplayValue.Ubc1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 3);
                                break;
                            case 5:
                                clsDigitalDisplayValue.Uca1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 3);
                                break;
                            case 6:
                                clsDigitalDisplayValue.Ia1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 3);
                                break;
                            case 7:
                                clsDigitalDisplayValue.Ib1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 3);
                                break;
                            case 8:
                                clsDigitalDisplayValue.Ic1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 3);
                                break;
                            case 9:
                                // Active power values Pa, Pb, Pc and P are rounded to 6 decimal
                                // places, while voltages, currents and the other values use 3.
                                clsDigitalDisplayValue.Pa1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 6);
                                break;
                            case 10:
                                clsDigitalDisplayValue.Pb1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 6);
                                break;
                            case 11:
                                clsDigitalDisplayValue.Pc1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 6);
                                break;
                            case 12:
                                clsDigitalDisplayValue.P1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 6);
                                break;
                            case 13:
                                // Reactive power Qa through Q and apparent power S also keep 6
                                // decimal places.
                                clsDigitalDisplayValue.Qa1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 6);
                                break;
                            case 14:
                                clsDigitalDisplayValue.Qb1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 6);
                                break;
                            case 15:
                                clsDigitalDisplayValue.Qc1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 6);
                                break;
                            case 16:
                                clsDigitalDisplayValue.Q1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 6);
                                break;
                            case 17:
                                clsDigitalDisplayValue.S1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 6);
                                break;
                            case 18:
                                // PF, F, EP, Une, Ule and Ie return to 3 decimal places.
                                clsDigitalDisplayValue.PF1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 3);
                                break;
                            case 19:
                                clsDigitalDisplayValue.F1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 3);
                                break;
                            case 20:
                                clsDigitalDisplayValue.EP1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 3);
                                break;
                            case 21:
                                clsDigitalDisplayValue.Une1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 3);
                                break;
                            case 22:
                                clsDigitalDisplayValue.Ule1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 3);
                                break;
                            case 23:
                                clsDigitalDisplayValue.Ie1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 3);
                                break;
                            case 24:
                                // Per-phase Sa, Sb and Sc use 6 decimal places like S, and the
                                // last three cases (PFa to PFc) use 3.
                                clsDigitalDisplayValue.Sa1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 6);
                                break;
                            case 25:
                                clsDigitalDisplayValue.Sb1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 6);
                                break;
                            case 26:
                                clsDigitalDisplayValue.Sc1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 6);
                                break;
                            case 27:
                                clsDigitalDisplayValue.PFa1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 3);
                                break;
                            case 28:
                                clsDigitalDisplayValue.PFb1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 3);
                                break;
                            case 29:
                                clsDigitalDisplayValue.PFc1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 3);
                                break;
                        }
                    }
                }
                else
                {
                    // On any failed block all 30 fields are set to 0 so no stale readings remain.
                    // A 0 here cannot be told apart from a real zero reading except by the false
                    // return.
                    clsDigitalDisplayValue.Ua1 = 0;
                    clsDigitalDisplayValue.Ub1 = 0;
                    clsDigitalDisplayValue.Uc1 = 0;
                    clsDigitalDisplayValue.Uab1 = 0;
                    clsDigitalDisplayValue.Ubc1 = 0;
                    clsDigitalDisplayValue.Uca1 = 0;
                    clsDigitalDisplayValue.Ia1 = 0;
                    clsDigitalDisplayValue.Ib1 = 0;
                    clsDigitalDisplayValue.Ic1 = 0;
                    clsDigitalDisplayValue.Pa1 = 0;
                    clsDigitalDisplayValue.Pb1 = 0;
                    clsDigitalDisplayValue.Pc1 = 0;
                    clsDigitalDisplayValue.P1 = 0;
                    clsDigitalDisplayValue.Qa1 = 0;
                    clsDigitalDisplayValue.Qb1 = 0;
                    clsDigitalDisplayValue.Qc1 = 0;
                    clsDigitalDisplayValue.Q1 = 0;
                    clsDigitalDisplayValue.S1 = 0;
                    clsDigitalDisplayValue.PF1 = 0;
                    clsDigitalDisplayValue.F1 = 0;
                    clsDigitalDisplayValue.EP1 = 0;
                    clsDigitalDisplayValue.Une1 = 0;
                    clsDigitalDisplayValue.Ule1 = 0;
                    clsDigitalDisplayValue.Ie1 = 0;
                    clsDigitalDisplayValue.Sa1 = 0;
                    clsDigitalDisplayValue.Sb1 = 0;
                    clsDigitalDisplayValue.Sc1 = 0;
                    clsDigitalDisplayValue.PFa1 = 0;
                    clsDigitalDisplayValue.PFb1 = 0;
                    clsDigitalDisplayValue.PFc1 = 0;
                }
                // True only when all five reads succeeded and the fields hold freshly decoded
                // values.
                return bl;
            }
            catch (Exception ex)
            {
                // Exceptions from the masters or the conversion are passed to the caller. No
                // fields are zeroed on that path.
                throw ex;
            }
        }

        ///  <summary>
        ///  数显装置实时数据读取-第一屏数据 地址：0006，共60个
        ///  <para>开始地址：00 06FFFF 地址长度：3C</para>
        ///  <para>地址：0006    参数：Ua</para>
        ///  <para>地址：0008    参数：Ub</para>
        ///  <para>地址：000A    参数：Uc</para>
        ///  <para>地址：000C    参数：Uab</para>
        ///  <para>地址：000E    参数：Ubc</para>
        ///  <para>地址：0010    参数：Uca</para>
        ///  <para>地址：0012    参数：Ia</para>
        ///  <para>地址：0014    参数：Ib</para>
        ///  <para>地址：0016    参数：Ic</para>
        ///  <para>地址：0018    参数：Pa</para>
        ///  <para>地址：001A    参数：Pb</para>
        ///  <para>地址：001C    参数：Pc</para>
        ///  <para>地址：001E    参数：P</para>
        ///  <para>地址：0020    参数：Qa</para>
        ///  <para>地址：0022    参数：Qb</para>
        ///  <para>地址：0024    参数：Qc</para>
        ///  <para>地址：0026    参数：Q</para>
        ///  <para>地址：0028    参数：S</para>
        ///  <para>地址：002A    参数：PF</para>
        ///  <para>地址：002C    参数：F</para>
        ///  <para>地址：002E    参数：EP</para>
        ///  <para>地址：0030    参数：Une</para>
        ///  <para>地址：0032    参数：Ule</para>
        ///  <para>地址：0034    参数：Ie</para>
        ///  <para>地址：0036    参数：Sa</para>
        ///  <para>地址：0038    参数：Sb</para>
        ///  <para>地址：003A    参数：Sc</para>
        ///  <para>地址：003C    参数：PFa</para>
        ///  <para>地址：003E    参数：PFb</para>
        ///  <para>地址：0040    参数：PFc</para>
        /// </summary>
        public static bool GetFirstValue(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref Struct.DigitalDisplay DigitalDisplayValue, ref string strMsg)
        {
            // Same read and decode as the ClsDigitalDisplay overload. The fields are written to
            // the ref parameter, so the caller's variable receives the values or the zeros.
            bool bl = false;

            try
            {
                ushort[] DataBuf = new ushort[60];

                ushort[][] Object = new ushort[5][];
                for (int k = 0; k < 5; k++)
                {
                    Object[k] = new ushort[12];
                }

                // Transport choice works as above: an empty or null IP means serial and anything
                // else means TCP.
                if (string.IsNullOrEmpty(strIP))
                {
                    lock (GlobalClass.mdbs)
                    {
                        // The port is opened inside the lock with this call's settings and closed
                        // after the five requests.
                        GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut);

                        // The same start addresses 0x06, 0x12, 0x1E, 0x2A and 0x36 with 12
                        // registers each are read in order, stopping at the first failure.
                        if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "06", 12, ref Object[0]))
                        {
                            Thread.Sleep(111);

                            if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "12", 12, ref Object[1]))
                            {
                                Thread.Sleep(111);

                                if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "1E", 12, ref Object[2]))
                                {
                                    Thread.Sleep(111);

                                    if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "2A", 12, ref Object[3]))
                                    {
                                        Thread.Sleep(111);

                                        if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "36", 12, ref Object[4]))
                                        {
                                            bl = true;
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
                        // Reached after success or after any failed step, before the lock is
                        // released.
                        GlobalClass.mdbs.Close();
                    }
                }
                else
                {
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        // The TCP master gets the endpoint on each request, so different devices
                        // can share the one locked object.
                        if (GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "06", 12, ref Object[0]))
                        {
                            Thread.Sleep(111);

                            if (GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "12", 12, ref Object[1]))
                            {
                                Thread.Sleep(111);

                                if (GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "1E", 12, ref Object[2]))
                                {
                                    Thread.Sleep(111);

                                    if (GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "2A", 12, ref Object[3]))
                                    {
                                        Thread.Sleep(111);

                                        if (GlobalClass.mdbsTcpIP.SendFc03(strIP, iPort, strDeviceAddress, "36", 12, ref Object[4]))
                                        {
                                            bl = true;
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
                }

                // Only a complete set of five blocks is decoded, so DataBuf never mixes new and
                // missing data.
                if (bl == true)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        for (int j = 0; j < 12; j++)
                        {
                            // Object[i][j] maps to DataBuf[i*12+j], keeping DataBuf index equal to
                            // register address minus 0x06.
                            DataBuf[i * 12 + j] = Object[i][j];
                        }
                    }

                    // 30 iterations, one per two-register float, high word at the even index.
                    for (int i = 0; i < (DataBuf.Length / 2); i++)
                    {
                        int intReal = new int();

                        //获得数据1个数据的2个数据帧
                        intReal = DataBuf[2 * i];

                        // 对intReal高位进行操作
                        intReal = intReal << 16;
                        // 对intReal进行操作
                        intReal += DataBuf[2 * i + 1];

                        // Case numbers follow pair order, so register 0x06 + 2*i is written to
                        // case i's field.
                        switch (i)
                        {
                            case 0:
                                // For example, words 0x4348 and 0x0000 decode to 200.0, stored as
                                // Ua1 after rounding to 3 places.
                                DigitalDisplayValue.Ua1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 3);
                                break;
                            case 1:
                                DigitalDisplayValue.Ub1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 3);
                                break;
                            case 2:
                                DigitalDisplayValue.Uc1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 3);
                                break;
                            case 3:
                                DigitalDisplayValue.Uab1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 3);
                                break;
                            case 4:
                                DigitalDisplayValue.Ubc1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 3);
                                break;
                            case 5:
                                DigitalDisplayValue.Uca1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 3);
                                break;
                            case 6:
                                DigitalDisplayValue.Ia1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 3);
                                break;
                            case 7:
                                DigitalDisplayValue.Ib1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 3);
                                break;
                            case 8:
                                DigitalDisplayValue.Ic1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 3);
                                break;
                            case 9:
                                // Power and apparent power fields (cases 9 to 17 and 24 to 26)
                                // keep 6 decimals; the rest keep 3.
                                DigitalDisplayValue.Pa1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 6);
                                break;
                            case 10:
                                DigitalDisplayValue.Pb1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 6);
                                break;
                            case 11:
                                DigitalDisplayValue.Pc1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 6);
                                break;
                            case 12:
                                DigitalDisplayValue.P1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 6);
                                break;
                            case 13:
                                DigitalDisplayValue.Qa1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 6);
                                break;
                            case 14:
                                DigitalDisplayValue.Qb1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 6);
                                break;
                            case 15:
                                DigitalDisplayValue.Qc1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 6);
                                break;
                            case 16:
                                DigitalDisplayValue.Q1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 6);
                                break;
                            case 17:
                                DigitalDisplayValue.S1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 6);
                                break;
                            case 18:
                                DigitalDisplayValue.PF1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 3);
                                break;
                            case 19:
                                DigitalDisplayValue.F1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 3);
                                break;
                            case 20:
                                DigitalDisplayValue.EP1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 3);
                                break;
                            case 21:
                                DigitalDisplayValue.Une1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 3);
                                break;
                            case 22:
                                DigitalDisplayValue.Ule1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 3);
                                break;
                            case 23:
                                DigitalDisplayValue.Ie1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 3);
                                break;
                            case 24:
                                DigitalDisplayValue.Sa1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 6);
                                break;
                            case 25:
                                DigitalDisplayValue.Sb1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 6);
                                break;
                            case 26:
                                DigitalDisplayValue.Sc1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 6);
                                break;
                            case 27:
                                DigitalDisplayValue.PFa1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 3);
                                break;
                            case 28:
                                DigitalDisplayValue.PFb1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 3);
                                break;
                            case 29:
                                DigitalDisplayValue.PFc1 = (float)Math.Round(BitConverter.ToSingle(BitConverter.GetBytes(intReal), 0), 3);
                                break;
                        }
                    }
                }
                else
                {
                    // A failed sequence clears all 30 fields of the caller's value so earlier
                    // readings are not left behind.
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
                // Returns the combined success of all five block reads.
                return bl;
            }
            catch (Exception ex)
            {
                // Exceptions reach the caller and leave the ref value as it was before the call.
                throw ex;
            }
        }
         
    }
}
