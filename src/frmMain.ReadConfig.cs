/*
 * Reads a scanner's stored configuration over serialPort1 one item at a time, handling each block
 * of received bytes passed to serialPortRealTimeDetectReadConfig. The shared field iProgressValue
 * is the step counter. Values 0 to 66 expect 8-byte frames: a first reply whose byte 5 decides
 * whether to go on, a sample count, the operating mode, and four Z values for each of the sixteen
 * entries of psScan.caseset. Values 67 to 114 expect 1086-byte frames whose contents go to
 * serialPortGetProtectBoundary for fsc1 to fsc16. Each accepted reply stores its value, advances
 * iProgressValue, updates strContent and calls the method for the next item, while a reply for the
 * wrong item repeats the current call. ReadNextEnabledCaseZone skips groups whose Z values are all
 * zero, and FinishReadConfig ends the sequence, sets bDone and hands psScan to the form's thread.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Serialization;

namespace LaserProtect
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Takes one block of received bytes, cuts a frame from it starting at the first 0xAA, and
        /// acts on that frame according to iProgressValue. All progress is kept in fields, so each
        /// call handles exactly one reply and then calls the method for the next item. Nothing
        /// loops inside this method across replies; the next block of bytes drives the next step.
        /// </summary>
        private void serialPortRealTimeDetectReadConfig(byte[] bDatasHaveRead)
        {
            try
            {
                // Progress 67 is the boundary between the two phases. Below it every reply is
                // parsed as an 8-byte frame, and from 67 on as a 1086-byte frame.
                // ReadNextEnabledCaseZone is what lifts the counter to 67 or more, so the expected
                // frame size changes exactly when the boundary reads begin.
                if (iProgressValue < 67)
                {
                    // Stays all zeros if no 0xAA is found at a position with seven bytes after it,
                    // and that frame still goes to CheckData below.
                    byte[] bFrame = new byte[8];
                    // Only start positions with a full frame after them are scanned. For a 12-byte
                    // buffer, i runs from 0 to 4, so the last possible header is at index 4 and
                    // bytes 4 to 11 are copied. A buffer shorter than 8 bytes skips the loop.
                    for (int i = 0; i < bDatasHaveRead.Length - 7; i++)
                    {
                        if (bDatasHaveRead[i] == 0xAA)
                        {
                            for (int j = 0; j < 8; j++)
                            {
                                bFrame[j] = bDatasHaveRead[i + j];
                            }
                            // Only the first usable 0xAA is taken. Later bytes in the buffer,
                            // including any second frame, are ignored in this call.
                            break;
                        }
                    }
                    // Byte 1 must be 0xA5 in this phase. A frame that fails CheckData, or carries
                    // another byte 1, goes to the resend branch at the end of this phase, not to
                    // the step's own retry.
                    if (CheckData(bFrame) && bFrame[1] == 0xA5)
                    {
                        // Bytes 2 and 3 form a big-endian address. The pair 0x00,0x10 gives
                        // 0*256+16 = 16, the value case 1 waits for, and 0x00,0x44 gives 68 for
                        // case 2.
                        int iAddress = bFrame[2] * 256 + bFrame[3];
                        // Each case accepts only the reply for the item it last asked for. On a
                        // match it stores byte 5, moves iProgressValue on, updates strContent and
                        // calls the reader for the next item. On a mismatch it calls the same
                        // reader with the same argument again and leaves the counter unchanged, so
                        // a late or stray reply cannot shift the sequence.
                        switch (iProgressValue)       
                        {
                            // This step does not compare iAddress; byte 5 alone decides. The value 1
                            // continues the read, and every other value ends it.
                            case 0:
                                #region
                                if (bFrame[5] == 1)
                                {
                                    strContent = "读取采用次数配置";
                                    iProgressValue = 1;
                                    // ReadSample is also the call that case 1 repeats until the
                                    // reply with address 16 arrives.
                                    ReadSample();
                                }
                                else
                                {
                                    // Stops the whole read here. No further reader is called,
                                    // bDone is raised and iCommunictionMode becomes 2, the same
                                    // mode the catch block sets.
                                    strContent = "设备没有配置！";
                                    bDone = true;
                                    iCommunictionMode = 2;
                                }
                                break;
                                #endregion
                            case 1:
                                #region
                                // Case 1 accepts address 16 only and keeps byte 5 as
                                // psScan.resolution.iScanTtimes. Any other address calls
                                // ReadSample again, so the step is retried rather than skipped.
                                if (iAddress == 16)
                                {
                                    psScan.resolution.iScanTtimes = bFrame[5];
                                    iProgressValue = 2;
                                    strContent = "读取操作模式";
                                    // serialPortReadOperateMode is also the call that case 2
                                    // repeats on a wrong address.
                                    serialPortReadOperateMode();
                                }
                                else
                                    ReadSample();
                                break;
                                #endregion
                            // Case 2 waits for address 0x44. When that reply comes, it starts the
                            // group reads at address 0x00 for caseset[0].
                            case 2:
                                #region
                                if (iAddress == 0x44)
                                {
                                    // Byte 5 is rotated by two within 0..3 before it is stored: 0
                                    // becomes 2, 1 becomes 3, 2 becomes 0 and 3 becomes 1. The
                                    // boundary phase tests the stored value, reading two zones per
                                    // group for 0 or 1 and three otherwise. A byte above 3 still
                                    // lands in 0..3; for example, 5 gives 7 % 4 = 3.
                                    psScan.iOperateMode = (bFrame[5] + 2) % 4;
                                    iProgressValue = 3;
                                    strContent = "读取区域组一Z1配置";
                                    // Address 0x00 holds Z1 of caseset[0]. From here on, each step
                                    // reads one Z value.
                                    ReadCaseSet(0x00);
                                }
                                else
                                    serialPortReadOperateMode();
                                break;
                                #endregion
                            // Case 3 is the first group read. (3-3)/4 = 0 selects caseset[0], and
                            // (3-3)%4+1 = 1 selects its Z1, held at address 0x00. On a match the
                            // step moves to 4 and calls ReadCaseSet(0x01); otherwise it calls
                            // ReadCaseSet(0x00) again.
                            case 3:
                                #region
                                if (iAddress == 0x00)
                                {
                                    psScan.caseset[0].bZ1 = bFrame[5];
                                    iProgressValue = 4;
                                    strContent = "读取区域组一Z2配置";
                                    ReadCaseSet(0x01);
                                }
                                else
                                    ReadCaseSet(0x00);
                                break;
                                #endregion
                            // Case 4 stores Z2 of caseset[0] from address 0x01, then calls
                            // ReadCaseSet(0x02) for Z3. Up to case 18 the address equals the step
                            // number minus 3, so step k expects the address passed to ReadCaseSet
                            // in step k-1.
                            case 4:
                                #region
                                if (iAddress == 0x01)
                                {
                                    psScan.caseset[0].bZ2 = bFrame[5];
                                    iProgressValue = 5;
                                    strContent = "读取区域组一Z3配置";
                                    ReadCaseSet(0x02);
                                }
                                else
                                    ReadCaseSet(0x01);
                                break;
                                #endregion
                            // Case 5 takes Z3 of caseset[0] from address 0x02 and moves to 6 with
                            // ReadCaseSet(0x03). A reply for any other address leaves the counter
                            // at 5 and repeats ReadCaseSet(0x02).
                            case 5:
                                #region
                                if (iAddress == 0x02)
                                {
                                    psScan.caseset[0].bZ3 = bFrame[5];
                                    iProgressValue = 6;
                                    strContent = "读取区域组一Z4配置";
                                    ReadCaseSet(0x03);
                                }
                                else
                                    ReadCaseSet(0x02);
                                break;
                                #endregion
                            // Case 6 completes caseset[0] with Z4 from address 0x03. Only here,
                            // after all four Z values of the group are in, is the group's enabled
                            // flag worked out. The step then moves to 7, and group two starts at
                            // 0x04.
                            case 6:
                                #region
                                if (iAddress == 0x03)
                                {
                                    psScan.caseset[0].bZ4 = bFrame[5];
                                    // A group counts as enabled when any of its four Z values is
                                    // nonzero. The values come from single bytes, so none is
                                    // negative, and the sum is above zero exactly when one of them
                                    // is nonzero. Z1..Z4 = 0,0,3,0 gives 3 and enables the group,
                                    // while all zeros disables it. ReadNextEnabledCaseZone later
                                    // reads boundaries only for groups flagged here.
                                    if (psScan.caseset[0].bZ1 + psScan.caseset[0].bZ2 + psScan.caseset[0].bZ3 + psScan.caseset[0].bZ4 > 0)
                                        psScan.caseset[0].bEnabled = true;
                                    else
                                        psScan.caseset[0].bEnabled = false;
                                    iProgressValue = 7;
                                    strContent = "读取区域组二Z1配置";
                                    ReadCaseSet(0x04);
                                }
                                else
                                    ReadCaseSet(0x03);
                                break;
                                #endregion
                            // Case 7 opens caseset[1]: (7-3)/4 = 1, zone 1, address 0x04. A match
                            // moves to 8 and calls ReadCaseSet(0x05); a mismatch calls
                            // ReadCaseSet(0x04) again.
                            case 7:
                                #region
                                if (iAddress == 0x04)
                                {
                                    psScan.caseset[1].bZ1 = bFrame[5];
                                    iProgressValue = 8;
                                    strContent = "读取区域组二Z2配置";
                                    ReadCaseSet(0x05);
                                }
                                else
                                    ReadCaseSet(0x04);
                                break;
                                #endregion
                            // Case 8 stores Z2 of caseset[1] from 0x05 and continues with 0x06 at
                            // step 9. Any other address repeats the 0x05 call.
                            case 8:
                                #region
                                if (iAddress == 0x05)
                                {
                                    psScan.caseset[1].bZ2 = bFrame[5];
                                    iProgressValue = 9;
                                    strContent = "读取区域组二Z3配置";
                                    ReadCaseSet(0x06);
                                }
                                else
                                    ReadCaseSet(0x05);
                                break;
                                #endregion
                            // Case 9 keeps Z3 of caseset[1] from address 0x06, then calls
                            // ReadCaseSet(0x07) for the group's last value at step 10.
                            case 9:
                                #region
                                if (iAddress == 0x06)
                                {
                                    psScan.caseset[1].bZ3 = bFrame[5];
                                    iProgressValue = 10;
                                    strContent = "读取区域组二Z4配置";
                                    ReadCaseSet(0x07);
                                }
                                else
                                    ReadCaseSet(0x06);
                                break;
                                #endregion
                            // Case 10 ends caseset[1] with Z4 from 0x07. It decides the group's
                            // enabled flag from the four values and moves to step 11, with address
                            // 0x08 for caseset[2].
                            case 10:
                                #region
                                if (iAddress == 0x07)
                                {
                                    psScan.caseset[1].bZ4 = bFrame[5];
                                    // The same any-nonzero rule as for caseset[0] is applied to
                                    // caseset[1] once its Z4 has arrived.
                                    if (psScan.caseset[1].bZ1 + psScan.caseset[1].bZ2 + psScan.caseset[1].bZ3 + psScan.caseset[1].bZ4 > 0)
                                        psScan.caseset[1].bEnabled = true;
                                    else
                                        psScan.caseset[1].bEnabled = false;
                                    iProgressValue = 11;
                                    strContent = "读取区域组三Z1配置";
                                    ReadCaseSet(0x08);
                                }
                                else
                                    ReadCaseSet(0x07);
                                break;
                                #endregion
                            // Case 11 begins caseset[2]: (11-3)/4 = 2, zone (11-3)%4+1 = 1,
                            // address 0x08. On a match the step becomes 12 and 0x09 comes next.
                            case 11:
                                #region
                                if (iAddress == 0x08)
                                {
                                    psScan.caseset[2].bZ1 = bFrame[5];
                                    iProgressValue = 12;
                                    strContent = "读取区域组三Z2配置";
                                    ReadCaseSet(0x09);
                                }
                                else
                                    ReadCaseSet(0x08);
                                break;
                                #endregion
                            // Case 12 accepts address 0x09 as Z2 of caseset[2] and moves on to
                            // 0x0a. Until that address arrives, each reply calls ReadCaseSet(0x09)
                            // once more.
                            case 12:
                                #region
                                if (iAddress == 0x09)
                                {
                                    psScan.caseset[2].bZ2 = bFrame[5];
                                    iProgressValue = 13;
                                    strContent = "读取区域组三Z3配置";
                                    ReadCaseSet(0x0a);
                                }
                                else
                                    ReadCaseSet(0x09);
                                break;
                                #endregion
                            // Case 13 stores Z3 of caseset[2] from 0x0a and calls
                            // ReadCaseSet(0x0b) for the group's last value at step 14.
                            case 13:
                                #region
                                if (iAddress == 0x0a)
                                {
                                    psScan.caseset[2].bZ3 = bFrame[5];
                                    iProgressValue = 14;
                                    strContent = "读取区域组三Z4配置";
                                    ReadCaseSet(0x0b);
                                }
                                else
                                    ReadCaseSet(0x0a);
                                break;
                                #endregion
                            // Case 14 fills Z4 of caseset[2] from 0x0b and sets the group's
                            // enabled flag. It then hands over to caseset[3] at address 0x0c with
                            // step 15.
                            case 14:
                                #region
                                if (iAddress == 0x0b)
                                {
                                    psScan.caseset[2].bZ4 = bFrame[5];
                                    // caseset[2] becomes enabled if at least one of Z1..Z4 is
                                    // nonzero; otherwise it is left out of the boundary phase.
                                    if (psScan.caseset[2].bZ1 + psScan.caseset[2].bZ2 + psScan.caseset[2].bZ3 + psScan.caseset[2].bZ4 > 0)
                                        psScan.caseset[2].bEnabled = true;
                                    else
                                        psScan.caseset[2].bEnabled = false;
                                    iProgressValue = 15;
                                    strContent = "读取区域组四Z1配置";
                                    ReadCaseSet(0x0c);
                                }
                                else
                                    ReadCaseSet(0x0b);
                                break;
                                #endregion
                            // Case 15 starts caseset[3]: (15-3)/4 = 3, zone 1, at address 0x0c. A
                            // match moves to 16 with ReadCaseSet(0x0d).
                            case 15:
                                #region
                                if (iAddress == 0x0c)
                                {
                                    psScan.caseset[3].bZ1 = bFrame[5];
                                    iProgressValue = 16;
                                    strContent = "读取区域组四Z2配置";
                                    ReadCaseSet(0x0d);
                                }
                                else
                                    ReadCaseSet(0x0c);
                                break;
                                #endregion
                            // Case 16 stores Z2 of caseset[3] from address 0x0d and goes to step
                            // 17, calling ReadCaseSet(0x0e).
                            case 16:
                                #region
                                if (iAddress == 0x0d)
                                {
                                    psScan.caseset[3].bZ2 = bFrame[5];
                                    iProgressValue = 17;
                                    strContent = "读取区域组四Z3配置";
                                    ReadCaseSet(0x0e);
                                }
                                else
                                    ReadCaseSet(0x0d);
                                break;
                                #endregion
                            // Case 17 keeps Z3 of caseset[3] from 0x0e, then calls
                            // ReadCaseSet(0x0f) for Z4 at step 18.
                            case 17:
                                #region
                                if (iAddress == 0x0e)
                                {
                                    psScan.caseset[3].bZ3 = bFrame[5];
                                    iProgressValue = 18;
                                    strContent = "读取区域组四Z4配置";
                                    ReadCaseSet(0x0f);
                                }
                                else
                                    ReadCaseSet(0x0e);
                                break;
                                #endregion
                            // Case 18 ends caseset[3] with Z4 from 0x0f. The next group continues
                            // at 0x13, not at 0x10, the address case 1 reads. From case 19 on, the
                            // address equals the step number itself, since 0x13 = 19.
                            case 18:
                                #region
                                if (iAddress == 0x0f)
                                {
                                    psScan.caseset[3].bZ4 = bFrame[5];
                                    // The enabled flag of caseset[3] is set by the same
                                    // any-nonzero test.
                                    if (psScan.caseset[3].bZ1 + psScan.caseset[3].bZ2 + psScan.caseset[3].bZ3 + psScan.caseset[3].bZ4 > 0)
                                        psScan.caseset[3].bEnabled = true;
                                    else
                                        psScan.caseset[3].bEnabled = false;
                                    iProgressValue = 19;
                                    strContent = "读取区域组五Z1配置";
                                    ReadCaseSet(0x13);
                                }
                                else
                                    ReadCaseSet(0x0f);
                                break;
                                #endregion
                            // Case 19 opens caseset[4]: (19-3)/4 = 4, zone 1. Its address 0x13 is
                            // 19, equal to the step number, and this holds through case 59. A
                            // match moves to 20 with ReadCaseSet(0x14).
                            case 19:
                                #region
                                if (iAddress == 0x13)
                                {
                                    psScan.caseset[4].bZ1 = bFrame[5];
                                    iProgressValue = 20;
                                    strContent = "读取区域组五Z2配置";
                                    ReadCaseSet(0x14);
                                }
                                else
                                    ReadCaseSet(0x13);
                                break;
                                #endregion
                            // Case 20 stores Z2 of caseset[4] from 0x14 (20) and calls
                            // ReadCaseSet(0x15) for step 21.
                            case 20:
                                #region
                                if (iAddress == 0x14)
                                {
                                    psScan.caseset[4].bZ2 = bFrame[5];
                                    iProgressValue = 21;
                                    strContent = "读取区域组五Z3配置";
                                    ReadCaseSet(0x15);
                                }
                                else
                                    ReadCaseSet(0x14);
                                break;
                                #endregion
                            // Case 21 takes Z3 of caseset[4] from address 0x15 and continues with
                            // 0x16 at step 22. Other addresses repeat the 0x15 call.
                            case 21:
                                #region
                                if (iAddress == 0x15)
                                {
                                    psScan.caseset[4].bZ3 = bFrame[5];
                                    iProgressValue = 22;
                                    strContent = "读取区域组五Z4配置";
                                    ReadCaseSet(0x16);
                                }
                                else
                                    ReadCaseSet(0x15);
                                break;
                                #endregion
                            // Case 22 completes caseset[4] with Z4 from 0x16 and sets its enabled
                            // flag. It then moves to 23, where caseset[5] starts at 0x17.
                            case 22:
                                #region
                                if (iAddress == 0x16)
                                {
                                    psScan.caseset[4].bZ4 = bFrame[5];
                                    // caseset[4] is enabled when any of its four Z values is above
                                    // zero.
                                    if (psScan.caseset[4].bZ1 + psScan.caseset[4].bZ2 + psScan.caseset[4].bZ3 + psScan.caseset[4].bZ4 > 0)
                                        psScan.caseset[4].bEnabled = true;
                                    else
                                        psScan.caseset[4].bEnabled = false;
                                    iProgressValue = 23;
                                    strContent = "读取区域组六Z1配置";
                                    ReadCaseSet(0x17);
                                }
                                else
                                    ReadCaseSet(0x16);
                                break;
                                #endregion
                            // Case 23 begins caseset[5]: (23-3)/4 = 5, zone 1, address 0x17 (23).
                            // A match leads to step 24 and ReadCaseSet(0x18).
                            case 23:
                                #region
                                if (iAddress == 0x17)
                                {
                                    psScan.caseset[5].bZ1 = bFrame[5];
                                    iProgressValue = 24;
                                    strContent = "读取区域组六Z2配置";
                                    ReadCaseSet(0x18);
                                }
                                else
                                    ReadCaseSet(0x17);
                                break;
                                #endregion
                            // Case 24 keeps Z2 of caseset[5] from 0x18 and asks for 0x19 next, at
                            // step 25.
                            case 24:
                                #region
                                if (iAddress == 0x18)
                                {
                                    psScan.caseset[5].bZ2 = bFrame[5];
                                    iProgressValue = 25;
                                    strContent = "读取区域组六Z3配置";
                                    ReadCaseSet(0x19);
                                }
                                else
                                    ReadCaseSet(0x18);
                                break;
                                #endregion
                            // Case 25 stores Z3 of caseset[5] from address 0x19, then calls
                            // ReadCaseSet(0x1a) for the group's Z4.
                            case 25:
                                #region
                                if (iAddress == 0x19)
                                {
                                    psScan.caseset[5].bZ3 = bFrame[5];
                                    iProgressValue = 26;
                                    strContent = "读取区域组六Z4配置";
                                    ReadCaseSet(0x1a);
                                }
                                else
                                    ReadCaseSet(0x19);
                                break;
                                #endregion
                            // Case 26 ends caseset[5] with Z4 from 0x1a and derives its enabled
                            // flag. It then moves to step 27, whose first address is 0x1b.
                            case 26:
                                #region
                                if (iAddress == 0x1a)
                                {
                                    psScan.caseset[5].bZ4 = bFrame[5];
                                    // Any nonzero Z value enables caseset[5].
                                    if (psScan.caseset[5].bZ1 + psScan.caseset[5].bZ2 + psScan.caseset[5].bZ3 + psScan.caseset[5].bZ4 > 0)
                                        psScan.caseset[5].bEnabled = true;
                                    else
                                        psScan.caseset[5].bEnabled = false;
                                    iProgressValue = 27;
                                    strContent = "读取区域组七Z1配置";
                                    ReadCaseSet(0x1b);
                                }
                                else
                                    ReadCaseSet(0x1a);
                                break;
                                #endregion
                            // Case 27 starts caseset[6]: (27-3)/4 = 6, zone 1, at 0x1b. A match
                            // moves to 28 and calls ReadCaseSet(0x1c).
                            case 27:
                                #region
                                if (iAddress == 0x1b)
                                {
                                    psScan.caseset[6].bZ1 = bFrame[5];
                                    iProgressValue = 28;
                                    strContent = "读取区域组七Z2配置";
                                    ReadCaseSet(0x1c);
                                }
                                else
                                    ReadCaseSet(0x1b);
                                break;
                                #endregion
                            // Case 28 takes Z2 of caseset[6] from 0x1c, then calls
                            // ReadCaseSet(0x1d) at step 29.
                            case 28:
                                #region
                                if (iAddress == 0x1c)
                                {
                                    psScan.caseset[6].bZ2 = bFrame[5];
                                    iProgressValue = 29;
                                    strContent = "读取区域组七Z3配置";
                                    ReadCaseSet(0x1d);
                                }
                                else
                                    ReadCaseSet(0x1c);
                                break;
                                #endregion
                            // Case 29 stores Z3 of caseset[6] from address 0x1d and goes on with
                            // ReadCaseSet(0x1e).
                            case 29:
                                #region
                                if (iAddress == 0x1d)
                                {
                                    psScan.caseset[6].bZ3 = bFrame[5];
                                    iProgressValue = 30;
                                    strContent = "读取区域组七Z4配置";
                                    ReadCaseSet(0x1e);
                                }
                                else
                                    ReadCaseSet(0x1d);
                                break;
                                #endregion
                            // Case 30 completes caseset[6] with Z4 from 0x1e and sets its enabled
                            // flag. Step 31 then begins caseset[7] at 0x1f.
                            case 30:
                                #region
                                if (iAddress == 0x1e)
                                {
                                    psScan.caseset[6].bZ4 = bFrame[5];
                                    // The enabled flag for caseset[6] is set by the same sum test.
                                    if (psScan.caseset[6].bZ1 + psScan.caseset[6].bZ2 + psScan.caseset[6].bZ3 + psScan.caseset[6].bZ4 > 0)
                                        psScan.caseset[6].bEnabled = true;
                                    else
                                        psScan.caseset[6].bEnabled = false;
                                    iProgressValue = 31;
                                    strContent = "读取区域组八Z1配置";
                                    ReadCaseSet(0x1f);
                                }
                                else
                                    ReadCaseSet(0x1e);
                                break;
                                #endregion
                            // Case 31 opens caseset[7]: (31-3)/4 = 7, zone 1, address 0x1f (31). A
                            // match moves to 32 with ReadCaseSet(0x20).
                            case 31:
                                #region
                                if (iAddress == 0x1f)
                                {
                                    psScan.caseset[7].bZ1 = bFrame[5];
                                    iProgressValue = 32;
                                    strContent = "读取区域组八Z2配置";
                                    ReadCaseSet(0x20);
                                }
                                else
                                    ReadCaseSet(0x1f);
                                break;
                                #endregion
                            // Case 32 keeps Z2 of caseset[7] from 0x20 and asks for 0x21 at step
                            // 33. A reply for another address repeats 0x20.
                            case 32:
                                #region
                                if (iAddress == 0x20)
                                {
                                    psScan.caseset[7].bZ2 = bFrame[5];
                                    iProgressValue = 33;
                                    strContent = "读取区域组八Z3配置";
                                    ReadCaseSet(0x21);
                                }
                                else
                                    ReadCaseSet(0x20);
                                break;
                                #endregion
                            // Case 33 stores Z3 of caseset[7] from address 0x21 and moves to 34
                            // for Z4 at 0x22.
                            case 33:
                                #region
                                if (iAddress == 0x21)
                                {
                                    psScan.caseset[7].bZ3 = bFrame[5];
                                    iProgressValue = 34;
                                    strContent = "读取区域组八Z4配置";
                                    ReadCaseSet(0x22);
                                }
                                else
                                    ReadCaseSet(0x21);
                                break;
                                #endregion
                            // Case 34 ends caseset[7] with Z4 from 0x22 and decides its enabled
                            // flag. It then starts caseset[8] at 0x23 with step 35.
                            case 34:
                                #region
                                if (iAddress == 0x22)
                                {
                                    psScan.caseset[7].bZ4 = bFrame[5];
                                    // caseset[7] is enabled if the sum of its Z values is
                                    // positive.
                                    if (psScan.caseset[7].bZ1 + psScan.caseset[7].bZ2 + psScan.caseset[7].bZ3 + psScan.caseset[7].bZ4 > 0)
                                        psScan.caseset[7].bEnabled = true;
                                    else
                                        psScan.caseset[7].bEnabled = false;
                                    iProgressValue = 35;
                                    strContent = "读取区域组九Z1配置";
                                    ReadCaseSet(0x23);
                                }
                                else
                                    ReadCaseSet(0x22);
                                break;
                                #endregion
                            // Case 35 begins caseset[8]: (35-3)/4 = 8, zone 1, address 0x23 (35).
                            // A match moves to 36 and calls ReadCaseSet(0x24).
                            case 35:
                                #region
                                if (iAddress == 0x23)
                                {
                                    psScan.caseset[8].bZ1 = bFrame[5];
                                    iProgressValue = 36;
                                    strContent = "读取区域组九Z2配置";
                                    ReadCaseSet(0x24);
                                }
                                else
                                    ReadCaseSet(0x23);
                                break;
                                #endregion
                            // Case 36 stores Z2 of caseset[8] from 0x24 and calls
                            // ReadCaseSet(0x25) at step 37.
                            case 36:
                                #region
                                if (iAddress == 0x24)
                                {
                                    psScan.caseset[8].bZ2 = bFrame[5];
                                    iProgressValue = 37;
                                    strContent = "读取区域组九Z3配置";
                                    ReadCaseSet(0x25);
                                }
                                else
                                    ReadCaseSet(0x24);
                                break;
                                #endregion
                            // Case 37 keeps Z3 of caseset[8] from address 0x25, then calls
                            // ReadCaseSet(0x26) for Z4.
                            case 37:
                                #region
                                if (iAddress == 0x25)
                                {
                                    psScan.caseset[8].bZ3 = bFrame[5];
                                    iProgressValue = 38;
                                    strContent = "读取区域组九Z4配置";
                                    ReadCaseSet(0x26);
                                }
                                else
                                    ReadCaseSet(0x25);
                                break;
                                #endregion
                            // Case 38 completes caseset[8] with Z4 from 0x26 and sets its enabled
                            // flag. It then moves to step 39, which expects 0x27.
                            case 38:
                                #region
                                if (iAddress == 0x26)
                                {
                                    psScan.caseset[8].bZ4 = bFrame[5];
                                    // Any nonzero value among the four enables caseset[8].
                                    if (psScan.caseset[8].bZ1 + psScan.caseset[8].bZ2 + psScan.caseset[8].bZ3 + psScan.caseset[8].bZ4 > 0)
                                        psScan.caseset[8].bEnabled = true;
                                    else
                                        psScan.caseset[8].bEnabled = false;
                                    iProgressValue = 39;
                                    strContent = "读取区域组十Z1配置";
                                    ReadCaseSet(0x27);
                                }
                                else
                                    ReadCaseSet(0x26);
                                break;
                                #endregion
                            // Case 39 starts caseset[9]: (39-3)/4 = 9, zone 1, at 0x27. A match
                            // leads to step 40 and ReadCaseSet(0x28).
                            case 39:
                                #region
                                if (iAddress == 0x27)
                                {
                                    psScan.caseset[9].bZ1 = bFrame[5];
                                    iProgressValue = 40;
                                    strContent = "读取区域组十Z2配置";
                                    ReadCaseSet(0x28);
                                }
                                else
                                    ReadCaseSet(0x27);
                                break;
                                #endregion
                            // Case 40 takes Z2 of caseset[9] from 0x28 and continues with 0x29 at
                            // step 41.
                            case 40:
                                #region
                                if (iAddress == 0x28)
                                {
                                    psScan.caseset[9].bZ2 = bFrame[5];
                                    iProgressValue = 41;
                                    strContent = "读取区域组十Z3配置";
                                    ReadCaseSet(0x29);
                                }
                                else
                                    ReadCaseSet(0x28);
                                break;
                                #endregion
                            // Case 41 stores Z3 of caseset[9] from address 0x29 and calls
                            // ReadCaseSet(0x2a) for the group's last value.
                            case 41:
                                #region
                                if (iAddress == 0x29)
                                {
                                    psScan.caseset[9].bZ3 = bFrame[5];
                                    iProgressValue = 42;
                                    strContent = "读取区域组十Z4配置";
                                    ReadCaseSet(0x2a);
                                }
                                else
                                    ReadCaseSet(0x29);
                                break;
                                #endregion
                            // Case 42 ends caseset[9] with Z4 from 0x2a and derives its enabled
                            // flag. It then moves to 43, where caseset[10] starts at 0x2b.
                            case 42:
                                #region
                                if (iAddress == 0x2a)
                                {
                                    psScan.caseset[9].bZ4 = bFrame[5];
                                    // The enabled flag for caseset[9] comes from its four Z
                                    // values.
                                    if (psScan.caseset[9].bZ1 + psScan.caseset[9].bZ2 + psScan.caseset[9].bZ3 + psScan.caseset[9].bZ4 > 0)
                                        psScan.caseset[9].bEnabled = true;
                                    else
                                        psScan.caseset[9].bEnabled = false;
                                    iProgressValue = 43;
                                    strContent = "读取区域组十一Z1配置";
                                    ReadCaseSet(0x2b);
                                }
                                else
                                    ReadCaseSet(0x2a);
                                break;
                                #endregion
                            // Case 43 opens caseset[10]: (43-3)/4 = 10, zone 1, address 0x2b (43).
                            // A match moves to 44 with ReadCaseSet(0x2c).
                            case 43:
                                #region
                                if (iAddress == 0x2b)
                                {
                                    psScan.caseset[10].bZ1 = bFrame[5];
                                    iProgressValue = 44;
                                    strContent = "读取区域组十一Z2配置";
                                    ReadCaseSet(0x2c);
                                }
                                else
                                    ReadCaseSet(0x2b);
                                break;
                                #endregion
                            // Case 44 keeps Z2 of caseset[10] from 0x2c and asks for 0x2d at step
                            // 45.
                            case 44:
                                #region
                                if (iAddress == 0x2c)
                                {
                                    psScan.caseset[10].bZ2 = bFrame[5];
                                    iProgressValue = 45;
                                    strContent = "读取区域组十一Z3配置";
                                    ReadCaseSet(0x2d);
                                }
                                else
                                    ReadCaseSet(0x2c);
                                break;
                                #endregion
                            // Case 45 stores Z3 of caseset[10] from address 0x2d, then calls
                            // ReadCaseSet(0x2e) at step 46.
                            case 45:
                                #region
                                if (iAddress == 0x2d)
                                {
                                    psScan.caseset[10].bZ3 = bFrame[5];
                                    iProgressValue = 46;
                                    strContent = "读取区域组十一Z4配置";
                                    ReadCaseSet(0x2e);
                                }
                                else
                                    ReadCaseSet(0x2d);
                                break;
                                #endregion
                            // Case 46 completes caseset[10] with Z4 from 0x2e and sets its enabled
                            // flag. It then begins caseset[11] at 0x2f with step 47.
                            case 46:
                                #region
                                if (iAddress == 0x2e)
                                {
                                    psScan.caseset[10].bZ4 = bFrame[5];
                                    // caseset[10] is enabled when any of its Z values is nonzero.
                                    if (psScan.caseset[10].bZ1 + psScan.caseset[10].bZ2 + psScan.caseset[10].bZ3 + psScan.caseset[10].bZ4 > 0)
                                        psScan.caseset[10].bEnabled = true;
                                    else
                                        psScan.caseset[10].bEnabled = false;
                                    iProgressValue = 47;
                                    strContent = "读取区域组十二Z1配置";
                                    ReadCaseSet(0x2f);
                                }
                                else
                                    ReadCaseSet(0x2e);
                                break;
                                #endregion
                            // Case 47 begins caseset[11]: (47-3)/4 = 11, zone 1, at 0x2f. A match
                            // leads to 48 and ReadCaseSet(0x30).
                            case 47:
                                #region
                                if (iAddress == 0x2f)
                                {
                                    psScan.caseset[11].bZ1 = bFrame[5];
                                    iProgressValue = 48;
                                    strContent = "读取区域组十二Z2配置";
                                    ReadCaseSet(0x30);
                                }
                                else
                                    ReadCaseSet(0x2f);
                                break;
                                #endregion
                            // Case 48 stores Z2 of caseset[11] from 0x30 and calls
                            // ReadCaseSet(0x31) at step 49.
                            case 48:
                                #region
                                if (iAddress == 0x30)
                                {
                                    psScan.caseset[11].bZ2 = bFrame[5];
                                    iProgressValue = 49;
                                    strContent = "读取区域组十二Z3配置";
                                    ReadCaseSet(0x31);
                                }
                                else
                                    ReadCaseSet(0x30);
                                break;
                                #endregion
                            // Case 49 keeps Z3 of caseset[11] from address 0x31 and calls
                            // ReadCaseSet(0x32) for Z4.
                            case 49:
                                #region
                                if (iAddress == 0x31)
                                {
                                    psScan.caseset[11].bZ3 = bFrame[5];
                                    iProgressValue = 50;
                                    strContent = "读取区域组十二Z4配置";
                                    ReadCaseSet(0x32);
                                }
                                else
                                    ReadCaseSet(0x31);
                                break;
                                #endregion
                            // Case 50 ends caseset[11] with Z4 from 0x32 and decides its enabled
                            // flag. It then moves to step 51, which expects 0x33.
                            case 50:
                                #region
                                if (iAddress == 0x32)
                                {
                                    psScan.caseset[11].bZ4 = bFrame[5];
                                    // The same any-nonzero test is applied to caseset[11].
                                    if (psScan.caseset[11].bZ1 + psScan.caseset[11].bZ2 + psScan.caseset[11].bZ3 + psScan.caseset[11].bZ4 > 0)
                                        psScan.caseset[11].bEnabled = true;
                                    else
                                        psScan.caseset[11].bEnabled = false;
                                    iProgressValue = 51;
                                    strContent = "读取区域组十三Z1配置";
                                    ReadCaseSet(0x33);
                                }
                                else
                                    ReadCaseSet(0x32);
                                break;
                                #endregion
                            // Case 51 starts caseset[12]: (51-3)/4 = 12, zone 1, address 0x33
                            // (51). A match moves to 52 with ReadCaseSet(0x34).
                            case 51:
                                #region
                                if (iAddress == 0x33)
                                {
                                    psScan.caseset[12].bZ1 = bFrame[5];
                                    iProgressValue = 52;
                                    strContent = "读取区域组十三Z2配置";
                                    ReadCaseSet(0x34);
                                }
                                else
                                    ReadCaseSet(0x33);
                                break;
                                #endregion
                            // Case 52 takes Z2 of caseset[12] from 0x34 and continues with 0x35 at
                            // step 53.
                            case 52:
                                #region
                                if (iAddress == 0x34)
                                {
                                    psScan.caseset[12].bZ2 = bFrame[5];
                                    iProgressValue = 53;
                                    strContent = "读取区域组十三Z3配置";
                                    ReadCaseSet(0x35);
                                }
                                else
                                    ReadCaseSet(0x34);
                                break;
                                #endregion
                            // Case 53 stores Z3 of caseset[12] from address 0x35, then calls
                            // ReadCaseSet(0x36) at step 54.
                            case 53:
                                #region
                                if (iAddress == 0x35)
                                {
                                    psScan.caseset[12].bZ3 = bFrame[5];
                                    iProgressValue = 54;
                                    strContent = "读取区域组十三Z4配置";
                                    ReadCaseSet(0x36);
                                }
                                else
                                    ReadCaseSet(0x35);
                                break;
                                #endregion
                            // Case 54 completes caseset[12] with Z4 from 0x36 and sets its enabled
                            // flag. It then starts caseset[13] at 0x37 with step 55.
                            case 54:
                                #region
                                if (iAddress == 0x36)
                                {
                                    psScan.caseset[12].bZ4 = bFrame[5];
                                    // The enabled flag for caseset[12] is set by the same sum
                                    // test.
                                    if (psScan.caseset[12].bZ1 + psScan.caseset[12].bZ2 + psScan.caseset[12].bZ3 + psScan.caseset[12].bZ4 > 0)
                                        psScan.caseset[12].bEnabled = true;
                                    else
                                        psScan.caseset[12].bEnabled = false;
                                    iProgressValue = 55;
                                    strContent = "读取区域组十四Z1配置";
                                    ReadCaseSet(0x37);
                                }
                                else
                                    ReadCaseSet(0x36);
                                break;
                                #endregion
                            // Case 55 opens caseset[13]: (55-3)/4 = 13, zone 1, at 0x37. A match
                            // leads to step 56 and ReadCaseSet(0x38).
                            case 55:
                                #region
                                if (iAddress == 0x37)
                                {
                                    psScan.caseset[13].bZ1 = bFrame[5];
                                    iProgressValue = 56;
                                    strContent = "读取区域组十四Z2配置";
                                    ReadCaseSet(0x38);
                                }
                                else
                                    ReadCaseSet(0x37);
                                break;
                                #endregion
                            // Case 56 keeps Z2 of caseset[13] from 0x38 and asks for 0x39 at step
                            // 57.
                            case 56:
                                #region
                                if (iAddress == 0x38)
                                {
                                    psScan.caseset[13].bZ2 = bFrame[5];
                                    iProgressValue = 57;
                                    strContent = "读取区域组十四Z3配置";
                                    ReadCaseSet(0x39);
                                }
                                else
                                    ReadCaseSet(0x38);
                                break;
                                #endregion
                            // Case 57 stores Z3 of caseset[13] from address 0x39 and calls
                            // ReadCaseSet(0x3a) for Z4.
                            case 57:
                                #region
                                if (iAddress == 0x39)
                                {
                                    psScan.caseset[13].bZ3 = bFrame[5];
                                    iProgressValue = 58;
                                    strContent = "读取区域组十四Z4配置";
                                    ReadCaseSet(0x3a);
                                }
                                else
                                    ReadCaseSet(0x39);
                                break;
                                #endregion
                            // Case 58 ends caseset[13] with Z4 from 0x3a (58) and derives its
                            // enabled flag. It then moves to 59, where caseset[14] starts at 0x3b.
                            case 58:
                                #region
                                if (iAddress == 0x3a)
                                {
                                    psScan.caseset[13].bZ4 = bFrame[5];
                                    // caseset[13] is enabled if any of its four values is nonzero.
                                    if (psScan.caseset[13].bZ1 + psScan.caseset[13].bZ2 + psScan.caseset[13].bZ3 + psScan.caseset[13].bZ4 > 0)
                                        psScan.caseset[13].bEnabled = true;
                                    else
                                        psScan.caseset[13].bEnabled = false;
                                    iProgressValue = 59;
                                    strContent = "读取区域组十五Z1配置";
                                    ReadCaseSet(0x3b);
                                }
                                else
                                    ReadCaseSet(0x3a);
                                break;
                                #endregion
                            // Case 59 starts caseset[14]: (59-3)/4 = 14, zone 1, address 0x3b
                            // (59). On a match the next address is 0x3d, not 0x3c. From case 60
                            // on, each step therefore expects the address one above its own
                            // number; for example, step 60 expects 0x3d = 61.
                            case 59:
                                #region
                                if (iAddress == 0x3b)
                                {
                                    psScan.caseset[14].bZ1 = bFrame[5];
                                    iProgressValue = 60;
                                    strContent = "读取区域组十五Z2配置";
                                    ReadCaseSet(0x3d);
                                }
                                else
                                    ReadCaseSet(0x3b);
                                break;
                                #endregion
                            // Case 60 stores Z2 of caseset[14] from 0x3d and moves to 61 with
                            // ReadCaseSet(0x3e).
                            case 60:
                                #region
                                if (iAddress == 0x3d)
                                {
                                    psScan.caseset[14].bZ2 = bFrame[5];
                                    iProgressValue = 61;
                                    strContent = "读取区域组十五Z3配置";
                                    ReadCaseSet(0x3e);
                                }
                                else
                                    ReadCaseSet(0x3d);
                                break;
                                #endregion
                            // Case 61 keeps Z3 of caseset[14] from address 0x3e, then calls
                            // ReadCaseSet(0x3f) at step 62.
                            case 61:
                                #region
                                if (iAddress == 0x3e)
                                {
                                    psScan.caseset[14].bZ3 = bFrame[5];
                                    iProgressValue = 62;
                                    strContent = "读取区域组十五Z4配置";
                                    ReadCaseSet(0x3f);
                                }
                                else
                                    ReadCaseSet(0x3e);
                                break;
                                #endregion
                            // Case 62 completes caseset[14] with Z4 from 0x3f and sets its enabled
                            // flag. It then starts the last group, caseset[15], at 0x40 with step
                            // 63.
                            case 62:
                                #region
                                if (iAddress == 0x3f)
                                {
                                    psScan.caseset[14].bZ4 = bFrame[5];
                                    // The enabled flag for caseset[14] is set by the same
                                    // any-nonzero test.
                                    if (psScan.caseset[14].bZ1 + psScan.caseset[14].bZ2 + psScan.caseset[14].bZ3 + psScan.caseset[14].bZ4 > 0)
                                        psScan.caseset[14].bEnabled = true;
                                    else
                                        psScan.caseset[14].bEnabled = false;
                                    iProgressValue = 63;
                                    strContent = "读取区域组十六Z1配置";
                                    ReadCaseSet(0x40);
                                }
                                else
                                    ReadCaseSet(0x3f);
                                break;
                                #endregion
                            // Case 63 opens caseset[15]: (63-3)/4 = 15, zone 1, address 0x40 (64).
                            // A match moves to 64 with ReadCaseSet(0x41).
                            case 63:
                                #region
                                if (iAddress == 0x40)
                                {
                                    psScan.caseset[15].bZ1 = bFrame[5];
                                    iProgressValue = 64;
                                    strContent = "读取区域组十六Z2配置";
                                    ReadCaseSet(0x41);
                                }
                                else
                                    ReadCaseSet(0x40);
                                break;
                                #endregion
                            // Case 64 stores Z2 of caseset[15] from 0x41 and asks for 0x42 at step
                            // 65.
                            case 64:
                                #region
                                if (iAddress == 0x41)
                                {
                                    psScan.caseset[15].bZ2 = bFrame[5];
                                    iProgressValue = 65;
                                    strContent = "读取区域组十六Z3配置";
                                    ReadCaseSet(0x42);
                                }
                                else
                                    ReadCaseSet(0x41);
                                break;
                                #endregion
                            // Case 65 keeps Z3 of caseset[15] from address 0x42 and calls
                            // ReadCaseSet(0x43) for the final Z value.
                            case 65:
                                #region
                                if (iAddress == 0x42)
                                {
                                    psScan.caseset[15].bZ3 = bFrame[5];
                                    iProgressValue = 66;
                                    strContent = "读取区域组十六Z4配置";
                                    ReadCaseSet(0x43);
                                }
                                else
                                    ReadCaseSet(0x42);
                                break;
                                #endregion
                            // Case 66 is the last short-frame step. It takes Z4 of caseset[15]
                            // from 0x43 but, unlike the earlier steps, does not set iProgressValue
                            // itself. ReadNextEnabledCaseZone picks the first enabled group and
                            // sets the counter for it.
                            case 66:
                                #region
                                if (iAddress == 0x43)
                                {
                                    psScan.caseset[15].bZ4 = bFrame[5];
                                    // The flag of caseset[15] must be set before the call below,
                                    // which checks all sixteen flags from index 0.
                                    if (psScan.caseset[15].bZ1 + psScan.caseset[15].bZ2 + psScan.caseset[15].bZ3 + psScan.caseset[15].bZ4 > 0)
                                        psScan.caseset[15].bEnabled = true;
                                    else
                                        psScan.caseset[15].bEnabled = false;
                                    // Starting at 0 covers every group. If caseset[0] and
                                    // caseset[1] are disabled but caseset[2] is enabled, the
                                    // counter jumps to 67 + 2*3 = 73. If no group is enabled,
                                    // FinishReadConfig runs and no long frame is awaited.
                                    ReadNextEnabledCaseZone(0);
                                }
                                else
                                    ReadCaseSet(0x43);
                                break;
                                #endregion
                        }
                    }
                    else
                    {
                        // This branch handles a frame that failed CheckData or had a byte 1 other
                        // than 0xA5. Both serial buffers are emptied and the first 8 bytes of bsnd
                        // are written again. iProgressValue stays where it is, so the same step
                        // handles the next reply.
                        serialPort1.DiscardOutBuffer();
                        serialPort1.DiscardInBuffer();
                        serialPort1.Write(bsnd, 0, 8);
                    }
                }
                else
                {
                    // Boundary frames are 1086 bytes long. As in the short branch, this buffer
                    // stays all zeros when no header is found.
                    byte[] bFrame = new byte[1086];
                    // The search needs at least 1086 bytes from the header position on. A
                    // 1100-byte buffer lets i run from 0 to 14, and shorter buffers skip the
                    // search entirely.
                    for (int i = 0; i < bDatasHaveRead.Length - 1085; i++)
                    {
                        if (bDatasHaveRead[i] == 0xAA)
                        {
                            for (int j = 0; j < 1086; j++)
                            {
                                bFrame[j] = bDatasHaveRead[i + j];
                            }
                            break;
                        }
                    }
                    // CheckDataLong judges the whole frame. Byte 1 then tells which group and zone
                    // the frame belongs to, and each case compares it with the one value it waits
                    // for.
                    if (CheckDataLong(bFrame))
                    {
                        // Steps run in threes per group: 67 + 3*i is zone 1 of caseset[i], the
                        // next value is zone 2 and the one after is zone 3, up to 114 for zone 3
                        // of caseset[15]. A mismatching byte 1 calls serialPortUploadProtectZone
                        // again with the same group and zone, and the counter does not move.
                        switch (iProgressValue)
                        {
                            #region
                            // Group 1, zone 1: byte 1 must be 0x17, and the frame is handed to
                            // serialPortGetProtectBoundary with fsc1.pfProtectZone1 as the target.
                            // Zone 2 always follows, whatever the operating mode.
                            case 67:
                                if (bFrame[1] == 0x17)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc1.pfProtectZone1);
                                    iProgressValue = 68;
                                    strContent = "读取区域组一防护区2边界";
                                    serialPortUploadProtectZone(0x01, 0x02);
                                }
                                else
                                    serialPortUploadProtectZone(0x01, 0x01);
                                break;
                            #endregion
                            #region
                            // Group 1, zone 2, byte 1 = 0x18. After the frame goes into
                            // fsc1.pfProtectZone2, the operating mode decides whether a third zone
                            // is read for this group.
                            case 68:
                                if (bFrame[1] == 0x18)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc1.pfProtectZone2);
                                    // Modes 0 and 1 use two zones, so the search for the next
                                    // enabled group starts at index 1 and step 69 is skipped.
                                    // Other modes read zone 3 first.
                                    if (psScan.iOperateMode == 0 || psScan.iOperateMode == 1)
                                        ReadNextEnabledCaseZone(1);
                                    else
                                    {
                                        iProgressValue = 69;
                                        strContent = "读取区域组一防护区3边界";
                                        serialPortUploadProtectZone(0x01, 0x03);
                                    }
                                }
                                else
                                    serialPortUploadProtectZone(0x01, 0x02);
                                break;
                            #endregion
                            #region
                            // Group 1, zone 3, byte 1 = 0x19. This step is reached only when the
                            // mode is neither 0 nor 1, and afterwards the next enabled group is
                            // searched from index 1.
                            case 69:
                                if (bFrame[1] == 0x19)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc1.pfProtectZone3);
                                    ReadNextEnabledCaseZone(1);
                                }
                                else
                                    serialPortUploadProtectZone(0x01, 0x03);
                                break;
                            #endregion
                            #region
                            // Group 2, zone 1 (67 + 3*1 = 70), byte 1 = 0x27. The frame is stored
                            // into fsc2.pfProtectZone1 before zone 2 is read at step 71.
                            case 70:
                                if (bFrame[1] == 0x27)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc2.pfProtectZone1);
                                    iProgressValue = 71;
                                    strContent = "读取区域组二防护区2边界";
                                    serialPortUploadProtectZone(0x02, 0x02);
                                }
                                else
                                    serialPortUploadProtectZone(0x02, 0x01);
                                break;
                            #endregion
                            #region
                            // Group 2, zone 2, byte 1 = 0x28. Modes 0 and 1 continue with the next
                            // enabled group from index 2; other modes read zone 3 at step 72.
                            case 71:
                                if (bFrame[1] == 0x28)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc2.pfProtectZone2);
                                    if (psScan.iOperateMode == 0 || psScan.iOperateMode == 1)
                                        ReadNextEnabledCaseZone(2);
                                    else
                                    {
                                        iProgressValue = 72;
                                        strContent = "读取区域组二防护区3边界";
                                        serialPortUploadProtectZone(0x02, 0x03);
                                    }
                                }
                                else
                                    serialPortUploadProtectZone(0x02, 0x02);
                                break;
                            #endregion
                            #region
                            // Group 2, zone 3, byte 1 = 0x29, stored into fsc2.pfProtectZone3. The
                            // search then continues from index 2.
                            case 72:
                                if (bFrame[1] == 0x29)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc2.pfProtectZone3);
                                    ReadNextEnabledCaseZone(2);
                                }
                                else
                                    serialPortUploadProtectZone(0x02, 0x03);
                                break;
                            #endregion
                            #region
                            // Group 3, zone 1 (67 + 3*2 = 73), byte 1 = 0x37, stored in
                            // fsc3.pfProtectZone1. Zone 2 follows at step 74.
                            case 73:
                                if (bFrame[1] == 0x37)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc3.pfProtectZone1);
                                    iProgressValue = 74;
                                    strContent = "读取区域组三防护区2边界";
                                    serialPortUploadProtectZone(0x03, 0x02);
                                }
                                else
                                    serialPortUploadProtectZone(0x03, 0x01);
                                break;
                            #endregion
                            #region
                            // Group 3, zone 2, byte 1 = 0x38. Two-zone modes move to the next
                            // enabled group from index 3; others go to step 75.
                            case 74:
                                if (bFrame[1] == 0x38)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc3.pfProtectZone2);
                                    if (psScan.iOperateMode == 0 || psScan.iOperateMode == 1)
                                        ReadNextEnabledCaseZone(3);
                                    else
                                    {
                                        iProgressValue = 75;
                                        strContent = "读取区域组三防护区3边界";
                                        serialPortUploadProtectZone(0x03, 0x03);
                                    }
                                }
                                else
                                    serialPortUploadProtectZone(0x03, 0x02);
                                break;
                            #endregion
                            #region
                            // Group 3, zone 3, byte 1 = 0x39, stored into fsc3.pfProtectZone3. The
                            // search then resumes at index 3.
                            case 75:
                                if (bFrame[1] == 0x39)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc3.pfProtectZone3);
                                    ReadNextEnabledCaseZone(3);
                                }
                                else
                                    serialPortUploadProtectZone(0x03, 0x03);
                                break;
                            #endregion
                            #region
                            // Group 4, zone 1 (67 + 3*3 = 76), byte 1 = 0x47, stored in
                            // fsc4.pfProtectZone1 before step 77.
                            case 76:
                                if (bFrame[1] == 0x47)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc4.pfProtectZone1);
                                    iProgressValue = 77;
                                    strContent = "读取区域组四防护区2边界";
                                    serialPortUploadProtectZone(0x04, 0x02);
                                }
                                else
                                    serialPortUploadProtectZone(0x04, 0x01);
                                break;
                            #endregion
                            #region
                            // Group 4, zone 2, byte 1 = 0x48. The mode test decides between the
                            // next enabled group from index 4 and zone 3 at step 78.
                            case 77:
                                if (bFrame[1] == 0x48)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc4.pfProtectZone2);
                                    if (psScan.iOperateMode == 0 || psScan.iOperateMode == 1)
                                        ReadNextEnabledCaseZone(4);
                                    else
                                    {
                                        iProgressValue = 78;
                                        strContent = "读取区域组四防护区3边界";
                                        serialPortUploadProtectZone(0x04, 0x03);
                                    }
                                }
                                else
                                    serialPortUploadProtectZone(0x04, 0x02);
                                break;
                            #endregion
                            #region
                            // Group 4, zone 3, byte 1 = 0x49, stored into fsc4.pfProtectZone3. The
                            // search resumes at index 4.
                            case 78:
                                if (bFrame[1] == 0x49)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc4.pfProtectZone3);
                                    ReadNextEnabledCaseZone(4);
                                }
                                else
                                    serialPortUploadProtectZone(0x04, 0x03);
                                break;
                            #endregion
                            #region
                            // Group 5, zone 1 (67 + 3*4 = 79), byte 1 = 0x57, stored in
                            // fsc5.pfProtectZone1. Step 80 reads zone 2.
                            case 79:
                                if (bFrame[1] == 0x57)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc5.pfProtectZone1);
                                    iProgressValue = 80;
                                    strContent = "读取区域组五防护区2边界";
                                    serialPortUploadProtectZone(0x05, 0x02);
                                }
                                else
                                    serialPortUploadProtectZone(0x05, 0x01);
                                break;
                            #endregion
                            #region
                            // Group 5, zone 2, byte 1 = 0x58. Modes 0 and 1 go on from index 5;
                            // others go to zone 3 at step 81.
                            case 80:
                                if (bFrame[1] == 0x58)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc5.pfProtectZone2);
                                    if (psScan.iOperateMode == 0 || psScan.iOperateMode == 1)
                                        ReadNextEnabledCaseZone(5);
                                    else
                                    {
                                        iProgressValue = 81;
                                        strContent = "读取区域组五防护区3边界";
                                        serialPortUploadProtectZone(0x05, 0x03);
                                    }
                                }
                                else
                                    serialPortUploadProtectZone(0x05, 0x02);
                                break;
                            #endregion
                            #region
                            // Group 5, zone 3, byte 1 = 0x59, stored into fsc5.pfProtectZone3. The
                            // search then resumes at index 5.
                            case 81:
                                if (bFrame[1] == 0x59)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc5.pfProtectZone3);
                                    ReadNextEnabledCaseZone(5);
                                }
                                else
                                    serialPortUploadProtectZone(0x05, 0x03);
                                break;
                            #endregion
                            #region
                            // Group 6, zone 1 (67 + 3*5 = 82), byte 1 = 0x67, stored in
                            // fsc6.pfProtectZone1 before step 83.
                            case 82:
                                if (bFrame[1] == 0x67)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc6.pfProtectZone1);
                                    iProgressValue = 83;
                                    strContent = "读取区域组六防护区2边界";
                                    serialPortUploadProtectZone(0x06, 0x02);
                                }
                                else
                                    serialPortUploadProtectZone(0x06, 0x01);
                                break;
                            #endregion
                            #region
                            // Group 6, zone 2, byte 1 = 0x68. Two-zone modes continue from index
                            // 6; others read zone 3 at step 84.
                            case 83:
                                if (bFrame[1] == 0x68)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc6.pfProtectZone2);
                                    if (psScan.iOperateMode == 0 || psScan.iOperateMode == 1)
                                        ReadNextEnabledCaseZone(6);
                                    else
                                    {
                                        iProgressValue = 84;
                                        strContent = "读取区域组六防护区3边界";
                                        serialPortUploadProtectZone(0x06, 0x03);
                                    }
                                }
                                else
                                    serialPortUploadProtectZone(0x06, 0x02);
                                break;
                            #endregion
                            #region
                            // Group 6, zone 3, byte 1 = 0x69, stored into fsc6.pfProtectZone3. The
                            // search resumes at index 6.
                            case 84:
                                if (bFrame[1] == 0x69)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc6.pfProtectZone3);
                                    ReadNextEnabledCaseZone(6);
                                }
                                else
                                    serialPortUploadProtectZone(0x06, 0x03);
                                break;
                            #endregion
                            #region
                            // Group 7, zone 1 (67 + 3*6 = 85). The value waited for here is 0x76,
                            // and the frame is stored in fsc7.pfProtectZone1. Step 86 reads zone
                            // 2.
                            case 85:
                                if (bFrame[1] == 0x76)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc7.pfProtectZone1);
                                    iProgressValue = 86;
                                    strContent = "读取区域组七防护区2边界";
                                    serialPortUploadProtectZone(0x07, 0x02);
                                }
                                else
                                    serialPortUploadProtectZone(0x07, 0x01);
                                break;
                            #endregion
                            #region
                            // Group 7, zone 2, byte 1 = 0x78. Modes 0 and 1 continue from index 7;
                            // others go to zone 3 at step 87.
                            case 86:
                                if (bFrame[1] == 0x78)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc7.pfProtectZone2);
                                    if (psScan.iOperateMode == 0 || psScan.iOperateMode == 1)
                                        ReadNextEnabledCaseZone(7);
                                    else
                                    {
                                        iProgressValue = 87;
                                        strContent = "读取区域组七防护区3边界";
                                        serialPortUploadProtectZone(0x07, 0x03);
                                    }
                                }
                                else
                                    serialPortUploadProtectZone(0x07, 0x02);
                                break;
                            #endregion
                            #region
                            // Group 7, zone 3, byte 1 = 0x79, stored into fsc7.pfProtectZone3. The
                            // search then resumes at index 7.
                            case 87:
                                if (bFrame[1] == 0x79)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc7.pfProtectZone3);
                                    ReadNextEnabledCaseZone(7);
                                }
                                else
                                    serialPortUploadProtectZone(0x07, 0x03);
                                break;
                            #endregion
                            #region
                            // Group 8, zone 1 (67 + 3*7 = 88), byte 1 = 0x87, stored in
                            // fsc8.pfProtectZone1 before step 89.
                            case 88:
                                if (bFrame[1] == 0x87)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc8.pfProtectZone1);
                                    iProgressValue = 89;
                                    strContent = "读取区域组八防护区2边界";
                                    serialPortUploadProtectZone(0x08, 0x02);
                                }
                                else
                                    serialPortUploadProtectZone(0x08, 0x01);
                                break;
                            #endregion
                            #region
                            // Group 8, zone 2, byte 1 = 0x88. The mode test picks either the next
                            // enabled group from index 8 or zone 3 at step 90.
                            case 89:
                                if (bFrame[1] == 0x88)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc8.pfProtectZone2);
                                    if (psScan.iOperateMode == 0 || psScan.iOperateMode == 1)
                                        ReadNextEnabledCaseZone(8);
                                    else
                                    {
                                        iProgressValue = 90;
                                        strContent = "读取区域组八防护区3边界";
                                        serialPortUploadProtectZone(0x08, 0x03);
                                    }
                                }
                                else
                                    serialPortUploadProtectZone(0x08, 0x02);
                                break;
                            #endregion
                            #region
                            // Group 8, zone 3, byte 1 = 0x89, stored into fsc8.pfProtectZone3. The
                            // search resumes at index 8.
                            case 90:
                                if (bFrame[1] == 0x89)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc8.pfProtectZone3);
                                    ReadNextEnabledCaseZone(8);
                                }
                                else
                                    serialPortUploadProtectZone(0x08, 0x03);
                                break;
                            #endregion
                            #region
                            // Group 9, zone 1 (67 + 3*8 = 91), byte 1 = 0x97, stored in
                            // fsc9.pfProtectZone1. Step 92 follows.
                            case 91:
                                if (bFrame[1] == 0x97)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc9.pfProtectZone1);
                                    iProgressValue = 92;
                                    strContent = "读取区域组九防护区2边界";
                                    serialPortUploadProtectZone(0x09, 0x02);
                                }
                                else
                                    serialPortUploadProtectZone(0x09, 0x01);
                                break;
                            #endregion
                            #region
                            // Group 9, zone 2, byte 1 = 0x98. Two-zone modes go on from index 9;
                            // others read zone 3 at step 93.
                            case 92:
                                if (bFrame[1] == 0x98)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc9.pfProtectZone2);
                                    if (psScan.iOperateMode == 0 || psScan.iOperateMode == 1)
                                        ReadNextEnabledCaseZone(9);
                                    else
                                    {
                                        iProgressValue = 93;
                                        strContent = "读取区域组九防护区3边界";
                                        serialPortUploadProtectZone(0x09, 0x03);
                                    }
                                }
                                else
                                    serialPortUploadProtectZone(0x09, 0x02);
                                break;
                            #endregion
                            #region
                            // Group 9, zone 3, byte 1 = 0x99, stored into fsc9.pfProtectZone3. The
                            // search then resumes at index 9.
                            case 93:
                                if (bFrame[1] == 0x99)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc9.pfProtectZone3);
                                    ReadNextEnabledCaseZone(9);
                                }
                                else
                                    serialPortUploadProtectZone(0x09, 0x03);
                                break;
                            #endregion
                            #region
                            // Group 10, zone 1 (67 + 3*9 = 94). This step waits for byte 1 = 0x93
                            // and stores the frame in fsc10.pfProtectZone1 before step 95.
                            // serialPortUploadProtectZone takes the group number as 0x0a.
                            case 94:
                                if (bFrame[1] == 0x93)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc10.pfProtectZone1);
                                    iProgressValue = 95;
                                    strContent = "读取区域组十防护区2边界";
                                    serialPortUploadProtectZone(0x0a, 0x02);
                                }
                                else
                                    serialPortUploadProtectZone(0x0a, 0x01);
                                break;
                            #endregion
                            #region
                            // Group 10, zone 2, byte 1 = 0x94. Modes 0 and 1 continue from index
                            // 10; others read zone 3 at step 96.
                            case 95:
                                if (bFrame[1] == 0x94)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc10.pfProtectZone2);
                                    if (psScan.iOperateMode == 0 || psScan.iOperateMode == 1)
                                        ReadNextEnabledCaseZone(10);
                                    else
                                    {
                                        iProgressValue = 96;
                                        strContent = "读取区域组十防护区3边界";
                                        serialPortUploadProtectZone(0x0a, 0x03);
                                    }
                                }
                                else
                                    serialPortUploadProtectZone(0x0a, 0x02);
                                break;
                            #endregion
                            #region
                            // Group 10, zone 3, byte 1 = 0x96, stored into fsc10.pfProtectZone3.
                            // The search resumes at index 10.
                            case 96:
                                if (bFrame[1] == 0x96)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc10.pfProtectZone3);
                                    ReadNextEnabledCaseZone(10);
                                }
                                else
                                    serialPortUploadProtectZone(0x0a, 0x03);
                                break;
                            #endregion
                            #region
                            // Group 11, zone 1 (67 + 3*10 = 97), byte 1 = 0xb7, stored in
                            // fsc11.pfProtectZone1 before step 98.
                            case 97:
                                if (bFrame[1] == 0xb7)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc11.pfProtectZone1);
                                    iProgressValue = 98;
                                    strContent = "读取区域组十一防护区2边界";
                                    serialPortUploadProtectZone(0x0b, 0x02);
                                }
                                else
                                    serialPortUploadProtectZone(0x0b, 0x01);
                                break;
                            #endregion
                            #region
                            // Group 11, zone 2, byte 1 = 0xb8. The mode test leads either to the
                            // next enabled group from index 11 or to step 99.
                            case 98:
                                if (bFrame[1] == 0xb8)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc11.pfProtectZone2);
                                    if (psScan.iOperateMode == 0 || psScan.iOperateMode == 1)
                                        ReadNextEnabledCaseZone(11);
                                    else
                                    {
                                        iProgressValue = 99;
                                        strContent = "读取区域组十一防护区3边界";
                                        serialPortUploadProtectZone(0x0b, 0x03);
                                    }
                                }
                                else
                                    serialPortUploadProtectZone(0x0b, 0x02);
                                break;
                            #endregion
                            #region
                            // Group 11, zone 3, byte 1 = 0xb9, stored into fsc11.pfProtectZone3.
                            // The search then resumes at index 11.
                            case 99:
                                if (bFrame[1] == 0xb9)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc11.pfProtectZone3);
                                    ReadNextEnabledCaseZone(11);
                                }
                                else
                                    serialPortUploadProtectZone(0x0b, 0x03);
                                break;
                            #endregion
                            #region
                            // Group 12, zone 1 (67 + 3*11 = 100), byte 1 = 0xc7, stored in
                            // fsc12.pfProtectZone1. Zone 2 follows at step 101.
                            case 100:
                                if (bFrame[1] == 0xc7)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc12.pfProtectZone1);
                                    iProgressValue = 101;
                                    strContent = "读取区域组十二防护区2边界";
                                    serialPortUploadProtectZone(0x0c, 0x02);
                                }
                                else
                                    serialPortUploadProtectZone(0x0c, 0x01);
                                break;
                            #endregion
                            #region
                            // Group 12, zone 2, byte 1 = 0xc8. Two-zone modes continue from index
                            // 12; others read zone 3 at step 102.
                            case 101:
                                if (bFrame[1] == 0xc8)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc12.pfProtectZone2);
                                    if (psScan.iOperateMode == 0 || psScan.iOperateMode == 1)
                                        ReadNextEnabledCaseZone(12);
                                    else
                                    {
                                        iProgressValue = 102;
                                        strContent = "读取区域组十二防护区3边界";
                                        serialPortUploadProtectZone(0x0c, 0x03);
                                    }
                                }
                                else
                                    serialPortUploadProtectZone(0x0c, 0x02);
                                break;
                            #endregion
                            #region
                            // Group 12, zone 3, byte 1 = 0xc9, stored into fsc12.pfProtectZone3.
                            // The search resumes at index 12.
                            case 102:
                                if (bFrame[1] == 0xc9)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc12.pfProtectZone3);
                                    ReadNextEnabledCaseZone(12);
                                }
                                else
                                    serialPortUploadProtectZone(0x0c, 0x03);
                                break;
                            #endregion
                            #region
                            // Group 13, zone 1 (67 + 3*12 = 103), byte 1 = 0xd7, stored in
                            // fsc13.pfProtectZone1 before step 104.
                            case 103:
                                if (bFrame[1] == 0xd7)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc13.pfProtectZone1);
                                    iProgressValue = 104;
                                    strContent = "读取区域组十三防护区2边界";
                                    serialPortUploadProtectZone(0x0d, 0x02);
                                }
                                else
                                    serialPortUploadProtectZone(0x0d, 0x01);
                                break;
                            #endregion
                            #region
                            // Group 13, zone 2, byte 1 = 0xd8. Modes 0 and 1 go on from index 13;
                            // others go to zone 3 at step 105.
                            case 104:
                                if (bFrame[1] == 0xd8)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc13.pfProtectZone2);
                                    if (psScan.iOperateMode == 0 || psScan.iOperateMode == 1)
                                        ReadNextEnabledCaseZone(13);
                                    else
                                    {
                                        iProgressValue = 105;
                                        strContent = "读取区域组十三防护区3边界";
                                        serialPortUploadProtectZone(0x0d, 0x03);
                                    }
                                }
                                else
                                    serialPortUploadProtectZone(0x0d, 0x02);
                                break;
                            #endregion
                            #region
                            // Group 13, zone 3, byte 1 = 0xd9, stored into fsc13.pfProtectZone3.
                            // The search then resumes at index 13.
                            case 105:
                                if (bFrame[1] == 0xd9)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc13.pfProtectZone3);
                                    ReadNextEnabledCaseZone(13);
                                }
                                else
                                    serialPortUploadProtectZone(0x0d, 0x03);
                                break;
                            #endregion
                            #region
                            // Group 14, zone 1 (67 + 3*13 = 106), byte 1 = 0xe7, stored in
                            // fsc14.pfProtectZone1. Step 107 reads zone 2.
                            case 106:
                                if (bFrame[1] == 0xe7)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc14.pfProtectZone1);
                                    iProgressValue = 107;
                                    strContent = "读取区域组十四防护区2边界";
                                    serialPortUploadProtectZone(0x0e, 0x02);
                                }
                                else
                                    serialPortUploadProtectZone(0x0e, 0x01);
                                break;
                            #endregion
                            #region
                            // Group 14, zone 2, byte 1 = 0xe8. The mode test chooses between the
                            // next enabled group from index 14 and step 108.
                            case 107:
                                if (bFrame[1] == 0xe8)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc14.pfProtectZone2);
                                    if (psScan.iOperateMode == 0 || psScan.iOperateMode == 1)
                                        ReadNextEnabledCaseZone(14);
                                    else
                                    {
                                        iProgressValue = 108;
                                        strContent = "读取区域组十四防护区3边界";
                                        serialPortUploadProtectZone(0x0e, 0x03);
                                    }
                                }
                                else
                                    serialPortUploadProtectZone(0x0e, 0x02);
                                break;
                            #endregion
                            #region
                            // Group 14, zone 3, byte 1 = 0xe9, stored into fsc14.pfProtectZone3.
                            // The search resumes at index 14.
                            case 108:
                                if (bFrame[1] == 0xe9)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc14.pfProtectZone3);
                                    ReadNextEnabledCaseZone(14);
                                }
                                else
                                    serialPortUploadProtectZone(0x0e, 0x03);
                                break;
                            #endregion
                            #region
                            // Group 15, zone 1 (67 + 3*14 = 109), byte 1 = 0xf7, stored in
                            // fsc15.pfProtectZone1 before step 110.
                            case 109:
                                if (bFrame[1] == 0xf7)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc15.pfProtectZone1);
                                    iProgressValue = 110;
                                    strContent = "读取区域组十五防护区2边界";
                                    serialPortUploadProtectZone(0x0f, 0x02);
                                }
                                else
                                    serialPortUploadProtectZone(0x0f, 0x01);
                                break;
                            #endregion
                            #region
                            // Group 15, zone 2, byte 1 = 0xf8. Two-zone modes continue with index
                            // 15, so only the last group is left to check; others read zone 3 at
                            // step 111.
                            case 110:
                                if (bFrame[1] == 0xf8)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc15.pfProtectZone2);
                                    if (psScan.iOperateMode == 0 || psScan.iOperateMode == 1)
                                        ReadNextEnabledCaseZone(15);
                                    else
                                    {
                                        iProgressValue = 111;
                                        strContent = "读取区域组十五防护区3边界";
                                        serialPortUploadProtectZone(0x0f, 0x03);
                                    }
                                }
                                else
                                    serialPortUploadProtectZone(0x0f, 0x02);
                                break;
                            #endregion
                            #region
                            // Group 15, zone 3, byte 1 = 0xf9, stored into fsc15.pfProtectZone3.
                            // The search then looks at caseset[15] alone.
                            case 111:
                                if (bFrame[1] == 0xf9)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc15.pfProtectZone3);
                                    ReadNextEnabledCaseZone(15);
                                }
                                else
                                    serialPortUploadProtectZone(0x0f, 0x03);
                                break;
                            #endregion
                            #region
                            // Group 16, zone 1 (67 + 3*15 = 112), byte 1 = 0x07, stored in
                            // fsc16.pfProtectZone1. The group number passed on is 0x10.
                            case 112:
                                if (bFrame[1] == 0x07)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc16.pfProtectZone1);
                                    iProgressValue = 113;
                                    strContent = "读取区域组十六防护区2边界";
                                    serialPortUploadProtectZone(0x10, 0x02);
                                }
                                else
                                    serialPortUploadProtectZone(0x10, 0x01);
                                break;
                            #endregion
                            #region
                            // Group 16, zone 2, byte 1 = 0x08. No group follows, so two-zone modes
                            // finish directly instead of searching.
                            case 113:
                                if (bFrame[1] == 0x08)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc16.pfProtectZone2);
                                    if (psScan.iOperateMode == 0 || psScan.iOperateMode == 1)
                                    {
                                        // This gives the same result as
                                        // ReadNextEnabledCaseZone(16), whose loop would not run
                                        // and would fall through to FinishReadConfig.
                                        FinishReadConfig();
                                    }
                                    else
                                    {
                                        iProgressValue = 114;
                                        strContent = "读取区域组十六防护区3边界";
                                        serialPortUploadProtectZone(0x10, 0x03);
                                    }
                                }
                                else
                                    serialPortUploadProtectZone(0x10, 0x02);
                                break;
                            #endregion
                            #region
                            // Group 16, zone 3, byte 1 = 0x09. This last possible step also ends
                            // the read.
                            case 114:
                                if (bFrame[1] == 0x09)
                                {
                                    serialPortGetProtectBoundary(bFrame, fsc16.pfProtectZone3);
                                    FinishReadConfig();
                                }
                                else
                                    serialPortUploadProtectZone(0x10, 0x03);
                                break;
                                #endregion
                        }
                    }
                    else
                    {
                        // A long frame that failed its check leads here. Both buffers are cleared
                        // and the first 8 bytes of bsnd are written again, leaving iProgressValue
                        // on the same step.
                        serialPort1.DiscardInBuffer();
                        serialPort1.DiscardOutBuffer();
                        serialPort1.Write(bsnd, 0, 8);
                    }
                }
            }
            catch
            {
                // Any exception in either phase ends the read with iCommunictionMode 2 and bDone
                // set. The error text goes to strTranslateResult, not strContent, so the last
                // progress message is left as it was.
                iCommunictionMode = 2;
                strTranslateResult = "读取配置异常！";
                bDone = true;
            }
        }

        /// <summary>
        /// Moves the boundary phase to the first group at or after iFirstCase whose bEnabled flag
        /// is set, or ends the read when none is left. Callers pass the index just after the group
        /// they finished, so groups already read are not visited again. Disabled groups are passed
        /// over without any serial call.
        /// </summary>
        private void ReadNextEnabledCaseZone(int iFirstCase)
        {
            // Names for the sixteen groups, indexed like caseset and used only to build the status
            // text.
            string[] strCaseNames = { "一", "二", "三", "四", "五", "六", "七", "八", "九", "十", "十一", "十二", "十三", "十四", "十五", "十六" };
            for (int i = iFirstCase; i < 16; i++)
            {
                if (psScan.caseset[i].bEnabled)
                {
                    // Points the counter at zone 1 of group i, the first of its three reserved
                    // steps. For example, i = 4 gives 67 + 12 = 79, the step that waits for byte 1
                    // = 0x57.
                    iProgressValue = 67 + i * 3;
                    strContent = "读取区域组" + strCaseNames[i] + "防护区1边界";
                    // Groups are numbered from 1 in this call, so caseset[4] is passed as group 5.
                    serialPortUploadProtectZone((byte)(i + 1), 0x01);
                    // Returning here stops after one call to serialPortUploadProtectZone, so the
                    // next reply continues in serialPortRealTimeDetectReadConfig.
                    return;
                }
            }
            // Reached when no enabled group is left, including when iFirstCase is 16 and when
            // every flag is false.
            FinishReadConfig();
        }

        /// <summary>
        /// Ends a successful read. It marks progress as complete, switches iCommunictionMode to 8
        /// and raises bDone. It then hands psScan to serialPortRealTimeGetConfig on the form's
        /// thread, resets the counter and calls ReadScanWord, and sets bHaveRead last.
        /// </summary>
        private void FinishReadConfig()
        {
            strContent = "读取配置完成！";
            iProgressValue = 114;
            iCommunictionMode = 8;
            bDone = true;
            // The config handover and the enabling of timer1 run in one delegate, so both happen
            // on the thread that owns the form's controls.
            myDelegateWithoutParameter = () => { serialPortRealTimeGetConfig(psScan); timer1.Enabled = true; };
            // Control.Invoke waits for the delegate to finish, so serialPortRealTimeGetConfig and
            // timer1 are done before iProgressValue is reset below.
            base.Invoke(myDelegateWithoutParameter);
            // The counter holds 114 only briefly and is left at 0, the value case 0 expects.
            iProgressValue = 0;
            // ReadScanWord is called after the reset, and bHaveRead is set only once it returns.
            ReadScanWord();
            bHaveRead = true;
        }
    }
}
