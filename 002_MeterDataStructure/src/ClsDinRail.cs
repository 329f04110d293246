/*
 * Defines the data model for a DIN-rail meter: a connection-mode enum, an event-log entry and a
 * class of public fields whose arrays are all allocated at construction, so readers can index them
 * without null checks.
 */
using System;

namespace MeterDataStructure
{
	/// <summary>
	/// 导轨表连接方式
	/// </summary>
	public enum EnumMeterConnectionMode
	{
		/// <summary>
		/// Numbering starts at 1, so the enum's default value 0 matches no named mode.
		/// </summary>
		DirectMode = 1,
		TransparentTransmissionMode = 2,
		RepeaterMode = 3
	}

	/// <summary>
	/// 导轨表事件记录
	/// </summary>
	public struct DinRailEventLog
	{
		public int iNumber;
		public string strDateTime;
	}

	/// <summary>
	/// 导轨表数据类。U1/I1/P1...为浮点一次值,U2/I2/P2...为整数二次值,
	/// 三相数组的最后一项为总值;电能单位为Wh。
	/// </summary>
	public class ClsDinRail
	{
		/// <summary>
		/// Initialised to empty strings, so these two are never null, unlike the event-log date
		/// strings.
		/// </summary>
		public string MeterType = "";
		public string SoftWareVersion = "";
		/// <summary>
		/// 0:三相四线 1:三相三线 2:单相(监测窗口);主窗口使用 EnumMeterConnectionMode
		/// </summary>
		public int ConnectionMode;
		public float[,] U1 = new float[2, 3];
		public float[] I1 = new float[3];
		public float[] P1 = new float[4];
		public float[] Q1 = new float[4];
		public float[] S1 = new float[4];
		public float[] PF1 = new float[4];
		public float F1;
		public float[,] Epq1 = new float[2, 2];
		public float[,] U2 = new float[2, 3];
		public float[] I2 = new float[3];
		public int[] P2 = new int[4];
		public int[] Q2 = new int[4];
		public int[] S2 = new int[4];
		public float[] PF2 = new float[4];
		public float[,] THD_All = new float[2, 3];
		public float[,] HR = new float[2, 3];
		public float Ulnavg;
		public float Ullavg;
		public float Iavg;
		public int[] PQS_Avg = new int[3];
		public float[,] U_Max = new float[2, 2];
		public float[] I_Max = new float[2];
		public int[,] PQS_Max = new int[2, 3];
		public int[] Demand_PQS_Current = new int[3];
		public int[,] Demand_PQS_Max = new int[2, 3];
		public long[,] Epq2 = new long[2, 2];
		public long Es;
		public long[] Eq_4Quadrant2 = new long[4];
		public long[,] Ep_Rate = new long[4, 5];
		/// <summary>
		/// Inside this class the name DateTime refers to this int[6] field, so the System.DateTime
		/// type has to be written in full here.
		/// </summary>
		public int[] DateTime = new int[6];
		public DinRailEventLog[] Eventlog = new DinRailEventLog[3];
		public int PulseConstant;
		public int CycShow;
		public int DefalutForm;
		public int[] RS485 = new int[3];
		public int CT;
		public int[,,] ExpenseRate_Day = new int[2, 12, 3];
		public int[] ExpenseRate_Month = new int[12];
		public int[] CopyMeterDateTime = new int[2];
	}
}
