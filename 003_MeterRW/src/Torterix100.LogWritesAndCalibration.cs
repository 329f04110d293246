/*
 * Builds and sends write requests that configure a meter and drive its calibration, over either a
 * serial port or TCP. The configuration setters pack fields of a ClsTorterix100 object into an
 * array of 16-bit words and pass it to SharingFunction.GETorSET, together with the connection
 * settings, a "16" text and a function-code string; that call does the exchange and fills strMsg.
 * Each setter with a "2" suffix builds the same words as its partner and differs only in the
 * function-code string. The calibration methods instead build a 14-byte frame by hand and choose
 * the transport by whether strIP is empty. They then open the shared GlobalClass.mdbs or
 * GlobalClass.mdbsTcpIP under a lock, send the frame, record the status text and close again, and
 * every method rethrows any exception it catches.
 */
using System;

using System.Net.Sockets;

using BaseData;
using MeterDataStructure;

namespace MeterRW
{
	public partial class Torterix100
	{
		#region 被呼叫的 設定無參數函數

		// 05	設定銷錶時間 ==============================================================

		/// <summary>
		/// [Write] 05 設定銷錶時間 (Function Code:84C)
		/// </summary>
		/// <param name="portName"></param>
		/// <param name="baudRate"></param>
		/// <param name="databits"></param>
		/// <param name="parity"></param>
		/// <param name="stopBits"></param>
		/// <param name="clsTorterix100"></param>
		/// <param name="strMsg"></param>
		/// <returns></returns>
		public static bool SetMeterCopyTime(
			string strIP,
			int iPort,
			string portName,
			int baudRate,
			int databits,
			string parity,
			string stopBits,
			int iWriteTimeOut,
			int iReadTimeOut,
			string strDeviceAddress,
			ClsTorterix100 clsTorterix100,
			ref string strMsg)
		{
			try
			{
				// The request carries a single 16-bit word, with the day in the high byte and the
				// hour in the low byte.
				short[] ndata = new short[1];
				// Shifting the day left by 8 moves it into the high byte, so MeterReading_Day 15
				// gives 15 << 8 = 3840 (0x0F00).
				ndata[0] = (short)(clsTorterix100.MeterReading_Day << 8);
				// The hour is added rather than OR-ed into the low byte, so hour 8 makes the word
				// 3840 + 8 = 3848 (0x0F08). An hour above 255 would carry into the day byte.
				ndata[0] += (short)clsTorterix100.MeterReading_Hour;

				// GETorSET receives the settings for both transports, the packed word and the
				// function-code text "84C". Its boolean result is returned unchanged, and its
				// status text arrives through strMsg.
				return SharingFunction.GETorSET(
					strIP,
					iPort,
					portName,
					baudRate,
					databits,
					parity,
					stopBits,
					iWriteTimeOut,
					iReadTimeOut,
					strDeviceAddress,
					"16",
					"84C",
					null,
					ref ndata,
					ref strMsg);
			}
			catch (Exception e)
			{
				// Any exception is passed on to the caller rather than turned into a false result.
				// This includes a NullReferenceException from reading a null clsTorterix100.
				throw e;
			}
		}

		// 05	設定銷錶時間 ==============================================================

		/// <summary>
		/// [Write] 05 設定銷錶時間 (Function Code:840)
		/// </summary>
		/// <param name="portName"></param>
		/// <param name="baudRate"></param>
		/// <param name="databits"></param>
		/// <param name="parity"></param>
		/// <param name="stopBits"></param>
		/// <param name="clsTorterix100"></param>
		/// <param name="strMsg"></param>
		/// <returns></returns>
		public static bool SetMeterCopyTime2(
			string strIP,
			int iPort,
			string portName,
			int baudRate,
			int databits,
			string parity,
			string stopBits,
			int iWriteTimeOut,
			int iReadTimeOut,
			string strDeviceAddress,
			ClsTorterix100 clsTorterix100,
			ref string strMsg)
		{
			try
			{
				// The day/hour packing is the same as in SetMeterCopyTime, so day 15 and hour 8
				// again give 3848. Only the function-code text sent below differs.
				short[] ndata = new short[1];
				ndata[0] = (short)(clsTorterix100.MeterReading_Day << 8);
				ndata[0] += (short)clsTorterix100.MeterReading_Hour;

				// The single word goes to GETorSET under "840", and both the return value and
				// strMsg come straight from that call.
				return SharingFunction.GETorSET(
					strIP,
					iPort,
					portName,
					baudRate,
					databits,
					parity,
					stopBits,
					iWriteTimeOut,
					iReadTimeOut,
					strDeviceAddress,
					"16",
					"840",
					null,
					ref ndata,
					ref strMsg);
			}
			catch (Exception e)
			{
				// Failures surface as exceptions to the caller, not as a false return.
				throw e;
			}
		}

		// 07 設定電錶日期時間 =========================================================

		/// <summary>
		/// [Write] 07 設定電錶日期時間 (Function Code:223)
		/// </summary>
		/// <param name="portName"></param>
		/// <param name="baudRate"></param>
		/// <param name="databits"></param>
		/// <param name="parity"></param>
		/// <param name="stopBits"></param>
		/// <param name="datetime"></param>
		/// <param name="strMsg"></param>
		/// <returns></returns>
		public static bool SetDataTime(
			string strIP,
			int iPort,
			string portName,
			int baudRate,
			int databits,
			string parity,
			string stopBits,
			int iWriteTimeOut,
			int iReadTimeOut,
			string strDeviceAddress,
			DateTime datetime,
			ref string strMsg)
		{
			// Nothing is packed here. The DateTime and every transport setting go unchanged to
			// SharingFunction.SetDataTime, which produces the boolean result and the strMsg text.
			try
			{
				return SharingFunction.SetDataTime(
					strIP,
					iPort,
					portName,
					baudRate,
					databits,
					parity,
					stopBits,
					iWriteTimeOut,
					iReadTimeOut,
					strDeviceAddress,
					datetime,
					ref strMsg);
			}
			catch (Exception e)
			{
				// Any exception from SharingFunction.SetDataTime is rethrown to the caller.
				throw e;
			}
		}

		// 16 電錶 TCP/IP 設定 ================================================

		/// <summary>
		/// [Write] 設定 TCP/IP (Function Code:918)
		/// </summary>
		/// <param name="portName"></param>
		/// <param name="baudRate"></param>
		/// <param name="databits"></param>
		/// <param name="parity"></param>
		/// <param name="stopBits"></param>
		/// <param name="clsTorterix100"></param>
		/// <param name="strMsg"></param>
		/// <returns></returns>
		public static bool SetTCPIP(
			string strIP,
			int iPort,
			string portName,
			int baudRate,
			int databits,
			string parity,
			string stopBits,
			int iWriteTimeOut,
			int iReadTimeOut,
			string strDeviceAddress,
			ClsTorterix100 clsTorterix100,
			ref string strMsg)
		{
			try
			{
				// Eleven words are sent. IP, subnet mask and gateway take two words each in slots
				// 0 to 5, and the MAC address takes slots 8 to 10. Slots 6 and 7 are not assigned
				// here, so they go out as the array default 0.
				short[] ndata = new short[11];
				// Each TwoIntToShort call folds two octets into one word, with the lower-numbered
				// octet as its first argument. IP must hold at least four entries, or indexing
				// throws and the exception is rethrown below.
				ndata[0] = BaseData.BaseData.TwoIntToShort(clsTorterix100.IP[0], clsTorterix100.IP[1]);
				ndata[1] = BaseData.BaseData.TwoIntToShort(clsTorterix100.IP[2], clsTorterix100.IP[3]);
				// The subnet mask uses the same two-octets-per-word layout, in slots 2 and 3.
				ndata[2] = BaseData.BaseData.TwoIntToShort(clsTorterix100.SubnetMask[0], clsTorterix100.SubnetMask[1]);
				ndata[3] = BaseData.BaseData.TwoIntToShort(clsTorterix100.SubnetMask[2], clsTorterix100.SubnetMask[3]);
				// The gateway fills slots 4 and 5 in the same way, octets 0 and 1 first.
				ndata[4] = BaseData.BaseData.TwoIntToShort(clsTorterix100.Gateway[0], clsTorterix100.Gateway[1]);
				ndata[5] = BaseData.BaseData.TwoIntToShort(clsTorterix100.Gateway[2], clsTorterix100.Gateway[3]);
				// MAC entries are hexadecimal text, and Convert.ToInt32 with base 16 parses each
				// one, so "1A" becomes 26 and "FF" becomes 255. Text that is not valid hex throws
				// FormatException, which aborts the method before anything is sent.
				ndata[8] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(clsTorterix100.MACAddress[0], 16), Convert.ToInt32(clsTorterix100.MACAddress[1], 16));
				ndata[9] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(clsTorterix100.MACAddress[2], 16), Convert.ToInt32(clsTorterix100.MACAddress[3], 16));
				// MACAddress needs six entries; entries 4 and 5 fill the last word, slot 10.
				ndata[10] = BaseData.BaseData.TwoIntToShort(Convert.ToInt32(clsTorterix100.MACAddress[4], 16), Convert.ToInt32(clsTorterix100.MACAddress[5], 16));

				// All eleven words go to GETorSET under function-code text "918", with the rest of
				// the arguments passed as in the other setters.
				return SharingFunction.GETorSET(
					strIP,
					iPort,
					portName,
					baudRate,
					databits,
					parity,
					stopBits,
					iWriteTimeOut,
					iReadTimeOut,
					strDeviceAddress,
					"16",
					"918",
					null,
					ref ndata,
					ref strMsg);
			}
			catch (Exception e)
			{
				// Parse and index failures from the packing above reach the caller through this
				// rethrow.
				throw e;
			}
		}

		// 16 電錶瞬時趨勢記錄間隔設定 ================================================

		/// <summary>
		/// [Write] 設定趨勢記錄間隔 (Function Code:84D)
		/// </summary>
		/// <param name="portName"></param>
		/// <param name="baudRate"></param>
		/// <param name="databits"></param>
		/// <param name="parity"></param>
		/// <param name="stopBits"></param>
		/// <param name="clsTorterix100"></param>
		/// <param name="strMsg"></param>
		/// <returns></returns>
		public static bool SetTrendLog(
			string strIP,
			int iPort,
			string portName,
			int baudRate,
			int databits,
			string parity,
			string stopBits,
			int iWriteTimeOut,
			int iReadTimeOut,
			string strDeviceAddress,
			ClsTorterix100 clsTorterix100,
			ref string strMsg)
		{
			try
			{
				// Three words are sent: the interval in slot 0, then four DirectionLog_Type values
				// packed two per word into slots 1 and 2.
				Int16[] nData = new Int16[3];
				// The interval is cast straight to Int16, so a value outside -32768..32767 does
				// not arrive as given.
				nData[0] = (Int16)(clsTorterix100.DirectionLog_Interval);
				// DirectionLog_Type entries 0 and 1 share slot 1.
				nData[1] = BaseData.BaseData.TwoIntToShort(clsTorterix100.DirectionLog_Type[0], clsTorterix100.DirectionLog_Type[1]);
				// Entries 2 and 3 share slot 2, so DirectionLog_Type must hold at least four
				// values.
				nData[2] = BaseData.BaseData.TwoIntToShort(clsTorterix100.DirectionLog_Type[2], clsTorterix100.DirectionLog_Type[3]);

				// The three words go to GETorSET under "84D", and its result and strMsg are handed
				// back as they are.
				return SharingFunction.GETorSET(
					strIP,
					iPort,
					portName,
					baudRate,
					databits,
					parity,
					stopBits,
					iWriteTimeOut,
					iReadTimeOut,
					strDeviceAddress,
					"16",
					"84D",
					null,
					ref  nData,
					ref strMsg);
			}
			catch (Exception e)
			{
				// Exceptions from packing or from GETorSET are rethrown to the caller.
				throw e;
			}
		}

		// 16 電錶瞬時趨勢記錄間隔設定 ================================================

		/// <summary>
		/// [Write] 設定趨勢記錄間隔 (Function Code:841)
		/// </summary>
		/// <param name="portName"></param>
		/// <param name="baudRate"></param>
		/// <param name="databits"></param>
		/// <param name="parity"></param>
		/// <param name="stopBits"></param>
		/// <param name="clsTorterix100"></param>
		/// <param name="strMsg"></param>
		/// <returns></returns>
		public static bool SetTrendLog2(
			string strIP,
			int iPort,
			string portName,
			int baudRate,
			int databits,
			string parity,
			string stopBits,
			int iWriteTimeOut,
			int iReadTimeOut,
			string strDeviceAddress,
			ClsTorterix100 clsTorterix100,
			ref string strMsg)
		{
			try
			{
				// The layout is the same as in SetTrendLog: the interval in slot 0 and the four
				// type values in slots 1 and 2.
				Int16[] nData = new Int16[3];
				// The same Int16 cast applies, so the interval must fit the signed 16-bit range.
				nData[0] = (Int16)(clsTorterix100.DirectionLog_Interval);
				nData[1] = BaseData.BaseData.TwoIntToShort(clsTorterix100.DirectionLog_Type[0], clsTorterix100.DirectionLog_Type[1]);
				nData[2] = BaseData.BaseData.TwoIntToShort(clsTorterix100.DirectionLog_Type[2], clsTorterix100.DirectionLog_Type[3]);

				// This is the only difference from SetTrendLog: the function-code text here is
				// "841".
				return SharingFunction.GETorSET(
					strIP,
					iPort,
					portName,
					baudRate,
					databits,
					parity,
					stopBits,
					iWriteTimeOut,
					iReadTimeOut,
					strDeviceAddress,
					"16",
					"841",
					null,
					ref  nData,
					ref strMsg);
			}
			catch (Exception e)
			{
				// Exceptions are rethrown to the caller.
				throw e;
			}
		}

		// 16 極限記錄最大監視數值 ================================================

		/// <summary>
		/// [Write] 設定極限記錄最大監視數值 (Function Code:850)
		/// </summary>
		/// <param name="portName"></param>
		/// <param name="baudRate"></param>
		/// <param name="databits"></param>
		/// <param name="parity"></param>
		/// <param name="stopBits"></param>
		/// <param name="clsTorterix100"></param>
		/// <param name="strMsg"></param>
		/// <returns></returns>
		public static bool SetLimitLog(
			string strIP,
			int iPort,
			string portName,
			int baudRate,
			int databits,
			string parity,
			string stopBits,
			int iWriteTimeOut,
			int iReadTimeOut,
			string strDeviceAddress,
			ClsTorterix100 clsTorterix100,
			ref string strMsg)
		{
			try
			{
				// Sixteen words hold the 4 by 4 MoreLimited table, flattened row by row.
				Int16[] nData = new Int16[16];

				// The outer loop walks rows and the inner loop walks columns, so slot r * 4 + c
				// receives MoreLimited[r, c]. Row 2, column 1 goes to slot 9, and row 3, column 3
				// lands in the last slot, 15.
				for (int r = 0; r < 4; r++)
				{
					for (int c = 0; c < 4; c++)
					{

						// Each entry is narrowed to Int16. MoreLimited must be at least 4 by 4,
						// otherwise indexing throws and the exception is rethrown below.
						nData[r * 4 + c] = (Int16)(clsTorterix100.MoreLimited[r, c]);
					}
				}

				// The flattened table goes to GETorSET under "850".
				return SharingFunction.GETorSET(
					strIP,
					iPort,
					portName,
					baudRate,
					databits,
					parity,
					stopBits,
					iWriteTimeOut,
					iReadTimeOut,
					strDeviceAddress,
					"16",
					"850",
					null,
					ref  nData,
					ref strMsg);
			}
			catch (Exception e)
			{
				// Index or cast failures from the loop reach the caller through this rethrow.
				throw e;
			}
		}

		/// <summary>
		/// [Write] 設定極限記錄最大監視數值 (Function Code:844)
		/// </summary>
		/// <param name="portName"></param>
		/// <param name="baudRate"></param>
		/// <param name="databits"></param>
		/// <param name="parity"></param>
		/// <param name="stopBits"></param>
		/// <param name="clsTorterix100"></param>
		/// <param name="strMsg"></param>
		/// <returns></returns>
		public static bool SetLimitLog2(
			string strIP,
			int iPort,
			string portName,
			int baudRate,
			int databits,
			string parity,
			string stopBits,
			int iWriteTimeOut,
			int iReadTimeOut,
			string strDeviceAddress,
			ClsTorterix100 clsTorterix100,
			ref string strMsg)
		{
			try
			{
				// The row-by-row flattening is the same as in SetLimitLog, giving sixteen words in
				// the same order.
				Int16[] nData = new Int16[16];

				for (int r = 0; r < 4; r++)
				{
					for (int c = 0; c < 4; c++)
					{

						// Slot r * 4 + c again, so row 1, column 2 lands in slot 6.
						nData[r * 4 + c] = (Int16)(clsTorterix100.MoreLimited[r, c]);
					}
				}

				// This differs from SetLimitLog only in the function-code text "844".
				return SharingFunction.GETorSET(
					strIP,
					iPort,
					portName,
					baudRate,
					databits,
					parity,
					stopBits,
					iWriteTimeOut,
					iReadTimeOut,
					strDeviceAddress,
					"16",
					"844",
					null,
					ref  nData,
					ref strMsg);
			}
			catch (Exception e)
			{
				// Exceptions are rethrown to the caller.
				throw e;
			}

		}

		#endregion 被呼叫的 設定無參數函數

		#region 被呼叫的 校正函數

		// 校正開始 (Function Code : 2336) =============================================

		/// <summary>
		/// [Write] 校正開始 (Function Code:2336)
		/// </summary>
		/// <param name="portName"></param>
		/// <param name="baudRate"></param>
		/// <param name="databits"></param>
		/// <param name="parity"></param>
		/// <param name="stopBits"></param>
		/// <param name="strMsg"></param>
		/// <returns></returns>
		public static bool SetEnterCalibration(
			string strIP,
			int iPort,
			string portName,
			int baudRate,
			int databits,
			string parity,
			string stopBits,
			int iWriteTimeOut,
			int iReadTimeOut,
			string strDeviceAddress,
			ref string strMsg)
		{
			// bResult keeps the send outcome so that it can still be returned after Close has run.
			bool bResult = false;

			try
			{
				// The frame is 14 bytes. Indices 0 to 11 are filled below; 12 and 13 are not
				// assigned and keep the default 0.
				byte[] myData = new byte[14];
				string _hex = "";

				// Convert.ToByte parses "00" as decimal text, giving 0.
				myData[0] = Convert.ToByte("00");
				_hex = "0E";
				// Each hex text is parsed as a 16-bit value, converted to UInt16 and cast to byte.
				// For "0E" the value is 14 at every step.
				myData[1] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));

				_hex = "AA";
				// Bytes 2 and 3 are the only bytes that differ among the calibration methods in
				// this file. Here they are "AA" (170) and "00" (0).
				myData[2] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));

				_hex = "00";
				myData[3] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));

				_hex = "55";
				// _hex stays "55" (85) through these eight assignments, so bytes 4 to 11 all
				// receive 85.
				myData[4] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[5] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[6] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[7] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[8] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[9] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[10] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[11] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));

				// A null or empty strIP selects the serial connection. Any other text selects TCP,
				// where only strIP and iPort are used.
				if (String.IsNullOrEmpty(strIP))
				{
					// Locking the shared GlobalClass.mdbs object lets only one thread at a time
					// run the open, send and close sequence on it. The lock is released even if a
					// call inside throws.
					lock (GlobalClass.mdbs)//鎖定  
					{
						// When Open fails, no Close is attempted, and the status text left by the
						// failed Open becomes strMsg.
						if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
						{
							bResult = GlobalClass.mdbs.SendCalibration(myData);
							// strMsg is read right after the send and before Close, so it reflects
							// the send rather than the close.
							strMsg = GlobalClass.mdbs.modbusStatus;

							// A failed Close makes the method return false even when the send
							// itself succeeded.
							if (GlobalClass.mdbs.Close() == false)
								return false;

							return bResult;
						}
						else
						{
							strMsg = GlobalClass.mdbs.modbusStatus;

							return false;
						}
					}
				}
				else
				{
					// The TCP branch mirrors the serial one but uses the separate
					// GlobalClass.mdbsTcpIP object and its own lock. A serial call and a TCP call
					// can therefore run at the same time.
					lock (GlobalClass.mdbsTcpIP)//鎖定  
					{
						// When Open(strIP, iPort) fails, strMsg takes its status and false is
						// returned without a Close.
						if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
						{
							bResult = GlobalClass.mdbsTcpIP.SendCalibration(myData);
							strMsg = GlobalClass.mdbsTcpIP.modbusStatus;

							// Here too, a failed Close overrides a successful send and yields
							// false.
							if (GlobalClass.mdbsTcpIP.Close() == false)
								return false;

							return bResult;
						}
						else
						{
							strMsg = GlobalClass.mdbsTcpIP.modbusStatus;

							return false;
						}
					}
				}
			}
			catch (Exception e)
			{
				// Exceptions from parsing, opening, sending or closing are rethrown to the caller.
				throw e;
			}
		}

		// 校正結束 (Function Code : 2336) =============================================

		/// <summary>
		/// [Write] 校正結束 (Function Code:2336)
		/// </summary>
		/// <param name="portName"></param>
		/// <param name="baudRate"></param>
		/// <param name="databits"></param>
		/// <param name="parity"></param>
		/// <param name="stopBits"></param>
		/// <param name="strMsg"></param>
		/// <returns></returns>
		public static bool SetExitCalibration(
			string strIP,
			int iPort,
			string portName,
			int baudRate,
			int databits,
			string parity,
			string stopBits,
			int iWriteTimeOut,
			int iReadTimeOut,
			string strDeviceAddress,
			ref string strMsg)
		{
			bool bResult = false;

			try
			{
				// The frame has the same 14-byte shape as in SetEnterCalibration, and indices 12
				// and 13 stay 0.
				byte[] myData = new byte[14];
				string _hex = "";

				myData[0] = Convert.ToByte("00");
				_hex = "0E";
				myData[1] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));

				// This frame differs from SetEnterCalibration only in byte 2, which is "55" (85)
				// instead of "AA" (170).
				_hex = "55";
				myData[2] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));

				_hex = "00";
				myData[3] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));

				// Bytes 4 to 11 again all take 85.
				_hex = "55";
				myData[4] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[5] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[6] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[7] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[8] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[9] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[10] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[11] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));

				// The transport choice is the same: a null or empty strIP means serial, anything
				// else means TCP.
				if (String.IsNullOrEmpty(strIP))
				{
					// The same shared serial object and lock are used as in every calibration
					// method, so these calls never overlap on one connection.
					lock (GlobalClass.mdbs)//鎖定  
					{
						if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
						{
							bResult = GlobalClass.mdbs.SendCalibration(myData);
							strMsg = GlobalClass.mdbs.modbusStatus;

							// The close result is checked after strMsg is taken, so a failed Close
							// returns false while strMsg still holds the send status.
							if (GlobalClass.mdbs.Close() == false)
								return false;

							return bResult;
						}
						else
						{
							strMsg = GlobalClass.mdbs.modbusStatus;

							return false;
						}
					}
				}
				else
				{
					lock (GlobalClass.mdbsTcpIP)//鎖定  
					{
						// On the TCP side, a failed Open returns false without a Close, and strMsg
						// is set from that failure.
						if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
						{
							bResult = GlobalClass.mdbsTcpIP.SendCalibration(myData);
							strMsg = GlobalClass.mdbsTcpIP.modbusStatus;

							if (GlobalClass.mdbsTcpIP.Close() == false)
								return false;

							return bResult;
						}
						else
						{
							strMsg = GlobalClass.mdbsTcpIP.modbusStatus;

							return false;
						}
					}
				}
			}
			catch (Exception e)
			{
				// Exceptions are rethrown to the caller.
				throw e;
			}
		}

		// UI零落差校正 (Function Code : 2336) =========================================

		/// <summary>
		/// [Write] UI零落差校正 (Function Code:2336)
		/// </summary>
		/// <param name="portName"></param>
		/// <param name="baudRate"></param>
		/// <param name="databits"></param>
		/// <param name="parity"></param>
		/// <param name="stopBits"></param>
		/// <param name="strMsg"></param>
		/// <returns></returns>
		public static bool SetUIZeroCalibration(
			string strIP,
			int iPort,
			string portName,
			int baudRate,
			int databits,
			string parity,
			string stopBits,
			int iWriteTimeOut,
			int iReadTimeOut,
			string strDeviceAddress,
			ref string strMsg)
		{
			bool bResult = false;

			try
			{
				// The 14-byte frame is built as in the other calibration methods, with indices 12
				// and 13 left at 0.
				byte[] myData = new byte[14];
				string _hex = "";

				myData[0] = Convert.ToByte("00");
				_hex = "0E";
				myData[1] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));

				// Byte 2 is "A0" (160) here with byte 3 "00". The methods below keep "A0" and step
				// byte 3 through "01" to "05".
				_hex = "A0";
				myData[2] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));

				_hex = "00";
				myData[3] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));

				_hex = "55";
				// Bytes 4 to 11 take 85 from "55".
				myData[4] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[5] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[6] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[7] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[8] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[9] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[10] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[11] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));

				// A null or empty strIP selects serial through GlobalClass.mdbs; otherwise TCP
				// through GlobalClass.mdbsTcpIP.
				if (String.IsNullOrEmpty(strIP))
				{
					lock (GlobalClass.mdbs)//鎖定  
					{
						if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
						{
							bResult = GlobalClass.mdbs.SendCalibration(myData);
							strMsg = GlobalClass.mdbs.modbusStatus;

							// Returning false on a failed Close hides a successful send from the
							// caller, though strMsg already holds the send status.
							if (GlobalClass.mdbs.Close() == false)
								return false;

							return bResult;
						}
						else
						{
							strMsg = GlobalClass.mdbs.modbusStatus;

							return false;
						}
					}
				}
				else
				{
					lock (GlobalClass.mdbsTcpIP)//鎖定  
					{
						// The TCP path opens, sends, reads the status and closes in the same order
						// as the serial path.
						if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
						{
							bResult = GlobalClass.mdbsTcpIP.SendCalibration(myData);
							strMsg = GlobalClass.mdbsTcpIP.modbusStatus;

							if (GlobalClass.mdbsTcpIP.Close() == false)
								return false;

							return bResult;
						}
						else
						{
							strMsg = GlobalClass.mdbsTcpIP.modbusStatus;

							return false;
						}
					}
				}
			}
			catch (Exception e)
			{
				// Exceptions are rethrown to the caller.
				throw e;
			}
		}

		// UI滿載校正 (Function Code : 2336) =========================================

		/// <summary>
		/// [Write] UI滿載校正 (Function Code:2336)
		/// </summary>
		/// <param name="portName"></param>
		/// <param name="baudRate"></param>
		/// <param name="databits"></param>
		/// <param name="parity"></param>
		/// <param name="stopBits"></param>
		/// <param name="strMsg"></param>
		/// <returns></returns>
		public static bool SetUIFullCalibration(
			string strIP,
			int iPort,
			string portName,
			int baudRate,
			int databits,
			string parity,
			string stopBits,
			int iWriteTimeOut,
			int iReadTimeOut,
			string strDeviceAddress,
			ref string strMsg)
		{
			bool bResult = false;

			try
			{
				byte[] myData = new byte[14];
				string _hex = "";

				myData[0] = Convert.ToByte("00");
				_hex = "0E";
				myData[1] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));

				// Byte 2 stays "A0" (160), as in SetUIZeroCalibration.
				_hex = "A0";
				myData[2] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));

				// Byte 3 is "01" (1), the only difference from SetUIZeroCalibration.
				_hex = "01";
				myData[3] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));

				_hex = "55";
				myData[4] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[5] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[6] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[7] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[8] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[9] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[10] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[11] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));

				// The transport is chosen by strIP exactly as in the other calibration methods.
				if (String.IsNullOrEmpty(strIP))
				{
					lock (GlobalClass.mdbs)//鎖定  
					{
						if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
						{
							bResult = GlobalClass.mdbs.SendCalibration(myData);
							strMsg = GlobalClass.mdbs.modbusStatus;

							// A failed Close yields false regardless of bResult.
							if (GlobalClass.mdbs.Close() == false)
								return false;

							return bResult;
						}
						else
						{
							strMsg = GlobalClass.mdbs.modbusStatus;

							return false;
						}
					}
				}
				else
				{
					lock (GlobalClass.mdbsTcpIP)//鎖定  
					{
						// When the TCP Open fails, no frame is sent and strMsg reports the
						// failure.
						if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
						{
							bResult = GlobalClass.mdbsTcpIP.SendCalibration(myData);
							strMsg = GlobalClass.mdbsTcpIP.modbusStatus;

							if (GlobalClass.mdbsTcpIP.Close() == false)
								return false;

							return bResult;
						}
						else
						{
							strMsg = GlobalClass.mdbsTcpIP.modbusStatus;

							return false;
						}
					}
				}
			}
			catch (Exception e)
			{
				// Exceptions are rethrown to the caller.
				throw e;
			}
		}

		// P/S校正 (Function Code : 2336) =============================================

		/// <summary>
		/// [Write] P/S校正 (Function Code:2336)
		/// </summary>
		/// <param name="portName"></param>
		/// <param name="baudRate"></param>
		/// <param name="databits"></param>
		/// <param name="parity"></param>
		/// <param name="stopBits"></param>
		/// <param name="strMsg"></param>
		/// <returns></returns>
		public static bool SetPSCalibration(
			string strIP,
			int iPort,
			string portName,
			int baudRate,
			int databits,
			string parity,
			string stopBits,
			int iWriteTimeOut,
			int iReadTimeOut,
			string strDeviceAddress,
			ref string strMsg)
		{
			bool bResult = false;

			try
			{
				byte[] myData = new byte[14];
				string _hex = "";

				myData[0] = Convert.ToByte("00");
				_hex = "0E";
				myData[1] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));

				// Byte 2 is "A0" (160) again.
				_hex = "A0";
				myData[2] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));

				// Byte 3 is "02" (2) for this method.
				_hex = "02";
				myData[3] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));

				_hex = "55";
				myData[4] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[5] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[6] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[7] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[8] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[9] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[10] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[11] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));

				// A null or empty strIP means serial; otherwise the TCP object is opened with
				// strIP and iPort.
				if (String.IsNullOrEmpty(strIP))
				{
					lock (GlobalClass.mdbs)//鎖定  
					{
						if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
						{
							bResult = GlobalClass.mdbs.SendCalibration(myData);
							strMsg = GlobalClass.mdbs.modbusStatus;

							// The send result is returned only if Close also succeeds.
							if (GlobalClass.mdbs.Close() == false)
								return false;

							return bResult;
						}
						else
						{
							strMsg = GlobalClass.mdbs.modbusStatus;

							return false;
						}
					}
				}
				else
				{
					lock (GlobalClass.mdbsTcpIP)//鎖定  
					{
						// The TCP branch holds the mdbsTcpIP lock across open, send and close.
						if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
						{
							bResult = GlobalClass.mdbsTcpIP.SendCalibration(myData);
							strMsg = GlobalClass.mdbsTcpIP.modbusStatus;

							if (GlobalClass.mdbsTcpIP.Close() == false)
								return false;

							return bResult;
						}
						else
						{
							strMsg = GlobalClass.mdbsTcpIP.modbusStatus;

							return false;
						}
					}
				}
			}
			catch (Exception e)
			{
				// Exceptions are rethrown to the caller.
				throw e;
			}
		}

		// Q校正 (Function Code : 2336) ================================================

		/// <summary>
		/// [Write] Q校正 (Function Code:2336)
		/// </summary>
		/// <param name="portName"></param>
		/// <param name="baudRate"></param>
		/// <param name="databits"></param>
		/// <param name="parity"></param>
		/// <param name="stopBits"></param>
		/// <param name="strMsg"></param>
		/// <returns></returns>
		public static bool SetQCalibration(
			string strIP,
			int iPort,
			string portName,
			int baudRate,
			int databits,
			string parity,
			string stopBits,
			int iWriteTimeOut,
			int iReadTimeOut,
			string strDeviceAddress,
			ref string strMsg)
		{
			bool bResult = false;

			try
			{
				byte[] myData = new byte[14];
				string _hex = "";

				myData[0] = Convert.ToByte("00");
				_hex = "0E";
				myData[1] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));

				// Byte 2 is "A0" (160), as in the other methods of this group.
				_hex = "A0";
				myData[2] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));

				// Byte 3 is "03" (3) here; bytes 4 to 11 follow as 85.
				_hex = "03";
				myData[3] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));

				_hex = "55";
				myData[4] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[5] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[6] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[7] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[8] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[9] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[10] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[11] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));

				// Serial is used when strIP is null or empty, TCP otherwise.
				if (String.IsNullOrEmpty(strIP))
				{
					lock (GlobalClass.mdbs)//鎖定  
					{
						if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
						{
							bResult = GlobalClass.mdbs.SendCalibration(myData);
							strMsg = GlobalClass.mdbs.modbusStatus;

							// A failed Close makes the result false even after a successful send.
							if (GlobalClass.mdbs.Close() == false)
								return false;

							return bResult;
						}
						else
						{
							strMsg = GlobalClass.mdbs.modbusStatus;

							return false;
						}
					}
				}
				else
				{
					lock (GlobalClass.mdbsTcpIP)//鎖定  
					{
						// On TCP Open failure, strMsg takes the status and no send happens.
						if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
						{
							bResult = GlobalClass.mdbsTcpIP.SendCalibration(myData);
							strMsg = GlobalClass.mdbsTcpIP.modbusStatus;

							if (GlobalClass.mdbsTcpIP.Close() == false)
								return false;

							return bResult;
						}
						else
						{
							strMsg = GlobalClass.mdbsTcpIP.modbusStatus;

							return false;
						}
					}
				}
			}
			catch (Exception e)
			{
				// Exceptions are rethrown to the caller.
				throw e;
			}
		}

		// 相位補償 (Function Code : 2336) =============================================

		/// <summary>
		/// [Write] 相位補償 (Function Code:2336)
		/// </summary>
		/// <param name="portName"></param>
		/// <param name="baudRate"></param>
		/// <param name="databits"></param>
		/// <param name="parity"></param>
		/// <param name="stopBits"></param>
		/// <param name="strMsg"></param>
		/// <returns></returns>
		public static bool SetPhasicCalibration(
			string strIP,
			int iPort,
			string portName,
			int baudRate,
			int databits,
			string parity,
			string stopBits,
			int iWriteTimeOut,
			int iReadTimeOut,
			string strDeviceAddress,
			ref string strMsg)
		{
			bool bResult = false;

			try
			{
				byte[] myData = new byte[14];
				string _hex = "";

				myData[0] = Convert.ToByte("00");
				_hex = "0E";
				myData[1] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));

				// Byte 2 remains "A0" (160).
				_hex = "A0";
				myData[2] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));

				// Byte 3 is "04" (4) for this method.
				_hex = "04";
				myData[3] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));

				_hex = "55";
				myData[4] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[5] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[6] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[7] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[8] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[9] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[10] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[11] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));

				// The transport is selected by whether strIP is null or empty.
				if (String.IsNullOrEmpty(strIP))
				{
					lock (GlobalClass.mdbs)//鎖定  
					{
						if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
						{
							bResult = GlobalClass.mdbs.SendCalibration(myData);
							strMsg = GlobalClass.mdbs.modbusStatus;

							// The close check runs after strMsg is captured, so strMsg keeps the
							// send status even when false is returned.
							if (GlobalClass.mdbs.Close() == false)
								return false;

							return bResult;
						}
						else
						{
							strMsg = GlobalClass.mdbs.modbusStatus;

							return false;
						}
					}
				}
				else
				{
					lock (GlobalClass.mdbsTcpIP)//鎖定  
					{
						// The TCP sequence is the same: open, send, read status, close.
						if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
						{
							bResult = GlobalClass.mdbsTcpIP.SendCalibration(myData);
							strMsg = GlobalClass.mdbsTcpIP.modbusStatus;

							if (GlobalClass.mdbsTcpIP.Close() == false)
								return false;

							return bResult;
						}
						else
						{
							strMsg = GlobalClass.mdbsTcpIP.modbusStatus;

							return false;
						}
					}
				}
			}
			catch (Exception e)
			{
				// Exceptions are rethrown to the caller.
				throw e;
			}
		}

		// 校正儲存 (Function Code : 2336) ==============================================

		/// <summary>
		/// [Write] 校正儲存 (Function Code:2336)
		/// </summary>
		/// <param name="portName"></param>
		/// <param name="baudRate"></param>
		/// <param name="databits"></param>
		/// <param name="parity"></param>
		/// <param name="stopBits"></param>
		/// <param name="strMsg"></param>
		/// <returns></returns>
		public static bool SetSaveCalibration(
			string strIP,
			int iPort,
			string portName,
			int baudRate,
			int databits,
			string parity,
			string stopBits,
			int iWriteTimeOut,
			int iReadTimeOut,
			string strDeviceAddress,
			ref string strMsg)
		{
			bool bResult = false;

			try
			{
				byte[] myData = new byte[14];
				string _hex = "";

				myData[0] = Convert.ToByte("00");
				_hex = "0E";
				myData[1] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));

				// Byte 2 is "A0" (160) once more.
				_hex = "A0";
				myData[2] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));

				// Byte 3 is "05" (5), the highest value in the "A0" series in this file.
				_hex = "05";
				myData[3] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));

				_hex = "55";
				myData[4] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[5] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[6] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[7] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[8] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[9] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[10] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));
				myData[11] = (byte)Convert.ToUInt16(Convert.ToInt16(_hex, 16));

				// An empty or null strIP routes the frame over serial, any other value over TCP.
				if (String.IsNullOrEmpty(strIP))
				{
					lock (GlobalClass.mdbs)//鎖定  
					{
						if (GlobalClass.mdbs.Open(portName, baudRate, databits, parity, stopBits, iWriteTimeOut, iReadTimeOut))
						{
							bResult = GlobalClass.mdbs.SendCalibration(myData);
							strMsg = GlobalClass.mdbs.modbusStatus;

							// A failed Close turns the outcome into false.
							if (GlobalClass.mdbs.Close() == false)
								return false;

							return bResult;
						}
						else
						{
							strMsg = GlobalClass.mdbs.modbusStatus;

							return false;
						}
					}
				}
				else
				{
					lock (GlobalClass.mdbsTcpIP)//鎖定  
					{
						// When the TCP Open fails, false is returned with its status in strMsg.
						if (GlobalClass.mdbsTcpIP.Open(strIP, iPort))
						{
							bResult = GlobalClass.mdbsTcpIP.SendCalibration(myData);
							strMsg = GlobalClass.mdbsTcpIP.modbusStatus;

							if (GlobalClass.mdbsTcpIP.Close() == false)
								return false;

							return bResult;
						}
						else
						{
							strMsg = GlobalClass.mdbsTcpIP.modbusStatus;

							return false;
						}
					}
				}
			}
			catch (Exception e)
			{
				// Exceptions are rethrown to the caller.
				throw e;
			}
		}
		#endregion 被呼叫的 校正函數
	}
}
