using System;

namespace BasicCommunication
{
    /// <summary>
    /// IEC 60870-5-104 主站(TCP)
    /// </summary>
    public class IEC104
    {
        public string IECStatus = "";

        public bool Open(string strIP, int iPort) { throw new NotImplementedException(); }
        public bool Close() { throw new NotImplementedException(); }
        public bool CallAll(string strDeviceAddress, ref int[] DIStatus, ref int[] DOStatus, ref float[] dFloat) { throw new NotImplementedException(); }
        public bool Control_Read(string strDeviceAddress, int iObjectAddress, int iCount, ref byte[] bytValues) { throw new NotImplementedException(); }
    }
}
