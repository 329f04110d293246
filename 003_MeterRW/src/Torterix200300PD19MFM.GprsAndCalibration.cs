/*
 * Sends configuration and calibration commands to a meter, over a serial port or over TCP. SetGPRS
 * flattens the string settings of a ClsTorterix200300PD19MFM object into 124 16-bit values. Each
 * value holds two ASCII bytes, and each field is padded with NUL to a fixed width. The whole block
 * goes out in one SharingFunction.GETorSET call. The five calibration methods each build a 14-byte
 * frame that differs only in bytes 2 and 3. An empty strIP picks the shared serial object; any
 * other value picks the shared TCP object. Each call locks that object, opens it, sends the frame,
 * reads its modbusStatus and closes it again.
 */
using System;
using System.Text;
using System.Windows.Forms;
using MeterDataStructure;
using BaseData;

namespace MeterRW
{
    public partial class Torterix200300PD19MFM
    {
        #region GPRS参数设置      
        /// <summary>
        /// GPRS参数设置
        /// </summary>
        /// <param name="strIP">IP地址</param>
        /// <param name="iPort">端口</param>
        /// <param name="portName"> 串口号</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验位</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="iWriteTimeOut">写超时时间</param>
        /// <param name="iReadTimeOut">读超时时间</param>      
        /// <param name="strDeviceAddress">通讯地址</param>
        /// <param name="strMsg">出错信息</param>
        /// <returns>设置成功：返回true，设置失败：返回false</returns>
        public static bool SetGPRS(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            // Any exception in the packing or the call is caught and rethrown, so the caller gets
            // an exception rather than a false return. Examples are a null string property, an
            // index past the end of GPRS or GPRS_UserNumber, or a failure inside GETorSET.
            try
            {
                // The field widths in bytes are 4, 8, 24, 16, 16, 16, 3×16, 16, 8, 36, 4, 24, 20
                // and 8, which total 248 bytes, or 124 slots. Each field's slot range follows on
                // from the previous one, so changing one width shifts every later index and the
                // array size.
                short[] value = new Int16[124];


                //IP地址

                value[0] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(Encoding.ASCII.GetBytes(clsTorterix200300PD19MFM.GPRS[0].ToString())[0]), Convert.ToInt32(Encoding.ASCII.GetBytes(clsTorterix200300PD19MFM.GPRS[1].ToString())[0]));
                // Only the first four elements of GPRS are read, one ASCII byte each, and they
                // fill slots 0 and 1. If ToString on an element gives an empty string, the [0]
                // index throws. Non-ASCII characters are encoded by Encoding.ASCII as '?' (63).
                value[1] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(Encoding.ASCII.GetBytes(clsTorterix200300PD19MFM.GPRS[2].ToString())[0]), Convert.ToInt32(Encoding.ASCII.GetBytes(clsTorterix200300PD19MFM.GPRS[3].ToString())[0]));

                //端口

                byte[] bGPRS_Port = Encoding.ASCII.GetBytes(clsTorterix200300PD19MFM.GPRS_Port.PadRight(8, '\0'));
                // PadRight to 8 makes GetBytes give at least 8 bytes, so indexes 0 to 7 are always
                // valid; characters past the eighth are dropped. For example, port "8080" gives
                // bytes 56,48,56,48,0,0,0,0, so slots 2 and 3 carry the digits and slots 4 and 5
                // carry only NUL pairs.
                value[2] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_Port[0]), Convert.ToInt32(bGPRS_Port[1]));
                value[3] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_Port[2]), Convert.ToInt32(bGPRS_Port[3]));
                value[4] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_Port[4]), Convert.ToInt32(bGPRS_Port[5]));
                value[5] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_Port[6]), Convert.ToInt32(bGPRS_Port[7]));

                //域名

                byte[] bGPRS_DomainName = Encoding.ASCII.GetBytes(clsTorterix200300PD19MFM.GPRS_DomainName.PadRight(24, '\0'));
                // The domain name field is 24 bytes wide and fills slots 6 to 17. A name shorter
                // than 24 characters ends in NUL bytes; a longer one is cut to its first 24
                // characters.
                value[6] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_DomainName[0]), Convert.ToInt32(bGPRS_DomainName[1]));
                value[7] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_DomainName[2]), Convert.ToInt32(bGPRS_DomainName[3]));
                value[8] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_DomainName[4]), Convert.ToInt32(bGPRS_DomainName[5]));
                value[9] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_DomainName[6]), Convert.ToInt32(bGPRS_DomainName[7]));
                value[10] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_DomainName[8]), Convert.ToInt32(bGPRS_DomainName[9]));
                value[11] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_DomainName[10]), Convert.ToInt32(bGPRS_DomainName[11]));
                value[12] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_DomainName[12]), Convert.ToInt32(bGPRS_DomainName[13]));
                value[13] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_DomainName[14]), Convert.ToInt32(bGPRS_DomainName[15]));
                value[14] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_DomainName[16]), Convert.ToInt32(bGPRS_DomainName[17]));
                value[15] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_DomainName[18]), Convert.ToInt32(bGPRS_DomainName[19]));
                value[16] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_DomainName[20]), Convert.ToInt32(bGPRS_DomainName[21]));
                value[17] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_DomainName[22]), Convert.ToInt32(bGPRS_DomainName[23]));

                //固定IP地址
                byte[] bGPRS_IP = Encoding.ASCII.GetBytes(clsTorterix200300PD19MFM.GPRS_IP.PadRight(16, '\0'));
                // The fixed IP string uses the same 16-byte scheme in slots 18 to 25. A string of
                // exactly 16 characters fills every byte and leaves no trailing NUL.
                value[18] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_IP[0]), Convert.ToInt32(bGPRS_IP[1]));
                value[19] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_IP[2]), Convert.ToInt32(bGPRS_IP[3]));
                value[20] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_IP[4]), Convert.ToInt32(bGPRS_IP[5]));
                value[21] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_IP[6]), Convert.ToInt32(bGPRS_IP[7]));
                value[22] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_IP[8]), Convert.ToInt32(bGPRS_IP[9]));
                value[23] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_IP[10]), Convert.ToInt32(bGPRS_IP[11]));
                value[24] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_IP[12]), Convert.ToInt32(bGPRS_IP[13]));
                value[25] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_IP[14]), Convert.ToInt32(bGPRS_IP[15]));

                //远传服务号码
                byte[] bGPRS_ServiceCenter = Encoding.ASCII.GetBytes(clsTorterix200300PD19MFM.GPRS_ServiceCenter.PadRight(16, '\0'));
                // The service number fills slots 26 to 33, 16 bytes, with the same NUL padding and
                // truncation as the fields before it.
                value[26] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_ServiceCenter[0]), Convert.ToInt32(bGPRS_ServiceCenter[1]));
                value[27] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_ServiceCenter[2]), Convert.ToInt32(bGPRS_ServiceCenter[3]));
                value[28] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_ServiceCenter[4]), Convert.ToInt32(bGPRS_ServiceCenter[5]));
                value[29] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_ServiceCenter[6]), Convert.ToInt32(bGPRS_ServiceCenter[7]));
                value[30] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_ServiceCenter[8]), Convert.ToInt32(bGPRS_ServiceCenter[9]));
                value[31] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_ServiceCenter[10]), Convert.ToInt32(bGPRS_ServiceCenter[11]));
                value[32] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_ServiceCenter[12]), Convert.ToInt32(bGPRS_ServiceCenter[13]));
                value[33] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_ServiceCenter[14]), Convert.ToInt32(bGPRS_ServiceCenter[15]));

                //管理员密码
                byte[] bGPRS_AdminPW = Encoding.ASCII.GetBytes(clsTorterix200300PD19MFM.GPRS_AdminPW.PadRight(16, '\0'));
                // The administrator password is packed as plain ASCII into slots 34 to 41, 16
                // bytes.
                value[34] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_AdminPW[0]), Convert.ToInt32(bGPRS_AdminPW[1]));
                value[35] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_AdminPW[2]), Convert.ToInt32(bGPRS_AdminPW[3]));
                value[36] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_AdminPW[4]), Convert.ToInt32(bGPRS_AdminPW[5]));
                value[37] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_AdminPW[6]), Convert.ToInt32(bGPRS_AdminPW[7]));
                value[38] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_AdminPW[8]), Convert.ToInt32(bGPRS_AdminPW[9]));
                value[39] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_AdminPW[10]), Convert.ToInt32(bGPRS_AdminPW[11]));
                value[40] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_AdminPW[12]), Convert.ToInt32(bGPRS_AdminPW[13]));
                value[41] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_AdminPW[14]), Convert.ToInt32(bGPRS_AdminPW[15]));

                //用户号码
                byte[] bGPRS_UserNumber_1 = Encoding.ASCII.GetBytes(clsTorterix200300PD19MFM.GPRS_UserNumber[0].PadRight(16, '\0'));
                // GPRS_UserNumber must hold at least three strings, each non-null; entries 0, 1
                // and 2 fill slots 42–49, 50–57 and 58–65 in that order. Extra entries are
                // ignored.
                value[42] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_UserNumber_1[0]), Convert.ToInt32(bGPRS_UserNumber_1[1]));
                value[43] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_UserNumber_1[2]), Convert.ToInt32(bGPRS_UserNumber_1[3]));
                value[44] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_UserNumber_1[4]), Convert.ToInt32(bGPRS_UserNumber_1[5]));
                value[45] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_UserNumber_1[6]), Convert.ToInt32(bGPRS_UserNumber_1[7]));
                value[46] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_UserNumber_1[8]), Convert.ToInt32(bGPRS_UserNumber_1[9]));
                value[47] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_UserNumber_1[10]), Convert.ToInt32(bGPRS_UserNumber_1[11]));
                value[48] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_UserNumber_1[12]), Convert.ToInt32(bGPRS_UserNumber_1[13]));
                value[49] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_UserNumber_1[14]), Convert.ToInt32(bGPRS_UserNumber_1[15]));
                byte[] bGPRS_UserNumber_2 = Encoding.ASCII.GetBytes(clsTorterix200300PD19MFM.GPRS_UserNumber[1].PadRight(16, '\0'));
                // The second user number, GPRS_UserNumber[1], fills slots 50 to 57 with the same
                // 16-byte padding.
                value[50] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_UserNumber_2[0]), Convert.ToInt32(bGPRS_UserNumber_2[1]));
                value[51] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_UserNumber_2[2]), Convert.ToInt32(bGPRS_UserNumber_2[3]));
                value[52] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_UserNumber_2[4]), Convert.ToInt32(bGPRS_UserNumber_2[5]));
                value[53] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_UserNumber_2[6]), Convert.ToInt32(bGPRS_UserNumber_2[7]));
                value[54] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_UserNumber_2[8]), Convert.ToInt32(bGPRS_UserNumber_2[9]));
                value[55] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_UserNumber_2[10]), Convert.ToInt32(bGPRS_UserNumber_2[11]));
                value[56] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_UserNumber_2[12]), Convert.ToInt32(bGPRS_UserNumber_2[13]));
                value[57] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_UserNumber_2[14]), Convert.ToInt32(bGPRS_UserNumber_2[15]));
                byte[] bGPRS_UserNumber_3 = Encoding.ASCII.GetBytes(clsTorterix200300PD19MFM.GPRS_UserNumber[2].PadRight(16, '\0'));
                // The third user number, GPRS_UserNumber[2], fills slots 58 to 65; it is the last
                // of the three 16-byte number fields.
                value[58] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_UserNumber_3[0]), Convert.ToInt32(bGPRS_UserNumber_3[1]));
                value[59] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_UserNumber_3[2]), Convert.ToInt32(bGPRS_UserNumber_3[3]));
                value[60] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_UserNumber_3[4]), Convert.ToInt32(bGPRS_UserNumber_3[5]));
                value[61] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_UserNumber_3[6]), Convert.ToInt32(bGPRS_UserNumber_3[7]));
                value[62] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_UserNumber_3[8]), Convert.ToInt32(bGPRS_UserNumber_3[9]));
                value[63] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_UserNumber_3[10]), Convert.ToInt32(bGPRS_UserNumber_3[11]));
                value[64] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_UserNumber_3[12]), Convert.ToInt32(bGPRS_UserNumber_3[13]));
                value[65] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_UserNumber_3[14]), Convert.ToInt32(bGPRS_UserNumber_3[15]));

                //运营商名称
                byte[] bGPRS_CompanyName = Encoding.ASCII.GetBytes(clsTorterix200300PD19MFM.GPRS_CompanyName.PadRight(16, '\0'));
                // The operator name fills slots 66 to 73, 16 bytes.
                value[66] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_CompanyName[0]), Convert.ToInt32(bGPRS_CompanyName[1]));
                value[67] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_CompanyName[2]), Convert.ToInt32(bGPRS_CompanyName[3]));
                value[68] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_CompanyName[4]), Convert.ToInt32(bGPRS_CompanyName[5]));
                value[69] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_CompanyName[6]), Convert.ToInt32(bGPRS_CompanyName[7]));
                value[70] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_CompanyName[8]), Convert.ToInt32(bGPRS_CompanyName[9]));
                value[71] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_CompanyName[10]), Convert.ToInt32(bGPRS_CompanyName[11]));
                value[72] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_CompanyName[12]), Convert.ToInt32(bGPRS_CompanyName[13]));
                value[73] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_CompanyName[14]), Convert.ToInt32(bGPRS_CompanyName[15]));

                //用户代码
                byte[] bGPRS_UserCode = Encoding.ASCII.GetBytes(clsTorterix200300PD19MFM.GPRS_UserCode.PadRight(8, '\0'));
                // The user code is only 8 bytes wide, so it takes four slots, 74 to 77; characters
                // past the eighth are lost.
                value[74] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_UserCode[0]), Convert.ToInt32(bGPRS_UserCode[1]));
                value[75] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_UserCode[2]), Convert.ToInt32(bGPRS_UserCode[3]));
                value[76] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_UserCode[4]), Convert.ToInt32(bGPRS_UserCode[5]));
                value[77] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_UserCode[6]), Convert.ToInt32(bGPRS_UserCode[7]));
                //接入点名称
                byte[] bGPRS_ANP = Encoding.ASCII.GetBytes(clsTorterix200300PD19MFM.GPRS_ANP.PadRight(36, '\0'));
                // This is the widest field: 36 bytes give 18 slots, 78 to 95. Slot 78 + k holds
                // bytes 2k and 2k+1, so k runs from 0 to 17.
                value[78] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_ANP[0]), Convert.ToInt32(bGPRS_ANP[1]));
                value[79] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_ANP[2]), Convert.ToInt32(bGPRS_ANP[3]));
                value[80] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_ANP[4]), Convert.ToInt32(bGPRS_ANP[5]));
                value[81] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_ANP[6]), Convert.ToInt32(bGPRS_ANP[7]));
                value[82] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_ANP[8]), Convert.ToInt32(bGPRS_ANP[9]));
                value[83] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_ANP[10]), Convert.ToInt32(bGPRS_ANP[11]));
                value[84] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_ANP[12]), Convert.ToInt32(bGPRS_ANP[13]));
                value[85] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_ANP[14]), Convert.ToInt32(bGPRS_ANP[15]));
                value[86] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_ANP[16]), Convert.ToInt32(bGPRS_ANP[17]));
                value[87] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_ANP[18]), Convert.ToInt32(bGPRS_ANP[19]));
                value[88] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_ANP[20]), Convert.ToInt32(bGPRS_ANP[21]));
                value[89] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_ANP[22]), Convert.ToInt32(bGPRS_ANP[23]));
                value[90] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_ANP[24]), Convert.ToInt32(bGPRS_ANP[25]));
                value[91] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_ANP[26]), Convert.ToInt32(bGPRS_ANP[27]));
                value[92] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_ANP[28]), Convert.ToInt32(bGPRS_ANP[29]));
                value[93] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_ANP[30]), Convert.ToInt32(bGPRS_ANP[31]));
                value[94] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_ANP[32]), Convert.ToInt32(bGPRS_ANP[33]));
                value[95] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_ANP[34]), Convert.ToInt32(bGPRS_ANP[35]));
                //心跳秒数
                byte[] bGPRS_HertTime = Encoding.ASCII.GetBytes(clsTorterix200300PD19MFM.GPRS_HertTime.PadRight(4, '\0'));
                // The heartbeat goes out as text, not as a number. For example, "60" becomes bytes
                // 54,48,0,0 in slots 96 and 97, and a value longer than four characters is cut to
                // four digits.
                value[96] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_HertTime[0]), Convert.ToInt32(bGPRS_HertTime[1]));
                value[97] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_HertTime[2]), Convert.ToInt32(bGPRS_HertTime[3]));
                //APN（用户名）
                byte[] bGPRS_APN_UserName = Encoding.ASCII.GetBytes(clsTorterix200300PD19MFM.GPRS_APN_UserName.PadRight(24, '\0'));
                // The APN user name takes 24 bytes in slots 98 to 109.
                value[98] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_APN_UserName[0]), Convert.ToInt32(bGPRS_APN_UserName[1]));
                value[99] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_APN_UserName[2]), Convert.ToInt32(bGPRS_APN_UserName[3]));
                value[100] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_APN_UserName[4]), Convert.ToInt32(bGPRS_APN_UserName[5]));
                value[101] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_APN_UserName[6]), Convert.ToInt32(bGPRS_APN_UserName[7]));
                value[102] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_APN_UserName[8]), Convert.ToInt32(bGPRS_APN_UserName[9]));
                value[103] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_APN_UserName[10]), Convert.ToInt32(bGPRS_APN_UserName[11]));
                value[104] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_APN_UserName[12]), Convert.ToInt32(bGPRS_APN_UserName[13]));
                value[105] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_APN_UserName[14]), Convert.ToInt32(bGPRS_APN_UserName[15]));
                value[106] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_APN_UserName[16]), Convert.ToInt32(bGPRS_APN_UserName[17]));
                value[107] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_APN_UserName[18]), Convert.ToInt32(bGPRS_APN_UserName[19]));
                value[108] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_APN_UserName[20]), Convert.ToInt32(bGPRS_APN_UserName[21]));
                value[109] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_APN_UserName[22]), Convert.ToInt32(bGPRS_APN_UserName[23]));
                //特殊用户代码
                byte[] bGPRS_APN_UserCode = Encoding.ASCII.GetBytes(clsTorterix200300PD19MFM.GPRS_APN_UserCode.PadRight(20, '\0'));
                // This user code takes 20 bytes, which is ten slots, 110 to 119.
                value[110] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_APN_UserCode[0]), Convert.ToInt32(bGPRS_APN_UserCode[1]));
                value[111] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_APN_UserCode[2]), Convert.ToInt32(bGPRS_APN_UserCode[3]));
                value[112] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_APN_UserCode[4]), Convert.ToInt32(bGPRS_APN_UserCode[5]));
                value[113] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_APN_UserCode[6]), Convert.ToInt32(bGPRS_APN_UserCode[7]));
                value[114] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_APN_UserCode[8]), Convert.ToInt32(bGPRS_APN_UserCode[9]));
                value[115] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_APN_UserCode[10]), Convert.ToInt32(bGPRS_APN_UserCode[11]));
                value[116] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_APN_UserCode[12]), Convert.ToInt32(bGPRS_APN_UserCode[13]));
                value[117] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_APN_UserCode[14]), Convert.ToInt32(bGPRS_APN_UserCode[15]));
                value[118] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_APN_UserCode[16]), Convert.ToInt32(bGPRS_APN_UserCode[17]));
                value[119] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_APN_UserCode[18]), Convert.ToInt32(bGPRS_APN_UserCode[19]));
                //密码
                byte[] bGPRS_Password = Encoding.ASCII.GetBytes(clsTorterix200300PD19MFM.GPRS_Password.PadRight(8, '\0'));
                // The password takes the last four slots, 120 to 123, which fills the 124-slot
                // array exactly. A new field needs a larger array and matching slot indexes.
                value[120] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_Password[0]), Convert.ToInt32(bGPRS_Password[1]));
                value[121] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_Password[2]), Convert.ToInt32(bGPRS_Password[3]));
                value[122] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_Password[4]), Convert.ToInt32(bGPRS_Password[5]));
                value[123] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(bGPRS_Password[6]), Convert.ToInt32(bGPRS_Password[7]));
                // The connection parameters, strDeviceAddress, the strings "16" and "926" and the
                // packed array are all passed through. value is passed by ref, and the boolean
                // result and strMsg both come from GETorSET.
                return SharingFunction.GETorSET(strIP, iPort, portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut, strDeviceAddress, "16", "926", null, ref value, ref  strMsg);
            }
            catch (System.Exception ex)
            {
                // Because of this rethrow, a failure inside the try block reaches the caller as an
                // exception and never as a false return.
                throw ex;
            }
        }
        #endregion

        #region 设置表成校验状态
        /// <summary>
        /// 设置成校验状态
        /// </summary>
        /// <param name="strIP">IP地址</param>
        /// <param name="iPort">端口</param>
        /// <param name="portName">串口号</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验位</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="iWriteTimeOut">写超时时间</param>
        /// <param name="iReadTimeOut">读超时时间</param>
        /// <param name="strDeviceAddress">通讯地址</param>
        /// <param name="strMsg">出错信息</param>
        /// <returns>设置进入校准状态成功：返回true，设置进入校准状态失败：返回false</returns>
        public static bool SetEnterCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            // bValue holds the send result so it can be returned after Close succeeds; the initial
            // false is overwritten on every path that opens the port.
            bool bValue = false;
            try
            {
                // After the assignments below the frame is: byte 0 = 0x00, byte 1 = 0x0E, byte 2 =
                // 0xAA, byte 3 = 0x00, bytes 4–11 = 0x55. Bytes 12 and 13 are never set, so they
                // keep the array's default 0.
                byte[] bSend_data = new byte[14];//密标：00H AAH 55H

                #region 写入方法

                string strTmp = "";

                //密标
                bSend_data[0] = System.Convert.ToByte("00");       //通讯地址

                strTmp = "0E";
                // Convert.ToInt16 with base 16 parses the text as hex, so "0E" becomes 14. Byte 0,
                // just above, uses a decimal parse of "00", which gives 0.
                bSend_data[1] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //功能码
                strTmp = "AA";
                // "AA" parses to 170 (0xAA). This register byte is what makes this frame the
                // enter-calibration command; the exit method sends 0x55 here instead.
                bSend_data[2] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标寄存器
                strTmp = "00";
                // The data byte is 0 for enter-calibration.
                bSend_data[3] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                strTmp = "55";
                // strTmp stays "55" from here on, so bytes 4 to 11 all get 85 (0x55); only bytes 2
                // and 3 vary between the calibration methods.
                bSend_data[4] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                bSend_data[5] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                bSend_data[6] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                bSend_data[7] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                bSend_data[8] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                bSend_data[9] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                bSend_data[10] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                // This is the last byte set; bytes 12 and 13 stay 0.
                bSend_data[11] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标


                // A null or empty strIP selects the serial path, which ignores iPort. Any other
                // value selects TCP, which ignores the serial settings.
                if (string.IsNullOrEmpty(strIP))
                {
                    //串口操作
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        // The lock on the shared serial object keeps other threads from opening,
                        // writing or closing the same port between these steps. If Open fails, the
                        // code skips to the status read below and returns false.
                        if (BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // The send result is held rather than returned at once, so the port is
                            // closed even when the send fails.
                            bValue = BaseData.GlobalClass.mdbs.SendCalibration(bSend_data);
                            // strMsg gets the status from the send. A later Close failure
                            // overwrites it with the close status.
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;

                            // A failed Close makes the method return false even if the frame was
                            // sent successfully.
                            if (!BaseData.GlobalClass.mdbs.Close())
                            {
                                strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                return false;
                            }
                            // Returning here leaves the lock block, which releases the lock on the
                            // serial object.
                            return bValue;
                        }
                        // Open failed, so nothing was sent and strMsg reports the open status.
                        strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        return false;
                    }
                }
                else
                {
                    //网络操作
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        // The TCP path locks the shared TCP object in the same way and opens a
                        // connection to strIP:iPort for this one frame only.
                        if (BaseData.GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            // The frame sent is the same one the serial path uses; only the
                            // transport differs.
                            bValue = BaseData.GlobalClass.mdbsTcpIP.SendCalibration(bSend_data);
                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;

                            // As on the serial path, a failed Close turns the result into false
                            // and replaces strMsg with the close status.
                            if (!BaseData.GlobalClass.mdbsTcpIP.Close())
                            {
                                strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                return false;
                            }
                            // The TCP path returns the send result only after Close has succeeded.
                            return bValue;
                        }
                        // The connection could not be opened, so the frame was not sent.
                        strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                        return false;
                    }
                }
                #endregion
            }
            catch (System.Exception ex)
            { throw ex; }
        }
        #endregion

        #region 设置表退出校验状态
        /// <summary>
        /// 设置退出校验状态
        /// </summary>
        /// <param name="strIP">IP地址</param>
        /// <param name="iPort">端口</param>
        /// <param name="portName">串口号</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验位</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="iWriteTimeOut">写超时时间</param>
        /// <param name="iReadTimeOut">读超时时间</param>
        /// <param name="strDeviceAddress">通讯地址</param>
        /// <param name="strMsg">出错信息</param>
        /// <returns>设置退出校准状态成功：返回true，设置退出校准状态失败：返回false</returns>
        public static bool SetExitCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            // The result and flow are the same as in SetEnterCalibration; only the frame contents
            // differ.
            bool bValue = false;
            try
            {
                // Byte 2 is 0x55 and byte 3 is 0x00. Bytes 0, 1 and 4–11 match the enter frame,
                // and bytes 12–13 stay 0.
                byte[] bSend_data = new byte[14];//密标：00H 55H 00H

                #region 写入方法

                string strTmp = "";

                //密标
                bSend_data[0] = System.Convert.ToByte("00");       //通讯地址

                strTmp = "0E";
                // The function code is 0x0E (14), the same as in every calibration frame in this
                // file.
                bSend_data[1] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //功能码
                strTmp = "55";
                // "55" parses to 85, which is what separates exit from enter (0xAA).
                bSend_data[2] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标寄存器
                strTmp = "00";
                // The data byte is 0 here as well, so byte 2 alone separates this frame from the
                // enter frame.
                bSend_data[3] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                strTmp = "55";
                // Bytes 4 through 11 are filled with 0x55 in the same way as every other
                // calibration frame.
                bSend_data[4] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                bSend_data[5] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                bSend_data[6] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                bSend_data[7] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                bSend_data[8] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                bSend_data[9] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                bSend_data[10] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                bSend_data[11] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标

                // Null or empty strIP means serial, any other value means TCP, as in
                // SetEnterCalibration.
                if (string.IsNullOrEmpty(strIP))
                {
                    //串口操作
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        // The lock and the Open are held together, so no other call can use the
                        // serial port between Open and Close.
                        if (BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // The send result is stored first and returned only after the port has
                            // closed.
                            bValue = BaseData.GlobalClass.mdbs.SendCalibration(bSend_data);
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;

                            // If the port fails to close, the method reports false and overwrites
                            // strMsg with the status from Close.
                            if (!BaseData.GlobalClass.mdbs.Close())
                            {
                                strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                return false;
                            }
                            return bValue;
                        }
                        strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        return false;
                    }
                }
                else
                {
                    //网络操作
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        // TCP connection for the exit command to strIP:iPort, made under the lock
                        // on the shared TCP object.
                        if (BaseData.GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            bValue = BaseData.GlobalClass.mdbsTcpIP.SendCalibration(bSend_data);
                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;

                            // A close failure on TCP is handled in the same way: the result
                            // becomes false and strMsg is replaced.
                            if (!BaseData.GlobalClass.mdbsTcpIP.Close())
                            {
                                strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                return false;
                            }
                            return bValue;
                        }
                        strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                        // Open failed on the TCP path, so strMsg carries the open status and the
                        // method returns false.
                        return false;
                    }
                }
                #endregion
            }
            catch (System.Exception ex)
            { throw ex; }
        }
        #endregion

        #region UI零点校验
        /// <summary>
        /// UI零点校验
        /// </summary>
        /// <param name="strIP">IP地址</param>
        /// <param name="iPort">端口</param>
        /// <param name="portName">串口号</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验位</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="iWriteTimeOut">写超时时间</param>
        /// <param name="iReadTimeOut">读超时时间</param>
        /// <param name="strDeviceAddress">通讯地址</param>
        /// <param name="strMsg">出错信息</param>
        /// <returns>开始UI零点校验成功：返回true，开始UI零点校验失败：返回false</returns>
        public static bool SetUIZeroCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            // The transport flow is the same as in the two methods above; this frame has 0xA0 in
            // byte 2 and 0x00 in byte 3.
            bool bValue = false;
            try
            {
                // The frame is: 0x00, 0x0E, 0xA0, 0x00, eight bytes of 0x55, then two zero bytes.
                byte[] bSend_data = new byte[14];//密标：00H A0H 00H 55H

                #region 写入方法

                string strTmp = "";

                //密标
                bSend_data[0] = System.Convert.ToByte("00");       //通讯地址

                strTmp = "0E";
                bSend_data[1] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //功能码
                strTmp = "A0";
                // "A0" parses to 160. The three UI and power calibration methods all use 0xA0 here
                // and differ only in byte 3.
                bSend_data[2] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标寄存器
                strTmp = "00";
                // A data byte of 0 (00H) selects the zero-point command. The full-scale method
                // sends 1 and the power method sends 3.
                bSend_data[3] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                strTmp = "55";
                // 0x55 fills bytes 4 to 11 because strTmp is not changed after this line.
                bSend_data[4] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                bSend_data[5] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                bSend_data[6] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                bSend_data[7] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                bSend_data[8] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                bSend_data[9] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                bSend_data[10] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                bSend_data[11] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标


                // An empty IP selects serial, any other IP selects TCP.
                if (string.IsNullOrEmpty(strIP))
                {
                    //串口操作
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        // The lock is on the shared serial object; if Open fails, the method
                        // returns false with the open status in strMsg.
                        if (BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            bValue = BaseData.GlobalClass.mdbs.SendCalibration(bSend_data);
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;

                            // After a successful send, a failed Close still makes the result
                            // false.
                            if (!BaseData.GlobalClass.mdbs.Close())
                            {
                                strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                return false;
                            }
                            return bValue;
                        }
                        strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        return false;
                    }
                }
                else
                {
                    //网络操作
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        // On the TCP path the frame goes over a connection opened for this call
                        // only, under the lock on the shared TCP object.
                        if (BaseData.GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            bValue = BaseData.GlobalClass.mdbsTcpIP.SendCalibration(bSend_data);
                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;

                            // As on the serial path, the close status replaces strMsg when Close
                            // fails, and the method returns false.
                            if (!BaseData.GlobalClass.mdbsTcpIP.Close())
                            {
                                strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                return false;
                            }
                            return bValue;
                        }
                        strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                        // No connection could be made, so no zero-point command was sent.
                        return false;
                    }
                }
                #endregion
            }
            catch (System.Exception ex)
            { throw ex; }
        }
        #endregion

        #region UI满度校验
        /// <summary>
        /// UI满度校验
        /// </summary>
        /// <param name="strIP">IP地址</param>
        /// <param name="iPort">端口</param>
        /// <param name="portName">串口号</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验位</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="iWriteTimeOut">写超时时间</param>
        /// <param name="iReadTimeOut">读超时时间</param>
        /// <param name="strDeviceAddress">通讯地址</param>
        /// <param name="strMsg">出错信息</param>
        /// <returns>开始UI满度校验成功：返回true，开始UI满度校验失败：返回false</returns>
        public static bool SetUIFullCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            bool bValue = false;
            try
            {
                // The frame is the zero-point frame with byte 3 set to 0x01: 0x00, 0x0E, 0xA0,
                // 0x01, eight bytes of 0x55, two zero bytes.
                byte[] bSend_data = new byte[14];//密标：00H A0H 01H 55H

                #region 写入方法

                string strTmp = "";

                //密标
                bSend_data[0] = System.Convert.ToByte("00");       //通讯地址

                strTmp = "0E";
                bSend_data[1] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //功能码
                strTmp = "A0";
                // 0xA0 (160) is the register byte shared with the zero-point and power calibration
                // frames.
                bSend_data[2] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标寄存器
                strTmp = "01";
                // "01" parses to 1, which makes this the full-scale command rather than zero-point
                // (0) or power (3).
                bSend_data[3] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                strTmp = "55";
                bSend_data[4] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                bSend_data[5] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                bSend_data[6] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                bSend_data[7] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                bSend_data[8] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                bSend_data[9] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                bSend_data[10] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                bSend_data[11] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标

                // Null or empty strIP selects the serial transport; any other value selects TCP.
                if (string.IsNullOrEmpty(strIP))
                {
                    //串口操作
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        // The serial object stays locked from Open to Close, so concurrent calls
                        // take turns.
                        if (BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            bValue = BaseData.GlobalClass.mdbs.SendCalibration(bSend_data);
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;

                            if (!BaseData.GlobalClass.mdbs.Close())
                            {
                                // The status from the failed Close replaces the one from the send.
                                strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                return false;
                            }
                            return bValue;
                        }
                        strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        return false;
                    }
                }
                else
                {
                    //网络操作
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        // TCP path: the connection to strIP:iPort is held under the lock for the
                        // one full-scale frame.
                        if (BaseData.GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            bValue = BaseData.GlobalClass.mdbsTcpIP.SendCalibration(bSend_data);
                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;

                            if (!BaseData.GlobalClass.mdbsTcpIP.Close())
                            {
                                strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                return false;
                            }
                            // The send result is returned only after the connection has closed
                            // successfully.
                            return bValue;
                        }
                        strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                        return false;
                    }
                }
                #endregion
            }
            catch (System.Exception ex)
            { throw ex; }
        }
        #endregion

        #region 有功无功校验
        /// <summary>
        /// 有功无功校验
        /// </summary>
        /// <param name="strIP">IP地址</param>
        /// <param name="iPort">端口</param>
        /// <param name="portName">串口号</param>
        /// <param name="baudRate">波特率</param>
        /// <param name="databits">数据位</param>
        /// <param name="parity">校验位</param>
        /// <param name="stopBits">停止位</param>
        /// <param name="iWriteTimeOut">写超时时间</param>
        /// <param name="iReadTimeOut">读超时时间</param>
        /// <param name="strDeviceAddress">通讯地址</param>
        /// <param name="strMsg">出错信息</param>
        /// <returns>开始有功无功校准成功：返回true，开始有功无功校准失败：返回false</returns>
        public static bool SetPSCalibration(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, ref string strMsg)
        {
            bool bValue = false;
            try
            {
                // The frame is 0x00, 0x0E, 0xA0, 0x03, eight bytes of 0x55, then two zero bytes;
                // this is the last of the 0xA0 commands.
                byte[] bSend_data = new byte[14];//密标：00H A0H 03H 55H

                #region 写入方法

                string strTmp = "";

                //密标
                bSend_data[0] = System.Convert.ToByte("00");       //通讯地址

                strTmp = "0E";
                bSend_data[1] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //功能码
                strTmp = "A0";
                // 0xA0 in byte 2 again, so only byte 3 separates this command from the two UI
                // calibrations.
                bSend_data[2] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标寄存器
                strTmp = "03";
                // "03" parses to 3 and selects this calibration.
                bSend_data[3] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                strTmp = "55";
                bSend_data[4] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                bSend_data[5] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                bSend_data[6] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                bSend_data[7] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                bSend_data[8] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                bSend_data[9] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                bSend_data[10] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                bSend_data[11] = Convert.ToByte(Convert.ToInt16(strTmp, 16));       //密标写入数据密标
                // The transport is chosen the same way as in every calibration method here: empty
                // IP means serial, any other value means TCP.
                if (string.IsNullOrEmpty(strIP))
                {
                    //串口操作
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        // The port is opened under the lock; if Open fails, the method returns
                        // false with the port status.
                        if (BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            bValue = BaseData.GlobalClass.mdbs.SendCalibration(bSend_data);
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;

                            // The port is always closed after the send, and a failed Close
                            // overrides a successful send.
                            if (!BaseData.GlobalClass.mdbs.Close())
                            {
                                strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                return false;
                            }
                            return bValue;
                        }
                        strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        return false;
                    }
                }
                else
                {
                    //网络操作
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        // For TCP, strIP and iPort locate the meter, and the serial arguments play
                        // no part.
                        if (BaseData.GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            bValue = BaseData.GlobalClass.mdbsTcpIP.SendCalibration(bSend_data);
                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;

                            if (!BaseData.GlobalClass.mdbsTcpIP.Close())
                            {
                                // A close failure makes the method return false with the close
                                // status.
                                strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                return false;
                            }
                            return bValue;
                        }
                        strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                        // Open failed on TCP, so the power calibration frame was never sent.
                        return false;
                    }
                }
                #endregion
            }
            catch (System.Exception ex)
            { throw ex; }
        }
        #endregion
    }
}
