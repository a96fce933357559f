/*
 * Nested helper types for the main form: a serializable admin user record, a fixed port broadcast
 * header, point and edit-step records, and several delegate signatures.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace LaserProtect
{
	public partial class frmMain : Form
	{
		[Serializable]
		public class Adminuser
		{
			public string User = "管理员";

			public string password = "<ADMIN_PASSWORD>";
		}


		/// <summary>
		/// Three uint fields, the fixed header of the Windows DEV_BROADCAST_PORT structure without
		/// its trailing name.
		/// </summary>
		protected struct DEV_BROADCAST_PORT_Fixed
		{
			public uint dbcp_size;

			public uint dbcp_devicetype;

			public uint dbcp_reserved;
		}

		public delegate bool DelegateWithReturnValue();

		public delegate void DelegateWithoutParameter();

		public struct Selectedpoint
		{
			public int id;

			public PointF p;
		}

		/// <summary>
		/// The arrays are references, so copying this struct shares them unless each array is
		/// cloned.
		/// </summary>
		public struct EditStep
		{
			public PointF[] pProtect;

			public PointF[] pAlarm;

			public PointF[] pProtect3;

			public int iCurrentField;

			public int iFieldSelected;
		}

		private delegate bool IncreaseHandle(int nValue);

		public delegate void myDedegateControl();

		private delegate void ChangeTitleHandle(string strText);
	}
}
