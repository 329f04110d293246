/*
 * Reads up to five consecutive blocks of holding registers from one meter over either a serial or
 * a TCP Modbus link, and unpacks them into the energy and demand arrays of the
 * ClsTorterix200300PD19MFM object passed in. Whether strIP is empty picks the link. That link's
 * shared GlobalClass connection is locked, opened, read and closed within the one call. The 0x200
 * and 0x278 blocks are requested for every area setting, while the three further blocks are
 * requested only when VersionArea equals "th" ignoring case; the same test later picks float
 * decoding over unsigned-integer decoding. The outcome is all-or-nothing: any failed open or read
 * leaves bBack false and zeroes every output array this method writes, instead of decoding partial
 * data.
 */
using System;
using BaseData;
using MeterDataStructure;
namespace MeterRW { 
    public partial class Torterix200300PD19MFM
    {
         /// <summary>
         /// Returns true only when every block required by the area setting was read and decoded
         /// into clsTorterix200300PD19MFM; the caller must then read results from that object, not
         /// from the return value. strDeviceAddress is passed unchanged to each SendFc03 call. When
         /// strIP is non-empty, portName, baudRate, databits, parity, stopBits and both timeouts
         /// are never used. Preconditions follow from the indexing below: the ten per-month arrays
         /// need at least 12 elements, arrEpq_minus_12 at least [12,2,5] and arrEpq_minus_All at
         /// least [2,5]. A null VersionArea throws NullReferenceException when ToLower is called.
         /// </summary>
         public static bool GetSecondValue6(string strIP, int iPort, string portName, int baudRate, int databits, string parity, string stopBits, int iWriteTimeOut, int iReadTimeOut, string strDeviceAddress, MeterDataStructure.ClsTorterix200300PD19MFM clsTorterix200300PD19MFM, ref string strMsg)
        {
            // Single success flag for the whole call. It is set true only in the innermost branch
            // of a successful read chain, and it alone decides between decoding the buffers and
            // zeroing the outputs. Because it starts false, a failed Open, which assigns nothing,
            // still routes to the zeroing branch.
            bool bBack = false;
            // Everything, including opening the link, the reads, the ToLower calls and all
            // decoding, runs inside this try. Any exception therefore reaches the catch at the end
            // and goes back to the caller. The zeroing branch is skipped in that case, so an
            // exception in the middle of decoding can leave the object holding a mix of new and
            // earlier values.
            try
            {
                // 240 bytes is 120 registers of two bytes each, which matches the count of 120
                // passed with the "200" request. The buffer holds 60 four-byte values, and the
                // decode loop below turns them into slots 0 to 5 of the per-month arrays. It is
                // passed by ref, so the decode loop reads bRe.Length at run time rather than using
                // a fixed 240.
                byte[] bRe = new byte[240];
                // Same size as bRe, for the second 120-register block starting at "278". Its 60
                // values fill slots 6 to 11 of the same per-month arrays, so the two blocks
                // together cover all 12 slots that the failure branch clears.
                byte[] bDemandAll = new byte[240];
                // Filled from the "2F0" block only on the "th" path. Its 60 values become
                // arrEpq_minus_12[0..5, *, *]. On any other area value the buffer is never sent to
                // the meter and keeps the zero bytes it got at allocation.
                byte[] bDemandMinus = new byte[240];
                // Filled from the "368" block only on the "th" path. It has the same 60-value
                // layout as bDemandMinus, but is written into the upper half of the first
                // dimension, arrEpq_minus_12[6..11, *, *].
                byte[] bDemandReverse = new byte[240];
                // Only 40 bytes, matching the 20-register request at "3E0": 20 registers times 2
                // bytes gives 10 four-byte values. These fill arrEpq_minus_All[2,5] exactly, at 2
                // times 5 = 10 values.
                byte[] bDemandAllMinus = new byte[40];

                // A null or empty strIP selects the serial link. A string of spaces is neither
                // null nor empty to IsNullOrEmpty, so it takes the TCP branch and is handed to
                // mdbsTcpIP.Open as an address.
                if (string.IsNullOrEmpty(strIP))
                {
                    // Locking the shared serial connection object makes other threads in this
                    // process that lock the same object wait. This way the Open, read chain and
                    // Close below cannot interleave with another request on the same port. The
                    // lock is held across up to five requests, so a slow or silent meter delays
                    // every other caller for that whole time.
                    lock (GlobalClass.mdbs)
                    {
                        // When Open returns false, nothing else in this branch runs: no read is
                        // attempted, Close is not called, strMsg keeps whatever value the caller
                        // passed in, and bBack stays false, so the outputs are zeroed further
                        // down.
                        if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
                        {
                            //read 200H
                            if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "200", 120, ref bRe))
                            {
                                // The second block is requested only after the first succeeded;
                                // the nesting means the first failing request stops every later
                                // one. Reading the start addresses as hex, as the 200H remark
                                // above suggests, each block begins where the previous
                                // 120-register block ends: 0x200 + 120 (0x78) = 0x278.
                                if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "278", 120, ref bDemandAll))
                                {
                                    // The area test sits between the common reads and the
                                    // area-only reads, so a non-"th" meter receives only two
                                    // requests. ToLower makes "TH", "Th" and "th" all match. A
                                    // null VersionArea throws here, after two reads have already
                                    // gone out and without the port being closed.
                                    switch (clsTorterix200300PD19MFM.VersionArea.ToLower())
                                    {
                                        case "th":      //泰国
                                            // Third block: 0x278 + 0x78 = 0x2F0, continuing the
                                            // run of contiguous 120-register blocks into
                                            // bDemandMinus.
                                            if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "2F0", 120, ref bDemandMinus))
                                            {
                                                // Fourth block: 0x2F0 + 0x78 = 0x368, again 120
                                                // registers, into bDemandReverse. This request is
                                                // sent only if the 0x2F0 read succeeded.
                                                if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "368", 120, ref bDemandReverse))
                                                {
                                                    // Fifth block: 0x368 + 0x78 = 0x3E0, but only 20
                                                    // registers long. That is why bDemandAllMinus is 40
                                                    // bytes rather than 240.
                                                    if (GlobalClass.mdbs.SendFc03(strDeviceAddress, "3E0", 20, ref bDemandAllMinus))
                                                    {
                                                        // On the serial "th" path this is the only place
                                                        // that sets success, so all five requests must
                                                        // return true before any value is decoded.
                                                        bBack = true;
                                                    }
                                                    else
                                                    {
                                                        // strMsg takes the connection's status text from the
                                                        // 0x3E0 request that just failed. The four blocks
                                                        // already read stay in their local buffers and are
                                                        // never decoded, because bBack remains false.
                                                        strMsg = GlobalClass.mdbs.modbusStatus;
                                                    }
                                                }
                                                else
                                                {
                                                    // Because later requests are not sent after a
                                                    // failure, strMsg always describes the first request
                                                    // that failed, here the 0x368 block.
                                                    strMsg = GlobalClass.mdbs.modbusStatus;
                                                }
                                            }
                                            else
                                            {
                                                // Failure of the 0x2F0 block; neither the 0x368 nor
                                                // the 0x3E0 request goes out.
                                                strMsg = GlobalClass.mdbs.modbusStatus;
                                            }

                                            break;
                                        // Every area value other than "th", including an empty
                                        // string, lands here. The two common blocks are enough for
                                        // success, and bDemandMinus, bDemandReverse and
                                        // bDemandAllMinus are never requested.
                                        default:
                                            bBack = true;

                                            break;

                                    }
                                }
                                else
                                {
                                    // The 0x278 read failed after 0x200 succeeded. The data
                                    // already in bRe is discarded, since the outputs are zeroed
                                    // rather than partly decoded.
                                    strMsg = GlobalClass.mdbs.modbusStatus;
                                }



                            }
                            else
                            {
                                // The very first request failed, so strMsg holds the status from
                                // the 0x200 read and no area check is made on this path.
                                strMsg = GlobalClass.mdbs.modbusStatus;
                            }

                            // Close runs after the read chain whether it succeeded or failed, but
                            // only when Open returned true. It is still inside the lock, so the
                            // next thread waiting on the port finds it closed and opens it afresh.
                            GlobalClass.mdbs.Close();

                        }
                    }


                }
                else
                {
                    // The TCP path locks a different object from the serial path. A serial request
                    // and a TCP request can therefore run at the same time, while two TCP requests
                    // in this process are serialised.
                    lock (GlobalClass.mdbsTcpIP)
                    {
                        // Only the address and port reach Open on this link. The read and write
                        // timeouts passed to this method are not given to it, and neither are the
                        // serial settings.
                        if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
                        {
                            //read 200H
                            if (GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "200", 120, ref bRe))
                            {
                                // Same start addresses, register counts and buffers as the serial
                                // chain. That lets the decode step below run without knowing which
                                // link filled the buffers.
                                if (GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "278", 120, ref bDemandAll))
                                {


                                    // The area value is tested again here, and once more before
                                    // decoding. A non-null VersionArea is needed on both the read
                                    // side and the decode side for the call to get past this
                                    // point.
                                    switch (clsTorterix200300PD19MFM.VersionArea.ToLower())
                                    {
                                        case "th":          //泰国
                                            // TCP read of the 0x2F0 block into bDemandMinus,
                                            // reached only for the "th" setting after both common
                                            // blocks succeeded.
                                            if (GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "2F0", 120, ref bDemandMinus))
                                            {
                                                // TCP read of the 0x368 block into bDemandReverse.
                                                if (GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "368", 120, ref bDemandReverse))
                                                {
                                                    // TCP read of the 20-register 0x3E0 block into the
                                                    // 40-byte bDemandAllMinus.
                                                    if (GlobalClass.mdbsTcpIP.SendFc03(strDeviceAddress, "3E0", 20, ref bDemandAllMinus))
                                                    {
                                                        // The only place that sets success for a "th" meter
                                                        // reached over TCP.
                                                        bBack = true;
                                                    }
                                                    else
                                                    {
                                                        // The status text comes from mdbsTcpIP, not mdbs, so
                                                        // the message always reflects the link that was
                                                        // actually used.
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

                                            break;
                                        default:
                                            // A TCP meter with any non-"th" area succeeds after
                                            // the two common blocks, the same as on the serial
                                            // path.
                                            bBack = true;

                                            break;

                                    }
                                }
                                else
                                {
                                    // The 0x278 read failed on TCP; bRe keeps its data but is not
                                    // decoded.
                                    strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                                }




                            }
                            else
                            {
                                // The first TCP request failed; no further request is sent.
                                strMsg = GlobalClass.mdbsTcpIP.modbusStatus;
                            }
                            // The TCP connection is closed inside its lock after every chain that
                            // followed a successful Open. A failed Open skips this Close as well.
                            GlobalClass.mdbsTcpIP.Close();
                        }
                    }

                }


                // Decoding happens only when every required request succeeded. Otherwise the else
                // branch zeroes the outputs, so the object never keeps values from an earlier
                // successful call next to a failure result.
                if (bBack)
                {
                    // Same case-insensitive test as on the read side. It has to agree with that
                    // test, because the "th" case decodes from all five buffers, and those were
                    // only filled when this same test matched during the reads.
                    switch (clsTorterix200300PD19MFM.VersionArea.ToLower())
                    {
                        case "th":          //泰国

                            // Walks bRe in 4-byte steps, i = 0, 4, ..., 236 (0xEC): 60 iterations,
                            // each matched by exactly one case below. If the buffer were longer,
                            // offsets past 0xEC would match no case and be ignored.
                            for (int i = 0; i < bRe.Length; i += 4)
                            {
                                // The cases follow one rule. Each 40-byte (0x28) group holds ten
                                // values: the first five go to arrAllMonthAll, Tine, Peak, Flat
                                // and Low, and the next five to the arrNoneMonth arrays in the
                                // same order, at array index i / 40. Example: i = 0x5C = 92 gives
                                // 92 / 40 = 2, with remainder 12, which is the fourth value, so
                                // arrAllMonthFlat[2].
                                switch (i)
                                {
                                    case 0x0:
                                        // The "th" decode reads each group of four bytes as a
                                        // float through ByteToFloatInverse. The default case below
                                        // reads the same offsets as unsigned integers.
                                        clsTorterix200300PD19MFM.arrAllMonthAll[0] = BaseData.BaseData.ByteToFloatInverse(bRe, i);//总费率正向有功总电能
                                        break;
                                    case 0x4:
                                        clsTorterix200300PD19MFM.arrAllMonthTine[0] = BaseData.BaseData.ByteToFloatInverse(bRe, i);//总费率正向有功尖电能
                                        break;
                                    case 0x8:                                                                //总费率正向有功峰电能
                                        clsTorterix200300PD19MFM.arrAllMonthPeak[0] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    case 0xC:                                                                //总费率正向有功平电能
                                        clsTorterix200300PD19MFM.arrAllMonthFlat[0] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    case 0x10:                                                               //总费率正向有功谷电能
                                        clsTorterix200300PD19MFM.arrAllMonthLow[0] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;

                                    // 0x14 = 20 is the sixth value of group 0, so this is where
                                    // writes switch from the arrAllMonth arrays to the
                                    // arrNoneMonth arrays at index 0.
                                    case 0x14:                                                                //尖峰平谷费率正向有功总电能
                                        clsTorterix200300PD19MFM.arrNoneMonthAll[0] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    case 0x18:                                                               //尖峰平谷费率正向有功尖电能
                                        clsTorterix200300PD19MFM.arrNoneMonthTine[0] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    case 0x1C:                                                              //尖峰平谷费率正向有功峰电能
                                        clsTorterix200300PD19MFM.arrNoneMonthPeak[0] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    case 0x20:                                                             //尖峰平谷费率正向有功平电能
                                        clsTorterix200300PD19MFM.arrNoneMonthFlat[0] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    case 0x24:                                                              //尖峰平谷费率正向有功谷电能
                                        clsTorterix200300PD19MFM.arrNoneMonthLow[0] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    // 0x28 = 40 starts group 1, so the index moves to 1 and the
                                    // five-plus-five pattern starts over.
                                    case 0x28:
                                        clsTorterix200300PD19MFM.arrAllMonthAll[1] = BaseData.BaseData.ByteToFloatInverse(bRe, i);//总费率正向无功总电能
                                        break;
                                    case 0x2C:
                                        clsTorterix200300PD19MFM.arrAllMonthTine[1] = BaseData.BaseData.ByteToFloatInverse(bRe, i);//总费率正向无功尖电能
                                        break;
                                    case 0x30:                                                                 //总费率正向无功峰电能
                                        clsTorterix200300PD19MFM.arrAllMonthPeak[1] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    case 0x34:                                                                 //总费率正向无功平电能
                                        clsTorterix200300PD19MFM.arrAllMonthFlat[1] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    case 0x38:                                                                  //总费率正向无功谷电能
                                        clsTorterix200300PD19MFM.arrAllMonthLow[1] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;

                                    case 0x3C:                                                                 //尖峰平谷费率正向无功总电能
                                        clsTorterix200300PD19MFM.arrNoneMonthAll[1] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    case 0x40:                                                                //尖峰平谷费率正向无功尖电能
                                        clsTorterix200300PD19MFM.arrNoneMonthTine[1] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    case 0x44:                                                               //尖峰平谷费率正向无功峰电能
                                        clsTorterix200300PD19MFM.arrNoneMonthPeak[1] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    case 0x48:                                                            //尖峰平谷费率正向无功平电能
                                        clsTorterix200300PD19MFM.arrNoneMonthFlat[1] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    case 0x4C:                                                            //尖峰平谷费率正向无功谷电能
                                        clsTorterix200300PD19MFM.arrNoneMonthLow[1] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    // 0x50 = 80 gives 80 / 40 = 2, the first value of group 2, so
                                    // index 2.
                                    case 0x50:
                                        clsTorterix200300PD19MFM.arrAllMonthAll[2] = BaseData.BaseData.ByteToFloatInverse(bRe, i);//总费率正向最大需量值
                                        break;
                                    case 0x54:
                                        clsTorterix200300PD19MFM.arrAllMonthTine[2] = BaseData.BaseData.ByteToFloatInverse(bRe, i);//总费率正向尖最大需量值
                                        break;
                                    case 0x58:                                                                 //总费率正向峰最大需量值
                                        clsTorterix200300PD19MFM.arrAllMonthPeak[2] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    case 0x5C:                                                                 //总费率正向平最大需量值
                                        clsTorterix200300PD19MFM.arrAllMonthFlat[2] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    case 0x60:                                                                  //总费率正向谷最大需量值
                                        clsTorterix200300PD19MFM.arrAllMonthLow[2] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    case 0x64:                                                                 //尖峰平谷费率正向总最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthAll[2] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    case 0x68:                                                                //尖峰平谷费率正向尖最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthTine[2] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    case 0x6C:                                                               //尖峰平谷费率正向峰最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthPeak[2] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    case 0x70:                                                            //尖峰平谷费率正向平最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthFlat[2] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    case 0x74:                                                            //尖峰平谷费率正向谷最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthLow[2] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    // 0x78 = 120 gives group 3, so index 3. It is the first value
                                    // of the second half of the buffer.
                                    case 0x78:
                                        clsTorterix200300PD19MFM.arrAllMonthAll[3] = BaseData.BaseData.ByteToFloatInverse(bRe, i);//总费率反向有功总电能
                                        break;
                                    case 0x7C:
                                        clsTorterix200300PD19MFM.arrAllMonthTine[3] = BaseData.BaseData.ByteToFloatInverse(bRe, i);//总费率反向有功尖电能
                                        break;
                                    case 0x80:                                                                 //总费率反向有功峰电能
                                        clsTorterix200300PD19MFM.arrAllMonthPeak[3] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    case 0x84:                                                                 //总费率反向有功平电能
                                        clsTorterix200300PD19MFM.arrAllMonthFlat[3] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    case 0x88:                                                                 //总费率反向有功谷电能
                                        clsTorterix200300PD19MFM.arrAllMonthLow[3] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;

                                    // 0x8c is the same value as 0x8C, since hex digit case does
                                    // not matter in C#. 140 / 40 = 3 with remainder 20, the sixth
                                    // value, so arrNoneMonthAll[3].
                                    case 0x8c:                                                                //尖峰平谷费率反向有功总电能
                                        clsTorterix200300PD19MFM.arrNoneMonthAll[3] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    case 0x90:                                                               //尖峰平谷费率反向有功尖电能
                                        clsTorterix200300PD19MFM.arrNoneMonthTine[3] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    case 0x94:                                                              //尖峰平谷费率反向有功峰电能
                                        clsTorterix200300PD19MFM.arrNoneMonthPeak[3] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    case 0x98:                                                            //尖峰平谷费率反向有功平电能
                                        clsTorterix200300PD19MFM.arrNoneMonthFlat[3] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    case 0x9c:                                                            //尖峰平谷费率反向有功谷电能
                                        clsTorterix200300PD19MFM.arrNoneMonthLow[3] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    // 0xA0 = 160 gives group 4, index 4.
                                    case 0xA0:
                                        clsTorterix200300PD19MFM.arrAllMonthAll[4] = BaseData.BaseData.ByteToFloatInverse(bRe, i);//总费率反向无功总电能
                                        break;
                                    case 0xA4:
                                        clsTorterix200300PD19MFM.arrAllMonthTine[4] = BaseData.BaseData.ByteToFloatInverse(bRe, i);//总费率反向无功尖电能
                                        break;
                                    case 0xA8:                                                                //总费率反向无功峰电能
                                        clsTorterix200300PD19MFM.arrAllMonthPeak[4] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    case 0xAC:                                                                //总费率反向无功平电能
                                        clsTorterix200300PD19MFM.arrAllMonthFlat[4] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    case 0xB0:                                                                //总费率反向无功谷电能
                                        clsTorterix200300PD19MFM.arrAllMonthLow[4] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;

                                    case 0xB4:                                                               //尖峰平谷费率反向无功总电能
                                        clsTorterix200300PD19MFM.arrNoneMonthAll[4] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    case 0xB8:                                                              //尖峰平谷费率反向无功尖电能
                                        clsTorterix200300PD19MFM.arrNoneMonthTine[4] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    case 0xBC:                                                             //尖峰平谷费率反向无功峰电能
                                        clsTorterix200300PD19MFM.arrNoneMonthPeak[4] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    case 0xC0:                                                             //尖峰平谷费率反向无功平电能
                                        clsTorterix200300PD19MFM.arrNoneMonthFlat[4] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    case 0xC4:                                                              //尖峰平谷费率反向无功谷电能
                                        clsTorterix200300PD19MFM.arrNoneMonthLow[4] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    // 0xC8 = 200 gives group 5, index 5. This is the last group of
                                    // bRe.
                                    case 0xC8:
                                        clsTorterix200300PD19MFM.arrAllMonthAll[5] = BaseData.BaseData.ByteToFloatInverse(bRe, i);//总费率反向最大需量值
                                        break;
                                    case 0xCC:
                                        clsTorterix200300PD19MFM.arrAllMonthTine[5] = BaseData.BaseData.ByteToFloatInverse(bRe, i);//总费率反向尖最大需量值
                                        break;
                                    case 0xD0:                                                                 //总费率反向峰最大需量值
                                        clsTorterix200300PD19MFM.arrAllMonthPeak[5] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    case 0xD4:                                                                 //总费率反向平最大需量值
                                        clsTorterix200300PD19MFM.arrAllMonthFlat[5] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    case 0xD8:                                                                  //总费率反向谷最大需量值
                                        clsTorterix200300PD19MFM.arrAllMonthLow[5] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;

                                    case 0xDC:                                                                 //尖峰平谷费率反向总最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthAll[5] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    case 0xE0:                                                                //尖峰平谷费率反向尖最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthTine[5] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    case 0xE4:                                                               //尖峰平谷费率反向峰最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthPeak[5] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    case 0xE8:                                                            //尖峰平谷费率反向平最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthFlat[5] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                    // 0xEC = 236 covers bytes 236 to 239, the final four bytes of
                                    // the 240-byte block, so all of bRe is consumed.
                                    case 0xEC:                                                            //尖峰平谷费率反向谷最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthLow[5] = BaseData.BaseData.ByteToFloatInverse(bRe, i);
                                        break;
                                }

                            }

                            // Same offsets and the same five-plus-five rule as bRe, but every
                            // index is shifted up by 6. Offset i here lands at index i / 40 + 6,
                            // which fills slots 6 to 11.
                            for (int i = 0; i < bDemandAll.Length; i += 4)
                            {
                                switch (i)
                                {
                                    case 0x0:
                                        // Offset 0 of the second block goes to index 6, just after
                                        // the five indices bRe filled.
                                        clsTorterix200300PD19MFM.arrAllMonthAll[6] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);//A相总费率正向有功总电能
                                        break;
                                    case 0x4:
                                        clsTorterix200300PD19MFM.arrAllMonthTine[6] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);//A相总费率正向有功尖电能
                                        break;
                                    case 0x8:                                                                    //A相总费率正向有功峰电能
                                        clsTorterix200300PD19MFM.arrAllMonthPeak[6] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0xC:                                                                    //A相总费率正向有功平电能
                                        clsTorterix200300PD19MFM.arrAllMonthFlat[6] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0x10:                                                                   //A相总费率正向有功谷电能
                                        clsTorterix200300PD19MFM.arrAllMonthLow[6] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;

                                    case 0x14:                                                                   //A相尖峰平谷费率正向有功总电能
                                        clsTorterix200300PD19MFM.arrNoneMonthAll[6] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0x18:                                                                  //A相尖峰平谷费率正向有功尖电能
                                        clsTorterix200300PD19MFM.arrNoneMonthTine[6] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0x1C:                                                                 //A相尖峰平谷费率正向有功峰电能
                                        clsTorterix200300PD19MFM.arrNoneMonthPeak[6] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0x20:                                                                //A相尖峰平谷费率正向有功平电能
                                        clsTorterix200300PD19MFM.arrNoneMonthFlat[6] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0x24:                                                                //A相尖峰平谷费率正向有功谷电能
                                        clsTorterix200300PD19MFM.arrNoneMonthLow[6] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0x28:
                                        clsTorterix200300PD19MFM.arrAllMonthAll[7] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);//A相总费率正向无功总电能
                                        break;
                                    case 0x2C:
                                        clsTorterix200300PD19MFM.arrAllMonthTine[7] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);//A相总费率正向无功尖电能
                                        break;
                                    case 0x30:                                                                 //A相总费率正向无功峰电能
                                        clsTorterix200300PD19MFM.arrAllMonthPeak[7] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0x34:                                                                 //A相总费率正向无功平电能
                                        clsTorterix200300PD19MFM.arrAllMonthFlat[7] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0x38:                                                                  //A相总费率正向无功谷电能
                                        clsTorterix200300PD19MFM.arrAllMonthLow[7] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;

                                    case 0x3C:                                                                  //A相尖峰平谷费率正向无功总电能
                                        clsTorterix200300PD19MFM.arrNoneMonthAll[7] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0x40:                                                                  //A相尖峰平谷费率正向无功尖电能
                                        clsTorterix200300PD19MFM.arrNoneMonthTine[7] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0x44:                                                                  //A相尖峰平谷费率正向无功峰电能
                                        clsTorterix200300PD19MFM.arrNoneMonthPeak[7] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0x48:                                                                  //A相尖峰平谷费率正向无功平电能
                                        clsTorterix200300PD19MFM.arrNoneMonthFlat[7] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0x4C:                                                                  //A相尖峰平谷费率正向无功谷电能
                                        clsTorterix200300PD19MFM.arrNoneMonthLow[7] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0x50:
                                        clsTorterix200300PD19MFM.arrAllMonthAll[8] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);//A相总费率正向最大需量值
                                        break;
                                    case 0x54:
                                        clsTorterix200300PD19MFM.arrAllMonthTine[8] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);//A相总费率正向尖最大需量值
                                        break;
                                    case 0x58:                                                                 //A相总费率正向峰最大需量值
                                        clsTorterix200300PD19MFM.arrAllMonthPeak[8] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0x5C:                                                                 //A相总费率正向平最大需量值
                                        clsTorterix200300PD19MFM.arrAllMonthFlat[8] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0x60:                                                                  //A相总费率正向谷最大需量值
                                        clsTorterix200300PD19MFM.arrAllMonthLow[8] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0x64:                                                                 //A相尖峰平谷费率正向总最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthAll[8] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0x68:                                                              //A相尖峰平谷费率正向尖最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthTine[8] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0x6C:                                                               //A相尖峰平谷费率正向峰最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthPeak[8] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0x70:                                                              //A相尖峰平谷费率正向平最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthFlat[8] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0x74:                                                              //A相尖峰平谷费率正向谷最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthLow[8] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    // 0x78 = 120 gives group 3, plus 6, which is index 9.
                                    case 0x78:
                                        clsTorterix200300PD19MFM.arrAllMonthAll[9] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);//总费率反向有功总电能
                                        break;
                                    case 0x7C:
                                        clsTorterix200300PD19MFM.arrAllMonthTine[9] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);//总费率反向有功尖电能
                                        break;
                                    case 0x80:                                                                 //总费率反向有功峰电能
                                        clsTorterix200300PD19MFM.arrAllMonthPeak[9] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0x84:                                                                 //总费率反向有功平电能
                                        clsTorterix200300PD19MFM.arrAllMonthFlat[9] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0x88:                                                                 //总费率反向有功谷电能
                                        clsTorterix200300PD19MFM.arrAllMonthLow[9] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;

                                    // 0x8c = 140 gives group 3 with remainder 20, plus 6, which is
                                    // arrNoneMonthAll[9].
                                    case 0x8c:                                                                //A相尖峰平谷费率反向有功总电能
                                        clsTorterix200300PD19MFM.arrNoneMonthAll[9] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0x90:                                                               //A相尖峰平谷费率反向有功尖电能
                                        clsTorterix200300PD19MFM.arrNoneMonthTine[9] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0x94:                                                              //A相尖峰平谷费率反向有功峰电能
                                        clsTorterix200300PD19MFM.arrNoneMonthPeak[9] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0x98:                                                              //A相尖峰平谷费率反向有功平电能
                                        clsTorterix200300PD19MFM.arrNoneMonthFlat[9] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0x9c:                                                               //A相尖峰平谷费率反向有功谷电能
                                        clsTorterix200300PD19MFM.arrNoneMonthLow[9] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0xA0:
                                        clsTorterix200300PD19MFM.arrAllMonthAll[10] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);//A相总费率反向无功总电能
                                        break;
                                    case 0xA4:
                                        clsTorterix200300PD19MFM.arrAllMonthTine[10] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);//A相总费率反向无功尖电能
                                        break;
                                    case 0xA8:                                                                //A相总费率反向无功峰电能
                                        clsTorterix200300PD19MFM.arrAllMonthPeak[10] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0xAC:                                                                //A相总费率反向无功平电能
                                        clsTorterix200300PD19MFM.arrAllMonthFlat[10] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0xB0:                                                                //A相总费率反向无功谷电能
                                        clsTorterix200300PD19MFM.arrAllMonthLow[10] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;

                                    case 0xB4:                                                              //A相尖峰平谷费率反向无功总电能
                                        clsTorterix200300PD19MFM.arrNoneMonthAll[10] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0xB8:                                                              //A相尖峰平谷费率反向无功尖电能
                                        clsTorterix200300PD19MFM.arrNoneMonthTine[10] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0xBC:                                                             //A相尖峰平谷费率反向无功峰电能
                                        clsTorterix200300PD19MFM.arrNoneMonthPeak[10] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0xC0:                                                             //A相尖峰平谷费率反向无功平电能
                                        clsTorterix200300PD19MFM.arrNoneMonthFlat[10] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0xC4:                                                              //A相尖峰平谷费率反向无功谷电能
                                        clsTorterix200300PD19MFM.arrNoneMonthLow[10] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    // 0xC8 = 200 gives group 5, plus 6, which is index 11, the
                                    // highest index used. The per-month arrays therefore need at
                                    // least 12 elements.
                                    case 0xC8:
                                        clsTorterix200300PD19MFM.arrAllMonthAll[11] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);//A相总费率反向最大需量值
                                        break;
                                    case 0xCC:
                                        clsTorterix200300PD19MFM.arrAllMonthTine[11] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);//A相总费率反向尖最大需量值
                                        break;
                                    case 0xD0:                                                                 //A相总费率反向峰最大需量值
                                        clsTorterix200300PD19MFM.arrAllMonthPeak[11] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0xD4:                                                                 //A相总费率反向平最大需量值
                                        clsTorterix200300PD19MFM.arrAllMonthFlat[11] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0xD8:                                                                  //A相总费率反向谷最大需量值
                                        clsTorterix200300PD19MFM.arrAllMonthLow[11] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;

                                    case 0xDC:                                                                 //A相尖峰平谷费率反向总最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthAll[11] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0xE0:                                                                //A相尖峰平谷费率反向尖最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthTine[11] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0xE4:                                                               //A相尖峰平谷费率反向峰最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthPeak[11] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    case 0xE8:                                                            //A相尖峰平谷费率反向平最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthFlat[11] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                    // The last offset 0xEC = 236 goes to arrNoneMonthLow[11], so
                                    // all 240 bytes of bDemandAll are read.
                                    case 0xEC:                                                            //A相尖峰平谷费率反向谷最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthLow[11] = BaseData.BaseData.ByteToFloatInverse(bDemandAll, i);
                                        break;
                                }
                            }

                            // i picks a 40-byte group (0 to 5), j picks the first or second five
                            // values inside it, and k picks the value within those five. That is
                            // the same grouping as bRe, stored as a 3-D array rather than ten
                            // named arrays.
                            for (int i = 0; i < 6; i++)
                            {
                                for (int j = 0; j < 2; j++)
                                {
                                    for (int k = 0; k < 5; k++)
                                    {

                                        // The offset is (i * 10 + j * 5 + k) * 4. Example: i = 2,
                                        // j = 1, k = 3 gives (20 + 5 + 3) * 4 = 112. The largest,
                                        // i = 5, j = 1, k = 4, gives (50 + 5 + 4) * 4 = 236, the
                                        // last four bytes of the 240-byte buffer.
                                        clsTorterix200300PD19MFM.arrEpq_minus_12[i, j, k] = BaseData.BaseData.ByteToFloatInverse(bDemandMinus, ((i * 10 + j * 5 + k) * 4));
                                        // The same offset is read from bDemandReverse but stored
                                        // at first index i + 6. The first dimension therefore runs
                                        // from 0 to 11: the lower half comes from the 0x2F0 block
                                        // and the upper half from the 0x368 block.
                                        clsTorterix200300PD19MFM.arrEpq_minus_12[i + 6, j, k] = BaseData.BaseData.ByteToFloatInverse(bDemandReverse, ((i * 10 + j * 5 + k) * 4));
                                    }
                                }

                            }

                            // A 2-by-5 grid from the 40-byte bDemandAllMinus buffer, one float per
                            // four bytes.
                            for (int i = 0; i < 2; i++)
                            {
                                for (int j = 0; j < 5; j++)
                                {

                                    // The offset is (i * 5 + j) * 4. Example: i = 1, j = 2 gives
                                    // 28. The largest, i = 1, j = 4, gives 36, covering bytes 36
                                    // to 39, the end of the buffer.
                                    clsTorterix200300PD19MFM.arrEpq_minus_All[i, j] = BaseData.BaseData.ByteToFloatInverse(bDemandAllMinus, ((i * 5 + j) * 4));

                                }
                            }

                            break;
                        // The default decode uses integer conversion. The same arrays take both
                        // float and unsigned values, so their element type must accept both
                        // through implicit conversion.
                        default:
                            // Same 60-step walk over bRe as in the "th" case, with ByteToUInt32 in
                            // place of the float conversion.
                            for (int i = 0; i < bRe.Length; i += 4)
                            {
                                switch (i)
                                {
                                    case 0x0:
                                        // Offsets map to the same array slots as in the "th"
                                        // switch, so any change to the layout has to be made in
                                        // both switches, for both buffers.
                                        clsTorterix200300PD19MFM.arrAllMonthAll[0] = BaseData.BaseData.ByteToUInt32(bRe, i);//总费率正向有功总电能
                                        break;
                                    case 0x4:
                                        clsTorterix200300PD19MFM.arrAllMonthTine[0] = BaseData.BaseData.ByteToUInt32(bRe, i);//总费率正向有功尖电能
                                        break;
                                    case 0x8:                                                                //总费率正向有功峰电能
                                        clsTorterix200300PD19MFM.arrAllMonthPeak[0] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0xC:                                                                //总费率正向有功平电能
                                        clsTorterix200300PD19MFM.arrAllMonthFlat[0] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0x10:                                                               //总费率正向有功谷电能
                                        clsTorterix200300PD19MFM.arrAllMonthLow[0] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;

                                    case 0x14:                                                                //尖峰平谷费率正向有功总电能
                                        clsTorterix200300PD19MFM.arrNoneMonthAll[0] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0x18:                                                               //尖峰平谷费率正向有功尖电能
                                        clsTorterix200300PD19MFM.arrNoneMonthTine[0] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0x1C:                                                              //尖峰平谷费率正向有功峰电能
                                        clsTorterix200300PD19MFM.arrNoneMonthPeak[0] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0x20:                                                             //尖峰平谷费率正向有功平电能
                                        clsTorterix200300PD19MFM.arrNoneMonthFlat[0] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0x24:                                                              //尖峰平谷费率正向有功谷电能
                                        clsTorterix200300PD19MFM.arrNoneMonthLow[0] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0x28:
                                        clsTorterix200300PD19MFM.arrAllMonthAll[1] = BaseData.BaseData.ByteToUInt32(bRe, i);//总费率正向无功总电能
                                        break;
                                    case 0x2C:
                                        clsTorterix200300PD19MFM.arrAllMonthTine[1] = BaseData.BaseData.ByteToUInt32(bRe, i);//总费率正向无功尖电能
                                        break;
                                    case 0x30:                                                                 //总费率正向无功峰电能
                                        clsTorterix200300PD19MFM.arrAllMonthPeak[1] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0x34:                                                                 //总费率正向无功平电能
                                        clsTorterix200300PD19MFM.arrAllMonthFlat[1] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0x38:                                                                  //总费率正向无功谷电能
                                        clsTorterix200300PD19MFM.arrAllMonthLow[1] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;

                                    case 0x3C:                                                                 //尖峰平谷费率正向无功总电能
                                        clsTorterix200300PD19MFM.arrNoneMonthAll[1] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0x40:                                                                //尖峰平谷费率正向无功尖电能
                                        clsTorterix200300PD19MFM.arrNoneMonthTine[1] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0x44:                                                               //尖峰平谷费率正向无功峰电能
                                        clsTorterix200300PD19MFM.arrNoneMonthPeak[1] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0x48:                                                            //尖峰平谷费率正向无功平电能
                                        clsTorterix200300PD19MFM.arrNoneMonthFlat[1] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0x4C:                                                            //尖峰平谷费率正向无功谷电能
                                        clsTorterix200300PD19MFM.arrNoneMonthLow[1] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0x50:
                                        clsTorterix200300PD19MFM.arrAllMonthAll[2] = BaseData.BaseData.ByteToUInt32(bRe, i);//总费率正向最大需量值
                                        break;
                                    case 0x54:
                                        clsTorterix200300PD19MFM.arrAllMonthTine[2] = BaseData.BaseData.ByteToUInt32(bRe, i);//总费率正向尖最大需量值
                                        break;
                                    case 0x58:                                                                 //总费率正向峰最大需量值
                                        clsTorterix200300PD19MFM.arrAllMonthPeak[2] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0x5C:                                                                 //总费率正向平最大需量值
                                        clsTorterix200300PD19MFM.arrAllMonthFlat[2] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0x60:                                                                  //总费率正向谷最大需量值
                                        clsTorterix200300PD19MFM.arrAllMonthLow[2] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0x64:                                                                 //尖峰平谷费率正向总最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthAll[2] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0x68:                                                                //尖峰平谷费率正向尖最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthTine[2] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0x6C:                                                               //尖峰平谷费率正向峰最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthPeak[2] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0x70:                                                            //尖峰平谷费率正向平最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthFlat[2] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0x74:                                                            //尖峰平谷费率正向谷最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthLow[2] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0x78:
                                        clsTorterix200300PD19MFM.arrAllMonthAll[3] = BaseData.BaseData.ByteToUInt32(bRe, i);//总费率反向有功总电能
                                        break;
                                    case 0x7C:
                                        clsTorterix200300PD19MFM.arrAllMonthTine[3] = BaseData.BaseData.ByteToUInt32(bRe, i);//总费率反向有功尖电能
                                        break;
                                    case 0x80:                                                                 //总费率反向有功峰电能
                                        clsTorterix200300PD19MFM.arrAllMonthPeak[3] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0x84:                                                                 //总费率反向有功平电能
                                        clsTorterix200300PD19MFM.arrAllMonthFlat[3] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0x88:                                                                 //总费率反向有功谷电能
                                        clsTorterix200300PD19MFM.arrAllMonthLow[3] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;

                                    case 0x8c:                                                                //尖峰平谷费率反向有功总电能
                                        clsTorterix200300PD19MFM.arrNoneMonthAll[3] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0x90:                                                               //尖峰平谷费率反向有功尖电能
                                        clsTorterix200300PD19MFM.arrNoneMonthTine[3] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0x94:                                                              //尖峰平谷费率反向有功峰电能
                                        clsTorterix200300PD19MFM.arrNoneMonthPeak[3] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0x98:                                                            //尖峰平谷费率反向有功平电能
                                        clsTorterix200300PD19MFM.arrNoneMonthFlat[3] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0x9c:                                                            //尖峰平谷费率反向有功谷电能
                                        clsTorterix200300PD19MFM.arrNoneMonthLow[3] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0xA0:
                                        clsTorterix200300PD19MFM.arrAllMonthAll[4] = BaseData.BaseData.ByteToUInt32(bRe, i);//总费率反向无功总电能
                                        break;
                                    case 0xA4:
                                        clsTorterix200300PD19MFM.arrAllMonthTine[4] = BaseData.BaseData.ByteToUInt32(bRe, i);//总费率反向无功尖电能
                                        break;
                                    case 0xA8:                                                                //总费率反向无功峰电能
                                        clsTorterix200300PD19MFM.arrAllMonthPeak[4] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0xAC:                                                                //总费率反向无功平电能
                                        clsTorterix200300PD19MFM.arrAllMonthFlat[4] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0xB0:                                                                //总费率反向无功谷电能
                                        clsTorterix200300PD19MFM.arrAllMonthLow[4] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;

                                    case 0xB4:                                                               //尖峰平谷费率反向无功总电能
                                        clsTorterix200300PD19MFM.arrNoneMonthAll[4] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0xB8:                                                              //尖峰平谷费率反向无功尖电能
                                        clsTorterix200300PD19MFM.arrNoneMonthTine[4] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0xBC:                                                             //尖峰平谷费率反向无功峰电能
                                        clsTorterix200300PD19MFM.arrNoneMonthPeak[4] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0xC0:                                                             //尖峰平谷费率反向无功平电能
                                        clsTorterix200300PD19MFM.arrNoneMonthFlat[4] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0xC4:                                                              //尖峰平谷费率反向无功谷电能
                                        clsTorterix200300PD19MFM.arrNoneMonthLow[4] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0xC8:
                                        clsTorterix200300PD19MFM.arrAllMonthAll[5] = BaseData.BaseData.ByteToUInt32(bRe, i);//总费率反向最大需量值
                                        break;
                                    case 0xCC:
                                        clsTorterix200300PD19MFM.arrAllMonthTine[5] = BaseData.BaseData.ByteToUInt32(bRe, i);//总费率反向尖最大需量值
                                        break;
                                    case 0xD0:                                                                 //总费率反向峰最大需量值
                                        clsTorterix200300PD19MFM.arrAllMonthPeak[5] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0xD4:                                                                 //总费率反向平最大需量值
                                        clsTorterix200300PD19MFM.arrAllMonthFlat[5] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0xD8:                                                                  //总费率反向谷最大需量值
                                        clsTorterix200300PD19MFM.arrAllMonthLow[5] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;

                                    case 0xDC:                                                                 //尖峰平谷费率反向总最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthAll[5] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0xE0:                                                                //尖峰平谷费率反向尖最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthTine[5] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0xE4:                                                               //尖峰平谷费率反向峰最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthPeak[5] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0xE8:                                                            //尖峰平谷费率反向平最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthFlat[5] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                    case 0xEC:                                                            //尖峰平谷费率反向谷最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthLow[5] = BaseData.BaseData.ByteToUInt32(bRe, i);
                                        break;
                                }

                            }

                            // Second block decoded as integers into slots 6 to 11, following the
                            // same plus-6 rule as the float version.
                            for (int i = 0; i < bDemandAll.Length; i += 4)
                            {
                                switch (i)
                                {
                                    case 0x0:
                                        clsTorterix200300PD19MFM.arrAllMonthAll[6] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);//A相总费率正向有功总电能
                                        break;
                                    case 0x4:
                                        clsTorterix200300PD19MFM.arrAllMonthTine[6] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);//A相总费率正向有功尖电能
                                        break;
                                    case 0x8:                                                                    //A相总费率正向有功峰电能
                                        clsTorterix200300PD19MFM.arrAllMonthPeak[6] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0xC:                                                                    //A相总费率正向有功平电能
                                        clsTorterix200300PD19MFM.arrAllMonthFlat[6] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0x10:                                                                   //A相总费率正向有功谷电能
                                        clsTorterix200300PD19MFM.arrAllMonthLow[6] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;

                                    case 0x14:                                                                   //A相尖峰平谷费率正向有功总电能
                                        clsTorterix200300PD19MFM.arrNoneMonthAll[6] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0x18:                                                                  //A相尖峰平谷费率正向有功尖电能
                                        clsTorterix200300PD19MFM.arrNoneMonthTine[6] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0x1C:                                                                 //A相尖峰平谷费率正向有功峰电能
                                        clsTorterix200300PD19MFM.arrNoneMonthPeak[6] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0x20:                                                                //A相尖峰平谷费率正向有功平电能
                                        clsTorterix200300PD19MFM.arrNoneMonthFlat[6] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0x24:                                                                //A相尖峰平谷费率正向有功谷电能
                                        clsTorterix200300PD19MFM.arrNoneMonthLow[6] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0x28:
                                        clsTorterix200300PD19MFM.arrAllMonthAll[7] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);//A相总费率正向无功总电能
                                        break;
                                    case 0x2C:
                                        clsTorterix200300PD19MFM.arrAllMonthTine[7] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);//A相总费率正向无功尖电能
                                        break;
                                    case 0x30:                                                                 //A相总费率正向无功峰电能
                                        clsTorterix200300PD19MFM.arrAllMonthPeak[7] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0x34:                                                                 //A相总费率正向无功平电能
                                        clsTorterix200300PD19MFM.arrAllMonthFlat[7] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0x38:                                                                  //A相总费率正向无功谷电能
                                        clsTorterix200300PD19MFM.arrAllMonthLow[7] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;

                                    case 0x3C:                                                                  //A相尖峰平谷费率正向无功总电能
                                        clsTorterix200300PD19MFM.arrNoneMonthAll[7] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0x40:                                                                  //A相尖峰平谷费率正向无功尖电能
                                        clsTorterix200300PD19MFM.arrNoneMonthTine[7] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0x44:                                                                  //A相尖峰平谷费率正向无功峰电能
                                        clsTorterix200300PD19MFM.arrNoneMonthPeak[7] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0x48:                                                                  //A相尖峰平谷费率正向无功平电能
                                        clsTorterix200300PD19MFM.arrNoneMonthFlat[7] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0x4C:                                                                  //A相尖峰平谷费率正向无功谷电能
                                        clsTorterix200300PD19MFM.arrNoneMonthLow[7] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0x50:
                                        clsTorterix200300PD19MFM.arrAllMonthAll[8] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);//A相总费率正向最大需量值
                                        break;
                                    case 0x54:
                                        clsTorterix200300PD19MFM.arrAllMonthTine[8] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);//A相总费率正向尖最大需量值
                                        break;
                                    case 0x58:                                                                 //A相总费率正向峰最大需量值
                                        clsTorterix200300PD19MFM.arrAllMonthPeak[8] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0x5C:                                                                 //A相总费率正向平最大需量值
                                        clsTorterix200300PD19MFM.arrAllMonthFlat[8] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0x60:                                                                  //A相总费率正向谷最大需量值
                                        clsTorterix200300PD19MFM.arrAllMonthLow[8] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0x64:                                                                 //A相尖峰平谷费率正向总最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthAll[8] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0x68:                                                              //A相尖峰平谷费率正向尖最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthTine[8] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0x6C:                                                               //A相尖峰平谷费率正向峰最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthPeak[8] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0x70:                                                              //A相尖峰平谷费率正向平最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthFlat[8] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0x74:                                                              //A相尖峰平谷费率正向谷最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthLow[8] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0x78:
                                        clsTorterix200300PD19MFM.arrAllMonthAll[9] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);//总费率反向有功总电能
                                        break;
                                    case 0x7C:
                                        clsTorterix200300PD19MFM.arrAllMonthTine[9] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);//总费率反向有功尖电能
                                        break;
                                    case 0x80:                                                                 //总费率反向有功峰电能
                                        clsTorterix200300PD19MFM.arrAllMonthPeak[9] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0x84:                                                                 //总费率反向有功平电能
                                        clsTorterix200300PD19MFM.arrAllMonthFlat[9] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0x88:                                                                 //总费率反向有功谷电能
                                        clsTorterix200300PD19MFM.arrAllMonthLow[9] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;

                                    case 0x8c:                                                                //A相尖峰平谷费率反向有功总电能
                                        clsTorterix200300PD19MFM.arrNoneMonthAll[9] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0x90:                                                               //A相尖峰平谷费率反向有功尖电能
                                        clsTorterix200300PD19MFM.arrNoneMonthTine[9] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0x94:                                                              //A相尖峰平谷费率反向有功峰电能
                                        clsTorterix200300PD19MFM.arrNoneMonthPeak[9] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0x98:                                                              //A相尖峰平谷费率反向有功平电能
                                        clsTorterix200300PD19MFM.arrNoneMonthFlat[9] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0x9c:                                                               //A相尖峰平谷费率反向有功谷电能
                                        clsTorterix200300PD19MFM.arrNoneMonthLow[9] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0xA0:
                                        clsTorterix200300PD19MFM.arrAllMonthAll[10] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);//A相总费率反向无功总电能
                                        break;
                                    case 0xA4:
                                        clsTorterix200300PD19MFM.arrAllMonthTine[10] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);//A相总费率反向无功尖电能
                                        break;
                                    case 0xA8:                                                                //A相总费率反向无功峰电能
                                        clsTorterix200300PD19MFM.arrAllMonthPeak[10] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0xAC:                                                                //A相总费率反向无功平电能
                                        clsTorterix200300PD19MFM.arrAllMonthFlat[10] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0xB0:                                                                //A相总费率反向无功谷电能
                                        clsTorterix200300PD19MFM.arrAllMonthLow[10] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;

                                    case 0xB4:                                                              //A相尖峰平谷费率反向无功总电能
                                        clsTorterix200300PD19MFM.arrNoneMonthAll[10] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0xB8:                                                              //A相尖峰平谷费率反向无功尖电能
                                        clsTorterix200300PD19MFM.arrNoneMonthTine[10] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0xBC:                                                             //A相尖峰平谷费率反向无功峰电能
                                        clsTorterix200300PD19MFM.arrNoneMonthPeak[10] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0xC0:                                                             //A相尖峰平谷费率反向无功平电能
                                        clsTorterix200300PD19MFM.arrNoneMonthFlat[10] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0xC4:                                                              //A相尖峰平谷费率反向无功谷电能
                                        clsTorterix200300PD19MFM.arrNoneMonthLow[10] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0xC8:
                                        clsTorterix200300PD19MFM.arrAllMonthAll[11] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);//A相总费率反向最大需量值
                                        break;
                                    case 0xCC:
                                        clsTorterix200300PD19MFM.arrAllMonthTine[11] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);//A相总费率反向尖最大需量值
                                        break;
                                    case 0xD0:                                                                 //A相总费率反向峰最大需量值
                                        clsTorterix200300PD19MFM.arrAllMonthPeak[11] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0xD4:                                                                 //A相总费率反向平最大需量值
                                        clsTorterix200300PD19MFM.arrAllMonthFlat[11] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0xD8:                                                                  //A相总费率反向谷最大需量值
                                        clsTorterix200300PD19MFM.arrAllMonthLow[11] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;

                                    case 0xDC:                                                                 //A相尖峰平谷费率反向总最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthAll[11] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0xE0:                                                                //A相尖峰平谷费率反向尖最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthTine[11] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0xE4:                                                               //A相尖峰平谷费率反向峰最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthPeak[11] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0xE8:                                                            //A相尖峰平谷费率反向平最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthFlat[11] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                    case 0xEC:                                                            //A相尖峰平谷费率反向谷最大需量值
                                        clsTorterix200300PD19MFM.arrNoneMonthLow[11] = BaseData.BaseData.ByteToUInt32(bDemandAll, i);
                                        break;
                                }
                            }

                            // On this path the 0x2F0, 0x368 and 0x3E0 blocks were never requested.
                            // These loops decode the zero bytes those buffers got at allocation,
                            // not data from the meter.
                            for (int i = 0; i < 6; i++)
                            {
                                for (int j = 0; j < 2; j++)
                                {
                                    for (int k = 0; k < 5; k++)
                                    {

                                        // Same offset formula as the float loop; example i = 0, j
                                        // = 1, k = 0 gives (0 + 5 + 0) * 4 = 20.
                                        clsTorterix200300PD19MFM.arrEpq_minus_12[i, j, k] = BaseData.BaseData.ByteToUInt32(bDemandMinus, ((i * 10 + j * 5 + k) * 4));
                                        // The upper half of the first dimension comes from
                                        // bDemandReverse, which on this path is still as
                                        // allocated.
                                        clsTorterix200300PD19MFM.arrEpq_minus_12[i + 6, j, k] = BaseData.BaseData.ByteToUInt32(bDemandReverse, ((i * 10 + j * 5 + k) * 4));
                                    }
                                }

                            }

                            // A 2-by-5 grid taken from bDemandAllMinus, which on this path was
                            // never filled from the meter.
                            for (int i = 0; i < 2; i++)
                            {
                                for (int j = 0; j < 5; j++)
                                {

                                    // Offset (i * 5 + j) * 4, the same as in the float loop;
                                    // example i = 0, j = 3 gives 12.
                                    clsTorterix200300PD19MFM.arrEpq_minus_All[i, j] = BaseData.BaseData.ByteToUInt32(bDemandAllMinus, ((i * 5 + j) * 4));

                                }
                            }

                            // Ends the integer decode. Both decode cases write the same set of
                            // fields, so after a successful call every output is freshly written.
                            break;
                    }

                }
                else {
                    // Failure path: 12 iterations clear indices 0 to 11 of all ten per-month
                    // arrays, the same range the two decode blocks would have filled.
                    for (int i = 0; i < 12; i++)
                    {
                        // Stores 0 in each cleared slot. A failed read therefore reads as all
                        // zeros to the caller, not as values left from an earlier call.
                        clsTorterix200300PD19MFM.arrAllMonthAll[i] = 0;
                        clsTorterix200300PD19MFM.arrAllMonthTine[i] = 0;
                        clsTorterix200300PD19MFM.arrAllMonthPeak[i] = 0;
                        clsTorterix200300PD19MFM.arrAllMonthFlat[i] = 0;
                        clsTorterix200300PD19MFM.arrAllMonthLow[i] = 0;
                        clsTorterix200300PD19MFM.arrNoneMonthAll[i] = 0;
                        clsTorterix200300PD19MFM.arrNoneMonthTine[i] = 0;
                        clsTorterix200300PD19MFM.arrNoneMonthPeak[i] = 0;
                        clsTorterix200300PD19MFM.arrNoneMonthFlat[i] = 0;
                        clsTorterix200300PD19MFM.arrNoneMonthLow[i] = 0;
                    }

                    // Clears the full [0..11, 0..1, 0..4] range of arrEpq_minus_12, writing both
                    // halves in one pass through i and i + 6.
                    for (int i = 0; i < 6; i++)
                    {
                        for (int j = 0; j < 2; j++)
                        {
                            for (int k = 0; k < 5; k++)
                            {

                                // Lower half, the slots that the 0x2F0 block would have filled.
                                clsTorterix200300PD19MFM.arrEpq_minus_12[i, j, k] = 0;
                                // Upper half, the slots that the 0x368 block would have filled.
                                clsTorterix200300PD19MFM.arrEpq_minus_12[i + 6, j, k] = 0;
                            }
                        }

                    }

                    // Clears all ten cells of arrEpq_minus_All, the grid the 0x3E0 block feeds.
                    for (int i = 0; i < 2; i++)
                    {
                        for (int j = 0; j < 5; j++)
                        {

                            // Sets each grid cell to 0, as with the other arrays.
                            clsTorterix200300PD19MFM.arrEpq_minus_All[i, j] = 0;

                        }
                    }
                }


                // True means the decode branch ran; false means the outputs were zeroed and strMsg
                // may hold the status of the first failing read. A failed Open leaves strMsg
                // unchanged.
                return bBack;

            }
            catch (Exception Ex)
            {

                // Passes any exception back to the caller. The outputs are neither cleared nor
                // finished in that case, and a connection opened before the exception is not
                // closed here.
                throw Ex;
            }

        }
    }
}
