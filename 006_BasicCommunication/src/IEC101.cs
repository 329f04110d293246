using System;

namespace BasicCommunication
{
    /// <summary>
    /// IEC 60870-5-101 主站(串口)
    /// </summary>
    public class IEC101
    {
        public string IECStatus = "";

        public bool Open(string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut) { throw new NotImplementedException(); }
        public bool Close() { throw new NotImplementedException(); }
        public bool LinkInitialization(string strDeviceAddress, ref int iClass) { throw new NotImplementedException(); }
        public bool CallAll(string strDeviceAddress, ref int iClass, ref int[] DIStatus, ref int[] DOStatus, ref float[] dFloat) { throw new NotImplementedException(); }
        public bool Control_Read(string strDeviceAddress, ref int iAPDU, int iObjectAddress, int iCount, ref byte[] bytValues) { throw new NotImplementedException(); }
    }
}
