/*
 * Turns scanner distance readings into planar points by mapping each reading index to an angle
 * that starts at -45 degrees and steps by Program.dAngleResolution, then projecting the distance
 * with cosine and sine.
 */
using System;
using System.Drawing;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.IO.Ports;
using System.Media;
using System.Windows.Forms.DataVisualization.Charting;

namespace LaserProtect
{
    public partial class frmMain : Form
    {
         /// <summary>
         /// The buffer needs at least 2*Program.iPointCount+2 bytes and pZoneBoundary at least
         /// Program.iPointCount slots.
         /// </summary>
         private void serialPortGetProtectBoundary(byte[] bDatasHaveRead, PointF[] pZoneBoundary)
        {
            int iDistance;
            double dRadian;
            for (int index = 0; index < Program.iPointCount; ++index)
            {
                // Each reading is two bytes from offset 2, high byte first, so 0x01 then 0x2C
                // gives 300.
                iDistance = bDatasHaveRead[2 * index + 2] * 256 + bDatasHaveRead[2 * index + 3];
                dRadian = (index * Program.dAngleResolution - 45.0) * Math.PI / 180;
                pZoneBoundary[index] =
                    new PointF((float)(iDistance * Math.Cos(dRadian)),
                    (float)(iDistance * Math.Sin(dRadian)));
            }
        }

        /// <summary>
        /// 扫描点index（角度index * Program.dAngleResolution - 45度）上距离为distance的物理坐标点。
        /// </summary>
        private PointF getPoint(int index, int distance)
        {
            double dRadian = (index * Program.dAngleResolution - 45.0) * Math.PI / 180;
            return new PointF((float)(distance * Math.Cos(dRadian)), (float)(distance * Math.Sin(dRadian)));
        }
    }
}
