/*
 * Reads 32 stored records from a meter and decodes them into an object the caller supplies. The
 * strIP argument picks the link: null or empty uses the shared serial object with the port
 * settings, and any other value uses the shared TCP object with strIP and iPort. While holding a
 * lock on the chosen shared object, the method opens it, reads consecutive six-register blocks
 * starting at B000, stops at the first failed read, and closes it. Each read sets a flag when it
 * succeeds. Afterwards those flags decide, record by record, whether the record's buffer is
 * decoded or its output entry is blanked.
 */
using System;
using System.IO.Ports;

using System.Threading;

namespace MeterRW
{
    /// <summary>
    /// Reads the stored threshold-violation records of a meter through the shared serial and
    /// network connection objects in BaseData.GlobalClass. The records are decoded into a
    /// MeterDataStructure.ClsTorterix100 instance supplied by the caller. The class keeps no state of
    /// its own. Each call opens its connection and, once Open has succeeded, closes it again after
    /// the reads.
    /// </summary>
    public partial class Torterix100
    {

        ///  <summary>
        ///  功能：读取临限值数据
        /// </summary>
        public static bool GetMoreLimited_Value(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix100 clsTorterix100, ref string strMsg)
        {
            // Contract of GetMoreLimited_Value. It reads 32 records of 12 bytes each and decodes
            // them into clsTorterix100.MoreLimited_Time[0..31] and MoreLimited_Value[0..31, 0..2]. It
            // returns true only when Open and all 32 reads succeed. When it returns false, records
            // read before the failure are still decoded and the rest are blanked. strMsg is
            // assigned only on a failure path. On success it keeps whatever the caller passed in,
            // so callers must test the return value, not strMsg. clsTorterix100 must not be null, and
            // its arrays must hold at least 32 rows with three value columns. Otherwise the
            // exception comes only after the meter has already been read.
            bool returnValue = false;
            // Buffer setup, the reads and the decoding all run inside this try. An exception from
            // a connection object therefore skips the decode loop and the return, and goes
            // straight to the catch at the end.
            try
            {
                // There is one 12-byte buffer per record, sized for the six 16-bit registers asked
                // for in each read (6 × 2 = 12 bytes). Each buffer starts zero-filled. The decoder
                // reads a buffer only when its state flag is set, so a buffer from a read that was
                // never made or that failed is never decoded.
                byte[] iData01 = new byte[12];
                // The variable numbers start at 1 but record indices start at 0, so iData02 holds
                // record 1, the block read at B006. In general iDataNN holds record NN − 1.
                byte[] iData02 = new byte[12];
                byte[] iData03 = new byte[12];
                byte[] iData04 = new byte[12];
                byte[] iData05 = new byte[12];
                byte[] iData06 = new byte[12];
                byte[] iData07 = new byte[12];
                byte[] iData08 = new byte[12];
                byte[] iData09 = new byte[12];
                byte[] iData10 = new byte[12];
                byte[] iData11 = new byte[12];
                byte[] iData12 = new byte[12];
                byte[] iData13 = new byte[12];
                byte[] iData14 = new byte[12];
                byte[] iData15 = new byte[12];
                // iData16 holds record 15, the block at B05A, which is the halfway point of the 32
                // blocks.
                byte[] iData16 = new byte[12];
                byte[] iData17 = new byte[12];
                byte[] iData18 = new byte[12];
                byte[] iData19 = new byte[12];
                byte[] iData20 = new byte[12];
                byte[] iData21 = new byte[12];
                byte[] iData22 = new byte[12];
                byte[] iData23 = new byte[12];
                byte[] iData24 = new byte[12];
                byte[] iData25 = new byte[12];
                byte[] iData26 = new byte[12];
                byte[] iData27 = new byte[12];
                byte[] iData28 = new byte[12];
                byte[] iData29 = new byte[12];
                byte[] iData30 = new byte[12];
                byte[] iData31 = new byte[12];
                // iData32 holds record 31, the final block at B0BA. The highest address read is
                // therefore B0BA + 5 = B0BF.
                byte[] iData32 = new byte[12];
                // A flag is set only right after its own read succeeds, and the reads run strictly
                // in order, so the true entries always form an unbroken run from index 0. For
                // example, if read 4 fails, state is true at 0 to 3 and false from 4 to 31.
                bool[] state = new bool[32];

                // The choice of link depends only on strIP. Null or empty selects the serial path,
                // which ignores iPort. Any other value, even whitespace, selects the TCP path,
                // which ignores portName, baudRate, databits, parity, stopBits and both timeouts.
                if (string.IsNullOrEmpty(strIP))
                {
                    // The lock on the shared serial object covers the open, all 32 reads and the
                    // close. Another thread that locks the same object therefore cannot open, read
                    // or close the port partway through this sequence. Code that uses mdbs without
                    // taking this lock gets no such protection.
                    lock (BaseData.GlobalClass.mdbs)
                    {
                        // 打开串口
                        if (BaseData.GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            // Read 0 requests six registers starting at B000 into iData01. The
                            // buffer is passed by ref, so if SendFc03 assigns a different array,
                            // iData01 refers to that array afterward. This is why arrByte is built
                            // only after all reads are finished.
                            if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "B000", 6, ref iData01))
                            {
                                // The flag is set only after the read returns true. A failed read
                                // 0 therefore leaves state[0] false, and record 0 is blanked
                                // instead of decoded from its buffer.
                                state[0] = true;
                                // The serial path waits 20 ms after each successful read except
                                // the last. A full serial pass therefore sleeps 31 × 20 = 620 ms
                                // on top of the time the reads take.
                                Thread.Sleep(20);

                                // Read 1 starts at B006, six registers past B000. Each later read
                                // moves on another six, so record k starts at 0xB000 + 6 × k. The
                                // 32 blocks then cover B000 to B0BF with no gaps and no overlap.
                                if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "B006", 6, ref iData02))
                                {
                                    state[1] = true;
                                    Thread.Sleep(20);

                                    // Read 2 starts at B00C, which is 0xB000 + 12. It runs only
                                    // after reads 0 and 1 have succeeded, so 24 bytes are already
                                    // held.
                                    if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "B00C", 6, ref iData03))
                                    {
                                        state[2] = true;
                                        Thread.Sleep(20);

                                        // Read 3 starts at B012 (0xB000 + 18). Each level of
                                        // nesting is reached only if every read above it
                                        // succeeded, so the depth of an if equals the number of
                                        // reads that already worked.
                                        if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "B012", 6, ref iData04))
                                        {
                                            state[3] = true;
                                            Thread.Sleep(20);

                                            // Read 4 starts at B018, which is 0xB000 + 4 × 6 =
                                            // 0xB000 + 24.
                                            if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "B018", 6, ref iData05))
                                            {
                                                state[4] = true;
                                                Thread.Sleep(20);

                                                // Read 5 starts at B01E (0xB000 + 30). When it is
                                                // sent, records 0 to 4, or 60 bytes, have already
                                                // been read.
                                                if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "B01E", 6, ref iData06))
                                                {
                                                    state[5] = true;
                                                    Thread.Sleep(20);

                                                    // Read 6 starts at B024, which is 0xB000 + 36 (6 ×
                                                    // 6).
                                                    if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "B024", 6, ref iData07))
                                                    {
                                                        state[6] = true;
                                                        Thread.Sleep(20);

                                                        // Read 7 starts at B02A (0xB000 + 42). It completes
                                                        // the first quarter of the 32 records.
                                                        if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "B02A", 6, ref iData08))
                                                        {
                                                            state[7] = true;
                                                            Thread.Sleep(20);

                                                            // Read 8 starts at B030, which is 0xB000 + 48. Eight
                                                            // reads of 12 bytes, or 96 bytes, have already
                                                            // succeeded at this point.
                                                            if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "B030", 6, ref iData09))
                                                            {
                                                                state[8] = true;
                                                                Thread.Sleep(20);

                                                                // Read 9 starts at B036 (0xB000 + 54).
                                                                if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "B036", 6, ref iData10))
                                                                {
                                                                    state[9] = true;
                                                                    Thread.Sleep(20);

                                                                    // Read 10 starts at B03C, which is 0xB000 + 60 = 10
                                                                    // × 6.
                                                                    if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "B03C", 6, ref iData11))
                                                                    {
                                                                        state[10] = true;
                                                                        Thread.Sleep(20);

                                                                        // Read 11 starts at B042 (0xB000 + 66). Every read
                                                                        // passes the same strDeviceAddress and the same
                                                                        // count of 6. Only the start address and the buffer
                                                                        // change from one read to the next.
                                                                        if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "B042", 6, ref iData12))
                                                                        {
                                                                            state[11] = true;
                                                                            Thread.Sleep(20);

                                                                            // Read 12 starts at B048, which is 0xB000 + 72.
                                                                            if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "B048", 6, ref iData13))
                                                                            {
                                                                                state[12] = true;
                                                                                Thread.Sleep(20);

                                                                                // Read 13 starts at B04E (0xB000 + 78).
                                                                                if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "B04E", 6, ref iData14))
                                                                                {
                                                                                    state[13] = true;
                                                                                    Thread.Sleep(20);

                                                                                    // Read 14 starts at B054, which is 0xB000 + 84.
                                                                                    // Fourteen records, or 168 bytes, are in hand before
                                                                                    // this request.
                                                                                    if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "B054", 6, ref iData15))
                                                                                    {
                                                                                        state[14] = true;
                                                                                        Thread.Sleep(20);

                                                                                        // Read 15 starts at B05A (0xB000 + 90). It finishes
                                                                                        // the first half of the records.
                                                                                        if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "B05A", 6, ref iData16))
                                                                                        {
                                                                                            state[15] = true;
                                                                                            Thread.Sleep(20);

                                                                                            // Read 16 starts at B060, which is 0xB000 + 96 = 16
                                                                                            // × 6.
                                                                                            if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "B060", 6, ref iData17))
                                                                                            {
                                                                                                state[16] = true;
                                                                                                Thread.Sleep(20);

                                                                                                // Read 17 starts at B066 (0xB000 + 102).
                                                                                                if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "B066", 6, ref iData18))
                                                                                                {
                                                                                                    state[17] = true;
                                                                                                    Thread.Sleep(20);

                                                                                                    // Read 18 starts at B06C, which is 0xB000 + 108.
                                                                                                    if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "B06C", 6, ref iData19))
                                                                                                    {
                                                                                                        state[18] = true;
                                                                                                        Thread.Sleep(20);

                                                                                                        // Read 19 starts at B072 (0xB000 + 114). Nineteen
                                                                                                        // successful reads and eighteen 20 ms pauses come
                                                                                                        // before this request.
                                                                                                        if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "B072", 6, ref iData20))
                                                                                                        {
                                                                                                            state[19] = true;
                                                                                                            Thread.Sleep(20);

                                                                                                            // Read 20 starts at B078, which is 0xB000 + 120.
                                                                                                            if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "B078", 6, ref iData21))
                                                                                                            {
                                                                                                                state[20] = true;
                                                                                                                Thread.Sleep(20);

                                                                                                                // Read 21 starts at B07E (0xB000 + 126).
                                                                                                                if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "B07E", 6, ref iData22))
                                                                                                                {
                                                                                                                    state[21] = true;
                                                                                                                    Thread.Sleep(20);

                                                                                                                    // Read 22 starts at B084, which is 0xB000 + 132.
                                                                                                                    // Twenty-two records, or 264 bytes, have already
                                                                                                                    // been read.
                                                                                                                    if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "B084", 6, ref iData23))
                                                                                                                    {
                                                                                                                        state[22] = true;
                                                                                                                        Thread.Sleep(20);

                                                                                                                        // Read 23 starts at B08A (0xB000 + 138). It
                                                                                                                        // completes the third quarter of the records.
                                                                                                                        if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "B08A", 6, ref iData24))
                                                                                                                        {
                                                                                                                            state[23] = true;
                                                                                                                            Thread.Sleep(20);

                                                                                                                            // Read 24 starts at B090, which is 0xB000 + 144 = 24
                                                                                                                            // × 6.
                                                                                                                            if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "B090", 6, ref iData25))
                                                                                                                            {
                                                                                                                                state[24] = true;
                                                                                                                                Thread.Sleep(20);

                                                                                                                                // Read 25 starts at B096 (0xB000 + 150).
                                                                                                                                if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "B096", 6, ref iData26))
                                                                                                                                {
                                                                                                                                    state[25] = true;
                                                                                                                                    Thread.Sleep(20);

                                                                                                                                    // Read 26 starts at B09C, which is 0xB000 + 156.
                                                                                                                                    if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "B09C", 6, ref iData27))
                                                                                                                                    {
                                                                                                                                        state[26] = true;
                                                                                                                                        Thread.Sleep(20);

                                                                                                                                        // Read 27 starts at B0A2 (0xB000 + 162).
                                                                                                                                        if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "B0A2", 6, ref iData28))
                                                                                                                                        {
                                                                                                                                            state[27] = true;
                                                                                                                                            Thread.Sleep(20);

                                                                                                                                            // Read 28 starts at B0A8, which is 0xB000 + 168.
                                                                                                                                            // Twenty-eight records, or 336 bytes, are held
                                                                                                                                            // before it.
                                                                                                                                            if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "B0A8", 6, ref iData29))
                                                                                                                                            {
                                                                                                                                                state[28] = true;
                                                                                                                                                Thread.Sleep(20);

                                                                                                                                                // Read 29 starts at B0AE (0xB000 + 174).
                                                                                                                                                if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "B0AE", 6, ref iData30))
                                                                                                                                                {
                                                                                                                                                    state[29] = true;
                                                                                                                                                    Thread.Sleep(20);

                                                                                                                                                    // Read 30 starts at B0B4, which is 0xB000 + 180. It
                                                                                                                                                    // is the last serial read followed by a pause.
                                                                                                                                                    if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "B0B4", 6, ref iData31))
                                                                                                                                                    {
                                                                                                                                                        state[30] = true;
                                                                                                                                                        Thread.Sleep(20);

                                                                                                                                                        // Read 31 is the final read and starts at B0BA
                                                                                                                                                        // (0xB000 + 186). Its block ends at B0BF, which is
                                                                                                                                                        // 192 registers, or 384 bytes, after B000.
                                                                                                                                                        if (BaseData.GlobalClass.mdbs.SendFc03(strDeviceAddress, "B0BA", 6, ref iData32))
                                                                                                                                                        {
                                                                                                                                                            // With this flag set, all 32 flags are true and
                                                                                                                                                            // every record will be decoded.
                                                                                                                                                            state[31] = true;

                                                                                                                                                            // This is the only place on the serial path where
                                                                                                                                                            // returnValue becomes true. No pause follows it,
                                                                                                                                                            // because the next step is closing the port.
                                                                                                                                                            returnValue = true;
                                                                                                                                                        }
                                                                                                                                                        else
                                                                                                                                                        {
                                                                                                                                                            // Reached when only the last read (B0BA) fails.
                                                                                                                                                            // Records 0 to 30 are decoded and record 31 is
                                                                                                                                                            // blanked, yet the method still returns false.
                                                                                                                                                            // strMsg receives the serial object's status text as
                                                                                                                                                            // it stands right after the failed read.
                                                                                                                                                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                                                                                                                                        }
                                                                                                                                                    }
                                                                                                                                                    else
                                                                                                                                                    {
                                                                                                                                                        // Reached when read 30 at B0B4 fails. Records 0 to
                                                                                                                                                        // 29 are decoded, records 30 and 31 are blanked, and
                                                                                                                                                        // read 31 is never sent.
                                                                                                                                                        strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                                                                                                                                    }
                                                                                                                                                }
                                                                                                                                                else
                                                                                                                                                {
                                                                                                                                                    // Read 29 at B0AE failed. Thirty records (0 to 29)
                                                                                                                                                    // stay unflagged only from index 29 on, so records 0
                                                                                                                                                    // to 28 are decoded and records 29 to 31 are
                                                                                                                                                    // blanked.
                                                                                                                                                    strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                                                                                                                                }
                                                                                                                                            }
                                                                                                                                            else
                                                                                                                                            {
                                                                                                                                                // Read 28 at B0A8 failed. Records 0 to 27 are
                                                                                                                                                // decoded and the last four records are blanked.
                                                                                                                                                strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                                                                                                                            }
                                                                                                                                        }
                                                                                                                                        else
                                                                                                                                        {
                                                                                                                                            // Read 27 at B0A2 failed. Records 0 to 26 are
                                                                                                                                            // decoded and records 27 to 31, five in all, are
                                                                                                                                            // blanked.
                                                                                                                                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                                                                                                                        }
                                                                                                                                    }
                                                                                                                                    else
                                                                                                                                    {
                                                                                                                                        // Read 26 at B09C failed, so flags 26 to 31 stay
                                                                                                                                        // false and those six records are blanked.
                                                                                                                                        strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                                                                                                                    }
                                                                                                                                }
                                                                                                                                else
                                                                                                                                {
                                                                                                                                    // Read 25 at B096 failed. Records 0 to 24 are
                                                                                                                                    // decoded and records 25 to 31 are blanked.
                                                                                                                                    strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                                                                                                                }
                                                                                                                            }
                                                                                                                            else
                                                                                                                            {
                                                                                                                                // Read 24 at B090 failed. The first 24 records are
                                                                                                                                // decoded and the last 8 are blanked.
                                                                                                                                strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                                                                                                            }
                                                                                                                        }
                                                                                                                        else
                                                                                                                        {
                                                                                                                            // Read 23 at B08A failed. Records 0 to 22 are
                                                                                                                            // decoded and records 23 to 31 are blanked.
                                                                                                                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                                                                                                        }
                                                                                                                    }
                                                                                                                    else
                                                                                                                    {
                                                                                                                        // Read 22 at B084 failed, leaving 22 decoded records
                                                                                                                        // and 10 blanked ones.
                                                                                                                        strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                                                                                                    }
                                                                                                                }
                                                                                                                else
                                                                                                                {
                                                                                                                    // Read 21 at B07E failed. Records 0 to 20 are
                                                                                                                    // decoded and records 21 to 31 are blanked.
                                                                                                                    strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                                                                                                }
                                                                                                            }
                                                                                                            else
                                                                                                            {
                                                                                                                // Read 20 at B078 failed. Records 0 to 19 are
                                                                                                                // decoded and the remaining 12 are blanked.
                                                                                                                strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                                                                                            }
                                                                                                        }
                                                                                                        else
                                                                                                        {
                                                                                                            // Read 19 at B072 failed. Records 0 to 18 are
                                                                                                            // decoded and records 19 to 31 are blanked.
                                                                                                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                                                                                        }
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        // Read 18 at B06C failed, so 18 records are decoded
                                                                                                        // and 14 are blanked.
                                                                                                        strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                                                                                    }
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    // Read 17 at B066 failed. Records 0 to 16 are
                                                                                                    // decoded and records 17 to 31 are blanked.
                                                                                                    strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                                                                                }
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                // Read 16 at B060 failed. Exactly half the records,
                                                                                                // 0 to 15, are decoded and the other half are
                                                                                                // blanked.
                                                                                                strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                                                                            }
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            // Read 15 at B05A failed. Records 0 to 14 are
                                                                                            // decoded and records 15 to 31 are blanked.
                                                                                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                                                                        }
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        // Read 14 at B054 failed, leaving 14 decoded records
                                                                                        // and 18 blanked ones.
                                                                                        strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    // Read 13 at B04E failed. Records 0 to 12 are
                                                                                    // decoded and records 13 to 31 are blanked.
                                                                                    strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                // Read 12 at B048 failed. Records 0 to 11 are
                                                                                // decoded and the last 20 are blanked.
                                                                                strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            // Read 11 at B042 failed. Records 0 to 10 are
                                                                            // decoded and records 11 to 31 are blanked.
                                                                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        // Read 10 at B03C failed, so 10 records are decoded
                                                                        // and 22 are blanked.
                                                                        strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // Read 9 at B036 failed. Records 0 to 8 are decoded
                                                                    // and records 9 to 31 are blanked.
                                                                    strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // Read 8 at B030 failed. Records 0 to 7 are decoded
                                                                // and the remaining 24 are blanked.
                                                                strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Read 7 at B02A failed. Records 0 to 6 are decoded
                                                            // and records 7 to 31 are blanked.
                                                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Read 6 at B024 failed, leaving six decoded records
                                                        // and 26 blanked ones.
                                                        strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                                    }
                                                }
                                                else
                                                {
                                                    // Read 5 at B01E failed. Records 0 to 4 are decoded
                                                    // and records 5 to 31 are blanked.
                                                    strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                                }
                                            }
                                            else
                                            {
                                                // Read 4 at B018 failed. Records 0 to 3 are decoded
                                                // and the last 28 are blanked.
                                                strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                            }
                                        }
                                        else
                                        {
                                            // Read 3 at B012 failed. Records 0 to 2 are decoded
                                            // and records 3 to 31 are blanked.
                                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                        }
                                    }
                                    else
                                    {
                                        // Read 2 at B00C failed. Only records 0 and 1 are decoded
                                        // and the other 30 are blanked.
                                        strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                    }
                                }
                                else
                                {
                                    // Read 1 at B006 failed. Only record 0 is decoded and records
                                    // 1 to 31 are blanked.
                                    strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                                }
                            }
                            else
                            {
                                // Reached when the first read, at B000, fails. No flag was set, so
                                // all 32 output entries are blanked, and strMsg receives the
                                // serial object's status text. The close below still runs, because
                                // it sits after the read chain inside the branch where Open
                                // succeeded.
                                strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                            }

                            //关闭串口
                            BaseData.GlobalClass.mdbs.Close();
                        }
                        else
                        {
                            // Open failed. No read is sent and Close is not called on this path.
                            // Every flag stays false, so all 32 entries are blanked. strMsg
                            // receives the status text the serial object holds after the failed
                            // Open.
                            strMsg = BaseData.GlobalClass.mdbs.modbusStatus;
                        }
                    }
                }
                else
                {
                    // This is the TCP counterpart of the serial lock and holds the shared TCP
                    // object from Open through Close. The two paths lock different objects, so a
                    // serial call and a TCP call can run at the same time.
                    lock (BaseData.GlobalClass.mdbsTcpIP)
                    {
                        // Open here takes only strIP and iPort. The port settings and the two
                        // timeout arguments are not used on this path.
                        if (BaseData.GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            // The TCP path issues the same 32 reads at the same addresses into the
                            // same buffers and sets the same flags. The decoding below therefore
                            // does not depend on which link was used.
                            if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "B000", 6, ref iData01))
                            {
                                state[0] = true;
                                // The TCP path mostly waits 10 ms between reads instead of 20 ms,
                                // so a full TCP pass sleeps 30 × 10 + 20 = 320 ms in total.
                                Thread.Sleep(10);

                                // Read 1 over TCP starts at B006, six registers after B000,
                                // matching the serial sequence.
                                if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "B006", 6, ref iData02))
                                {
                                    state[1] = true;
                                    Thread.Sleep(10);

                                    // Read 2 over TCP starts at B00C (0xB000 + 12).
                                    if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "B00C", 6, ref iData03))
                                    {
                                        state[2] = true;
                                        Thread.Sleep(10);

                                        // Read 3 over TCP starts at B012, which is 0xB000 + 18.
                                        if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "B012", 6, ref iData04))
                                        {
                                            state[3] = true;
                                            Thread.Sleep(10);

                                            // Read 4 over TCP starts at B018 (0xB000 + 24).
                                            if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "B018", 6, ref iData05))
                                            {
                                                state[4] = true;
                                                Thread.Sleep(10);

                                                // Read 5 over TCP starts at B01E, which is 0xB000 +
                                                // 30.
                                                if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "B01E", 6, ref iData06))
                                                {
                                                    state[5] = true;
                                                    Thread.Sleep(10);

                                                    // Read 6 over TCP starts at B024 (0xB000 + 36).
                                                    if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "B024", 6, ref iData07))
                                                    {
                                                        state[6] = true;
                                                        Thread.Sleep(10);

                                                        // Read 7 over TCP starts at B02A, which is 0xB000 +
                                                        // 42.
                                                        if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "B02A", 6, ref iData08))
                                                        {
                                                            state[7] = true;
                                                            Thread.Sleep(10);

                                                            // Read 8 over TCP starts at B030 (0xB000 + 48). Each
                                                            // TCP read passes the same strDeviceAddress as the
                                                            // serial path, so one device address serves both
                                                            // links.
                                                            if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "B030", 6, ref iData09))
                                                            {
                                                                state[8] = true;
                                                                Thread.Sleep(10);

                                                                // Read 9 over TCP starts at B036, which is 0xB000 +
                                                                // 54.
                                                                if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "B036", 6, ref iData10))
                                                                {
                                                                    state[9] = true;
                                                                    Thread.Sleep(10);

                                                                    // Read 10 over TCP starts at B03C (0xB000 + 60).
                                                                    if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "B03C", 6, ref iData11))
                                                                    {
                                                                        state[10] = true;
                                                                        Thread.Sleep(10);

                                                                        // Read 11 over TCP starts at B042, which is 0xB000 +
                                                                        // 66.
                                                                        if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "B042", 6, ref iData12))
                                                                        {
                                                                            state[11] = true;
                                                                            Thread.Sleep(10);

                                                                            // Read 12 over TCP starts at B048 (0xB000 + 72).
                                                                            if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "B048", 6, ref iData13))
                                                                            {
                                                                                state[12] = true;
                                                                                Thread.Sleep(10);

                                                                                // Read 13 over TCP starts at B04E, which is 0xB000 +
                                                                                // 78.
                                                                                if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "B04E", 6, ref iData14))
                                                                                {
                                                                                    state[13] = true;
                                                                                    Thread.Sleep(10);

                                                                                    // Read 14 over TCP starts at B054 (0xB000 + 84).
                                                                                    if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "B054", 6, ref iData15))
                                                                                    {
                                                                                        state[14] = true;
                                                                                        Thread.Sleep(10);

                                                                                        // Read 15 over TCP starts at B05A, which is 0xB000 +
                                                                                        // 90, and ends the first half.
                                                                                        if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "B05A", 6, ref iData16))
                                                                                        {
                                                                                            state[15] = true;
                                                                                            Thread.Sleep(10);

                                                                                            // Read 16 over TCP starts at B060 (0xB000 + 96).
                                                                                            if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "B060", 6, ref iData17))
                                                                                            {
                                                                                                state[16] = true;
                                                                                                Thread.Sleep(10);

                                                                                                // Read 17 over TCP starts at B066, which is 0xB000 +
                                                                                                // 102.
                                                                                                if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "B066", 6, ref iData18))
                                                                                                {
                                                                                                    state[17] = true;
                                                                                                    Thread.Sleep(10);

                                                                                                    // Read 18 over TCP starts at B06C (0xB000 + 108).
                                                                                                    if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "B06C", 6, ref iData19))
                                                                                                    {
                                                                                                        state[18] = true;
                                                                                                        Thread.Sleep(10);

                                                                                                        // Read 19 over TCP starts at B072, which is 0xB000 +
                                                                                                        // 114.
                                                                                                        if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "B072", 6, ref iData20))
                                                                                                        {
                                                                                                            state[19] = true;
                                                                                                            Thread.Sleep(10);

                                                                                                            // Read 20 over TCP starts at B078 (0xB000 + 120).
                                                                                                            if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "B078", 6, ref iData21))
                                                                                                            {
                                                                                                                state[20] = true;
                                                                                                                Thread.Sleep(10);

                                                                                                                // Read 21 over TCP starts at B07E, which is 0xB000 +
                                                                                                                // 126.
                                                                                                                if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "B07E", 6, ref iData22))
                                                                                                                {
                                                                                                                    state[21] = true;
                                                                                                                    Thread.Sleep(10);

                                                                                                                    // Read 22 over TCP starts at B084 (0xB000 + 132).
                                                                                                                    if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "B084", 6, ref iData23))
                                                                                                                    {
                                                                                                                        state[22] = true;
                                                                                                                        Thread.Sleep(10);

                                                                                                                        // Read 23 over TCP starts at B08A, which is 0xB000 +
                                                                                                                        // 138.
                                                                                                                        if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "B08A", 6, ref iData24))
                                                                                                                        {
                                                                                                                            state[23] = true;
                                                                                                                            Thread.Sleep(10);

                                                                                                                            // Read 24 over TCP starts at B090 (0xB000 + 144).
                                                                                                                            if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "B090", 6, ref iData25))
                                                                                                                            {
                                                                                                                                state[24] = true;
                                                                                                                                // The pause after read 24 is 20 ms, unlike the 10 ms
                                                                                                                                // used between the other TCP reads.
                                                                                                                                Thread.Sleep(20);

                                                                                                                                // Read 25 over TCP starts at B096, which is 0xB000 +
                                                                                                                                // 150.
                                                                                                                                if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "B096", 6, ref iData26))
                                                                                                                                {
                                                                                                                                    state[25] = true;
                                                                                                                                    Thread.Sleep(10);

                                                                                                                                    // Read 26 over TCP starts at B09C (0xB000 + 156).
                                                                                                                                    if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "B09C", 6, ref iData27))
                                                                                                                                    {
                                                                                                                                        state[26] = true;
                                                                                                                                        Thread.Sleep(10);

                                                                                                                                        // Read 27 over TCP starts at B0A2, which is 0xB000 +
                                                                                                                                        // 162.
                                                                                                                                        if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "B0A2", 6, ref iData28))
                                                                                                                                        {
                                                                                                                                            state[27] = true;
                                                                                                                                            Thread.Sleep(10);

                                                                                                                                            // Read 28 over TCP starts at B0A8 (0xB000 + 168).
                                                                                                                                            if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "B0A8", 6, ref iData29))
                                                                                                                                            {
                                                                                                                                                state[28] = true;
                                                                                                                                                Thread.Sleep(10);

                                                                                                                                                // Read 29 over TCP starts at B0AE, which is 0xB000 +
                                                                                                                                                // 174.
                                                                                                                                                if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "B0AE", 6, ref iData30))
                                                                                                                                                {
                                                                                                                                                    state[29] = true;
                                                                                                                                                    Thread.Sleep(10);

                                                                                                                                                    // Read 30 over TCP starts at B0B4 (0xB000 + 180).
                                                                                                                                                    if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "B0B4", 6, ref iData31))
                                                                                                                                                    {
                                                                                                                                                        state[30] = true;
                                                                                                                                                        Thread.Sleep(10);

                                                                                                                                                        // The final TCP read starts at B0BA (0xB000 + 186)
                                                                                                                                                        // and completes the 384 bytes.
                                                                                                                                                        if (BaseData.GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "B0BA", 6, ref iData32))
                                                                                                                                                        {
                                                                                                                                                            // All 32 flags are now true on the TCP path as well.
                                                                                                                                                            state[31] = true;

                                                                                                                                                            // This is the only place on the TCP path where
                                                                                                                                                            // returnValue becomes true.
                                                                                                                                                            returnValue = true;
                                                                                                                                                        }
                                                                                                                                                        else
                                                                                                                                                        {
                                                                                                                                                            // Only the last TCP read (B0BA) failed. Records 0 to
                                                                                                                                                            // 30 are decoded, record 31 is blanked, and false is
                                                                                                                                                            // returned. strMsg receives the TCP object's status
                                                                                                                                                            // text, not the serial one's.
                                                                                                                                                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                                                                                                                                        }
                                                                                                                                                    }
                                                                                                                                                    else
                                                                                                                                                    {
                                                                                                                                                        // TCP read 30 at B0B4 failed. Records 0 to 29 are
                                                                                                                                                        // decoded and records 30 and 31 are blanked.
                                                                                                                                                        strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                                                                                                                                    }
                                                                                                                                                }
                                                                                                                                                else
                                                                                                                                                {
                                                                                                                                                    // TCP read 29 at B0AE failed. Records 0 to 28 are
                                                                                                                                                    // decoded and records 29 to 31 are blanked.
                                                                                                                                                    strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                                                                                                                                }
                                                                                                                                            }
                                                                                                                                            else
                                                                                                                                            {
                                                                                                                                                // TCP read 28 at B0A8 failed. Records 0 to 27 are
                                                                                                                                                // decoded and the last four are blanked.
                                                                                                                                                strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                                                                                                                            }
                                                                                                                                        }
                                                                                                                                        else
                                                                                                                                        {
                                                                                                                                            // TCP read 27 at B0A2 failed. Records 0 to 26 are
                                                                                                                                            // decoded and records 27 to 31 are blanked.
                                                                                                                                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                                                                                                                        }
                                                                                                                                    }
                                                                                                                                    else
                                                                                                                                    {
                                                                                                                                        // TCP read 26 at B09C failed, so six records, 26 to
                                                                                                                                        // 31, are blanked.
                                                                                                                                        strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                                                                                                                    }
                                                                                                                                }
                                                                                                                                else
                                                                                                                                {
                                                                                                                                    // TCP read 25 at B096 failed. Records 0 to 24 are
                                                                                                                                    // decoded and records 25 to 31 are blanked.
                                                                                                                                    strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                                                                                                                }
                                                                                                                            }
                                                                                                                            else
                                                                                                                            {
                                                                                                                                // TCP read 24 at B090 failed. The first 24 records
                                                                                                                                // are decoded and the last 8 are blanked.
                                                                                                                                strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                                                                                                            }
                                                                                                                        }
                                                                                                                        else
                                                                                                                        {
                                                                                                                            // TCP read 23 at B08A failed. Records 0 to 22 are
                                                                                                                            // decoded and records 23 to 31 are blanked.
                                                                                                                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                                                                                                        }
                                                                                                                    }
                                                                                                                    else
                                                                                                                    {
                                                                                                                        // TCP read 22 at B084 failed, leaving 22 decoded
                                                                                                                        // records and 10 blanked ones.
                                                                                                                        strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                                                                                                    }
                                                                                                                }
                                                                                                                else
                                                                                                                {
                                                                                                                    // TCP read 21 at B07E failed. Records 0 to 20 are
                                                                                                                    // decoded and records 21 to 31 are blanked.
                                                                                                                    strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                                                                                                }
                                                                                                            }
                                                                                                            else
                                                                                                            {
                                                                                                                // TCP read 20 at B078 failed. Records 0 to 19 are
                                                                                                                // decoded and 12 are blanked.
                                                                                                                strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                                                                                            }
                                                                                                        }
                                                                                                        else
                                                                                                        {
                                                                                                            // TCP read 19 at B072 failed. Records 0 to 18 are
                                                                                                            // decoded and records 19 to 31 are blanked.
                                                                                                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                                                                                        }
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        // TCP read 18 at B06C failed, so 18 records are
                                                                                                        // decoded and 14 are blanked.
                                                                                                        strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                                                                                    }
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    // TCP read 17 at B066 failed. Records 0 to 16 are
                                                                                                    // decoded and records 17 to 31 are blanked.
                                                                                                    strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                                                                                }
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                // TCP read 16 at B060 failed. Records 0 to 15 are
                                                                                                // decoded and 16 to 31 are blanked.
                                                                                                strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                                                                            }
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            // TCP read 15 at B05A failed. Records 0 to 14 are
                                                                                            // decoded and records 15 to 31 are blanked.
                                                                                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                                                                        }
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        // TCP read 14 at B054 failed, leaving 14 decoded
                                                                                        // records and 18 blanked ones.
                                                                                        strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    // TCP read 13 at B04E failed. Records 0 to 12 are
                                                                                    // decoded and records 13 to 31 are blanked.
                                                                                    strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                // TCP read 12 at B048 failed. Records 0 to 11 are
                                                                                // decoded and the last 20 are blanked.
                                                                                strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            // TCP read 11 at B042 failed. Records 0 to 10 are
                                                                            // decoded and records 11 to 31 are blanked.
                                                                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        // TCP read 10 at B03C failed, so 10 records are
                                                                        // decoded and 22 are blanked.
                                                                        strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // TCP read 9 at B036 failed. Records 0 to 8 are
                                                                    // decoded and records 9 to 31 are blanked.
                                                                    strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // TCP read 8 at B030 failed. Records 0 to 7 are
                                                                // decoded and 24 are blanked.
                                                                strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // TCP read 7 at B02A failed. Records 0 to 6 are
                                                            // decoded and records 7 to 31 are blanked.
                                                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // TCP read 6 at B024 failed, leaving six decoded
                                                        // records and 26 blanked ones.
                                                        strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                                    }
                                                }
                                                else
                                                {
                                                    // TCP read 5 at B01E failed. Records 0 to 4 are
                                                    // decoded and records 5 to 31 are blanked.
                                                    strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                                }
                                            }
                                            else
                                            {
                                                // TCP read 4 at B018 failed. Records 0 to 3 are
                                                // decoded and the last 28 are blanked.
                                                strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                            }
                                        }
                                        else
                                        {
                                            // TCP read 3 at B012 failed. Records 0 to 2 are
                                            // decoded and records 3 to 31 are blanked.
                                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                        }
                                    }
                                    else
                                    {
                                        // TCP read 2 at B00C failed. Only records 0 and 1 are
                                        // decoded.
                                        strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                    }
                                }
                                else
                                {
                                    // TCP read 1 at B006 failed. Only record 0 is decoded and
                                    // records 1 to 31 are blanked.
                                    strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                                }
                            }
                            else
                            {
                                // The first TCP read, at B000, failed. No flag was set, so all 32
                                // entries are blanked. The close below still runs, because it sits
                                // inside the branch where Open succeeded.
                                strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                            }

                            // This close runs no matter which read ended the chain, since it
                            // follows the whole nest of ifs. It runs only when Open succeeded and
                            // no read threw an exception.
                            BaseData.GlobalClass.mdbsTcpIP.Close();
                        }
                        else
                        {
                            // The TCP Open failed. No read is sent and Close is not called. All
                            // entries are blanked, and strMsg receives the TCP object's status
                            // after the failed Open.
                            strMsg = BaseData.GlobalClass.mdbsTcpIP.modbusStatus;
                        }
                    }
                }

                // arrByte gathers the 32 buffers into one indexed array so the decode loop can use
                // i. It is filled after the reads on purpose: any array that SendFc03 assigned
                // through a ref argument is picked up here, whereas filling it before the reads
                // would keep the earlier arrays.
                byte[][] arrByte = new byte[32][];
                // Index k holds record k's buffer, so arrByte[k] and state[k] both describe the
                // block read at 0xB000 + 6 × k.
                arrByte[0] = iData01;
                arrByte[1] = iData02;
                arrByte[2] = iData03;
                arrByte[3] = iData04;
                arrByte[4] = iData05;
                arrByte[5] = iData06;
                arrByte[6] = iData07;
                arrByte[7] = iData08;
                arrByte[8] = iData09;
                arrByte[9] = iData10;
                arrByte[10] = iData11;
                arrByte[11] = iData12;
                arrByte[12] = iData13;
                arrByte[13] = iData14;
                arrByte[14] = iData15;
                // Index 15 holds iData16, the block at B05A. Each buffer variable name is one more
                // than its index.
                arrByte[15] = iData16;
                arrByte[16] = iData17;
                arrByte[17] = iData18;
                arrByte[18] = iData19;
                arrByte[19] = iData20;
                arrByte[20] = iData21;
                arrByte[21] = iData22;
                arrByte[22] = iData23;
                arrByte[23] = iData24;
                arrByte[24] = iData25;
                arrByte[25] = iData26;
                arrByte[26] = iData27;
                arrByte[27] = iData28;
                arrByte[28] = iData29;
                arrByte[29] = iData30;
                arrByte[30] = iData31;
                // Index 31 holds iData32, the last block at B0BA. Every slot from 0 to 31 is
                // filled, so the loop below never meets a null entry.
                arrByte[31] = iData32;

                // Decoding runs whether the reads succeeded or not. Each of the 32 entries in
                // clsTorterix100 is overwritten on every call, so nothing from an earlier call
                // survives. Because state is a prefix, a failure at record k leaves entries 0 to
                // k-1 filled from the meter and entries k to 31 blanked. The loop bound of 32 must
                // match the sizes of state, arrByte and the arrays in clsTorterix100.
                for (int i = 0; i < 32; i++)
                {
                    // Bytes 0 to 5 print as year, month, day, hour, minute and second, and the
                    // UInt16 at offset 6 prints as the fraction. In the format "2000" the leading
                    // 2 is a literal and the three zeros are digit places, so byte 23 gives 2023
                    // and byte 5 gives 2005. The format "00" pads to two digits and "000" to
                    // three. For example, bytes 23, 7, 4, 9, 5, 30 with 45 at offset 6 give
                    // 2023-07-04 09:05:30.045. A fraction of 1000 or more prints four digits.
                    if (state[i])
                    {
                        // 时间
                        clsTorterix100.MoreLimited_Time[i] = arrByte[i][0].ToString("2000") + "-" + arrByte[i][1].ToString("00") + "-" + arrByte[i][2].ToString("00")
                                                        + " " + arrByte[i][3].ToString("00") + ":" + arrByte[i][4].ToString("00") + ":" + arrByte[i][5].ToString("00") + "." + BaseData.BaseData.ByteToUInt16(arrByte[i], 6).ToString("000");

                        // 数值
                        clsTorterix100.MoreLimited_Value[i, 0] = arrByte[i][8];
                        // Bytes 8 and 9 are copied one each into columns 0 and 1, so each holds a
                        // value from 0 to 255. Column 2 takes the two-byte value that begins at
                        // offset 10.
                        clsTorterix100.MoreLimited_Value[i, 1] = arrByte[i][9];
                        // Offset 10 and the byte after it are the last two of the 12 bytes. The
                        // six date bytes, the two-byte fraction at offset 6, bytes 8 and 9 and
                        // this field together use all 12 bytes of a record.
                        clsTorterix100.MoreLimited_Value[i, 2] = BaseData.BaseData.ByteToUInt16(arrByte[i], 10);
                    }
                    else
                    {
                        // An empty time text marks a record that was not read. A record read as
                        // twelve zero bytes still prints as 2000-00-00 00:00:00.000, so the time
                        // text, not the zeroed values, is what separates the two cases.
                        clsTorterix100.MoreLimited_Time[i] = "";
                        // All three value columns are cleared, matching the three columns that a
                        // decoded record writes.
                        for (int j = 0; j < 3; j++)
                        {
                            clsTorterix100.MoreLimited_Value[i, j] = 0;
                        }
                    }
                }

                // returnValue is true only when read 31 at B0BA succeeded, and that read runs only
                // after Open and all 31 earlier reads succeeded on the same link.
                return returnValue;
            }
            catch (Exception ex)
            {
                // Exceptions from the connection objects, or from writing into clsTorterix100 (a null
                // instance, arrays shorter than 32 rows or narrower than three columns), go on to
                // the caller. In that case no value is returned and strMsg may be left unset.
                throw ex;
            }
        }
    }
}
