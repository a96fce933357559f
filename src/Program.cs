/*
 * Starts the Windows Forms application and defines the serializable project model. A
 * ProjectSerialize holds device and display settings, sixteen field sets of point arrays and
 * sixteen case entries, and it also computes and checks the two-byte CRC used on packets.
 * Program's static fields hold scan geometry that the ProjectSerialize constructor reads when it
 * sizes the point arrays, so they must hold their intended values before a project is created.
 * ProjectBinder limits which types a serialized project may bind to when it is read back.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
namespace LaserProtect
{
	internal static class Program
	{
		/// <summary>
		/// Points per scan. The ProjectSerialize constructor sizes every zone array from this value
		/// at construction time, so changing it later does not resize arrays already built. With
		/// dAngleResolution at 0.5, 541 points span 540 × 0.5 = 270 degrees, the same width as the
		/// default dStart −45 to dEnd 225.
		/// </summary>
		public static int iPointCount = 541;

		public static double dAngleResolution = 0.5;

		public static int iPointCountFront = 541;

		public static double dAngleResolutionFront = 0.5;

		public static int iStartNumber;

		public static int iEndNumber;

		public static int iMaxDistance = 10000;

		public static double dLaserZone1Distance = 1000.0;

		public static bool bHighResolution = false;

		/// <summary>
		/// Windows Forms needs the single-threaded apartment on its UI thread.
		/// </summary>
		[STAThread]
		private static void Main()
		{
			Application.EnableVisualStyles();
			// This must run before the first window is created, otherwise it throws
			// InvalidOperationException.
			Application.SetCompatibleTextRenderingDefault(false);
			// Blocks in the message loop until the main form closes.
			Application.Run(new frmMain());
		}
	}

	/// <summary>
	/// Six point arrays for one field set. Because this is a struct kept in an ArrayList, reading
	/// an entry back gives an unboxed copy. Editing field_Name on that copy does not change the
	/// list entry, but writing into its arrays does, since the arrays are shared references.
	/// </summary>
	[Serializable]
	public struct FieldSet
	{
		public string field_Name;

		public PointF[] pfProtectZone1;

		public PointF[] pfProtectZone2;

		public PointF[] pfProtectZone3;

		public PointF[] pfAllProtectZone1;

		public PointF[] pfAllProtectZone2;

		public PointF[] pfAllProtectZone3;
	}

	/// <summary>
	/// One case entry. The ProjectSerialize constructor enables only entry 0, with all four bytes
	/// set to 3, and leaves the rest disabled with zeros.
	/// </summary>
	[Serializable]
	public struct CaseSet
	{
		public bool bEnabled;

		public byte bZ1;

		public byte bZ2;

		public byte bZ3;

		public byte bZ4;
	}

	[Serializable]
	public struct Resolution
	{
		public int iScanTtimes;
	}

	/// <summary>
	/// Marked Serializable so the whole project, including the boxed structs in alFieldSets, is
	/// written as one object graph. Every type that graph reaches must appear in ProjectBinder's
	/// list, or the project cannot be read back.
	/// </summary>
	[Serializable]
	public class ProjectSerialize
	{
		public Resolution resolution;

		public ArrayList alFieldSets;

		public string sDeviceDescription;

		public int iDeviceType;

		public int iOperateMode;

		public double dStart;

		public double dEnd;

		public int iX0;

		public int iY0;

		public double dRadiusDead;

		public int iGridWidth;

		public int iGridWidthReal;

		public Color colorGrid;

		public string strName;

		public int iFieldCount;

		public CaseSet[] caseset;

		public ProjectSerialize()
		{
			this.sDeviceDescription = "LSPD-LS";
			this.iDeviceType = 170;
			this.iOperateMode = 0;
			this.dStart = -45.0;
			this.dEnd = 225.0;
			this.iX0 = 0;
			this.iY0 = 20;
			this.dRadiusDead = 5.0;
			this.iGridWidth = 50;
			this.iGridWidthReal = 200;
			this.colorGrid = Color.Gray;
			this.strName = "LSPD";
			this.iFieldCount = 0;
			this.caseset = new CaseSet[16];
			// resolution is a struct field, so this writes straight into the project's own copy.
			this.resolution.iScanTtimes = 2;
			// Each of the sixteen blocks below resets every field with default(FieldSet), then
			// allocates all six arrays at Program.iPointCount and adds the boxed copy. The entries
			// end up at indices 0 to 15 in the order they are added.
			FieldSet fs = default(FieldSet);
			fs.field_Name = "区域组一";
			fs.pfProtectZone2 = new PointF[Program.iPointCount];
			fs.pfProtectZone1 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
			fs.pfProtectZone3 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
			this.alFieldSets = new ArrayList();
			this.alFieldSets.Add(fs);
			fs = default(FieldSet);
			fs.field_Name = "区域组二";
			fs.pfProtectZone2 = new PointF[Program.iPointCount];
			fs.pfProtectZone1 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
			fs.pfProtectZone3 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
			this.alFieldSets.Add(fs);
			fs = default(FieldSet);
			fs.field_Name = "区域组三";
			fs.pfProtectZone2 = new PointF[Program.iPointCount];
			fs.pfProtectZone1 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
			fs.pfProtectZone3 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
			this.alFieldSets.Add(fs);
			fs = default(FieldSet);
			fs.field_Name = "区域组四";
			fs.pfProtectZone2 = new PointF[Program.iPointCount];
			fs.pfProtectZone1 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
			fs.pfProtectZone3 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
			this.alFieldSets.Add(fs);
			fs = default(FieldSet);
			fs.field_Name = "区域组五";
			fs.pfProtectZone2 = new PointF[Program.iPointCount];
			fs.pfProtectZone1 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
			fs.pfProtectZone3 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
			this.alFieldSets.Add(fs);
			fs = default(FieldSet);
			fs.field_Name = "区域组六";
			fs.pfProtectZone2 = new PointF[Program.iPointCount];
			fs.pfProtectZone1 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
			fs.pfProtectZone3 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
			this.alFieldSets.Add(fs);
			fs = default(FieldSet);
			fs.field_Name = "区域组七";
			fs.pfProtectZone2 = new PointF[Program.iPointCount];
			fs.pfProtectZone1 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
			fs.pfProtectZone3 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
			this.alFieldSets.Add(fs);
			fs = default(FieldSet);
			fs.field_Name = "区域组八";
			fs.pfProtectZone2 = new PointF[Program.iPointCount];
			fs.pfProtectZone1 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
			fs.pfProtectZone3 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
			this.alFieldSets.Add(fs);
			fs = default(FieldSet);
			fs.field_Name = "区域组九";
			fs.pfProtectZone2 = new PointF[Program.iPointCount];
			fs.pfProtectZone1 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
			fs.pfProtectZone3 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
			this.alFieldSets.Add(fs);
			fs = default(FieldSet);
			fs.field_Name = "区域组十";
			fs.pfProtectZone2 = new PointF[Program.iPointCount];
			fs.pfProtectZone1 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
			fs.pfProtectZone3 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
			this.alFieldSets.Add(fs);
			fs = default(FieldSet);
			fs.field_Name = "区域组十一";
			fs.pfProtectZone2 = new PointF[Program.iPointCount];
			fs.pfProtectZone1 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
			fs.pfProtectZone3 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
			this.alFieldSets.Add(fs);
			fs = default(FieldSet);
			fs.field_Name = "区域组十二";
			fs.pfProtectZone2 = new PointF[Program.iPointCount];
			fs.pfProtectZone1 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
			fs.pfProtectZone3 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
			this.alFieldSets.Add(fs);
			fs = default(FieldSet);
			fs.field_Name = "区域组十三";
			fs.pfProtectZone2 = new PointF[Program.iPointCount];
			fs.pfProtectZone1 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
			fs.pfProtectZone3 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
			this.alFieldSets.Add(fs);
			fs = default(FieldSet);
			fs.field_Name = "区域组十四";
			fs.pfProtectZone2 = new PointF[Program.iPointCount];
			fs.pfProtectZone1 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
			fs.pfProtectZone3 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
			this.alFieldSets.Add(fs);
			fs = default(FieldSet);
			fs.field_Name = "区域组十五";
			fs.pfProtectZone2 = new PointF[Program.iPointCount];
			fs.pfProtectZone1 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
			fs.pfProtectZone3 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
			this.alFieldSets.Add(fs);
			fs = default(FieldSet);
			fs.field_Name = "区域组十六";
			fs.pfProtectZone2 = new PointF[Program.iPointCount];
			fs.pfProtectZone1 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone2 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone1 = new PointF[Program.iPointCount];
			fs.pfProtectZone3 = new PointF[Program.iPointCount];
			fs.pfAllProtectZone3 = new PointF[Program.iPointCount];
			this.alFieldSets.Add(fs);
			// Replaces the array allocated earlier. Only index 0 is enabled, with all four bytes
			// set to 3. Indices 1 to 15 are set explicitly to the disabled, all-zero state that a
			// new array already has.
			this.caseset = new CaseSet[16];
			this.caseset[0].bEnabled = true;
			this.caseset[0].bZ1 = 3;
			this.caseset[0].bZ2 = 3;
			this.caseset[0].bZ3 = 3;
			this.caseset[0].bZ4 = 3;
			this.caseset[1].bEnabled = false;
			this.caseset[1].bZ1 = 0;
			this.caseset[1].bZ2 = 0;
			this.caseset[1].bZ3 = 0;
			this.caseset[1].bZ4 = 0;
			this.caseset[2].bEnabled = false;
			this.caseset[2].bZ1 = 0;
			this.caseset[2].bZ2 = 0;
			this.caseset[2].bZ3 = 0;
			this.caseset[2].bZ4 = 0;
			this.caseset[3].bEnabled = false;
			this.caseset[3].bZ1 = 0;
			this.caseset[3].bZ2 = 0;
			this.caseset[3].bZ3 = 0;
			this.caseset[3].bZ4 = 0;
			this.caseset[4].bEnabled = false;
			this.caseset[4].bZ1 = 0;
			this.caseset[4].bZ2 = 0;
			this.caseset[4].bZ3 = 0;
			this.caseset[4].bZ4 = 0;
			this.caseset[5].bEnabled = false;
			this.caseset[5].bZ1 = 0;
			this.caseset[5].bZ2 = 0;
			this.caseset[5].bZ3 = 0;
			this.caseset[5].bZ4 = 0;
			this.caseset[6].bEnabled = false;
			this.caseset[6].bZ1 = 0;
			this.caseset[6].bZ2 = 0;
			this.caseset[6].bZ3 = 0;
			this.caseset[6].bZ4 = 0;
			this.caseset[7].bEnabled = false;
			this.caseset[7].bZ1 = 0;
			this.caseset[7].bZ2 = 0;
			this.caseset[7].bZ3 = 0;
			this.caseset[7].bZ4 = 0;
			this.caseset[8].bEnabled = false;
			this.caseset[8].bZ1 = 0;
			this.caseset[8].bZ2 = 0;
			this.caseset[8].bZ3 = 0;
			this.caseset[8].bZ4 = 0;
			this.caseset[9].bEnabled = false;
			this.caseset[9].bZ1 = 0;
			this.caseset[9].bZ2 = 0;
			this.caseset[9].bZ3 = 0;
			this.caseset[9].bZ4 = 0;
			this.caseset[10].bEnabled = false;
			this.caseset[10].bZ1 = 0;
			this.caseset[10].bZ2 = 0;
			this.caseset[10].bZ3 = 0;
			this.caseset[10].bZ4 = 0;
			this.caseset[11].bEnabled = false;
			this.caseset[11].bZ1 = 0;
			this.caseset[11].bZ2 = 0;
			this.caseset[11].bZ3 = 0;
			this.caseset[11].bZ4 = 0;
			this.caseset[12].bEnabled = false;
			this.caseset[12].bZ1 = 0;
			this.caseset[12].bZ2 = 0;
			this.caseset[12].bZ3 = 0;
			this.caseset[12].bZ4 = 0;
			this.caseset[13].bEnabled = false;
			this.caseset[13].bZ1 = 0;
			this.caseset[13].bZ2 = 0;
			this.caseset[13].bZ3 = 0;
			this.caseset[13].bZ4 = 0;
			this.caseset[14].bEnabled = false;
			this.caseset[14].bZ1 = 0;
			this.caseset[14].bZ2 = 0;
			this.caseset[14].bZ3 = 0;
			this.caseset[14].bZ4 = 0;
			this.caseset[15].bEnabled = false;
			this.caseset[15].bZ1 = 0;
			this.caseset[15].bZ2 = 0;
			this.caseset[15].bZ3 = 0;
			this.caseset[15].bZ4 = 0;
		}

		/// <summary>
		/// Returns the CRC-16 of the whole packet as two bytes, low byte first. Starting from
		/// 0xFFFF, each byte is XORed into the low bits, then eight rounds shift right and XOR
		/// 0xA001 when the bit shifted out was 1, as in CRC-16/MODBUS. An empty packet returns
		/// {0xFF, 0xFF}; a null packet throws.
		/// </summary>
		public byte[] DoCheckSum(byte[] packet)
		{
			byte[] result;
			try
			{
				ushort uCrc = 65535;
				byte bHigh = 255;
				byte bLow = 255;
				int iIndex = 0;
				while (iIndex < packet.Length)
				{
					// XOR the byte into the low eight bits of the running value.
					uCrc ^= packet[iIndex];
					for (int i = 0; i < 8; i++)
					{
						byte bLowBit = (byte)(uCrc & 1);
						uCrc = (ushort)(uCrc >> 1 & 32767);
						if (bLowBit == 1)
						{
							// 40961 is 0xA001, the bit-reversed form of the 0x8005 polynomial.
							uCrc ^= 40961;
						}
					}
					iIndex++;
				}
				byte[] bCheckSum = new byte[]
				{
					bLow,
					bHigh
				};
				// This overwrites the values from the array initializer: index 0 gets the low byte
				// and index 1 the high byte.
				bCheckSum[1] = bHigh = (byte)(uCrc >> 8 & 255);
				bCheckSum[0] = bLow = (byte)(uCrc & 255);
				result = bCheckSum;
			}
			catch (Exception ex)
			{
				throw ex;
			}
			return result;
		}

		/// <summary>
		/// Checks a received frame whose byte 2 holds a payload count n. The CRC covers bytes 0 to
		/// n+2 and must equal the low byte at n+3 followed by the high byte at n+4. For example,
		/// packet[2] = 4 hashes bytes 0 to 6 and compares bytes 7 and 8, so the packet must be at
		/// least 9 bytes long. Any exception, such as from a short or null packet, gives false
		/// instead of propagating.
		/// </summary>
		public bool CheckRecieve(byte[] packet)
		{
			bool result;
			try
			{
				ushort uCrc = 65535;
				byte bHigh = 255;
				byte bLow = 255;
				// Read as an unsigned byte, so the count is 0 to 255.
				int iCount = packet[2];
				for (int i = 0; i < iCount + 3; i++)
				{
					uCrc ^= packet[i];
					for (int j = 0; j < 8; j++)
					{
						// Same shift-and-XOR step as DoCheckSum, so the two methods agree on the
						// CRC value.
						char cLowBit = (char)(uCrc & 1);
						uCrc = (ushort)(uCrc >> 1 & 32767);
						if (cLowBit == '\u0001')
						{
							uCrc ^= 40961;
						}
					}
				}
				byte[] bCheckSum = new byte[]
				{
					bLow,
					bHigh
				};
				bCheckSum[1] = bHigh = (byte)(uCrc >> 8 & 255);
				bCheckSum[0] = bLow = (byte)(uCrc & 255);
				// The low byte must come first, matching the order DoCheckSum returns.
				if (bCheckSum[0] == packet[iCount + 3] && bCheckSum[1] == packet[iCount + 4])
				{
					result = true;
				}
				else
				{
					result = false;
				}
			}
			catch (Exception)
			{
				result = false;
			}
			return result;
		}
	}

	/// <summary>
	/// Lets a project file create only the types that a project is made of; any other type in
	/// the file makes the read fail.
	/// </summary>
	internal class ProjectBinder : SerializationBinder
	{
		/// <summary>
		/// Types are matched by full type name only; the assembly name passed in is ignored.
		/// typeof(object[]) is listed because ArrayList serializes its items as an object array.
		/// </summary>
		private static readonly Type[] types = new Type[]
		{
			typeof(ProjectSerialize), typeof(Resolution), typeof(FieldSet), typeof(CaseSet), typeof(CaseSet[]),
			typeof(ArrayList), typeof(object[]), typeof(PointF), typeof(PointF[]), typeof(Color)
		};

		public override Type BindToType(string assemblyName, string typeName)
		{
			// Array.Find returns null when no listed type has the requested full name.
			Type type = Array.Find(types, t => t.FullName == typeName);
			if (type == null)
			{
				// Throwing here stops the whole read, with the unmatched name as the message.
				throw new SerializationException(typeName);
			}
			return type;
		}
	}
}
