/*
 * Builds one protection-zone download frame and sends it over the serial port. It takes one zone
 * outline from a field set and turns each point into its whole-number distance from the origin. It
 * packs those distances big-endian after a two-byte header, adds a two-byte checksum in the shared
 * bsnd buffer, and writes the 1086-byte frame.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

namespace LaserProtect
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// 根据传入的值生成下载命令行，然后从串口下载。
        /// </summary>
        private void serialPortDownloadProtectZone(int iZoneGroup, int iProtectZone)
        {
            // These counters, shared with other members, are zeroed at the start of each download.
            iSendCount = 0;
            iTimesToBreak = 0;
            PointF[] pfPoint;
            // iZoneGroup is 1-based, and any iProtectZone other than 1 or 2 selects zone 3.
            if (iProtectZone == 1)
            {
                pfPoint = ((FieldSet)ps.alFieldSets[iZoneGroup -1]).pfAllProtectZone1;
            }
            else if (iProtectZone == 2)
            {
                pfPoint = ((FieldSet)ps.alFieldSets[iZoneGroup - 1]).pfAllProtectZone2;
            }
            else
            {
                pfPoint = ((FieldSet)ps.alFieldSets[iZoneGroup - 1]).pfAllProtectZone3;
            }
            byte[] bnd = new byte[1084];
            bnd[0] = 0xaa;
            if (iProtectZone == 1)
            {
                if (iZoneGroup == 10)
                {
                    bnd[1] = 0xa0;
                }
                else if (iZoneGroup == 14)
                {
                    bnd[1] = 0xe0;
                }
                else if (iZoneGroup == 16)
                {
                    bnd[1] = 0x0e;
                }
                else
                {
                    // For example, group 3 gives 3*16+14 = 62 = 0x3E.
                    bnd[1] = (byte)(iZoneGroup * 16 + 14);
                }
            }
            else if (iProtectZone == 2)
            {
                if (iProtectZone == 16)
                {
                    bnd[1] = 0x0F;

                }
                else
                {
                    bnd[1] = (byte)(iZoneGroup * 16 + 15);
                }
            }
            else
            {
                if (iZoneGroup == 10)
                {
                    bnd[1] = 0x9c;
                }
                else if (iZoneGroup == 16)
                {
                    bnd[1] = 0x0D;
                }
                else
                {
                    bnd[1] = (byte)(iZoneGroup * 16 + 13);
                }
            }
            byte[] bCheckSum = new byte[2]; //临时变量，校验和
            int iDistance = 0;
            for (Int32 i = 0; i < Program.iPointCount; i++)
            {
                // The distance is truncated to an int: point (3,4) gives 5, stored as 0x00,0x05,
                // and 300 is stored as 0x01,0x2C. Bytes 2 to 1083 hold at most 541 distances.
                iDistance = (int)Math.Sqrt(Math.Pow(pfPoint[i].X, 2) + Math.Pow(pfPoint[i].Y, 2));
                bnd[i * 2 + 2] = (byte)(iDistance >> 8);
                bnd[i * 2 + 3] = (byte)(iDistance);
            }
            bnd.CopyTo(bsnd, 0);
            // The checksum covers only the 1084-byte body, and its two bytes close the frame.
            bCheckSum = ps.DoCheckSum(bnd);
            bsnd[1084] = bCheckSum[0];
            bsnd[1085] = bCheckSum[1];
            serialPort1.DiscardInBuffer();
            serialPort1.DiscardOutBuffer();
            serialPort1.Write(bsnd, 0, 1086);
        }
    }
}
