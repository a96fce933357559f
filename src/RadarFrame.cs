/*
 * Holds the fields of one radar frame and a position counter for each, so the frame can be
 * assembled in steps. Initialize rewinds the counters and clears recvAll for the next frame.
 */
namespace LaserProtect
{
	public class RadarFrame
	{
		public byte frameHeader;

		public byte[] frameLenth;

		public byte checkSum;

		public byte cmdType;

		public byte deviceState;

		public byte[] info;

		public int infoLenth;

		public int infoIndex;

		public byte endCode;

		public byte headerIndex;

		public byte lenthIndex;

		public byte checkSumIndex;

		public byte cmdIndex;

		public byte stateIndex;

		public byte endCodeIndex;

		public bool recvAll;

		public RadarFrame()
		{
			this.frameHeader = 2;
			this.frameLenth = new byte[2];
			this.endCode = 3;
			this.headerIndex = 0;
			this.lenthIndex = 0;
			this.checkSumIndex = 0;
			this.cmdIndex = 0;
			this.stateIndex = 0;
			this.infoIndex = 0;
			this.infoLenth = 0;
			this.endCodeIndex = 0;
			this.recvAll = false;
		}

		/// <summary>
		/// Rewinds the counters only: frameHeader, endCode, frameLenth, info and infoLenth keep
		/// their values.
		/// </summary>
		public void Initialize()
		{
			this.headerIndex = 0;
			this.lenthIndex = 0;
			this.checkSumIndex = 0;
			this.cmdIndex = 0;
			this.stateIndex = 0;
			this.infoIndex = 0;
			this.endCodeIndex = 0;
			this.recvAll = false;
		}
	}
}
