/*
 * Holds the values read from or written to a digital display meter as public fields with no
 * behaviour: machine configuration, two screens of measurements, display and analog output
 * settings, network, system status, IEC 101/104 settings and waveform samples. A reader fills one
 * instance field by field, so any field not yet read keeps its default, zero for numbers and null
 * for strings.
 */
namespace MeterDataStructure
{
	/// <summary>
	/// 数显表数据类。成员与Struct.DigitalDisplay同名同型;作为对象传递,读取时原地修改。
	/// </summary>
	public class ClsDigitalDisplay
	{
		//机器配置信息
		public int Have38400;
		public int Have38400_2;
		public int SamplingSpeed;
		public int SPWorkModel;
		public int AOs;
		public int DIDOs;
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
		public float EP1;
		public float Une1;
		public float Ule1;
		public float Ie1;
		/// <summary>
		/// Output and input states are kept as strings, not as bit masks.
		/// </summary>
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
		public int S2;
		public int PF2;
		public int F2;
		public int Phase_Ua;
		public int Phase_Ub;
		public int Phase_Uc;
		public int Phase_Ia;
		public int Phase_Ib;
		public int Phase_Ic;
		/// <summary>
		/// The symmetrical components are float although the surrounding second-screen values are
		/// int; the two unbalance factors stay int.
		/// </summary>
		public float U_Positive2;
		public float U_Negative2;
		public float U_Zero2;
		public int U_UnbalanceFactor2;
		public float I_Positive2;
		public float I_Negative2;
		public float I_Zero2;
		public int I_UnbalanceFactor2;
		//杂项
		public int DeviceAddress2;
		public int BaudRate2;
		public int DataFormat2;
		public int kLampShowOnOff;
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
		public int AO_2_Model;
		public int AO_3_Model;
		public int SignalType;
		public int ConnectionMode;
		public int ACorDC;
		public int ExpansionModule;
		public int ExpansionModule_Communication;
		public string ExpansionModule_Communication_Version;
		public int ExpansionModule_Communication_Working;
		//网络通信
		public int SCI0;
		/// <summary>
		/// IP, subnet mask, gateway and DNS are each split into four int fields, one per octet,
		/// numbered 0 to 3.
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
		/// The MAC address is held as six separate strings, one per byte, rather than one combined
		/// value.
		/// </summary>
		public string MACAddress0;
		public string MACAddress1;
		public string MACAddress2;
		public string MACAddress3;
		public string MACAddress4;
		public string MACAddress5;
		//系统状态
		public int ShowSetting;
		public string MeterType;
		public string SoftWareVersion;
		public string SoftWareVersion1;
		public string SoftWareVersion2;
		//101
		public int InformationAdd_101;
		public int BackScan_101;
		public int CyclicCirculate_101;
		/// <summary>
		/// RemoteSet_101 and RemoteSet_104 are long, wider than the neighbouring int settings.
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
		/// The 104 measurement values use decimal, unlike the float and int forms of the same
		/// quantities on the two screens.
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
		/// <summary>
		/// 波形采样[块, 相, 36]。
		/// </summary>
		public int[,,] WaveData = new int[2, 3, 36];
	}
}
