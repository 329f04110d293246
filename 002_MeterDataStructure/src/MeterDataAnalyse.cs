/*
 * Holds meter readings and settings as plain classes and one struct with public mutable fields and
 * no methods, so any code can read or write any field directly. Array fields are allocated at
 * construction with fixed shapes, and writing outside those bounds throws
 * IndexOutOfRangeException. ClsOne, ClsTorterix100SeriesTwo and ClsTorterix130 form one
 * inheritance chain, so each level keeps every field of the level above. The other classes stand
 * alone, even where their fields repeat the same names. Many types pair a float field ending in 1
 * with an integer field of the same stem ending in 2.
 */
using System;

using BasicCommunication;

namespace MeterDataStructure
{
	/// <summary>
	/// PD194E/Z-9HY数据类。
	/// </summary>
	public class ClsPD194EZ9HY9FY
	{
		/// <summary>
		/// Preset to a model string, so this MeterType is non-null from construction, unlike the
		/// MeterType fields in ClsTorterix100 and DigitalDisplay, which start as null.
		/// </summary>
		public string MeterType = "PD194E/Z-9HY";
		public float Ua1;
		public float Ub1;
		public float Uc1;
		public float Uab1;
		public float Ubc1;
		public float Uca1;
		public float Ia1;
		public float Ib1;
		public float Ic1;
		public float Pa1;
		public float Pb1;
		public float Pc1;
		public float P1;
		public float Qa1;
		public float Qb1;
		public float Qc1;
		public float Q1;
		public float S1;
		public float PF1;
		public float F1;
		/// <summary>
		/// Same 4 by 5 shape as EP2 below (20 cells each), but float rather than long, so one pair
		/// of indices addresses matching cells in both.
		/// </summary>
		public float[,] EP1 = new float[4, 5];
		public float Ep_plus1;
		public float Ep_minus1;
		public float Eq_plus1;
		public float Eq_minus1;
		/// <summary>
		/// These strings start as null, and they exist alongside arrDOStatus and arrDIStatus at the
		/// end of the class; nothing here keeps the two forms in step.
		/// </summary>
		public string DOStatus;
		public string DIStatus;
		public int Ua2;
		public int Ub2;
		public int Uc2;
		public int Uab2;
		public int Ubc2;
		public int Uca2;
		public int Ia2;
		public int Ib2;
		public int Ic2;
		public int Pa2;
		public int Pb2;
		public int Pc2;
		public int P2;
		public int Qa2;
		public int Qb2;
		public int Qc2;
		public int Q2;
		public int Sa2;
		public int Sb2;
		public int Sc2;
		public int S2;
		public int PF2;
		public int F2;
		public long[,] EP2 = new long[4, 5];
		public long Ep_plus2;
		public long Ep_minus2;
		public long Eq_plus2;
		public long Eq_minus2;
		public string SoftWareVersion;
		public int Code;
		public int ConnectionMode;
		public int U_Two;
		public int I_Two;
		public int PT;
		public int CT;
		public int PWM_1_4;
		public int PWM_1_20;
		public int PWM_2_4;
		public int PWM_2_20;
		public int PWM_3_4;
		public int PWM_3_20;
		public int PWM_4_4;
		public int PWM_4_20;
		/// <summary>
		/// THD and H share the leading 2 by 3 dimensions. H adds a trailing dimension of 7, so it
		/// holds 2 × 3 × 7 = 42 ints.
		/// </summary>
		public int[,] THD = new int[2, 3];
		public int[,,] H = new int[2, 3, 7];
		public int[] Time = new int[6];
		public int[] Copy = new int[2];
		public int[] RS485 = new int[3];
		public int[,] DO = new int[3, 2];
		public int[] AO = new int[2];
		/// <summary>
		/// Twelve rows of three ints each, 36 cells in all.
		/// </summary>
		public int[,] Rate = new int[12, 3];
		/// <summary>
		/// Four ushorts give 4 × 16 = 64 bit positions for status flags; arrDIStatus below has the
		/// same capacity.
		/// </summary>
		public ushort[] arrDOStatus = new ushort[4];
		public ushort[] arrDIStatus = new ushort[4];
	}

	/// <summary>
	/// 至臻430/630类。
	/// </summary>
	public class ClsTorterix100
	{
		public float Ua1;
		public float Ub1;
		public float Uc1;
		public float Uab1;
		public float Ubc1;
		public float Uca1;
		public float Ia1;
		public float Ib1;
		public float Ic1;
		public float Pa1;
		public float Pb1;
		public float Pc1;
		public float P1;
		public float Qa1;
		public float Qb1;
		public float Qc1;
		public float Q1;
		public float Sa1;
		public float Sb1;
		public float Sc1;
		public float S1;
		public float PFa1;
		public float PFb1;
		public float PFc1;
		public float PF1;
		public float F1;
		public float Ep_plus1;
		public float Ep_minus1;
		public float Eq_plus1;
		public float Eq_minus1;
		public float Une1;
		public float Ule1;
		public float Ie1;
		public float U_Positive1;
		public float U_Negative1;
		public float U_Zero1;
		public float I_Positive1;
		public float I_Negative1;
		public float I_Zero1;
		/// <summary>
		/// Date and time are separate int fields here, whereas ClsPD194EZ9HY9FY keeps them in a
		/// six-element Time array.
		/// </summary>
		public int Year;
		public int Month;
		public int Day;
		public int Hour;
		public int Minute;
		public int Second;
		public int Week;
		public int Ua2;
		public int Ub2;
		public int Uc2;
		public int Uab2;
		public int Ubc2;
		public int Uca2;
		public int Ia2;
		public int Ib2;
		public int Ic2;
		public int Id2;
		public int Pa2;
		public int Pb2;
		public int Pc2;
		public int P2;
		public int Qa2;
		public int Qb2;
		public int Qc2;
		public int Q2;
		public int Sa2;
		public int Sb2;
		public int Sc2;
		public int S2;
		public int PFa2;
		public int PFb2;
		public int PFc2;
		public int PF2;
		public int F2;
		public int Phase_Ua;
		public int Phase_Ub;
		public int Phase_Uc;
		public int Phase_Ia;
		public int Phase_Ib;
		public int Phase_Ic;
		public long Ep_plus2;
		public long Ep_minus2;
		public long Eq_plus2;
		public long Eq_minus2;
		//平均数据
		public int Unavg;
		public int Ulavg;
		public int Iavg;
		public int Pavg;
		public int Qavg;
		public int Savg;

		/// <summary>
		/// The group mixes float and int fields. Assigning a fractional value to the int ones
		/// (I_Zero2, I_UnbalanceFactor2) needs an explicit cast, and that cast truncates; for
		/// example, 2.9f becomes 2.
		/// </summary>
		public float I_Positive2;
		public float I_Negative2;
		public int I_Zero2;
		public int I_UnbalanceFactor2;
		public float U_Positive2;
		public float U_Negative2;
		public int U_Zero2;
		public int U_UnbalanceFactor2;
		//最大需量
		public int Umax;
		public int Imax;
		public int Pmax;
		public int Qmax;
		public int Smax;
		public int Pdem;
		public int Pdemmax;
		public int Qdem;
		public int Qdemmax;
		public int Sdem;
		public int Sdemmax;
		//杂项
		public string MeterType;
		public string SoftWareVersion;
		public int CycShow;
		public int Light;
		public int LithtingTime;
		public int DeviceAddress1;
		public int BaudRate1;
		public int DataFormat1;
		public int DeviceAddress2;
		public int BaudRate2;
		public int DataFormat2;
		public int ConnectionMode;
		public int U_Two;
		public int I_Two;
		/// <summary>
		/// U_One and I_One are long, whereas U_Two and I_Two are int, so products or ratios of the
		/// two need care with integer division and widening.
		/// </summary>
		public long U_One;
		public long I_One;
		//模拟输出
		public int AO_1_Model;
		public int AO_1_Project;
		public int AO_1_Upper;
		public int AO_1_Lower;
		public int AO_2_Model;
		public int AO_2_Project;
		public int AO_2_Upper;
		public int AO_2_Lower;
		public int AO_3_Model;
		public int AO_3_Project;
		public int AO_3_Upper;
		public int AO_3_Lower;
		public int AO_4_Model;
		public int AO_4_Project;
		public int AO_4_Upper;
		public int AO_4_Lower;
		//开关量输出
		public int DO_1_Model;
		public int DO_1_PulseWidth;
		public int DO_1_Project;
		public int DO_1_AlarmDelay;
		public int DO_1_AlarmThreshold;
		public int DO_1_Hysteresis;
		public int DO_2_Model;
		public int DO_2_PulseWidth;
		public int DO_2_Project;
		public int DO_2_AlarmDelay;
		public int DO_2_AlarmThreshold;
		public int DO_2_Hysteresis;
		public int DO_3_Model;
		public int DO_3_PulseWidth;
		public int DO_3_Project;
		public int DO_3_AlarmDelay;
		public int DO_3_AlarmThreshold;
		public int DO_3_Hysteresis;
		public int DO_4_Model;
		public int DO_4_PulseWidth;
		public int DO_4_Project;
		public int DO_4_AlarmDelay;
		public int DO_4_AlarmThreshold;
		public int DO_4_Hysteresis;
		//时区表
		public int PeriodOfTime_1_Hour;
		public int PeriodOfTime_1_Minute;
		public int PeriodOfTime_2_Hour;
		public int PeriodOfTime_2_Minute;
		public int PeriodOfTime_3_Hour;
		public int PeriodOfTime_3_Minute;
		public int PeriodOfTime_4_Hour;
		public int PeriodOfTime_4_Minute;
		public int PeriodOfTime_5_Hour;
		public int PeriodOfTime_5_Minute;
		public int PeriodOfTime_6_Hour;
		public int PeriodOfTime_6_Minute;
		public int PeriodOfTime_7_Hour;
		public int PeriodOfTime_7_Minute;
		public int PeriodOfTime_8_Hour;
		public int PeriodOfTime_8_Minute;
		public int PeriodOfTime_9_Hour;
		public int PeriodOfTime_9_Minute;
		public int PeriodOfTime_10_Hour;
		public int PeriodOfTime_10_Minute;
		public int PeriodOfTime_11_Hour;
		public int PeriodOfTime_11_Minute;
		public int PeriodOfTime_12_Hour;
		public int PeriodOfTime_12_Minute;
		public int Rate1;
		public int Rate2;
		public int Rate3;
		public int Rate4;
		public int Rate5;
		public int Rate6;
		public int Rate7;
		public int Rate8;
		public int Rate9;
		public int Rate10;
		public int Rate11;
		public int Rate12;

		public int MeterReading_Day;
		public int MeterReading_Hour;
		//扩展模块
		public int ExpansionModule_Function;
		public int ExpansionModule_Communication;
		public string ExpansionModule_Communication_Version;
		public int DirectionLog_Interval;

		public string DOStatus;
		public string DIStatus;
		public int PWM_1_4;
		public int PWM_1_20;
		public int PWM_2_4;
		public int PWM_2_20;
		public int PWM_3_4;
		public int PWM_3_20;
		public int PWM_4_4;
		public int PWM_4_20;
		/// <summary>
		/// Indexed as [7, 5], the same shape as the Ep array in ClsTorterix100SeriesTwo.
		/// </summary>
		public long[,] Ep = new long[7, 5];
		public int[] PPer = new int[4];
		public int[,] THD_All = new int[2, 3];
		/// <summary>
		/// Only 2 by 3 here. The per-order values sit in the six seven-element HR arrays below, 6 ×
		/// 7 = 42 ints, the same total as the three-dimensional H in ClsPD194EZ9HY9FY.
		/// </summary>
		public int[,] H = new int[2, 3];
		public int[] HRUa = new int[7];
		public int[] HRUb = new int[7];
		public int[] HRUc = new int[7];
		public int[] HRIa = new int[7];
		public int[] HRIb = new int[7];
		public int[] HRIc = new int[7];

		/// <summary>
		/// DemanMax and DemanMaxTime share the 3 by 8 shape, so one index pair addresses a value
		/// and its time string.
		/// </summary>
		public int[,] DemanMax = new int[3, 8];
		public string[,] DemanMaxTime = new string[3, 8];
		public string[,] SOE = new string[32, 5];
		/// <summary>
		/// Time strings and values share a first dimension of 32, so row i of each belongs
		/// together. The string array starts with null entries.
		/// </summary>
		public string[] MoreLimited_Time = new string[32];
		public int[,] MoreLimited_Value = new int[32, 3];
		/// <summary>
		/// 360 time strings paired with a 360 by 4 value table, which is 1,440 ints allocated for
		/// every instance.
		/// </summary>
		public string[] TrendLog_Time = new string[360];
		public int[,] TrendLog_Value = new int[360, 4];
		public int[] IP = new int[4];
		public int[] SubnetMask = new int[4];
		public int[] Gateway = new int[4];
		public string[] MACAddress = new string[6];
        /// <summary>
        /// Four type codes, separate from the single DirectionLog_Interval above.
        /// </summary>
        public int[] DirectionLog_Type = new int[4];
		/// <summary>
		/// A 4 by 4 table kept apart from the 32-row MoreLimited_Time and MoreLimited_Value arrays
		/// above.
		/// </summary>
		public int[,] MoreLimited = new int[4, 4];

		public ushort[] arrDOStatus = new ushort[4];
		public ushort[] arrDIStatus = new ushort[4];
	}

	/// <summary>
	/// 至臻140系列2数据类。
	/// </summary>
	public class ClsOne
	{
		/// <summary>
		/// These 24 float fields are inherited by ClsTorterix100SeriesTwo and ClsTorterix130, so a
		/// ClsOne reference can hold an instance of either. ClsBaseData repeats the same names but
		/// is an unrelated type, so there is no conversion between the two.
		/// </summary>
		public float Ua1;
		public float Ub1;
		public float Uc1;
		public float Uab1;
		public float Ubc1;
		public float Uca1;
		public float Ia1;
		public float Ib1;
		public float Ic1;
		public float Pa1;
		public float Pb1;
		public float Pc1;
		public float P1;
		public float Qa1;
		public float Qb1;
		public float Qc1;
		public float Q1;
		public float S1;
		public float PF1;
		public float F1;
		public float Ep_plus1;
		public float Ep_minus1;
		public float Eq_plus1;
		public float Eq_minus1;
	}

	/// <summary>
	/// 至臻140系列2数据类。
	/// </summary>
	public class ClsTorterix100SeriesTwo : ClsOne
	{
		/// <summary>
		/// Everything declared here comes on top of the ClsOne fields, which this class inherits.
		/// </summary>
		public int Year;
		public int Month;
		public int Day;
		public int Hour;
		public int Minute;
		public int Second;
		public int Week;
		public int Ua2;
		public int Ub2;
		public int Uc2;
		public int Uab2;
		public int Ubc2;
		public int Uca2;
		public int Ia2;
		public int Ib2;
		public int Ic2;
		public int Id2;
		public int Pa2;
		public int Pb2;
		public int Pc2;
		public int P2;
		public int Qa2;
		public int Qb2;
		public int Qc2;
		public int Q2;
		public int Sa2;
		public int Sb2;
		public int Sc2;
		public int S2;
		public int PFa2;
		public int PFb2;
		public int PFc2;
		public int PF2;
		public int F2;
		public long Ep_plus2;
		public long Ep_minus2;
		public long Eq_plus2;
		public long Eq_minus2;
		//平均数据
		public int Unav;
		public int Ulav;
		public int Iav;
		public int Pav;
		public int Qav;
		public int Sav;
		/// <summary>
		/// No field with this name exists in ClsTorterix100.
		/// </summary>
		public int I0;

		/// <summary>
		/// Seven by five longs, 35 cells.
		/// </summary>
		public long[,] Ep = new long[7, 5];
		public int[] PPer = new int[4];
	}

	/// <summary>
	/// 至臻130/136数据类。
	/// </summary>
	public class ClsTorterix130 : ClsTorterix100SeriesTwo
	{
		/// <summary>
		/// With these three arrays, ClsTorterix130 adds harmonic data to everything inherited from
		/// ClsTorterix100SeriesTwo and ClsOne.
		/// </summary>
		public int[,] THD_All = new int[2, 3];
		public int[,] H = new int[2, 3];
		/// <summary>
		/// The dimension of 7 comes first here, whereas ClsPD194EZ9HY9FY puts it last in its H
		/// array; both hold 42 ints, so copying between them must swap the index order.
		/// </summary>
		public int[,,] HR = new int[7, 2, 3];
	}

	public class Struct
	{
		/// <summary>
		/// A struct, so assigning it to another variable or passing it by value copies every field,
		/// and changes to the copy leave the original untouched. The default value has all numbers
		/// at zero and all strings at null.
		/// </summary>
		public struct DigitalDisplay
		{
			//机器配置信息
			public int Have38400;
			public int Have38400_2;
			public int SamplingSpeed;
			public int SPWorkModel;
			public int AOs;
			public int DIDOs;
			public int DIs;
			public int DOs;
			public int NetRivet;//网口个数

			//电量采集器至臻140数据类-第一屏
			public float Ua1;
			public float Ub1;
			public float Uc1;
			public float Uab1;
			public float Ubc1;
			public float Uca1;
			public float Ia1;
			public float Ib1;
			public float Ic1;
			public float Pa1;
			public float Pb1;
			public float Pc1;
			public float P1;
			public float Qa1;
			public float Qb1;
			public float Qc1;
			public float Q1;
			public float Sa1;
			public float Sb1;
			public float Sc1;
			public float S1;
			public float PFa1;
			public float PFb1;
			public float PFc1;
			public float PF1;
			public float F1;
			/// <summary>
			/// A single float here, whereas ClsPD194EZ9HY9FY keeps EP1 as a 4 by 5 array.
			/// </summary>
			public float EP1;
			public float Une1;
			public float Ule1;
			public float Ie1;
			public float U_Positive1;
			public float U_Negative1;
			public float U_Zero1;
			public float I_Positive1;
			public float I_Negative1;
			public float I_Zero1;
			public string DOStatus;
			public string DIStatus;

			//电量采集器至臻140系列2数据类-第二屏
			public int Ua2;
			public int Ub2;
			public int Uc2;
			public int Uab2;
			public int Ubc2;
			public int Uca2;
			public int Ia2;
			public int Ib2;
			public int Ic2;
			public int Pa2;
			public int Pb2;
			public int Pc2;
			public int P2;
			public int Qa2;
			public int Qb2;
			public int Qc2;
			public int Q2;
			public int Sa2;
			public int Sb2;
			public int Sc2;
			public int S2;
			public int PFa2;
			public int PFb2;
			public int PFc2;
			public int PF2;
			public int F2;
			public int Phase_Ua;
			public int Phase_Ub;
			public int Phase_Uc;
			public int Phase_Ia;
			public int Phase_Ib;
			public int Phase_Ic;
			public float U_Positive2;
			public float U_Negative2;
			public float U_Zero2;
			public int U_UnbalanceFactor2;
			public float I_Positive2;
			public float I_Negative2;
			public float I_Zero2;
			public int I_UnbalanceFactor2;
			//PWM
			public int PWM_1_00;
			public int PWM_1_02;
			public int PWM_1_05;
			public int PWM_1_06;
			public int PWM_1_10;
			public int PWM_1_F10;
			public int PWM_2_00;
			public int PWM_2_02;
			public int PWM_2_05;
			public int PWM_2_06;
			public int PWM_2_10;
			public int PWM_2_F10;
			public int PWM_3_00;
			public int PWM_3_02;
			public int PWM_3_05;
			public int PWM_3_06;
			public int PWM_3_10;
			public int PWM_3_F10;
			//杂项
			public int CycShowInterval;
			public int LEDLighteness;
			public int DeviceAddress;
			public int BaudRate;
			public int DataFormat;
			public int DeviceAddress2;
			public int BaudRate2;
			public int DataFormat2;
			public int RangeAbility;
			public int kLampShowOnOff;
			/// <summary>
			/// The value and its decimal-point position are held as separate int pairs (U_One and
			/// U_One_Dot, and so on).
			/// </summary>
			public int U_One;
			public int U_One_Dot;
			public int I_One;
			public int I_One_Dot;
			public int mLampShowOnOff;
			public int VA;
			public int U_Two;
			public int U_Two_Dot;
			public int I_Two;
			public int I_Two_Dot;
			public int CommunicationType;
			//模拟输出
			public int AO_1_Model;
			public int AO_1_0;
			public int AO_1_1;
			public int AO_1_2;
			public int AO_1_3;
			public int AO_2_Model;
			public int AO_2_0;
			public int AO_2_1;
			public int AO_2_2;
			public int AO_2_3;
			public int AO_3_Model;
			public int AO_3_0;
			public int AO_3_1;
			public int AO_3_2;
			public int AO_3_3;
			//开关量输出
			public int DO_1_0;
			public int DO_1_1;
			public int DO_1_2;
			public int DO_1_3;
			public int DO_1_4;
			public int DO_1_5;
			public int DO_2_0;
			public int DO_2_1;
			public int DO_2_2;
			public int DO_2_3;
			public int DO_2_4;
			public int DO_2_5;
			public int DO_3_0;
			public int DO_3_1;
			public int DO_3_2;
			public int DO_3_3;
			public int DO_3_4;
			public int DO_3_5;

			public int OpenDisplayInterface;
			public int SignalType;
			public int ConnectionMode;
			public int ACorDC;
			public int ExpansionModule;
			public int ExpansionModule_Communication;
			public string ExpansionModule_Communication_Version;
			public int ExpansionModule_Communication_Working;
			//网络通信
			public int SCI0;
			public int SCI1;
			public int SCI2;
			public int SCI3;
			/// <summary>
			/// The address parts are four separate int fields rather than an array, so code that
			/// loops over them must name each field.
			/// </summary>
			public int IP0;
			public int IP1;
			public int IP2;
			public int IP3;
			public int SubnetMask0;
			public int SubnetMask1;
			public int SubnetMask2;
			public int SubnetMask3;
			public int Gateway0;
			public int Gateway1;
			public int Gateway2;
			public int Gateway3;
			public int DNS0;
			public int DNS1;
			public int DNS2;
			public int DNS3;
			/// <summary>
			/// Six string fields with no element count enforced, unlike the string[6] MACAddress
			/// arrays in the classes.
			/// </summary>
			public string MACAddress0;
			public string MACAddress1;
			public string MACAddress2;
			public string MACAddress3;
			public string MACAddress4;
			public string MACAddress5;
			//系统状态
			public int ShowSetting;
			public int Year;
			public int Month;
			public int Day;
			public int Hour;
			public int Minute;
			public int Second;
			public int Week;

			public string MeterType;
			public string SoftWareVersion;
			public string SoftWareVersion1;
			public string SoftWareVersion2;
			//101
			public int InformationAdd_101;
			public int BackScan_101;
			public int CyclicCirculate_101;
			/// <summary>
			/// RemoteSet_101 and RemoteSet_104 are long, while the other protocol settings are int.
			/// </summary>
			public long RemoteSet_101;
			//104
			public int InformationAdd_104;
			public int Type_YaoCe_104;
			public int Type_YaoXin_104;
			public int Type_YaoKong_104;
			public int T0_104;
			public int T1_104;
			public int T2_104;
			public int T3_104;
			public int BackScan_104;
			public int CyclicCirculate_104;
			/// <summary>
			/// These fields are decimal, which is 16 bytes each, so every copy of the struct also
			/// copies all of them.
			/// </summary>
			public decimal Ua_104;
			public decimal Ub_104;
			public decimal Uc_104;
			public decimal Uab_104;
			public decimal Ubc_104;
			public decimal Uca_104;
			public decimal Ia_104;
			public decimal Ib_104;
			public decimal Ic_104;
			public decimal Pa_104;
			public decimal Pb_104;
			public decimal Pc_104;
			public decimal P_104;
			public decimal Qa_104;
			public decimal Qb_104;
			public decimal Qc_104;
			public decimal Q_104;
			public decimal Sa_104;
			public decimal Sb_104;
			public decimal Sc_104;
			public decimal S_104;
			public decimal PFa_104;
			public decimal PFb_104;
			public decimal PFc_104;
			public decimal PF_104;
			public decimal F_104;
			public long RemoteSet_104;
			public decimal Ulnag_104;
			public decimal Ullag_104;
			public decimal Iag_104;
			public decimal U0_104;
			public decimal I0_104;
			//模块特定
			public int Module_Communication;
			public int Module_AOs;
			public int Module_DIs;
			public int Module_DOs;
			public int Module_Ideotype;
			//8B0
			public string strVersion_8B0;
			//其他
			public int Shield;
		}
	}

	/// <summary>
	/// 历史数据类。
	/// </summary>
	public class ClsHistoryData
	{
		/// <summary>
		/// Holds DateTime.MinValue until assigned.
		/// </summary>
		public DateTime dtRecordDate;
		/// <summary>
		/// Eight values per record, matching the eight HistoryRecordPara settings in ClsTorterix610.
		/// </summary>
		public float[] Data = new float[8];
	}

	/// <summary>
	/// 直流数据类。
	/// </summary>
	public class ClsDC
	{
		/// <summary>
		/// The measured values are float; the configuration below is int.
		/// </summary>
		public float U;
		public float I;
		public float P;
		public float Ep_plus;
		public float Ep_minus;
		//杂项
		public int CycShowInterval;
		public int LithtingTime;
		public int DeviceAddress1;
		public int BaudRate1;
		public int DataFormat1;
		public int RangeAbility;
		/// <summary>
		/// int here, whereas ClsTorterix100 and ClsTorterix610 declare U_One as long.
		/// </summary>
		public int U_One;
		public int U_One_Dot;
		public int I_One;
		public int I_One_Dot;
		public int SignalUnit_U;
		public int U_Two;
		public int U_Two_Dot;
		public int SignalUnit_I;
		public int I_Two;
		public int I_Two_Dot;
	}

	public class ClsTorterix610
	{
		/// <summary>
		/// Each element of an array of this struct is a value. Assigning through the array index,
		/// as in uRecord[i].fValue = x, changes the stored element, but copying an element into a
		/// local and editing the local does not.
		/// </summary>
		public struct URecord
		{
			public DateTime dtBegin;
			public DateTime dtEnd;
			public float fValue;
		}
		/// <summary>
		/// Sixteen elements, each starting with DateTime.MinValue for both times and 0 for fValue.
		/// </summary>
		public URecord[] uRecord = new URecord[16];
		//湛馨Ⅱ数据类
		//一屏
		public float[,] U1 = new float[2, 3];
		public float[] I1 = new float[4];
		public float[] P1 = new float[4];
		public float[] Q1 = new float[4];
		public float[] S1 = new float[4];
		public float[] PF1 = new float[4];
		public float F1;
		public float[,] Epq1 = new float[2, 2];
		public float[] Eq_4Quadrant1 = new float[4];
		/// <summary>
		/// Single-element arrays, so the only valid index is 0.
		/// </summary>
		public float[] LOETransformerI1 = new float[1];
		public float[] Temperature1 = new float[1];
		/// <summary>
		/// Inside this class, the simple name DateTime in an expression refers to this int[8]
		/// field. Static members of System.DateTime therefore need the qualified name here,
		/// although type positions such as DateTime[] still resolve to the System type.
		/// </summary>
		public int[] DateTime = new int[8];
		//二屏
		public float[,] U2 = new float[2, 3];
		public float[] I2 = new float[4];
		public int[] P2 = new int[4];
		public int[] Q2 = new int[4];
		public int[] S2 = new int[4];
		public float[] PF2 = new float[4];
		public float F2;
		public float[] UIavg2 = new float[3];
		/// <summary>
		/// Preset to 16 '0' characters, so indexing any position 0 to 15 works before the first
		/// assignment, unlike the null status strings in the other classes.
		/// </summary>
		public string DOStatus = "0000000000000000";
		public string DIStatus = "0000000000000000";
		public long[] PulseNumber = new long[12];
		public float[] AI = new float[4];
		public float[] AO = new float[4];
		public float[] LOETransformerI = new float[2];
		public float[] Temperature = new float[2];
		public float[,] Phase = new float[2, 3];
		public float[,] PMZI = new float[2, 5];
		public float[] UKPR = new float[3];
		public float[] IK = new float[3];
		public float[] TelHWaveCoefficient = new float[3];
		public float VCDC;
		public float PGVPercent;
		public float PGFPercent;
		public float[,] VFU = new float[3, 3];
		public decimal[,] THD = new decimal[2, 3];
		public decimal[,,] FRHR = new decimal[2, 2, 3];
		/// <summary>
		/// 2 × 3 × 63 = 378 decimals of 16 bytes each, about 6 KB per instance.
		/// </summary>
		public decimal[,,] HR = new decimal[2, 3, 63];
		public decimal[,] FWPQSPF = new decimal[4, 4];
		public long[,] EpqZABC = new long[5, 4];
		public long[,] E_XBB = new long[3, 4];
		/// <summary>
		/// 2 × 14 × 5 = 140 longs.
		/// </summary>
		public long[,,] Epq_Rate = new long[2, 14, 5];
		public int[,] Demand_Value = new int[5, 6];
		/// <summary>
		/// 4 × 2 × 2 × 3 = 48 floats.
		/// </summary>
		public float[,,,] U_MaxMin = new float[4, 2, 2, 3];
		public float[,,] I_MaxMin = new float[4, 2, 5];
		public int[,,] PQS_MaxMin = new int[4, 3, 2];
		public float[,,,] THD_MaxMin = new float[4, 2, 2, 3];
		public string MeterType = string.Empty;
		public string SoftWareVersion = string.Empty;
		/// <summary>
		/// A short holds −32768 to 32767, so values outside that range need a check or a cast
		/// before they are stored. The array holds 2 × 3 × 32 = 192 shorts.
		/// </summary>
		public short[,,] WaveData = new short[2, 3, 32];
		public string[,] MeterRecordLog = new string[6, 2];
		public int[] RecordNum = new int[7];
		//公共参数
		public int CycShowInterval;
		public int Light;
		public int DefalutForm;
		public int AlertPercentOrLanguage;
		public int[,] RS485 = new int[2, 3];
		public int ConnectionMode;
		public int U_Two;
		public int I_Two;
		public int I_Two_4;
		public long U_One;
		public long I_One;
		public long I_One_4;
		public int[,] Qualified_UpDown = new int[2, 2];
		public int[,] ThresholdHZL_U = new int[3, 2];
		public int[,] ThresholdHZL_GZLB = new int[3, 2];
		public int[] Enabled = new int[3];
		public int[] DI = new int[8];
		public int[,] DO = new int[2, 2];
		public int[,,] DO_Logic = new int[2, 6, 4];
		public int[,] Demand = new int[6, 4];
		public int[,,] ExpenseRate_Day = new int[2, 12, 3];
		public int[] ExpenseRate_Month = new int[12];
		public int[] CopyMeterDateTime = new int[2];
		public int[] IP = new int[4];
		public int[] SubnetMask = new int[4];
		public int[] Gateway = new int[4];
		public string[] MACAddress = new string[6];
		public int HistoryRecordInterval;
		public int[] HistoryRecordPara = new int[8];
		/// <summary>
		/// The only array here with initial contents: row 0 starts as 4 and 65000, row 1 as zeros,
		/// so code that relies on default zeros would misread row 0.
		/// </summary>
		public int[,] FileRecordNum = new int[2, 2] { { 4, 65000 }, { 0, 0 } };
		/// <summary>
		/// A single ClsHistoryData instance, not an array, so it holds one record at a time.
		/// </summary>
		public ClsHistoryData arrHistoryData = new ClsHistoryData();
		public string[,] SOEEvent = new string[100, 5];
		/// <summary>
		/// The date array and the value table share a first dimension of 31, so row i of each
		/// belongs together.
		/// </summary>
		public DateTime[] EpqRecord_DateTime = new DateTime[31];
		public float[,] EpqRecord_Value = new float[31, 8];
		public string[,] GZLB_DateTime = new string[10, 2];
		public float[,,] GZLB_Extremum = new float[10, 3, 3];
		/// <summary>
		/// 10 × 10 × 2 × 3 × 80 = 48,000 ints, about 192 KB, allocated whenever a ClsTorterix610 is
		/// constructed.
		/// </summary>
		public int[,,,,] GZLB_Wave = new int[10, 10, 2, 3, 80];
		public string[] GZLB_GZLX = new string[10];
		/// <summary>
		/// The SDLB arrays use the same inner shapes as the GZLB arrays but a first dimension of 1,
		/// so their only valid leading index is 0. SDLB_Wave holds 4,800 ints.
		/// </summary>
		public string[,] SDLB_DateTime = new string[1, 2];
		public float[,,] SDLB_Extremum = new float[1, 3, 3];
		public int[,,,,] SDLB_Wave = new int[1, 10, 2, 3, 80];

	}

	/// <summary>
	/// Has no access modifier, so it is internal and visible only within its own assembly. It
	/// repeats the ClsOne fields without deriving from ClsOne.
	/// </summary>
	class ClsBaseData
	{
		public float Ua1;
		public float Ub1;
		public float Uc1;
		public float Uab1;
		public float Ubc1;
		public float Uca1;
		public float Ia1;
		public float Ib1;
		public float Ic1;
		public float Pa1;
		public float Pb1;
		public float Pc1;
		public float P1;
		public float Qa1;
		public float Qb1;
		public float Qc1;
		public float Q1;
		public float S1;
		public float PF1;
		public float F1;
		public float Ep_plus1;
		public float Ep_minus1;
		public float Eq_plus1;
		public float Eq_minus1;
	}
}
