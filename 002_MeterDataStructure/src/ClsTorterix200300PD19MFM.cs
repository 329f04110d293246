/*
 * Extends ClsTorterix100 with fields for 200/300 series and PD1.9MFM meters: primary and secondary
 * energy, monthly tariff totals, power quality, demand and extreme records, and setup groups for
 * outputs, switching, tariffs, networking, GPRS and load history. It has only public fields and no
 * behaviour, and every array except arrHistoryData is allocated at construction.
 */
namespace MeterDataStructure
{
	/// <summary>
	/// 至臻200/300、PD1.9MFM数据类。与ClsTorterix100同名同型的成员由基类提供。
	/// </summary>
	public class ClsTorterix200300PD19MFM : ClsTorterix100
	{
		/// <summary>
		/// 版本区域("th"或"zh-CN"),由GetProductInfo按软件版本设定。
		/// </summary>
		public string VersionArea;
		public string MeterDescription;
		//电能(一次值)
		public float[,] arrEpq_plus_All1 = new float[2, 5];
		public float[,] Epq_JXTT1 = new float[4, 4];
		public float[] Eq_Quadrant1 = new float[4];
		public float[,] Epq_ABC1 = new float[2, 3];
		//电能(二次值)
		public long AllMonthAll;
		public long AllMonthTine;
		public long AllMonthPeak;
		public long AllMonthFlat;
		public long AllMonthLow;
		public long NoneMonthAll;
		public long NoneMonthTine;
		public long NoneMonthPeak;
		public long NoneMonthFlat;
		public long NoneMonthLow;
		public long[] Ep_plus = new long[4];
		public long[] Ep_minus = new long[4];
		public long[] Eq_plus = new long[4];
		public long[] Eq_minus = new long[4];
		public long[] Eq_Quadrant = new long[4];
		public long[] Ep_ABC = new long[3];
		public long[] Eq_ABC = new long[3];
		public long[] PulseQty = new long[14];
		//费率电能与需量:[0]正向有功,[1]正向无功,[2]正向需量,[3]反向有功,[4]反向无功,[5]反向需量……
		public float[] arrAllMonthAll = new float[12];
		public float[] arrAllMonthTine = new float[12];
		public float[] arrAllMonthPeak = new float[12];
		public float[] arrAllMonthFlat = new float[12];
		public float[] arrAllMonthLow = new float[12];
		public float[] arrNoneMonthAll = new float[12];
		public float[] arrNoneMonthTine = new float[12];
		public float[] arrNoneMonthPeak = new float[12];
		public float[] arrNoneMonthFlat = new float[12];
		public float[] arrNoneMonthLow = new float[12];
		/// <summary>
		/// Indexed by month first; the last two dimensions match arrEpq_minus_All.
		/// </summary>
		public float[,,] arrEpq_minus_12 = new float[12, 2, 5];
		public float[,] arrEpq_minus_All = new float[2, 5];
		//电能质量
		public int TDF;
		public int[] THFF = new int[3];
		public int[] IK = new int[3];
		public int[] UKPR = new int[3];
		public int[] U_PMZI = new int[4];
		public int[] U_MaxMinAvg = new int[3];
		public int Ulnavg;
		public int Ullavg;
		public int[] I_PMZI = new int[4];
		public int[] I_MaxMinAvg = new int[3];
		public int[,] THD = new int[2, 3];
		public int[,] Phase = new int[2, 3];
		/// <summary>
		/// 2~39次谐波含有率,38项。
		/// </summary>
		public new int[] HRUa = new int[38];
		public new int[] HRUb = new int[38];
		public new int[] HRUc = new int[38];
		public new int[] HRIa = new int[38];
		public new int[] HRIb = new int[38];
		public new int[] HRIc = new int[38];
		//需量与极值
		public int[] Demand_Value = new int[20];
		public string[] Demand_Time = new string[20];
		/// <summary>
		/// 极值记录[组, 项, 2]。
		/// </summary>
		public int[,,] DataLog = new int[4, 20, 2];
		//系统设置
		public int CycShowInterval;
		public int DefalutFormOrLanguage;
		public int AlertPercent;
		public int[] DeviceAddress = new int[2];
		public int[] BaudRate = new int[2];
		public int[] DataFormat = new int[2];
		public int UseTransformer_U;
		public int UseTransformer_I;
		//模拟输出
		public int[] AO_Project = new int[4];
		public int[] AO_Model = new int[4];
		public int[] AO_Lower = new int[4];
		public int[] AO_Upper = new int[4];
		//需量设置
		public int[] Demand_Project = new int[4];
		public int[] Demand_Model = new int[4];
		public int[] Demand_SlipDifferential = new int[4];
		public int[] Demand_CalculationPeriod = new int[4];
		//开关量
		public int[] DI_Setting = new int[16];
		public int[] DO_Model = new int[4];
		public int[] DO_PulseWidth = new int[4];
		public int[] DO_AlarmDelay = new int[4];
		/// <summary>
		/// The first dimension of 4 matches the four-entry DO arrays above, and each row has eight
		/// entries for project, threshold and hysteresis.
		/// </summary>
		public int[,] DO_Project = new int[4, 8];
		public int[,] DO_AlarmThreshold = new int[4, 8];
		public int[,] DO_Hysteresis = new int[4, 8];
		//抄表与费率
		public int MeterReading_Day_Demand;
		public int MeterReading_Hour_Demand;
		public int[] RateMonth = new int[12];
		/// <summary>
		/// [费率, 时/分, 时段]。
		/// </summary>
		public int[,,] Rate = new int[4, 2, 12];
		public int[] Weekend = new int[8];
		public int[,] TZDayStart = new int[12, 2];
		/// <summary>
		/// 100个假日,每个3项(7位、4位、5位字段)。
		/// </summary>
		public int[,] Holiday = new int[100, 3];
		//电能质量设置
		public int PQ_U_Lower;
		public int PQ_U_Upper;
		public int PQ_F_Lower;
		public int PQ_F_Upper;
		public int PQ_UnbalanceDegree;
		//网络通信
		public int[] SCI = new int[4];
		public int[] DNS = new int[4];
		//GPRS
		public int[] GPRS = new int[4];
		public string GPRS_Port;
		public string GPRS_DomainName;
		public string GPRS_IP;
		public string GPRS_ServiceCenter;
		public string GPRS_AdminPW;
		public string[] GPRS_UserNumber = new string[3];
		public string GPRS_CompanyName;
		public string GPRS_UserCode;
		public string GPRS_ANP;
		public string GPRS_HertTime;
		public string GPRS_APN_UserName;
		public string GPRS_APN_UserCode;
		public string GPRS_Password;
		//历史记录
		public int HistoryRecordInterval;
		public int[,] HistoryRecordPara = new int[4, 2];
		public int HistoryRecordStartMinutIn1Hour;
		/// <summary>
		/// This has no initializer, so it stays null until something assigns it.
		/// </summary>
		public HistoryData[] arrHistoryData;
	}
}
