/*
 * Holds one meter's readings and settings as public fields that callers fill and read directly. It
 * adds no methods to ClsTorterix100. Every array field is allocated at its fixed size when the
 * object is created, and the string fields start as null.
 */
using System;

namespace MeterDataStructure
{
	/// <summary>
	/// 至臻400数据类。一次测量值、二次值、时钟、通讯与扩展模块参数沿用 ClsTorterix100。
	/// </summary>
	public class ClsTorterix400 : ClsTorterix100
	{
		//二次值
		public int Iavg2;
		/// <summary>
		/// These fields come in groups of four: a, b and c, then one field without a letter.
		/// </summary>
		public int FWPa2;
		public int FWPb2;
		public int FWPc2;
		public int FWP2;
		public int FWSa2;
		public int FWSb2;
		public int FWSc2;
		public int FWS2;
		public int FWPFa2;
		public int FWPFb2;
		public int FWPFc2;
		public int FWPF2;
		//电能 [有功/无功, 总/A/B/C/剩余]
		public long[,] Eq = new long[2, 5];
		/// <summary>
		/// Eq_Quadrant has indices 0-3.
		/// </summary>
		public long[] Eq_Quadrant = new long[4];
		public long E_S;
		//基波电能 [有功/无功/视在, 总/A/B/C]
		public long[,] E_JBT = new long[3, 4];
		/// <summary>
		/// 电能表 [12, 8, 5]:每块寄存器分两行。
		/// </summary>
		public long[,,] ElectricEnergy = new long[12, 8, 5];
		//不平衡、THD、相角
		public int[] UKPR = new int[3];
		public int[] IK = new int[3];
		public int[] U_PMZI = new int[4];
		public int[] I_PMZI = new int[4];
		/// <summary>
		/// THD and Phase share the [2, 3] shape. Any index outside 0-1 or 0-2 throws
		/// IndexOutOfRangeException.
		/// </summary>
		public int[,] THD = new int[2, 3];
		public int[,] Phase = new int[2, 3];
		public string AlarmStatus;
		//校准系数
		public int[,] AOCalibrateCoefficient = new int[4, 2];
		public int[] ZeroWave = new int[12];
		public int[] PhasicCoefficient = new int[9];
		public int[] UCoefficient = new int[3];
		public int[] ICoefficient = new int[9];
		public int[] Power = new int[9];
		public int[] PGA = new int[6];
		//谐波 [U/I, 相, 次] 含有率与相角
		public int[,,] HRUIabc = new int[2, 3, 50];
		/// <summary>
		/// HRPAUIabc has the same [2, 3, 50] shape as HRUIabc, so one [k, p, h] index addresses the
		/// matching entry in both. The last index runs from 0 to 49.
		/// </summary>
		public int[,,] HRPAUIabc = new int[2, 3, 50];
		//需量
		public int[] Demand_Current = new int[6];
		public int[,] Demand_Value = new int[4, 6];
		/// <summary>
		/// Demand_Time matches Demand_Value's [4, 6] shape, pairing each value with a string slot
		/// that stays null until it is assigned.
		/// </summary>
		public string[,] Demand_Time = new string[4, 6];
		/// <summary>
		/// 波形 [抄表/事件, 电压/电流/开入1, 64点]
		/// </summary>
		public int[,,] WaveData = new int[2, 3, 64];
		//系统设置
		public int Language;
		public int[,] RS485 = new int[2, 3];
		public int UseTransformer_U;
		public int UseTransformer_I;
		public int HarmonicPercentOrValue;
		public int Type_HR;
		public int[] Pulse = new int[2];
		public int[] Customize = new int[5];
		//模拟输出
		public int[] AO_Project = new int[4];
		public int[] AO_Model = new int[4];
		public int[] AO_Upper = new int[4];
		public int[] AO_Lower = new int[4];
		//需量设置
		public int[] Demand_Project = new int[3];
		public int[] Demand_Model = new int[3];
		public int[] Demand_SlipDifferential = new int[3];
		public int[] Demand_CalculationPeriod = new int[3];
		//开关量
		public int[] DI_Setting = new int[16];
		public int[] DO_Model = new int[4];
		/// <summary>
		/// The five DO_ grids are all [4, 6], and their first index spans DO_Model's four entries.
		/// </summary>
		public int[,] DO_Project = new int[4, 6];
		public int[,] DO_Logic = new int[4, 6];
		public int[,] DO_AlarmDelay = new int[4, 6];
		public int[,] DO_AlarmThreshold = new int[4, 6];
		public int[,] DO_Hysteresis = new int[4, 6];
		//费率
		public int[] RateMonth = new int[12];
		/// <summary>
		/// The middle dimension of Rate, 12, matches RateMonth's length.
		/// </summary>
		public int[,,] Rate = new int[4, 12, 3];
		//通讯
		public int[] SCI = new int[3];
		//越限
		public int[] ThresholdValue = new int[10];
		public int[] UpperLower = new int[6];
		public int[] Duration = new int[10];
		//GPRS
		public int[] GPRS = new int[4];
		public string GPRS_Port;
		public string GPRS_DomainName;
		public string GPRS_IP;
		public string GPRS_ServiceCenter;
		public string GPRS_AdminPW;
		/// <summary>
		/// GPRS_UserNumber's three slots are null until they are set.
		/// </summary>
		public string[] GPRS_UserNumber = new string[3];
		public string GPRS_CompanyName;
		public string GPRS_UserCode;
		public string GPRS_ANP;
		public string GPRS_HertTime;
		public string GPRS_APN_UserName;
		public string GPRS_APN_UserCode;
		public string GPRS_Password;
	}
}
