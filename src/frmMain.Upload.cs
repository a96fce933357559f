/*
 * Reads a device configuration over serialPort1 as a chain of request and answer steps keyed by
 * iProgressValue: each received buffer is checked, its value is stored in psUpdate or in the fs1
 * to fs16 zone arrays, and the request for the next step is sent. Steps 0 to 0x42 take 8-byte
 * frames carrying a configured flag, the scan count, the operating mode and four Z values per area
 * group. Steps 0x43 to 0x72 take 1086-byte boundary frames, up to three per group.
 * serialPortUploadNextCase joins the two phases and skips groups whose Z values are all zero. The
 * end of the read, finished or failed, is reported through strContent, strTranslateResult, bDone
 * and iCommunictionMode.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows.Forms;

namespace LaserProtect
{
    public partial class frmMain : Form
    {
        #region 串口函数

        //区域组序号名称
        private static readonly string[] strCaseNumbers = { "一", "二", "三", "四", "五", "六", "七", "八", "九", "十", "十一", "十二", "十三", "十四", "十五", "十六" };

        //从指定区域组开始查找下一个启用的区域组并读取其防护区1边界，全部未启用则读取完成
        private bool serialPortUploadNextCase(int iStartCase)
        {
            // Scans caseset from iStartCase, the zero-based index of the first group still to
            // visit. Callers pass the 1-based number of the group just finished, e.g. 3 after
            // group three, which lands on caseset[3], the fourth group. A start of 16 or more
            // skips the loop and goes straight to completion. Returns true when a boundary request
            // was sent and false when the read has been finished here.
            for (int k = iStartCase; k < 16; k++)
            {
                // bEnabled was set in the short phase at each group's Z4 step, so a group whose
                // four Z values are all zero gets no boundary requests at all and its fs arrays
                // are left as they were.
                if (psUpdate.caseset[k].bEnabled)
                {
                    // Each group owns three consecutive steps starting at 0x43 + 3k, for zones 1,
                    // 2 and 3: k = 0 gives 0x43, k = 4 gives 0x4F, k = 15 gives 0x70. These values
                    // must match the case labels of the long-frame switch in serialPortUpload, or
                    // the answer would fall through with no case and the read would stall.
                    iProgressValue = 0x43 + 3 * k;
                    strContent = "读取区域组" + strCaseNumbers[k] + "防护区1边界";
                    // serialPortUploadProtectZone takes the 1-based group number and the zone
                    // number, so index k goes out as k + 1; its answer is then handled by the case
                    // for 0x43 + 3k, which was set just above before the request was sent.
                    serialPortUploadProtectZone(k + 1, 1);
                    // Stops at the first enabled group; later groups are reached when this group's
                    // last zone step calls back here with its own 1-based number.
                    return true;
                }
            }
            // Reached when no group from iStartCase onward is enabled, which includes the case
            // where none of the sixteen is.
            strContent = "读取配置完成！";
            strTranslateResult = "读取配置完成！";
            // Sets progress to the last step value, 0x43 + 3 * 15 + 2 = 0x72, even when the
            // remaining groups were skipped rather than read.
            iProgressValue = 0x72;
            // bDone and iCommunictionMode = 2 are set together at every end of the read in this
            // file, whether finished, unconfigured or failed.
            bDone = true;
            iCommunictionMode = 2;
            return false;
        }

        //串口接收上传数据
        private void serialPortUpload(byte[] bDatasHaveRead)
        {
            // The whole handler sits in one try so that an exception from indexing, an array copy
            // or a serial write ends the read through the catch at the bottom; unlike bad frames,
            // exceptions get no retry.
            try
            {
                // Short 8-byte frames carry the steps below 67: the
                // configuration flag, scan count, operating mode and the sixty-four Z bytes. Steps
                // at or above it expect long boundary frames. So this threshold must lie above the
                // last short step and at or below 0x43.
                if (iProgressValue < 67)//所有配置上传
                {
                    // Holds the one 8-byte frame picked from the buffer. It is a new zero-filled
                    // array on each call, so if the scan below finds no usable 0xAA header the
                    // checks run on zeros rather than on bytes from an earlier frame.
                    byte[] bRead = new byte[8];
                    //校验数据循环
                    for (int i = 0; i < bDatasHaveRead.Length - 7; i++)
                    {
                        // The enclosing loop stops before Length - 7 so the eight bytes copied
                        // from i always exist: with 10 bytes received, i runs 0 to 2, and with
                        // fewer than 8 bytes the loop does not run at all.
                        if (bDatasHaveRead[i] == 0xaa)
                        {
                            // Copies exactly eight bytes from the header onward; any bytes after
                            // them in the same buffer are not looked at in this call.
                            for (int j = 0; j < 8; j++)
                                bRead[j] = bDatasHaveRead[i + j];
                            // Only the first 0xAA is used, so a valid frame later in the buffer is
                            // ignored if any earlier byte, even a data byte, happens to be 0xAA.
                            break;
                        }
                    }
                    //验证通过
                    if (CheckData(bRead) && bRead[1] == 0xA5)
                    {
                        // Besides passing CheckData, byte 1 must be 0xA5, otherwise the else
                        // branch below writes bsnd again. The ID is big-endian in bytes 2 and 3,
                        // e.g. bytes 0x00, 0x10 give 16, the ID step 1 waits for. Every short step
                        // takes its value from byte 5 only.
                        int iID = (bRead[2] << 8) + bRead[3];  //数据ID定位
                        // Each step accepts only the ID of the request it sent; a valid frame with
                        // another ID makes the step send its own request again without advancing,
                        // with no limit on repeats. Only a negative progress value reaches
                        // default, which sends nothing.
                        switch (iProgressValue)
                        {
                            // Step 0: byte 5 is a configured flag and only the value 1 continues.
                            // No ID is compared in this step, so any frame passing the checks
                            // above counts as its answer.
                            case 0:
                                {
                                    if (bRead[5] == 1)
                                    {
                                        strContent = "读取采用次数配置";
                                        // Throughout, the next progress value is assigned before
                                        // the request for it is sent, so the answer is matched
                                        // against the new step.
                                        iProgressValue = 1;
                                        ReadSample();
                                    }
                                    else
                                    {
                                        // An unconfigured device ends the read here with no Z
                                        // values or boundaries requested; psUpdate keeps whatever
                                        // it held before, and strTranslateResult still reports a
                                        // successful read.
                                        strContent = "设备没有配置！";
                                        strTranslateResult = "读取配置成功！";
                                        bDone = true;
                                        iCommunictionMode = 2;
                                    }
                                }
                                break;
                            // Step 1 waits for ID 0x10 (16); any other ID repeats ReadSample.
                            case 1:
                                {
                                    if (iID == 0x10)
                                    {
                                        // Byte 5 is a single unsigned byte, so the stored scan
                                        // count is 0 to 255.
                                        psUpdate.resolution.iScanTtimes = bRead[5];
                                        iProgressValue = 2;
                                        strContent = "读取操作模式";
                                        // The answer to this request is matched in step 2 against
                                        // ID 0x44.
                                        serialPortReadOperateMode();
                                    }
                                    else ReadSample();
                                }
                                break;
                            // Step 2 stores the operating mode after a remap and then starts the
                            // sixty-four Z reads, four per group, in steps 3 to 66.
                            case 2:
                                {
                                    // 0x44 is the operating mode's ID.
                                    if (iID == 0x44)
                                    {
                                        // (raw + 2) % 4 rotates the raw byte by two: 0 becomes 2,
                                        // 1 becomes 3, 2 becomes 0, 3 becomes 1, and larger bytes
                                        // wrap too, e.g. 6 becomes 0. The boundary phase treats
                                        // stored modes 0 and 1 as two-zone modes, so raw values 2
                                        // and 3 give two zones per group and raw 0 and 1 give
                                        // three.
                                        psUpdate.iOperateMode = (bRead[5] + 2) % 4;
                                        iProgressValue = 3;
                                        strContent = "读取区域组一Z1配置";
                                        // Z values are read from group one Z1 to group sixteen Z4;
                                        // for zero-based group g and Z number n the step is 3 + 4g
                                        // + n - 1, e.g. group five Z3 is 3 + 16 + 2 = 21. The ID
                                        // sent here is the one step 3 expects.
                                        ReadCaseSet(0);
                                    }
                                    else serialPortReadOperateMode();
                                }
                                break;
                            // Step 3, group one Z1, expects ID 0x00. For steps 3 to 18 the
                            // expected ID is the step minus 3, so the first sixteen Z values use
                            // IDs 0x00 to 0x0F.
                            case 3:
                                {
                                    if (iID == 0x00)
                                    {
                                        psUpdate.caseset[0].bZ1 = bRead[5];
                                        iProgressValue = 4;
                                        strContent = "读取区域组一Z2配置";
                                        ReadCaseSet(1);
                                    }
                                    else
                                    {
                                        // On a wrong ID the same ID 0x00 is requested again and
                                        // iProgressValue stays 3; every short step below retries
                                        // this way.
                                        ReadCaseSet(0);
                                    }
                                }
                                break;
                            // Step 4, group one Z2, expects ID 0x01; on success it requests ID
                            // 0x02, which step 5 checks.
                            case 4:
                                {
                                    if (iID == 0x01)
                                    {
                                        psUpdate.caseset[0].bZ2 = bRead[5];
                                        iProgressValue = 5;
                                        strContent = "读取区域组一Z3配置";
                                        ReadCaseSet(2);
                                    }
                                    else
                                    {
                                        ReadCaseSet(1);
                                    }
                                }
                                break;
                            // Step 5, group one Z3, ID 0x02. Bytes 4, 6 and 7 of the frame are not
                            // read by this switch.
                            case 5:
                                {
                                    if (iID == 0x02)
                                    {
                                        psUpdate.caseset[0].bZ3 = bRead[5];
                                        iProgressValue = 6;
                                        strContent = "读取区域组一Z4配置";
                                        ReadCaseSet(3);
                                    }
                                    else
                                    {
                                        ReadCaseSet(2);
                                    }
                                }
                                break;
                            // Step 6 closes group one: Z4 comes from ID 0x03, and only then is
                            // bEnabled derived from all four Z values.
                            case 6:
                                {
                                    if (iID == 0x03)
                                    {
                                        psUpdate.caseset[0].bZ4 = bRead[5];
                                        // The group is enabled when the four values sum above
                                        // zero: 0, 0, 3, 0 sums to 3 and enables it, while 0, 0,
                                        // 0, 0 disables it and serialPortUploadNextCase then skips
                                        // its boundary steps. The sum is taken after Z4 is stored,
                                        // so Z4 counts.
                                        psUpdate.caseset[0].bEnabled = (psUpdate.caseset[0].bZ1 + psUpdate.caseset[0].bZ2 + psUpdate.caseset[0].bZ3 + psUpdate.caseset[0].bZ4 > 0);
                                        iProgressValue = 7;
                                        strContent = "读取区域组二Z1配置";
                                        ReadCaseSet(4);
                                    }
                                    else
                                    {
                                        ReadCaseSet(3);
                                    }
                                }
                                break;
                            // Step 7 starts group two (caseset[1]), since 3 + 4 * 1 = 7, and
                            // expects ID 7 - 3 = 0x04.
                            case 7:
                                {
                                    if (iID == 0x04)
                                    {
                                        psUpdate.caseset[1].bZ1 = bRead[5];
                                        iProgressValue = 8;
                                        strContent = "读取区域组二Z2配置";
                                        ReadCaseSet(5);
                                    }
                                    else
                                    {
                                        ReadCaseSet(4);
                                    }
                                }
                                break;
                            // Step 8, group two Z2, ID 0x05; success requests 0x06 for step 9.
                            case 8:
                                {
                                    if (iID == 0x05)
                                    {
                                        psUpdate.caseset[1].bZ2 = bRead[5];
                                        iProgressValue = 9;
                                        strContent = "读取区域组二Z3配置";
                                        ReadCaseSet(6);
                                    }
                                    else
                                    {
                                        ReadCaseSet(5);
                                    }
                                }
                                break;
                            // Step 9, group two Z3, ID 0x06; success requests 0x07 for the group's
                            // last Z value.
                            case 9:
                                {
                                    if (iID == 0x06)
                                    {
                                        psUpdate.caseset[1].bZ3 = bRead[5];
                                        iProgressValue = 10;
                                        strContent = "读取区域组二Z4配置";
                                        ReadCaseSet(7);
                                    }
                                    else
                                    {
                                        ReadCaseSet(6);
                                    }
                                }
                                break;
                            // Step 10 stores group two's Z4 from ID 0x07 and sets
                            // caseset[1].bEnabled by the same sum rule as group one.
                            case 10:
                                {
                                    if (iID == 0x07)
                                    {
                                        psUpdate.caseset[1].bZ4 = bRead[5];
                                        psUpdate.caseset[1].bEnabled = (psUpdate.caseset[1].bZ1 + psUpdate.caseset[1].bZ2 + psUpdate.caseset[1].bZ3 + psUpdate.caseset[1].bZ4 > 0);
                                        iProgressValue = 11;
                                        strContent = "读取区域组三Z1配置";
                                        ReadCaseSet(8);
                                    }
                                    else
                                    {
                                        ReadCaseSet(7);
                                    }
                                }
                                break;
                            // Step 11, group three (caseset[2]) Z1: 3 + 4 * 2 = 11, expecting ID
                            // 11 - 3 = 0x08.
                            case 11:
                                {
                                    if (iID == 0x08)
                                    {
                                        psUpdate.caseset[2].bZ1 = bRead[5];
                                        iProgressValue = 12;
                                        strContent = "读取区域组三Z2配置";
                                        ReadCaseSet(9);
                                    }
                                    else
                                    {
                                        ReadCaseSet(8);
                                    }
                                }
                                break;
                            // Step 12, group three Z2, ID 0x09.
                            case 12:
                                {
                                    if (iID == 0x09)
                                    {
                                        psUpdate.caseset[2].bZ2 = bRead[5];
                                        iProgressValue = 13;
                                        strContent = "读取区域组三Z3配置";
                                        ReadCaseSet(10);
                                    }
                                    else
                                    {
                                        ReadCaseSet(9);
                                    }
                                }
                                break;
                            // Step 13, group three Z3, ID 0x0A.
                            case 13:
                                {
                                    if (iID == 0x0A)
                                    {
                                        psUpdate.caseset[2].bZ3 = bRead[5];
                                        iProgressValue = 14;
                                        strContent = "读取区域组三Z4配置";
                                        ReadCaseSet(11);
                                    }
                                    else
                                    {
                                        ReadCaseSet(10);
                                    }
                                }
                                break;
                            // Step 14 finishes group three with ID 0x0B and sets
                            // caseset[2].bEnabled.
                            case 14:
                                {
                                    if (iID == 0x0B)
                                    {
                                        psUpdate.caseset[2].bZ4 = bRead[5];
                                        psUpdate.caseset[2].bEnabled = (psUpdate.caseset[2].bZ1 + psUpdate.caseset[2].bZ2 + psUpdate.caseset[2].bZ3 + psUpdate.caseset[2].bZ4 > 0);
                                        iProgressValue = 15;
                                        strContent = "读取区域组四Z1配置";
                                        ReadCaseSet(12);
                                    }
                                    else
                                    {
                                        ReadCaseSet(11);
                                    }
                                }
                                break;
                            // Step 15, group four (caseset[3]) Z1, ID 0x0C; 3 + 4 * 3 = 15.
                            case 15:
                                {
                                    if (iID == 0x0C)
                                    {
                                        psUpdate.caseset[3].bZ1 = bRead[5];
                                        iProgressValue = 16;
                                        strContent = "读取区域组四Z2配置";
                                        ReadCaseSet(13);
                                    }
                                    else
                                    {
                                        ReadCaseSet(12);
                                    }
                                }
                                break;
                            // Step 16, group four Z2, ID 0x0D.
                            case 16:
                                {
                                    if (iID == 0x0D)
                                    {
                                        psUpdate.caseset[3].bZ2 = bRead[5];
                                        iProgressValue = 17;
                                        strContent = "读取区域组四Z3配置";
                                        ReadCaseSet(14);
                                    }
                                    else
                                    {
                                        ReadCaseSet(13);
                                    }
                                }
                                break;
                            // Step 17, group four Z3, ID 0x0E.
                            case 17:
                                {
                                    if (iID == 0x0E)
                                    {
                                        psUpdate.caseset[3].bZ3 = bRead[5];
                                        iProgressValue = 18;
                                        strContent = "读取区域组四Z4配置";
                                        ReadCaseSet(15);
                                    }
                                    else
                                    {
                                        ReadCaseSet(14);
                                    }
                                }
                                break;
                            // Step 18 is the last step whose ID is the step minus 3 (0x0F). It
                            // finishes group four and then requests ID 0x13 for step 19, so IDs
                            // 0x10 to 0x12 are not asked for as Z values; 0x10 is the scan-count
                            // ID of step 1.
                            case 18:
                                {
                                    if (iID == 0x0F)
                                    {
                                        psUpdate.caseset[3].bZ4 = bRead[5];
                                        psUpdate.caseset[3].bEnabled = (psUpdate.caseset[3].bZ1 + psUpdate.caseset[3].bZ2 + psUpdate.caseset[3].bZ3 + psUpdate.caseset[3].bZ4 > 0);
                                        iProgressValue = 19;
                                        strContent = "读取区域组五Z1配置";
                                        ReadCaseSet(0x13);
                                    }
                                    else
                                    {
                                        ReadCaseSet(15);
                                    }
                                }
                                break;
                            // Step 19, group five (caseset[4]) Z1. From here to step 59 the
                            // expected ID equals the step value, so step 19 expects 0x13 and
                            // requests 0x14 for step 20.
                            case 19:
                                {
                                    if (iID == 0x13)
                                    {
                                        psUpdate.caseset[4].bZ1 = bRead[5];
                                        iProgressValue = 0x14;
                                        strContent = "读取区域组五Z2配置";
                                        ReadCaseSet(0x14);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x13);
                                    }
                                }
                                break;
                            // Step 20 (0x14), group five Z2, ID 0x14.
                            case 20:
                                {
                                    if (iID == 0x14)
                                    {
                                        psUpdate.caseset[4].bZ2 = bRead[5];
                                        iProgressValue = 21;
                                        strContent = "读取区域组五Z3配置";
                                        ReadCaseSet(0x15);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x14);
                                    }
                                }
                                break;
                            // Step 21, group five Z3, ID 0x15.
                            case 21:
                                {
                                    if (iID == 0x15)
                                    {
                                        psUpdate.caseset[4].bZ3 = bRead[5];
                                        iProgressValue = 22;
                                        strContent = "读取区域组五Z4配置";
                                        ReadCaseSet(0x16);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x15);
                                    }
                                }
                                break;
                            // Step 22 finishes group five with ID 0x16 and sets
                            // caseset[4].bEnabled.
                            case 22:
                                {
                                    if (iID == 0x16)
                                    {
                                        psUpdate.caseset[4].bZ4 = bRead[5];
                                        psUpdate.caseset[4].bEnabled = (psUpdate.caseset[4].bZ1 + psUpdate.caseset[4].bZ2 + psUpdate.caseset[4].bZ3 + psUpdate.caseset[4].bZ4 > 0);
                                        iProgressValue = 23;
                                        strContent = "读取区域组六Z1配置";
                                        ReadCaseSet(0x17);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x16);
                                    }
                                }
                                break;
                            // Step 23, group six (caseset[5]) Z1, ID 0x17; 3 + 4 * 5 = 23.
                            case 23:
                                {
                                    if (iID == 0x17)
                                    {
                                        psUpdate.caseset[5].bZ1 = bRead[5];
                                        iProgressValue = 0x18;
                                        strContent = "读取区域组六Z2配置";
                                        ReadCaseSet(0x18);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x17);
                                    }
                                }
                                break;
                            // Step 24 (0x18), group six Z2, ID 0x18.
                            case 24:
                                {
                                    if (iID == 0x18)
                                    {
                                        psUpdate.caseset[5].bZ2 = bRead[5];
                                        iProgressValue = 25;
                                        strContent = "读取区域组六Z3配置";
                                        ReadCaseSet(0x19);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x18);
                                    }
                                }
                                break;
                            // Step 25, group six Z3, ID 0x19.
                            case 25:
                                {
                                    if (iID == 0x19)
                                    {
                                        psUpdate.caseset[5].bZ3 = bRead[5];
                                        iProgressValue = 26;
                                        strContent = "读取区域组六Z4配置";
                                        ReadCaseSet(0x1A);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x19);
                                    }
                                }
                                break;
                            // Step 26 finishes group six with ID 0x1A and sets
                            // caseset[5].bEnabled.
                            case 26:
                                {
                                    if (iID == 0x1A)
                                    {
                                        psUpdate.caseset[5].bZ4 = bRead[5];
                                        psUpdate.caseset[5].bEnabled = (psUpdate.caseset[5].bZ1 + psUpdate.caseset[5].bZ2 + psUpdate.caseset[5].bZ3 + psUpdate.caseset[5].bZ4 > 0);
                                        iProgressValue = 27;
                                        strContent = "读取区域组七Z1配置";
                                        ReadCaseSet(0x1B);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x1A);
                                    }
                                }
                                break;
                            // Step 27, group seven (caseset[6]) Z1, ID 0x1B; 3 + 4 * 6 = 27.
                            case 27:
                                {
                                    if (iID == 0x1B)
                                    {
                                        psUpdate.caseset[6].bZ1 = bRead[5];
                                        iProgressValue = 0x1C;
                                        strContent = "读取区域组七Z2配置";
                                        ReadCaseSet(0x1C);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x1B);
                                    }
                                }
                                break;
                            // Step 28, group seven Z2, ID 0x1C.
                            case 28:
                                {
                                    if (iID == 0x1C)
                                    {
                                        psUpdate.caseset[6].bZ2 = bRead[5];
                                        iProgressValue = 29;
                                        strContent = "读取区域组七Z3配置";
                                        ReadCaseSet(0x1D);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x1C);
                                    }
                                }
                                break;
                            // Step 29, group seven Z3, ID 0x1D; the next request is written in
                            // decimal as 30, which is 0x1E.
                            case 29:
                                {
                                    if (iID == 0x1D)
                                    {
                                        psUpdate.caseset[6].bZ3 = bRead[5];
                                        iProgressValue = 30;
                                        strContent = "读取区域组七Z4配置";
                                        ReadCaseSet(30);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x1D);
                                    }
                                }
                                break;
                            // Step 30 (0x1E) finishes group seven and sets caseset[6].bEnabled.
                            // Labels and IDs switch between decimal and hex from here on, but each
                            // case still pairs a step with an equal ID.
                            case 30:
                                {
                                    if (iID == 30)
                                    {
                                        psUpdate.caseset[6].bZ4 = bRead[5];
                                        psUpdate.caseset[6].bEnabled = (psUpdate.caseset[6].bZ1 + psUpdate.caseset[6].bZ2 + psUpdate.caseset[6].bZ3 + psUpdate.caseset[6].bZ4 > 0);
                                        iProgressValue = 0x1F;
                                        strContent = "读取区域组八Z1配置";
                                        ReadCaseSet(0x1F);
                                    }
                                    else
                                    {
                                        ReadCaseSet(30);
                                    }
                                }
                                break;
                            // Step 0x1F (31), group eight (caseset[7]) Z1: 3 + 4 * 7 = 31.
                            case 0x1F:
                                {
                                    if (iID == 0x1F)
                                    {
                                        psUpdate.caseset[7].bZ1 = bRead[5];
                                        iProgressValue = 0x20;
                                        strContent = "读取区域组八Z2配置";
                                        ReadCaseSet(0x20);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x1F);
                                    }
                                }
                                break;
                            // Step 0x20 (32), group eight Z2, ID 0x20.
                            case 0x20:
                                {
                                    if (iID == 0x20)
                                    {
                                        psUpdate.caseset[7].bZ2 = bRead[5];
                                        iProgressValue = 0x21;
                                        strContent = "读取区域组八Z3配置";
                                        ReadCaseSet(0x21);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x20);
                                    }
                                }
                                break;
                            // Step 0x21, group eight Z3, ID 0x21.
                            case 0x21:
                                {
                                    if (iID == 0x21)
                                    {
                                        psUpdate.caseset[7].bZ3 = bRead[5];
                                        iProgressValue = 0x22;
                                        strContent = "读取区域组八Z4配置";
                                        ReadCaseSet(0x22);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x21);
                                    }
                                }
                                break;
                            // Step 0x22 finishes group eight and sets caseset[7].bEnabled.
                            case 0x22:
                                {
                                    if (iID == 0x22)
                                    {
                                        psUpdate.caseset[7].bZ4 = bRead[5];
                                        psUpdate.caseset[7].bEnabled = (psUpdate.caseset[7].bZ1 + psUpdate.caseset[7].bZ2 + psUpdate.caseset[7].bZ3 + psUpdate.caseset[7].bZ4 > 0);
                                        iProgressValue = 0x23;
                                        strContent = "读取区域组九Z1配置";
                                        ReadCaseSet(0x23);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x22);
                                    }
                                }
                                break;
                            // Step 0x23 (35), group nine (caseset[8]) Z1: 3 + 4 * 8 = 35.
                            case 0x23:
                                {
                                    if (iID == 0x23)
                                    {
                                        psUpdate.caseset[8].bZ1 = bRead[5];
                                        iProgressValue = 0x24;
                                        strContent = "读取区域组九Z2配置";
                                        ReadCaseSet(0x24);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x23);
                                    }
                                }
                                break;
                            // Step 0x24, group nine Z2.
                            case 0x24:
                                {
                                    if (iID == 0x24)
                                    {
                                        psUpdate.caseset[8].bZ2 = bRead[5];
                                        iProgressValue = 0x25;
                                        strContent = "读取区域组九Z3配置";
                                        ReadCaseSet(0x25);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x24);
                                    }
                                }
                                break;
                            // Step 0x25, group nine Z3.
                            case 0x25:
                                {
                                    if (iID == 0x25)
                                    {
                                        psUpdate.caseset[8].bZ3 = bRead[5];
                                        iProgressValue = 0x26;
                                        strContent = "读取区域组九Z4配置";
                                        ReadCaseSet(0x26);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x25);
                                    }
                                }
                                break;
                            // Step 0x26 finishes group nine and sets caseset[8].bEnabled.
                            case 0x26:
                                {
                                    if (iID == 0x26)
                                    {
                                        psUpdate.caseset[8].bZ4 = bRead[5];
                                        psUpdate.caseset[8].bEnabled = (psUpdate.caseset[8].bZ1 + psUpdate.caseset[8].bZ2 + psUpdate.caseset[8].bZ3 + psUpdate.caseset[8].bZ4 > 0);
                                        iProgressValue = 0x27;
                                        strContent = "读取区域组十Z1配置";
                                        ReadCaseSet(0x27);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x26);
                                    }
                                }
                                break;
                            // Step 0x27 (39), group ten (caseset[9]) Z1: 3 + 4 * 9 = 39. Success
                            // moves to step 40, which is 0x28, and requests that same value as its
                            // ID.
                            case 0x27:
                                {
                                    if (iID == 0x27)
                                    {
                                        psUpdate.caseset[9].bZ1 = bRead[5];
                                        iProgressValue = 40;
                                        strContent = "读取区域组十Z2配置";
                                        ReadCaseSet(40);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x27);
                                    }
                                }
                                break;
                            // Step 40 (0x28), group ten Z2.
                            case 40:
                                {
                                    if (iID == 40)
                                    {
                                        psUpdate.caseset[9].bZ2 = bRead[5];
                                        iProgressValue = 0x29;
                                        strContent = "读取区域组十Z3配置";
                                        ReadCaseSet(0x29);
                                    }
                                    else
                                    {
                                        ReadCaseSet(40);
                                    }
                                }
                                break;
                            // Step 0x29, group ten Z3.
                            case 0x29:
                                {
                                    if (iID == 0x29)
                                    {
                                        psUpdate.caseset[9].bZ3 = bRead[5];
                                        iProgressValue = 0x2A;
                                        strContent = "读取区域组十Z4配置";
                                        ReadCaseSet(0x2A);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x29);
                                    }
                                }
                                break;
                            // Step 0x2A finishes group ten and sets caseset[9].bEnabled.
                            case 0x2A:
                                {
                                    if (iID == 0x2A)
                                    {
                                        psUpdate.caseset[9].bZ4 = bRead[5];
                                        psUpdate.caseset[9].bEnabled = (psUpdate.caseset[9].bZ1 + psUpdate.caseset[9].bZ2 + psUpdate.caseset[9].bZ3 + psUpdate.caseset[9].bZ4 > 0);
                                        iProgressValue = 0x2B;
                                        strContent = "读取区域组十一Z1配置";
                                        ReadCaseSet(0x2B);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x2A);
                                    }
                                }
                                break;
                            // Step 0x2B (43), group eleven (caseset[10]) Z1: 3 + 4 * 10 = 43.
                            case 0x2B:
                                {
                                    if (iID == 0x2B)
                                    {
                                        psUpdate.caseset[10].bZ1 = bRead[5];
                                        iProgressValue = 0x2C;
                                        strContent = "读取区域组十一Z2配置";
                                        ReadCaseSet(0x2C);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x2B);
                                    }
                                }
                                break;
                            // Step 0x2C, group eleven Z2.
                            case 0x2C:
                                {
                                    if (iID == 0x2C)
                                    {
                                        psUpdate.caseset[10].bZ2 = bRead[5];
                                        iProgressValue = 0x2D;
                                        strContent = "读取区域组十一Z3配置";
                                        ReadCaseSet(0x2D);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x2C);
                                    }
                                }
                                break;
                            // Step 0x2D, group eleven Z3.
                            case 0x2D:
                                {
                                    if (iID == 0x2D)
                                    {
                                        psUpdate.caseset[10].bZ3 = bRead[5];
                                        iProgressValue = 0x2E;
                                        strContent = "读取区域组十一Z4配置";
                                        ReadCaseSet(0x2E);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x2D);
                                    }
                                }
                                break;
                            // Step 0x2E finishes group eleven and sets caseset[10].bEnabled.
                            case 0x2E:
                                {
                                    if (iID == 0x2E)
                                    {
                                        psUpdate.caseset[10].bZ4 = bRead[5];
                                        psUpdate.caseset[10].bEnabled = (psUpdate.caseset[10].bZ1 + psUpdate.caseset[10].bZ2 + psUpdate.caseset[10].bZ3 + psUpdate.caseset[10].bZ4 > 0);
                                        iProgressValue = 0x2F;
                                        strContent = "读取区域组十二Z1配置";
                                        ReadCaseSet(0x2F);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x2E);
                                    }
                                }
                                break;
                            // Step 0x2F (47), group twelve (caseset[11]) Z1: 3 + 4 * 11 = 47.
                            case 0x2F:
                                {
                                    if (iID == 0x2F)
                                    {
                                        psUpdate.caseset[11].bZ1 = bRead[5];
                                        iProgressValue = 0x30;
                                        strContent = "读取区域组十二Z2配置";
                                        ReadCaseSet(0x30);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x2F);
                                    }
                                }
                                break;
                            // Step 0x30, group twelve Z2.
                            case 0x30:
                                {
                                    if (iID == 0x30)
                                    {
                                        psUpdate.caseset[11].bZ2 = bRead[5];
                                        iProgressValue = 0x31;
                                        strContent = "读取区域组十二Z3配置";
                                        ReadCaseSet(0x31);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x30);
                                    }
                                }
                                break;
                            // Step 0x31, group twelve Z3; the next step and ID are written as
                            // decimal 50, which is 0x32.
                            case 0x31:
                                {
                                    if (iID == 0x31)
                                    {
                                        psUpdate.caseset[11].bZ3 = bRead[5];
                                        iProgressValue = 50;
                                        strContent = "读取区域组十二Z4配置";
                                        ReadCaseSet(50);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x31);
                                    }
                                }
                                break;
                            // Step 50 (0x32) finishes group twelve and sets caseset[11].bEnabled.
                            case 50:
                                {
                                    if (iID == 50)
                                    {
                                        psUpdate.caseset[11].bZ4 = bRead[5];
                                        psUpdate.caseset[11].bEnabled = (psUpdate.caseset[11].bZ1 + psUpdate.caseset[11].bZ2 + psUpdate.caseset[11].bZ3 + psUpdate.caseset[11].bZ4 > 0);
                                        iProgressValue = 0x33;
                                        strContent = "读取区域组十三Z1配置";
                                        ReadCaseSet(0x33);
                                    }
                                    else
                                    {
                                        ReadCaseSet(50);
                                    }
                                }
                                break;
                            // Step 0x33 (51), group thirteen (caseset[12]) Z1: 3 + 4 * 12 = 51.
                            case 0x33:
                                {
                                    if (iID == 0x33)
                                    {
                                        psUpdate.caseset[12].bZ1 = bRead[5];
                                        iProgressValue = 0x34;
                                        strContent = "读取区域组十三Z2配置";
                                        ReadCaseSet(0x34);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x33);
                                    }
                                }
                                break;
                            // Step 0x34, group thirteen Z2.
                            case 0x34:
                                {
                                    if (iID == 0x34)
                                    {
                                        psUpdate.caseset[12].bZ2 = bRead[5];
                                        iProgressValue = 0x35;
                                        strContent = "读取区域组十三Z3配置";
                                        ReadCaseSet(0x35);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x34);
                                    }
                                }
                                break;
                            // Step 0x35, group thirteen Z3.
                            case 0x35:
                                {
                                    if (iID == 0x35)
                                    {
                                        psUpdate.caseset[12].bZ3 = bRead[5];
                                        iProgressValue = 0x36;
                                        strContent = "读取区域组十三Z4配置";
                                        ReadCaseSet(0x36);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x35);
                                    }
                                }
                                break;
                            // Step 0x36 finishes group thirteen and sets caseset[12].bEnabled.
                            case 0x36:
                                {
                                    if (iID == 0x36)
                                    {
                                        psUpdate.caseset[12].bZ4 = bRead[5];
                                        psUpdate.caseset[12].bEnabled = (psUpdate.caseset[12].bZ1 + psUpdate.caseset[12].bZ2 + psUpdate.caseset[12].bZ3 + psUpdate.caseset[12].bZ4 > 0);
                                        iProgressValue = 0x37;
                                        strContent = "读取区域组十四Z1配置";
                                        ReadCaseSet(0x37);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x36);
                                    }
                                }
                                break;
                            // Step 0x37 (55), group fourteen (caseset[13]) Z1: 3 + 4 * 13 = 55.
                            case 0x37:
                                {
                                    if (iID == 0x37)
                                    {
                                        psUpdate.caseset[13].bZ1 = bRead[5];
                                        iProgressValue = 0x38;
                                        strContent = "读取区域组十四Z2配置";
                                        ReadCaseSet(0x38);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x37);
                                    }
                                }
                                break;
                            // Step 0x38, group fourteen Z2.
                            case 0x38:
                                {
                                    if (iID == 0x38)
                                    {
                                        psUpdate.caseset[13].bZ2 = bRead[5];
                                        iProgressValue = 0x39;
                                        strContent = "读取区域组十四Z3配置";
                                        ReadCaseSet(0x39);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x38);
                                    }
                                }
                                break;
                            // Step 0x39, group fourteen Z3.
                            case 0x39:
                                {
                                    if (iID == 0x39)
                                    {
                                        psUpdate.caseset[13].bZ3 = bRead[5];
                                        iProgressValue = 0x3A;
                                        strContent = "读取区域组十四Z4配置";
                                        ReadCaseSet(0x3A);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x39);
                                    }
                                }
                                break;
                            // Step 0x3A finishes group fourteen and sets caseset[13].bEnabled.
                            case 0x3A:
                                {
                                    if (iID == 0x3A)
                                    {
                                        psUpdate.caseset[13].bZ4 = bRead[5];
                                        psUpdate.caseset[13].bEnabled = (psUpdate.caseset[13].bZ1 + psUpdate.caseset[13].bZ2 + psUpdate.caseset[13].bZ3 + psUpdate.caseset[13].bZ4 > 0);
                                        iProgressValue = 0x3B;
                                        strContent = "读取区域组十五Z1配置";
                                        ReadCaseSet(0x3B);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x3A);
                                    }
                                }
                                break;
                            // Step 0x3B (59), group fifteen (caseset[14]) Z1, is the last step
                            // whose ID equals the step. On success it moves to step 60 but
                            // requests ID 0x3D, so ID 0x3C is never requested for a Z value and
                            // every later step expects its own value plus one.
                            case 0x3B:
                                {
                                    if (iID == 0x3B)
                                    {
                                        psUpdate.caseset[14].bZ1 = bRead[5];
                                        iProgressValue = 60;
                                        strContent = "读取区域组十五Z2配置";
                                        ReadCaseSet(0x3D);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x3B);
                                    }
                                }
                                break;
                            // Step 60 (0x3C), group fifteen Z2, expects ID 0x3D = 61, and a wrong
                            // ID repeats the 0x3D request.
                            case 60:
                                {
                                    if (iID == 0x3D)
                                    {
                                        psUpdate.caseset[14].bZ2 = bRead[5];
                                        iProgressValue = 0x3D;
                                        strContent = "读取区域组十五Z3配置";
                                        ReadCaseSet(0x3E);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x3D);
                                    }
                                }
                                break;
                            // Step 0x3D, group fifteen Z3, expects ID 0x3E.
                            case 0x3D:
                                {
                                    if (iID == 0x3E)
                                    {
                                        psUpdate.caseset[14].bZ3 = bRead[5];
                                        iProgressValue = 0x3E;
                                        strContent = "读取区域组十五Z4配置";
                                        ReadCaseSet(0x3F);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x3E);
                                    }
                                }
                                break;
                            // Step 0x3E finishes group fifteen with ID 0x3F and sets
                            // caseset[14].bEnabled.
                            case 0x3E:
                                {
                                    if (iID == 0x3F)
                                    {
                                        psUpdate.caseset[14].bZ4 = bRead[5];
                                        psUpdate.caseset[14].bEnabled = (psUpdate.caseset[14].bZ1 + psUpdate.caseset[14].bZ2 + psUpdate.caseset[14].bZ3 + psUpdate.caseset[14].bZ4 > 0);
                                        iProgressValue = 0x3F;
                                        strContent = "读取区域组十六Z1配置";
                                        ReadCaseSet(0x40);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x3F);
                                    }
                                }
                                break;
                            // Step 0x3F (63), group sixteen (caseset[15]) Z1: 3 + 4 * 15 = 63,
                            // expecting ID 0x40.
                            case 0x3F:
                                {
                                    if (iID == 0x40)
                                    {
                                        psUpdate.caseset[15].bZ1 = bRead[5];
                                        iProgressValue = 0x40;
                                        strContent = "读取区域组十六Z2配置";
                                        ReadCaseSet(0x41);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x40);
                                    }
                                }
                                break;
                            // Step 0x40, group sixteen Z2, ID 0x41.
                            case 0x40:
                                {
                                    if (iID == 0x41)
                                    {
                                        psUpdate.caseset[15].bZ2 = bRead[5];
                                        iProgressValue = 0x41;
                                        strContent = "读取区域组十六Z3配置";
                                        ReadCaseSet(0x42);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x41);
                                    }
                                }
                                break;
                            // Step 0x41, group sixteen Z3, ID 0x42.
                            case 0x41:
                                {
                                    if (iID == 0x42)
                                    {
                                        psUpdate.caseset[15].bZ3 = bRead[5];
                                        iProgressValue = 0x42;
                                        strContent = "读取区域组十六Z4配置";
                                        ReadCaseSet(0x43);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x42);
                                    }
                                }
                                break;
                            // Step 0x42 (66) is the last short step: it stores group sixteen's Z4
                            // from ID 0x43 and hands over to the boundary phase. Since 66 is below
                            // 67 this case is still in the short branch, while
                            // serialPortUploadNextCase sets progress to 0x43 or above, so the next
                            // frame goes to the long branch.
                            case 0x42:
                                {
                                    if (iID == 0x43)
                                    {
                                        psUpdate.caseset[15].bZ4 = bRead[5];
                                        psUpdate.caseset[15].bEnabled = (psUpdate.caseset[15].bZ1 + psUpdate.caseset[15].bZ2 + psUpdate.caseset[15].bZ3 + psUpdate.caseset[15].bZ4 > 0);
                                        // The search starts at caseset[0] and its return value is
                                        // not used here. With no enabled group the read ends at
                                        // once with progress 0x72 and no boundary request.
                                        serialPortUploadNextCase(0);
                                    }
                                    else
                                    {
                                        ReadCaseSet(0x43);
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        // Both buffers are emptied before the first eight bytes of bsnd are
                        // written again, so leftover bytes in either direction are dropped before
                        // the repeat. iProgressValue is unchanged, so the next frame is handled by
                        // the same step.
                        serialPort1.DiscardOutBuffer();
                        serialPort1.DiscardInBuffer();
                        serialPort1.Write(bsnd, 0, 8);
                    }
                }
                else //防护区配置上传
                {
                    // Buffer for one 1086-byte boundary frame, zero-filled on each call like the
                    // short one.
                    byte[] bRead = new byte[1086];
                    //校验数据循环
                    for (int i = 0; i < bDatasHaveRead.Length - 1085; i++)
                    {
                        // The enclosing loop ends before Length - 1085 so a whole frame fits after
                        // i: a 1090-byte buffer lets i run 0 to 4, and a buffer shorter than 1086
                        // bytes is not scanned at all. Only the first 0xAA in that window is used.
                        if (bDatasHaveRead[i] == 0xaa)
                        {
                            for (int j = 0; j < 1086; j++)
                                bRead[j] = bDatasHaveRead[i + j];
                            break;
                        }
                    }
                    //验证通过
                    if (CheckDataLong(bRead))
                    {
                        // There is no 0xA5 marker or ID field in this phase: CheckDataLong
                        // validates the frame and each step then compares byte 1 with its own
                        // expected value. The switch has no default, so progress values outside
                        // 0x43 to 0x72 send nothing.
                        switch (iProgressValue)
                        {
                            // First boundary step, group one zone 1 (0x43 + 3 * 0). It is reached
                            // only through serialPortUploadNextCase when caseset[0] is enabled. A
                            // frame with another byte 1 re-requests group 1 zone 1 without
                            // advancing.
                            case 0x43:
                                {
                                    if (bRead[1] == 0x17)
                                    {
                                        // The frame and the zone array go to
                                        // serialPortGetProtectBoundary first, and the copy into
                                        // pfAllProtectZone1 from index 0 follows, so it carries
                                        // what the zone array holds after that call. CopyTo throws
                                        // if the destination is too short, which the catch turns
                                        // into a failed read.
                                        serialPortGetProtectBoundary(bRead, fs1.pfProtectZone1);
                                        fs1.pfProtectZone1.CopyTo(fs1.pfAllProtectZone1, 0);
                                        iProgressValue = 0x44;
                                        strContent = "读取区域组一防护区2边界";
                                        // Zone 2 of the same group follows directly; there is no
                                        // enabled check between the zones of one group.
                                        serialPortUploadProtectZone(1, 2);
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(1, 1);
                                    }
                                }
                                break;
                            // Group one zone 2 (0x43 + 1). It accepts only byte 1 equal to 0x18,
                            // and what follows depends on psUpdate.iOperateMode read in step 2.
                            case 0x44:
                                {
                                    if (bRead[1] == 0x18)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs1.pfProtectZone2);
                                        fs1.pfProtectZone2.CopyTo(fs1.pfAllProtectZone2, 0);
                                        // Stored modes 0 and 1 have two zones per group, so group
                                        // one ends here and the search resumes at caseset[1],
                                        // group two; any other mode goes on to zone 3 at step
                                        // 0x45.
                                        if (psUpdate.iOperateMode == 0 || psUpdate.iOperateMode == 1)
                                            serialPortUploadNextCase(1);
                                        else
                                        {
                                            iProgressValue = 0x45;
                                            strContent = "读取区域组一防护区3边界";
                                            serialPortUploadProtectZone(1, 3);
                                        }
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(1, 2);
                                    }
                                }
                                break;
                            // Group one zone 3 (0x43 + 2), reached only when the stored mode is
                            // neither 0 nor 1.
                            case 0x45:
                                {
                                    if (bRead[1] == 0x19)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs1.pfProtectZone3);
                                        fs1.pfProtectZone3.CopyTo(fs1.pfAllProtectZone3, 0);
                                        // Of the zone-3 steps only this one checks the return
                                        // value: when no later group is enabled, timer4 is turned
                                        // off in addition to the completion flags set inside
                                        // serialPortUploadNextCase.
                                        if (!serialPortUploadNextCase(1))
                                            timer4.Enabled = false;
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(1, 3);
                                    }
                                }
                                break;
                            // Group two zone 1: 0x43 + 3 * 1 = 0x46, written in decimal as 70. It
                            // is reached with k = 1 once group one is done or skipped.
                            case 70:
                                {
                                    if (bRead[1] == 0x27)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs2.pfProtectZone1);
                                        fs2.pfProtectZone1.CopyTo(fs2.pfAllProtectZone1, 0);
                                        iProgressValue = 0x47;
                                        strContent = "读取区域组二防护区2边界";
                                        serialPortUploadProtectZone(2, 2);
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(2, 1);
                                    }
                                }
                                break;
                            // Group two zone 2 (0x47).
                            case 0x47:
                                {
                                    if (bRead[1] == 40)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs2.pfProtectZone2);
                                        fs2.pfProtectZone2.CopyTo(fs2.pfAllProtectZone2, 0);
                                        // Passing 2 starts the search at caseset[2], group three;
                                        // if groups three to sixteen are all disabled the read
                                        // finishes inside that call.
                                        if (psUpdate.iOperateMode == 0 || psUpdate.iOperateMode == 1)
                                            serialPortUploadNextCase(2);
                                        else
                                        {
                                            iProgressValue = 0x48;
                                            strContent = "读取区域组二防护区3边界";
                                            serialPortUploadProtectZone(2, 3);
                                        }
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(2, 2);
                                    }
                                }
                                break;
                            // Group two zone 3 (0x48); after storing it the search moves on from
                            // group three, and the return value is ignored.
                            case 0x48:
                                {
                                    if (bRead[1] == 0x29)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs2.pfProtectZone3);
                                        fs2.pfProtectZone3.CopyTo(fs2.pfAllProtectZone3, 0);
                                        serialPortUploadNextCase(2);
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(2, 3);
                                    }
                                }
                                break;
                            // Group three zone 1: 0x43 + 3 * 2 = 0x49.
                            case 0x49:
                                {
                                    if (bRead[1] == 0x37)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs3.pfProtectZone1);
                                        fs3.pfProtectZone1.CopyTo(fs3.pfAllProtectZone1, 0);
                                        iProgressValue = 0x4A;
                                        strContent = "读取区域组三防护区2边界";
                                        serialPortUploadProtectZone(3, 2);
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(3, 1);
                                    }
                                }
                                break;
                            // Group three zone 2 (0x4A).
                            case 0x4A:
                                {
                                    if (bRead[1] == 0x38)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs3.pfProtectZone2);
                                        fs3.pfProtectZone2.CopyTo(fs3.pfAllProtectZone2, 0);
                                        // Two-zone modes 0 and 1 end group three here and continue
                                        // from caseset[3].
                                        if (psUpdate.iOperateMode == 0 || psUpdate.iOperateMode == 1)
                                            serialPortUploadNextCase(3);
                                        else
                                        {
                                            iProgressValue = 0x4B;
                                            strContent = "读取区域组三防护区3边界";
                                            serialPortUploadProtectZone(3, 3);
                                        }
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(3, 2);
                                    }
                                }
                                break;
                            // Group three zone 3 (0x4B), then the search continues from group
                            // four.
                            case 0x4B:
                                {
                                    if (bRead[1] == 0x39)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs3.pfProtectZone3);
                                        fs3.pfProtectZone3.CopyTo(fs3.pfAllProtectZone3, 0);
                                        serialPortUploadNextCase(3);
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(3, 3);
                                    }
                                }
                                break;
                            // Group four zone 1: 0x43 + 3 * 3 = 0x4C.
                            case 0x4C:
                                {
                                    if (bRead[1] == 0x47)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs4.pfProtectZone1);
                                        fs4.pfProtectZone1.CopyTo(fs4.pfAllProtectZone1, 0);
                                        iProgressValue = 0x4D;
                                        strContent = "读取区域组四防护区2边界";
                                        serialPortUploadProtectZone(4, 2);
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(4, 1);
                                    }
                                }
                                break;
                            // Group four zone 2 (0x4D); modes 0 and 1 continue from caseset[4],
                            // other modes read zone 3 at 0x4E.
                            case 0x4D:
                                {
                                    if (bRead[1] == 0x48)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs4.pfProtectZone2);
                                        fs4.pfProtectZone2.CopyTo(fs4.pfAllProtectZone2, 0);
                                        if (psUpdate.iOperateMode == 0 || psUpdate.iOperateMode == 1)
                                            serialPortUploadNextCase(4);
                                        else
                                        {
                                            iProgressValue = 0x4E;
                                            strContent = "读取区域组四防护区3边界";
                                            serialPortUploadProtectZone(4, 3);
                                        }
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(4, 2);
                                    }
                                }
                                break;
                            // Group four zone 3 (0x4E), then the search continues from group five.
                            case 0x4E:
                                {
                                    if (bRead[1] == 0x49)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs4.pfProtectZone3);
                                        fs4.pfProtectZone3.CopyTo(fs4.pfAllProtectZone3, 0);
                                        serialPortUploadNextCase(4);
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(4, 3);
                                    }
                                }
                                break;
                            // Group five zone 1: 0x43 + 3 * 4 = 0x4F.
                            case 0x4F:
                                {
                                    if (bRead[1] == 0x57)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs5.pfProtectZone1);
                                        fs5.pfProtectZone1.CopyTo(fs5.pfAllProtectZone1, 0);
                                        iProgressValue = 80;
                                        strContent = "读取区域组五防护区2边界";
                                        serialPortUploadProtectZone(5, 2);
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(5, 1);
                                    }
                                }
                                break;
                            // Group five zone 2, step 80 (0x50).
                            case 80:
                                {
                                    if (bRead[1] == 0x58)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs5.pfProtectZone2);
                                        fs5.pfProtectZone2.CopyTo(fs5.pfAllProtectZone2, 0);
                                        // Modes 0 and 1 move on from caseset[5]; any other mode
                                        // reads zone 3 at 0x51.
                                        if (psUpdate.iOperateMode == 0 || psUpdate.iOperateMode == 1)
                                            serialPortUploadNextCase(5);
                                        else
                                        {
                                            iProgressValue = 0x51;
                                            strContent = "读取区域组五防护区3边界";
                                            serialPortUploadProtectZone(5, 3);
                                        }
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(5, 2);
                                    }
                                }
                                break;
                            // Group five zone 3 (0x51), then the search continues from group six.
                            case 0x51:
                                {
                                    if (bRead[1] == 0x59)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs5.pfProtectZone3);
                                        fs5.pfProtectZone3.CopyTo(fs5.pfAllProtectZone3, 0);
                                        serialPortUploadNextCase(5);
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(5, 3);
                                    }
                                }
                                break;
                            // Group six zone 1: 0x43 + 3 * 5 = 0x52.
                            case 0x52:
                                {
                                    if (bRead[1] == 0x67)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs6.pfProtectZone1);
                                        fs6.pfProtectZone1.CopyTo(fs6.pfAllProtectZone1, 0);
                                        iProgressValue = 0x53;
                                        strContent = "读取区域组六防护区2边界";
                                        serialPortUploadProtectZone(6, 2);
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(6, 1);
                                    }
                                }
                                break;
                            // Group six zone 2 (0x53); modes 0 and 1 continue from caseset[6].
                            case 0x53:
                                {
                                    if (bRead[1] == 0x68)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs6.pfProtectZone2);
                                        fs6.pfProtectZone2.CopyTo(fs6.pfAllProtectZone2, 0);
                                        if (psUpdate.iOperateMode == 0 || psUpdate.iOperateMode == 1)
                                            serialPortUploadNextCase(6);
                                        else
                                        {
                                            iProgressValue = 0x54;
                                            strContent = "读取区域组六防护区3边界";
                                            serialPortUploadProtectZone(6, 3);
                                        }
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(6, 2);
                                    }
                                }
                                break;
                            // Group six zone 3 (0x54), then the search continues from group seven.
                            case 0x54:
                                {
                                    if (bRead[1] == 0x69)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs6.pfProtectZone3);
                                        fs6.pfProtectZone3.CopyTo(fs6.pfAllProtectZone3, 0);
                                        serialPortUploadNextCase(6);
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(6, 3);
                                    }
                                }
                                break;
                            // Group seven zone 1: 0x43 + 3 * 6 = 0x55.
                            case 0x55:
                                {
                                    if (bRead[1] == 0x76)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs7.pfProtectZone1);
                                        fs7.pfProtectZone1.CopyTo(fs7.pfAllProtectZone1, 0);
                                        iProgressValue = 0x56;
                                        strContent = "读取区域组七防护区2边界";
                                        serialPortUploadProtectZone(7, 2);
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(7, 1);
                                    }
                                }
                                break;
                            // Group seven zone 2 (0x56); it waits for byte 1 equal to 0x78, and
                            // modes 0 and 1 continue from caseset[7].
                            case 0x56:
                                {
                                    if (bRead[1] == 0x78)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs7.pfProtectZone2);
                                        fs7.pfProtectZone2.CopyTo(fs7.pfAllProtectZone2, 0);
                                        if (psUpdate.iOperateMode == 0 || psUpdate.iOperateMode == 1)
                                            serialPortUploadNextCase(7);
                                        else
                                        {
                                            iProgressValue = 0x57;
                                            strContent = "读取区域组七防护区3边界";
                                            serialPortUploadProtectZone(7, 3);
                                        }
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(7, 2);
                                    }
                                }
                                break;
                            // Group seven zone 3 (0x57), then the search continues from group
                            // eight.
                            case 0x57:
                                {
                                    if (bRead[1] == 0x79)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs7.pfProtectZone3);
                                        fs7.pfProtectZone3.CopyTo(fs7.pfAllProtectZone3, 0);
                                        serialPortUploadNextCase(7);
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(7, 3);
                                    }
                                }
                                break;
                            // Group eight zone 1: 0x43 + 3 * 7 = 0x58.
                            case 0x58:
                                {
                                    if (bRead[1] == 0x87)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs8.pfProtectZone1);
                                        fs8.pfProtectZone1.CopyTo(fs8.pfAllProtectZone1, 0);
                                        iProgressValue = 0x59;
                                        strContent = "读取区域组八防护区2边界";
                                        serialPortUploadProtectZone(8, 2);
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(8, 1);
                                    }
                                }
                                break;
                            // Group eight zone 2 (0x59); modes other than 0 and 1 go to step 90,
                            // which is 0x5A.
                            case 0x59:
                                {
                                    if (bRead[1] == 0x88)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs8.pfProtectZone2);
                                        fs8.pfProtectZone2.CopyTo(fs8.pfAllProtectZone2, 0);
                                        if (psUpdate.iOperateMode == 0 || psUpdate.iOperateMode == 1)
                                            serialPortUploadNextCase(8);
                                        else
                                        {
                                            iProgressValue = 90;
                                            strContent = "读取区域组八防护区3边界";
                                            serialPortUploadProtectZone(8, 3);
                                        }
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(8, 2);
                                    }
                                }
                                break;
                            // Group eight zone 3, step 90 (0x5A), then the search continues from
                            // group nine.
                            case 90:
                                {
                                    if (bRead[1] == 0x89)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs8.pfProtectZone3);
                                        fs8.pfProtectZone3.CopyTo(fs8.pfAllProtectZone3, 0);
                                        serialPortUploadNextCase(8);
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(8, 3);
                                    }
                                }
                                break;
                            // Group nine zone 1: 0x43 + 3 * 8 = 0x5B.
                            case 0x5B:
                                {
                                    if (bRead[1] == 0x97)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs9.pfProtectZone1);
                                        fs9.pfProtectZone1.CopyTo(fs9.pfAllProtectZone1, 0);
                                        iProgressValue = 0x5C;
                                        strContent = "读取区域组九防护区2边界";
                                        serialPortUploadProtectZone(9, 2);
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(9, 1);
                                    }
                                }
                                break;
                            // Group nine zone 2 (0x5C); modes 0 and 1 continue from caseset[9].
                            case 0x5C:
                                {
                                    if (bRead[1] == 0x98)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs9.pfProtectZone2);
                                        fs9.pfProtectZone2.CopyTo(fs9.pfAllProtectZone2, 0);
                                        if (psUpdate.iOperateMode == 0 || psUpdate.iOperateMode == 1)
                                            serialPortUploadNextCase(9);
                                        else
                                        {
                                            iProgressValue = 0x5D;
                                            strContent = "读取区域组九防护区3边界";
                                            serialPortUploadProtectZone(9, 3);
                                        }
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(9, 2);
                                    }
                                }
                                break;
                            // Group nine zone 3 (0x5D), then the search continues from group ten.
                            case 0x5D:
                                {
                                    if (bRead[1] == 0x99)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs9.pfProtectZone3);
                                        fs9.pfProtectZone3.CopyTo(fs9.pfAllProtectZone3, 0);
                                        serialPortUploadNextCase(9);
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(9, 3);
                                    }
                                }
                                break;
                            // Group ten zone 1: 0x43 + 3 * 9 = 0x5E; it waits for byte 1 equal to
                            // 0x93.
                            case 0x5E:
                                {
                                    if (bRead[1] == 0x93)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs10.pfProtectZone1);
                                        fs10.pfProtectZone1.CopyTo(fs10.pfAllProtectZone1, 0);
                                        iProgressValue = 0x5F;
                                        strContent = "读取区域组十防护区2边界";
                                        serialPortUploadProtectZone(10, 2);
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(10, 1);
                                    }
                                }
                                break;
                            // Group ten zone 2 (0x5F); modes 0 and 1 continue from caseset[10].
                            case 0x5F:
                                {
                                    if (bRead[1] == 0x94)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs10.pfProtectZone2);
                                        fs10.pfProtectZone2.CopyTo(fs10.pfAllProtectZone2, 0);
                                        if (psUpdate.iOperateMode == 0 || psUpdate.iOperateMode == 1)
                                            serialPortUploadNextCase(10);
                                        else
                                        {
                                            iProgressValue = 0x60;
                                            strContent = "读取区域组十防护区3边界";
                                            serialPortUploadProtectZone(10, 3);
                                        }
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(10, 2);
                                    }
                                }
                                break;
                            // Group ten zone 3 (0x60), waiting for byte 1 equal to 0x96, then the
                            // search continues from group eleven.
                            case 0x60:
                                {
                                    if (bRead[1] == 0x96)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs10.pfProtectZone3);
                                        fs10.pfProtectZone3.CopyTo(fs10.pfAllProtectZone3, 0);
                                        serialPortUploadNextCase(10);
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(10, 3);
                                    }
                                }
                                break;
                            // Group eleven zone 1: 0x43 + 3 * 10 = 0x61.
                            case 0x61:
                                {
                                    if (bRead[1] == 0xb7)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs11.pfProtectZone1);
                                        fs11.pfProtectZone1.CopyTo(fs11.pfAllProtectZone1, 0);
                                        iProgressValue = 0x62;
                                        strContent = "读取区域组十一防护区2边界";
                                        serialPortUploadProtectZone(11, 2);
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(11, 1);
                                    }
                                }
                                break;
                            // Group eleven zone 2 (0x62); modes 0 and 1 continue from caseset[11].
                            case 0x62:
                                {
                                    if (bRead[1] == 0xb8)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs11.pfProtectZone2);
                                        fs11.pfProtectZone2.CopyTo(fs11.pfAllProtectZone2, 0);
                                        if (psUpdate.iOperateMode == 0 || psUpdate.iOperateMode == 1)
                                            serialPortUploadNextCase(11);
                                        else
                                        {
                                            iProgressValue = 0x63;
                                            strContent = "读取区域组十一防护区3边界";
                                            serialPortUploadProtectZone(11, 3);
                                        }
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(11, 2);
                                    }
                                }
                                break;
                            // Group eleven zone 3 (0x63), then the search continues from group
                            // twelve.
                            case 0x63:
                                {
                                    if (bRead[1] == 0xb9)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs11.pfProtectZone3);
                                        fs11.pfProtectZone3.CopyTo(fs11.pfAllProtectZone3, 0);
                                        serialPortUploadNextCase(11);
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(11, 3);
                                    }
                                }
                                break;
                            // Group twelve zone 1, step 100: 0x43 + 3 * 11 = 0x64.
                            case 100:
                                {
                                    if (bRead[1] == 0xc7)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs12.pfProtectZone1);
                                        fs12.pfProtectZone1.CopyTo(fs12.pfAllProtectZone1, 0);
                                        iProgressValue = 0x65;
                                        strContent = "读取区域组十二防护区2边界";
                                        serialPortUploadProtectZone(12, 2);
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(12, 1);
                                    }
                                }
                                break;
                            // Group twelve zone 2 (0x65), whose expected byte 1 is written in
                            // decimal as 200 (0xC8).
                            case 0x65:
                                {
                                    if (bRead[1] == 200)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs12.pfProtectZone2);
                                        fs12.pfProtectZone2.CopyTo(fs12.pfAllProtectZone2, 0);
                                        if (psUpdate.iOperateMode == 0 || psUpdate.iOperateMode == 1)
                                            serialPortUploadNextCase(12);
                                        else
                                        {
                                            iProgressValue = 0x66;
                                            strContent = "读取区域组十二防护区3边界";
                                            serialPortUploadProtectZone(12, 3);
                                        }
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(12, 2);
                                    }
                                }
                                break;
                            // Group twelve zone 3 (0x66), then the search continues from group
                            // thirteen.
                            case 0x66:
                                {
                                    if (bRead[1] == 0xc9)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs12.pfProtectZone3);
                                        fs12.pfProtectZone3.CopyTo(fs12.pfAllProtectZone3, 0);
                                        serialPortUploadNextCase(12);
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(12, 3);
                                    }
                                }
                                break;
                            // Group thirteen zone 1: 0x43 + 3 * 12 = 0x67.
                            case 0x67:
                                {
                                    if (bRead[1] == 0xd7)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs13.pfProtectZone1);
                                        fs13.pfProtectZone1.CopyTo(fs13.pfAllProtectZone1, 0);
                                        iProgressValue = 0x68;
                                        strContent = "读取区域组十三防护区2边界";
                                        serialPortUploadProtectZone(13, 2);
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(13, 1);
                                    }
                                }
                                break;
                            // Group thirteen zone 2 (0x68); modes 0 and 1 continue from
                            // caseset[13].
                            case 0x68:
                                {
                                    if (bRead[1] == 0xd8)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs13.pfProtectZone2);
                                        fs13.pfProtectZone2.CopyTo(fs13.pfAllProtectZone2, 0);
                                        if (psUpdate.iOperateMode == 0 || psUpdate.iOperateMode == 1)
                                            serialPortUploadNextCase(13);
                                        else
                                        {
                                            iProgressValue = 0x69;
                                            strContent = "读取区域组十三防护区3边界";
                                            serialPortUploadProtectZone(13, 3);
                                        }
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(13, 2);
                                    }
                                }
                                break;
                            // Group thirteen zone 3 (0x69), then the search continues from group
                            // fourteen.
                            case 0x69:
                                {
                                    if (bRead[1] == 0xd9)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs13.pfProtectZone3);
                                        fs13.pfProtectZone3.CopyTo(fs13.pfAllProtectZone3, 0);
                                        serialPortUploadNextCase(13);
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(13, 3);
                                    }
                                }
                                break;
                            // Group fourteen zone 1: 0x43 + 3 * 13 = 0x6A.
                            case 0x6A:
                                {
                                    if (bRead[1] == 0xe7)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs14.pfProtectZone1);
                                        fs14.pfProtectZone1.CopyTo(fs14.pfAllProtectZone1, 0);
                                        iProgressValue = 0x6B;
                                        strContent = "读取区域组十四防护区2边界";
                                        serialPortUploadProtectZone(14, 2);
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(14, 1);
                                    }
                                }
                                break;
                            // Group fourteen zone 2 (0x6B); modes 0 and 1 continue from
                            // caseset[14].
                            case 0x6B:
                                {
                                    if (bRead[1] == 0xe8)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs14.pfProtectZone2);
                                        fs14.pfProtectZone2.CopyTo(fs14.pfAllProtectZone2, 0);
                                        if (psUpdate.iOperateMode == 0 || psUpdate.iOperateMode == 1)
                                            serialPortUploadNextCase(14);
                                        else
                                        {
                                            iProgressValue = 0x6C;
                                            strContent = "读取区域组十四防护区3边界";
                                            serialPortUploadProtectZone(14, 3);
                                        }
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(14, 2);
                                    }
                                }
                                break;
                            // Group fourteen zone 3 (0x6C), then the search continues from group
                            // fifteen.
                            case 0x6C:
                                {
                                    if (bRead[1] == 0xe9)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs14.pfProtectZone3);
                                        fs14.pfProtectZone3.CopyTo(fs14.pfAllProtectZone3, 0);
                                        serialPortUploadNextCase(14);
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(14, 3);
                                    }
                                }
                                break;
                            // Group fifteen zone 1: 0x43 + 3 * 14 = 0x6D.
                            case 0x6D:
                                {
                                    if (bRead[1] == 0xf7)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs15.pfProtectZone1);
                                        fs15.pfProtectZone1.CopyTo(fs15.pfAllProtectZone1, 0);
                                        iProgressValue = 0x6E;
                                        strContent = "读取区域组十五防护区2边界";
                                        serialPortUploadProtectZone(15, 2);
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(15, 1);
                                    }
                                }
                                break;
                            // Group fifteen zone 2 (0x6E); modes 0 and 1 continue from
                            // caseset[15], the last group.
                            case 0x6E:
                                {
                                    if (bRead[1] == 0xf8)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs15.pfProtectZone2);
                                        fs15.pfProtectZone2.CopyTo(fs15.pfAllProtectZone2, 0);
                                        if (psUpdate.iOperateMode == 0 || psUpdate.iOperateMode == 1)
                                            serialPortUploadNextCase(15);
                                        else
                                        {
                                            iProgressValue = 0x6F;
                                            strContent = "读取区域组十五防护区3边界";
                                            serialPortUploadProtectZone(15, 3);
                                        }
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(15, 2);
                                    }
                                }
                                break;
                            // Group fifteen zone 3 (0x6F); passing 15 checks only caseset[15], so
                            // if group sixteen is disabled the read finishes inside that call.
                            case 0x6F:
                                {
                                    if (bRead[1] == 0xf9)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs15.pfProtectZone3);
                                        fs15.pfProtectZone3.CopyTo(fs15.pfAllProtectZone3, 0);
                                        serialPortUploadNextCase(15);
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(15, 3);
                                    }
                                }
                                break;
                            // Group sixteen zone 1: 0x43 + 3 * 15 = 0x70; the group is passed to
                            // serialPortUploadProtectZone as 0x10 (16).
                            case 0x70:
                                {
                                    if (bRead[1] == 7)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs16.pfProtectZone1);
                                        fs16.pfProtectZone1.CopyTo(fs16.pfAllProtectZone1, 0);
                                        iProgressValue = 0x71;
                                        strContent = "读取区域组十六防护区2边界";
                                        serialPortUploadProtectZone(0x10, 2);
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(0x10, 1);
                                    }
                                }
                                break;
                            // Group sixteen zone 2 (0x71), the last zone in two-zone modes.
                            case 0x71:
                                {
                                    if (bRead[1] == 8)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs16.pfProtectZone2);
                                        fs16.pfProtectZone2.CopyTo(fs16.pfAllProtectZone2, 0);
                                        if (psUpdate.iOperateMode == 0 || psUpdate.iOperateMode == 1)
                                        {
                                            // No group follows sixteen, so modes 0 and 1 end the
                                            // read here directly instead of through
                                            // serialPortUploadNextCase, and iProgressValue stays
                                            // 0x71.
                                            strContent = "读取配置完毕";
                                            strTranslateResult = "读取配置完成！";
                                            bDone = true;
                                            iCommunictionMode = 2;
                                        }
                                        else
                                        {
                                            iProgressValue = 0x72;
                                            strContent = "读取区域组十六防护区3边界";
                                            serialPortUploadProtectZone(0x10, 3);
                                        }
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(0x10, 2);
                                    }
                                }
                                break;
                            // Group sixteen zone 3 (0x72), the highest step; finishing here needs
                            // group sixteen enabled and a stored mode other than 0 and 1.
                            case 0x72:
                                {
                                    if (bRead[1] == 9)
                                    {
                                        serialPortGetProtectBoundary(bRead, fs16.pfProtectZone3);
                                        fs16.pfProtectZone3.CopyTo(fs16.pfAllProtectZone3, 0);
                                        // This step sets the same completion fields as step 0x71,
                                        // with progress left at 0x72.
                                        strContent = "读取配置完毕";
                                        strTranslateResult = "读取配置完成！";
                                        bDone = true;
                                        iCommunictionMode = 2;
                                    }
                                    else
                                    {
                                        serialPortUploadProtectZone(0x10, 3);
                                    }
                                }
                                break;
                        }
                    }
                    else
                    {
                        // Same recovery as in the short branch: both buffers are emptied, then
                        // eight bytes of bsnd are written again with iProgressValue unchanged, so
                        // the same boundary step handles the next frame.
                        serialPort1.DiscardInBuffer();
                        serialPort1.DiscardOutBuffer();
                        serialPort1.Write(bsnd, 0, 8);
                    }
                }
            }
            catch
            {
                // Any exception ends the read: bDone is set and the error text becomes the result,
                // while iProgressValue and strContent keep their last values and no further
                // request is sent.
                bDone = true;
                strTranslateResult = "读取配置异常！";
                iCommunictionMode = 2;
            }
        }

        #endregion

    }
}
