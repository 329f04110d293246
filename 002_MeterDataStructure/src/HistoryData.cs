/*
 * Holds one load-history record as a value type: assigning or passing it copies every field, so
 * changing an element taken from an array does not change the array unless it is written back. The
 * named fields cover energy, voltages, currents and power factors, and Data1 to Data26 are generic
 * slots.
 */
using System;

namespace MeterDataStructure
{
	/// <summary>
	/// 负荷(历史)记录一条。按通道读取时数据依次放在Data1~Data26。
	/// </summary>
	public struct HistoryData
	{
		public DateTime dtRecordDate;
		public int iWeek;
		public float Ep_Import;
		public float Ep_Export;
		public float Eq_Import;
		public float Eq_Export;
		public float Ua;
		public float Ub;
		public float Uc;
		public float Ulnavg;
		public float Uab;
		public float Ubc;
		public float Uca;
		public float Ullavg;
		public float Ia;
		public float Ib;
		public float Ic;
		public float Iavg;
		public float PFa;
		public float PFb;
		public float PFc;
		public float PF;
		public float Data1;
		public float Data2;
		public float Data3;
		public float Data4;
		public float Data5;
		public float Data6;
		public float Data7;
		public float Data8;
		public float Data9;
		public float Data10;
		public float Data11;
		public float Data12;
		public float Data13;
		public float Data14;
		public float Data15;
		public float Data16;
		public float Data17;
		public float Data18;
		public float Data19;
		public float Data20;
		public float Data21;
		public float Data22;
		public float Data23;
		public float Data24;
		public float Data25;
		public float Data26;
	}
}
