/*
 * Drives a step-by-step read of a device's stored settings over serialPort1, one request and one
 * reply at a time. serialPortUpload1 takes each received block, cuts out a frame that starts at
 * 0xAA and checks it with CheckData or CheckDataLong. It then compares the frame's index or tag
 * with what the current iProgressValue expects. A match stores data in psUpdate or hands the frame
 * to serialPortGetProtectBoundary with a boundary target, advances the step and sends the next
 * request. iProgressValue, bsnd, bDone, strContent, strTranslateResult and iCommunictionMode are
 * shared with the rest of the form. Boundaries are read only for groups whose four settings are
 * not all zero.
 */
using System.Windows.Forms;
using System.Threading;
using System.IO.Ports;

using System.Resources;


namespace LaserProtect
{    
    public partial class frmMain : Form
    {
        #region private void serialPortUpload1(byte[] bDatasHaveRead)
        /// <summary>
        /// Handles one block of received bytes while the stored configuration is being read.
        /// iProgressValue is both the step of a state machine and the value shown as progress.
        /// Steps below 67 expect an 8-byte reply carrying one setting. The
        /// steps from there on expect a 1086-byte reply carrying one protective field boundary. A
        /// reply that matches the step's expected index or tag stores its value and sends the next
        /// request. Anything else sends the same request again, so the step never advances on a
        /// reply meant for another step.
        /// </summary>
        private void serialPortUpload1(byte[] bDatasHaveRead)
        {
            try
            {
                // A new buffer is made on every call, so nothing from an earlier block can leak
                // into this one. If the block has no 0xAA in a usable position, or is shorter than
                // 8 bytes, the buffer stays all zero. That zeroed frame is still passed to
                // CheckData, and it always fails the byte-1 test below, because byte 1 is 0 rather
                // than 0xA5.
                byte[] bRead = new byte[8];

                // Only the current step chooses the frame format, never the block's length. Step
                // 66 parses an 8-byte frame, and step 67 parses a 1086-byte frame even if an
                // 8-byte block arrives. A block is never tried against both formats in one call.
                if (this.iProgressValue < 67)
                {
                    int I = 0;
                    // The bound Length - 7 keeps I + 7 inside the block, so the copy below cannot
                    // run off the end. With a 20-byte block the last start tried is 12, which
                    // copies bytes 12 to 19. With an 8-byte block only start 0 is tried. With 7
                    // bytes or fewer the body never runs.
                    for (I = 0; I < bDatasHaveRead.Length - 7; ++I)
                    {
                        // The first 0xAA that leaves room for 8 bytes is taken as the frame start.
                        // The break below ends the search after that single copy. A later 0xAA in
                        // the same block is never tried, even if the first one does not start a
                        // frame that passes the checks.
                        if (bDatasHaveRead[I] == 0xAA)
                        {
                            for (int J = 0; J < 8; ++J)
                            {
                                // The copy is a plain byte-for-byte move of the 8 bytes from the
                                // found start. It does not check for a second 0xAA inside the
                                // copied range.
                                bRead[J] = bDatasHaveRead[I + J];
                            }

                            break;
                        }
                    }

                    // CheckData runs first on the whole 8-byte frame. Byte 1 must also equal 0xA5
                    // before the step is looked at. Any failure goes to the resend branch at the
                    // end of this if: no frame found, a failed check, or another byte-1 value. In
                    // that case the step is left unchanged.
                    if (CheckData(bRead) && bRead[1] == 0xA5)
                    {
                        // Bytes 2 and 3 form a big-endian 16-bit index, high byte first. Bytes
                        // 0x00 and 0x44 give 68, and bytes 0x01 and 0x02 give 1 × 256 + 2 = 258.
                        // Steps 1 to 66 compare this value with the index their request asked for.
                        // Step 0 computes it but never looks at it.
                        int iIndex = bRead[2] * 256 + bRead[3];
                        // Each value from 0 to 66 has its own case, so every step that reaches
                        // this switch is handled. Each case ends in one of three ways: it advances
                        // the step, it repeats its own request, or (step 0 only) it ends the read.
                        switch (this.iProgressValue)
                        {
                            // Step 0 performs no index check. It accepts any frame that passed
                            // CheckData and the 0xA5 test and reads only byte 5. So whichever
                            // valid reply is handled while the step is 0 decides whether the rest
                            // of the read happens at all.
                            case 0:
                                // Only a byte 5 of exactly 0x01 starts the full read. Every other
                                // value takes the else branch and ends the read with no further
                                // request, whether 0x00, 0x02 or 0xFF.
                                if (bRead[5] == 0x01)
                                {
                                    strContent = "读取采用次数配置";
                                    // The step is advanced before ReadSample sends its request.
                                    // When the reply is handled, case 1 is already the one that
                                    // judges it. If ReadSample threw, the catch below would show
                                    // its message with the step already at 1.
                                    iProgressValue = 1;
                                    ReadSample();
                                }
                                else
                                {
                                    // This path ends the read straight from step 0. Both texts are
                                    // updated, bDone is set before iCommunictionMode becomes 2,
                                    // and iProgressValue stays at 0. No caseset entry and no
                                    // boundary target is written on this path.
                                    strContent = "设备没有配置！";
                                    strTranslateResult = "读取配置成功！";
                                    bDone = true;
                                    // The value 2 is also what every other completion path in this
                                    // method stores, so any code reading this field cannot tell
                                    // this path apart from a full read.
                                    iCommunictionMode = 2;

                                    //工具，恢复初始状态

                                    myDedegateControl doUpdate = delegate
                                    {
                                        InitTools();
                                    };

                                    // Invoke runs the delegate on the thread that owns the form
                                    // and waits until it returns. So InitTools has finished before
                                    // this handler goes on to the break. Only this completion path
                                    // and the all-disabled path in step 66 call InitTools. The
                                    // completions reached after a boundary reply do not.
                                    this.Invoke(doUpdate);
                                }
                                break;

                            // Step 1 takes the reply to ReadSample and accepts only index 0x10,
                            // that is 16. Any other index, for example a second copy of a reply
                            // handled at step 0, runs ReadSample again and leaves the step at 1.
                            case 1:
                                if (iIndex == 0x10)
                                {
                                    // Byte 5 is stored as it is, with no scaling, so the stored
                                    // count can be any byte value from 0 to 255.
                                    psUpdate.resolution.iScanTtimes = bRead[5];
                                    // Again the step moves on before the request is sent, so the
                                    // operate mode reply is matched against case 2 and not case 1.
                                    this.iProgressValue = 2;
                                    this.strContent = "读取操作模式";

                                    // Step 2 expects the operating mode reply at index
                                    // 0x44.
                                    serialPortReadOperateMode();
                                }
                                else
                                {
                                    // The retry sends the same request as step 0's success branch
                                    // did. The step stays at 1, and this repeats for as long as
                                    // replies carry another index.
                                    this.ReadSample();
                                }

                                break;

                            case 2:
                                // The operate mode reply must carry index 0x44, which is 68. Step
                                // 2 checks nothing else besides the earlier CheckData and 0xA5
                                // tests.
                                if (iIndex == 0x44)
                                {
                                    // The raw byte is shifted by two and wrapped into the range 0
                                    // to 3. Raw 0 gives 2, raw 1 gives 3, raw 2 gives 0 and raw 3
                                    // gives 1. A raw 6 gives (6 + 2) % 4 = 0. The int arithmetic
                                    // keeps the result in 0 to 3 for every byte value.
                                    psUpdate.iOperateMode = (bRead[5] + 2) % 4;
                                    this.iProgressValue = 3;
                                    this.strContent = "读取区域组一Z1配置";
                                    // From here on the settings are read with ReadCaseSet, and the
                                    // step that follows ReadCaseSet(n) accepts only a reply with
                                    // index n. For steps 3 to 18 the index is step - 3. Step 3
                                    // reads index 0 into caseset[0].bZ1, and step 18 reads index
                                    // 15 into caseset[3].bZ4.
                                    this.ReadCaseSet(0);
                                }
                                else
                                {
                                    // A wrong index repeats serialPortReadOperateMode, the request
                                    // step 1 sent, rather than any ReadCaseSet request. Until
                                    // index 0x44 comes back, psUpdate.iOperateMode keeps whatever
                                    // value it had before.
                                    serialPortReadOperateMode();
                                }
                                break;

                            // Steps 3 to 66 share one pattern. Four consecutive steps fill bZ1 to
                            // bZ4 of one caseset entry, and the fourth of them also sets that
                            // entry's bEnabled. caseset[0] uses steps 3 to 6, caseset[1] steps 7
                            // to 10, and caseset[15] steps 63 to 66.
                            case 3:
                                if (iIndex == 0x00)
                                {
                                    // Byte 5 is the only data byte stored in this phase. Bytes 4,
                                    // 6 and 7 of the frame are not read by this method.
                                    psUpdate.caseset[0].bZ1 = bRead[5];
                                    this.iProgressValue = 4;
                                    this.strContent = "读取区域组一Z2配置";
                                    // ReadCaseSet(1) is sent only after the step is 4, so the
                                    // index-1 reply is matched against case 4.
                                    this.ReadCaseSet(1);
                                }
                                else
                                {
                                    // On a mismatched index the request for index 0 goes out again
                                    // and the step stays at 3. A late reply for an older request
                                    // is therefore dropped, never stored in caseset[0].bZ1 by
                                    // mistake.
                                    this.ReadCaseSet(0);
                                }
                                break;

                            // Step 4 takes index 1, the second value of caseset[0]. The pattern
                            // holds: store byte 5, move to the next step, request index step - 3.
                            case 4:
                                if (iIndex == 0x01)
                                {
                                    psUpdate.caseset[0].bZ2 = bRead[5];
                                    this.iProgressValue = 5;
                                    this.strContent = "读取区域组一Z3配置";
                                    this.ReadCaseSet(2);
                                }
                                else
                                {
                                    this.ReadCaseSet(1);
                                }
                                break;

                            case 5:
                                if (iIndex == 0x02)
                                {
                                    psUpdate.caseset[0].bZ3 = bRead[5];
                                    this.iProgressValue = 6;
                                    this.strContent = "读取区域组一Z4配置";
                                    this.ReadCaseSet(3);
                                }
                                else
                                {
                                    this.ReadCaseSet(2);
                                }
                                break;

                            // Step 6 is the last of the four steps for caseset[0], so besides
                            // storing bZ4 it also works out whether the group is in use.
                            case 6:
                                if (iIndex == 0x03)
                                {
                                    psUpdate.caseset[0].bZ4 = bRead[5];
                                    // bEnabled is set only once all four values are in, and it is
                                    // true when any of Z1 to Z4 is non-zero. For Z1 = 0, Z2 = 3,
                                    // Z3 = 0, Z4 = 0 the sum is 3, so the group is enabled. Four
                                    // zeros give 0, so it is disabled. The sum is done in int, so
                                    // even four values of 255 give 1020 without wrapping.
                                    if ((
                                        this.psUpdate.caseset[0].bZ1 +
                                        this.psUpdate.caseset[0].bZ2 +
                                        this.psUpdate.caseset[0].bZ3 +
                                        this.psUpdate.caseset[0].bZ4) > 0)
                                        psUpdate.caseset[0].bEnabled = true;
                                    else
                                        psUpdate.caseset[0].bEnabled = false;

                                    // caseset[0] is complete. Step 7 starts caseset[1] with
                                    // ReadCaseSet(4), which continues the run where the index is
                                    // step - 3.
                                    this.iProgressValue = 7;
                                    this.strContent = "读取区域组二Z1配置";
                                    this.ReadCaseSet(4);
                                }
                                else
                                {
                                    // If the reply carries another index, index 3 is requested
                                    // again. caseset[0].bZ4 and bEnabled keep their older values
                                    // until the right reply arrives.
                                    this.ReadCaseSet(3);
                                }
                                break;

                            // Steps 7 to 10 fill caseset[1] from indexes 4 to 7. Each step has the
                            // same shape as steps 3 to 6: match, store, advance, request the next
                            // index.
                            case 7:
                                if (iIndex == 0x04)
                                {
                                    // The value is written into caseset[1], the second entry. From
                                    // here the entry number is (step - 3) / 4 for steps up to 18,
                                    // so step 7 gives (7 - 3) / 4 = 1.
                                    psUpdate.caseset[1].bZ1 = bRead[5];
                                    this.iProgressValue = 8;
                                    this.strContent = "读取区域组二Z2配置";
                                    this.ReadCaseSet(5);
                                }
                                else
                                {
                                    this.ReadCaseSet(4);
                                }
                                break;

                            case 8:
                                if (iIndex == 0x05)
                                {
                                    psUpdate.caseset[1].bZ2 = bRead[5];
                                    this.iProgressValue = 9;
                                    this.strContent = "读取区域组二Z3配置";
                                    this.ReadCaseSet(6);
                                }
                                else
                                {
                                    this.ReadCaseSet(5);
                                }
                                break;

                            case 9:
                                if (iIndex == 0x06)
                                {
                                    psUpdate.caseset[1].bZ3 = bRead[5];
                                    this.iProgressValue = 10;
                                    this.strContent = "读取区域组二Z4配置";
                                    this.ReadCaseSet(7);
                                }
                                else
                                {
                                    this.ReadCaseSet(6);
                                }
                                break;

                            // Step 10 ends caseset[1] with index 7.
                            case 10:
                                if (iIndex == 0x07)
                                {
                                    psUpdate.caseset[1].bZ4 = bRead[5];
                                    // caseset[1] is derived the same way as caseset[0]. Its flag
                                    // later decides whether boundary steps 69 and 70 run for group
                                    // 2.
                                    if ((this.psUpdate.caseset[1].bZ1 + this.psUpdate.caseset[1].bZ2 + this.psUpdate.caseset[1].bZ3 + this.psUpdate.caseset[1].bZ4) > 0)
                                        psUpdate.caseset[1].bEnabled = true;
                                    else
                                        psUpdate.caseset[1].bEnabled = false;

                                    // Step 11 begins caseset[2] with index 8, still following
                                    // index = step - 3.
                                    this.iProgressValue = 11;
                                    this.strContent = "读取区域组三Z1配置";
                                    this.ReadCaseSet(8);
                                }
                                else
                                {
                                    // Index 7 is requested again on a mismatch.
                                    this.ReadCaseSet(7);
                                }
                                break;

                            // Steps 11 to 14 fill caseset[2] from indexes 8 to 11, which are 0x08
                            // to 0x0B.
                            case 11:
                                if (iIndex == 0x08)
                                {
                                    psUpdate.caseset[2].bZ1 = bRead[5];
                                    this.iProgressValue = 12;
                                    this.strContent = "读取区域组三Z2配置";
                                    this.ReadCaseSet(9);
                                }
                                else
                                {
                                    this.ReadCaseSet(8);
                                }
                                break;

                            case 12:
                                if (iIndex == 0x09)
                                {
                                    psUpdate.caseset[2].bZ2 = bRead[5];
                                    this.iProgressValue = 13;
                                    this.strContent = "读取区域组三Z3配置";
                                    this.ReadCaseSet(10);
                                }
                                else
                                {
                                    this.ReadCaseSet(9);
                                }
                                break;

                            case 13:
                                if (iIndex == 0x0A)
                                {
                                    psUpdate.caseset[2].bZ3 = bRead[5];
                                    this.iProgressValue = 14;
                                    this.strContent = "读取区域组三Z4配置";
                                    this.ReadCaseSet(11);
                                }
                                else
                                {
                                    this.ReadCaseSet(10);
                                }
                                break;

                            // Step 14 ends caseset[2] with index 0x0B, that is 11.
                            case 14:
                                if (iIndex == 0x0B)
                                {
                                    psUpdate.caseset[2].bZ4 = bRead[5];
                                    // caseset[2] being enabled later selects boundary steps 71 and
                                    // 72, the pair for group 3.
                                    if ((this.psUpdate.caseset[2].bZ1 + this.psUpdate.caseset[2].bZ2 + this.psUpdate.caseset[2].bZ3 + this.psUpdate.caseset[2].bZ4) > 0)
                                        psUpdate.caseset[2].bEnabled = true;
                                    else
                                        psUpdate.caseset[2].bEnabled = false;

                                    // Step 15 begins caseset[3] with index 12, the last group read
                                    // by the index = step - 3 rule.
                                    this.iProgressValue = 15;
                                    this.strContent = "读取区域组四Z1配置";
                                    this.ReadCaseSet(12);
                                }
                                else
                                {
                                    this.ReadCaseSet(11);
                                }
                                break;

                            case 15:
                                if (iIndex == 0x0C)
                                {
                                    psUpdate.caseset[3].bZ1 = bRead[5];
                                    this.iProgressValue = 16;
                                    this.strContent = "读取区域组四Z2配置";
                                    this.ReadCaseSet(13);
                                }
                                else
                                {
                                    this.ReadCaseSet(12);
                                }
                                break;

                            case 16:
                                if (iIndex == 0x0D)
                                {
                                    psUpdate.caseset[3].bZ2 = bRead[5];
                                    this.iProgressValue = 17;
                                    this.strContent = "读取区域组四Z3配置";
                                    this.ReadCaseSet(14);
                                }
                                else
                                {
                                    this.ReadCaseSet(13);
                                }
                                break;

                            case 17:
                                if (iIndex == 0x0E)
                                {
                                    psUpdate.caseset[3].bZ3 = bRead[5];
                                    this.iProgressValue = 18;
                                    this.strContent = "读取区域组四Z4配置";
                                    this.ReadCaseSet(15);
                                }
                                else
                                {
                                    this.ReadCaseSet(14);
                                }
                                break;

                            // Step 18 ends caseset[3] with index 0x0F, that is 15. It is the last
                            // step whose index is step - 3.
                            case 18:
                                if (iIndex == 0x0F)
                                {
                                    psUpdate.caseset[3].bZ4 = bRead[5];
                                    // caseset[3] being enabled later selects boundary steps 73 and
                                    // 74, the pair for group 4.
                                    if ((this.psUpdate.caseset[3].bZ1 + this.psUpdate.caseset[3].bZ2 + this.psUpdate.caseset[3].bZ3 + this.psUpdate.caseset[3].bZ4) > 0)
                                        psUpdate.caseset[3].bEnabled = true;
                                    else
                                        psUpdate.caseset[3].bEnabled = false;

                                    // The step moves from 18 to 19, but the requested index jumps
                                    // from 15 to 19 (0x13). So indexes 16, 17 and 18 are never
                                    // asked for here. Index 16 (0x10) is the one the sample count
                                    // reply uses at step 1. From step 19 up to step 59, the
                                    // requested index equals the step number.
                                    this.iProgressValue = 19;
                                    this.strContent = "读取区域组五Z1配置";
                                    this.ReadCaseSet(19);
                                }
                                else
                                {
                                    // A mismatch at step 18 still asks for index 15. The jump to
                                    // index 19 happens only after index 15 has been stored.
                                    this.ReadCaseSet(15);
                                }
                                break;

                            // Steps 19 to 22 fill caseset[4] from indexes 19 to 22. The entry
                            // number is now (step - 19) / 4 + 4, so step 19 gives entry 4.
                            case 19:
                                // 0x13 is 19, the index requested by ReadCaseSet(19) at step 18.
                                if (iIndex == 0x13)
                                {
                                    psUpdate.caseset[4].bZ1 = bRead[5];
                                    this.iProgressValue = 20;
                                    this.strContent = "读取区域组五Z2配置";
                                    this.ReadCaseSet(20);
                                }
                                else
                                {
                                    // The retry asks for index 19 again, not 16, so the skipped
                                    // indexes are never requested on a retry either.
                                    this.ReadCaseSet(19);
                                }
                                break;

                            case 20:
                                if (iIndex == 0x14)
                                {
                                    psUpdate.caseset[4].bZ2 = bRead[5];
                                    this.iProgressValue = 21;
                                    this.strContent = "读取区域组五Z3配置";
                                    this.ReadCaseSet(21);
                                }
                                else
                                {
                                    this.ReadCaseSet(20);
                                }
                                break;

                            case 21:
                                if (iIndex == 0x15)
                                {
                                    psUpdate.caseset[4].bZ3 = bRead[5];
                                    this.iProgressValue = 22;
                                    this.strContent = "读取区域组五Z4配置";
                                    this.ReadCaseSet(22);
                                }
                                else
                                {
                                    this.ReadCaseSet(21);
                                }
                                break;

                            // Step 22 ends caseset[4] with index 0x16, that is 22.
                            case 22:
                                if (iIndex == 0x16)
                                {
                                    psUpdate.caseset[4].bZ4 = bRead[5];
                                    // caseset[4] being enabled later selects boundary steps 75 and
                                    // 76, the pair for group 5.
                                    if ((this.psUpdate.caseset[4].bZ1 + this.psUpdate.caseset[4].bZ2 + this.psUpdate.caseset[4].bZ3 + this.psUpdate.caseset[4].bZ4) > 0)
                                        psUpdate.caseset[4].bEnabled = true;
                                    else
                                        psUpdate.caseset[4].bEnabled = false;

                                    this.iProgressValue = 23;
                                    this.strContent = "读取区域组六Z1配置";
                                    // Step 23 begins caseset[5] and asks for index 23 (0x17). Step
                                    // number and index stay equal through this stretch.
                                    this.ReadCaseSet(23);
                                }
                                else
                                {
                                    this.ReadCaseSet(22);
                                }
                                break;

                            // Steps 23 to 26 fill caseset[5] from indexes 0x17 to 0x1A.
                            case 23:
                                if (iIndex == 0x17)
                                {
                                    psUpdate.caseset[5].bZ1 = bRead[5];
                                    this.iProgressValue = 24;
                                    this.strContent = "读取区域组六Z2配置";
                                    this.ReadCaseSet(24);
                                }
                                else
                                {
                                    this.ReadCaseSet(23);
                                }
                                break;

                            case 24:
                                if (iIndex == 0x18)
                                {
                                    psUpdate.caseset[5].bZ2 = bRead[5];
                                    this.iProgressValue = 25;
                                    this.strContent = "读取区域组六Z3配置";
                                    this.ReadCaseSet(25);
                                }
                                else
                                {
                                    this.ReadCaseSet(24);
                                }
                                break;

                            case 25:
                                if (iIndex == 0x19)
                                {
                                    psUpdate.caseset[5].bZ3 = bRead[5];
                                    this.iProgressValue = 26;
                                    this.strContent = "读取区域组六Z4配置";
                                    this.ReadCaseSet(26);
                                }
                                else
                                {
                                    this.ReadCaseSet(25);
                                }
                                break;

                            // Step 26 ends caseset[5] with index 0x1A, that is 26.
                            case 26:
                                if (iIndex == 0x1A)
                                {
                                    psUpdate.caseset[5].bZ4 = bRead[5];
                                    // caseset[5] being enabled later selects boundary steps 77 and
                                    // 78, the pair for group 6.
                                    if ((this.psUpdate.caseset[5].bZ1 + this.psUpdate.caseset[5].bZ2 + this.psUpdate.caseset[5].bZ3 + this.psUpdate.caseset[5].bZ4) > 0)
                                        psUpdate.caseset[5].bEnabled = true;
                                    else
                                        psUpdate.caseset[5].bEnabled = false;

                                    this.iProgressValue = 27;
                                    this.strContent = "读取区域组七Z1配置";
                                    this.ReadCaseSet(27);
                                }
                                else
                                {
                                    this.ReadCaseSet(26);
                                }
                                break;

                            case 27:
                                if (iIndex == 0x1B)
                                {
                                    psUpdate.caseset[6].bZ1 = bRead[5];
                                    this.iProgressValue = 28;
                                    this.strContent = "读取区域组七Z2配置";
                                    this.ReadCaseSet(28);
                                }
                                else
                                {
                                    this.ReadCaseSet(27);
                                }
                                break;

                            case 28:
                                if (iIndex == 0x1C)
                                {
                                    psUpdate.caseset[6].bZ2 = bRead[5];
                                    this.iProgressValue = 29;
                                    this.strContent = "读取区域组七Z3配置";
                                    this.ReadCaseSet(29);
                                }
                                else
                                {
                                    this.ReadCaseSet(28);
                                }
                                break;

                            case 29:
                                if (iIndex == 0x1D)
                                {
                                    psUpdate.caseset[6].bZ3 = bRead[5];
                                    this.iProgressValue = 30;
                                    this.strContent = "读取区域组七Z4配置";
                                    this.ReadCaseSet(30);
                                }
                                else
                                {
                                    this.ReadCaseSet(29);
                                }
                                break;

                            // Step 30 ends caseset[6] with index 0x1E, that is 30. By (step - 19)
                            // / 4 + 4 the entry is (30 - 19) / 4 + 4 = 6, using integer division.
                            case 30:
                                if (iIndex == 0x1E)
                                {
                                    psUpdate.caseset[6].bZ4 = bRead[5];
                                    // caseset[6] being enabled later selects boundary steps 79 and
                                    // 80, the pair for group 7.
                                    if ((this.psUpdate.caseset[6].bZ1 + this.psUpdate.caseset[6].bZ2 + this.psUpdate.caseset[6].bZ3 + this.psUpdate.caseset[6].bZ4) > 0)
                                        psUpdate.caseset[6].bEnabled = true;
                                    else
                                        psUpdate.caseset[6].bEnabled = false;

                                    this.iProgressValue = 31;
                                    this.strContent = "读取区域组八Z1配置";
                                    this.ReadCaseSet(31);
                                }
                                else
                                {
                                    this.ReadCaseSet(30);
                                }
                                break;

                            case 31:
                                if (iIndex == 0x1F)
                                {
                                    psUpdate.caseset[7].bZ1 = bRead[5];
                                    this.iProgressValue = 32;
                                    this.strContent = "读取区域组八Z2配置";
                                    this.ReadCaseSet(32);
                                }
                                else
                                {
                                    this.ReadCaseSet(31);
                                }
                                break;

                            case 32:
                                if (iIndex == 0x20)
                                {
                                    psUpdate.caseset[7].bZ2 = bRead[5];
                                    this.iProgressValue = 33;
                                    this.strContent = "读取区域组八Z3配置";
                                    this.ReadCaseSet(33);
                                }
                                else
                                {
                                    this.ReadCaseSet(32);
                                }
                                break;

                            case 33:
                                if (iIndex == 0x21)
                                {
                                    psUpdate.caseset[7].bZ3 = bRead[5];
                                    this.iProgressValue = 34;
                                    this.strContent = "读取区域组八Z4配置";
                                    this.ReadCaseSet(34);
                                }
                                else
                                {
                                    this.ReadCaseSet(33);
                                }
                                break;

                            // Step 34 ends caseset[7] with index 0x22, that is 34.
                            case 34:
                                if (iIndex == 0x22)
                                {
                                    psUpdate.caseset[7].bZ4 = bRead[5];
                                    // caseset[7] being enabled later selects boundary steps 81 and
                                    // 82, the pair for group 8.
                                    if ((this.psUpdate.caseset[7].bZ1 + this.psUpdate.caseset[7].bZ2 + this.psUpdate.caseset[7].bZ3 + this.psUpdate.caseset[7].bZ4) > 0)
                                        psUpdate.caseset[7].bEnabled = true;
                                    else
                                        psUpdate.caseset[7].bEnabled = false;

                                    this.iProgressValue = 35;
                                    this.strContent = "读取区域组九Z1配置";
                                    this.ReadCaseSet(35);
                                }
                                else
                                {
                                    this.ReadCaseSet(34);
                                }
                                break;

                            case 35:
                                if (iIndex == 0x23)
                                {
                                    psUpdate.caseset[8].bZ1 = bRead[5];
                                    this.iProgressValue = 36;
                                    this.strContent = "读取区域组九Z2配置";
                                    this.ReadCaseSet(36);
                                }
                                else
                                {
                                    this.ReadCaseSet(35);
                                }
                                break;

                            case 36:
                                if (iIndex == 0x24)
                                {
                                    psUpdate.caseset[8].bZ2 = bRead[5];
                                    this.iProgressValue = 37;
                                    this.strContent = "读取区域组九Z3配置";
                                    this.ReadCaseSet(37);
                                }
                                else
                                {
                                    this.ReadCaseSet(36);
                                }
                                break;

                            case 37:
                                if (iIndex == 0x25)
                                {
                                    psUpdate.caseset[8].bZ3 = bRead[5];
                                    this.iProgressValue = 38;
                                    this.strContent = "读取区域组九Z4配置";
                                    this.ReadCaseSet(38);
                                }
                                else
                                {
                                    this.ReadCaseSet(37);
                                }
                                break;

                            // Step 38 ends caseset[8] with index 0x26, that is 38.
                            case 38:
                                if (iIndex == 0x26)
                                {
                                    psUpdate.caseset[8].bZ4 = bRead[5];
                                    // caseset[8] being enabled later selects boundary steps 83 and
                                    // 84, the pair for group 9.
                                    if ((this.psUpdate.caseset[8].bZ1 + this.psUpdate.caseset[8].bZ2 + this.psUpdate.caseset[8].bZ3 + this.psUpdate.caseset[8].bZ4) > 0)
                                        psUpdate.caseset[8].bEnabled = true;
                                    else
                                        psUpdate.caseset[8].bEnabled = false;

                                    this.iProgressValue = 39;
                                    this.strContent = "读取区域组十Z1配置";
                                    this.ReadCaseSet(39);
                                }
                                else
                                {
                                    this.ReadCaseSet(38);
                                }
                                break;

                            case 39:
                                if (iIndex == 0x27)
                                {
                                    psUpdate.caseset[9].bZ1 = bRead[5];
                                    this.iProgressValue = 40;
                                    this.strContent = "读取区域组十Z2配置";
                                    this.ReadCaseSet(40);
                                }
                                else
                                {
                                    this.ReadCaseSet(39);
                                }
                                break;

                            case 40:
                                if (iIndex == 0x28)
                                {
                                    psUpdate.caseset[9].bZ2 = bRead[5];
                                    this.iProgressValue = 41;
                                    this.strContent = "读取区域组十Z3配置";
                                    this.ReadCaseSet(41);
                                }
                                else
                                {
                                    this.ReadCaseSet(40);
                                }
                                break;

                            case 41:
                                if (iIndex == 0x29)
                                {
                                    psUpdate.caseset[9].bZ3 = bRead[5];
                                    this.iProgressValue = 42;
                                    this.strContent = "读取区域组十Z4配置";
                                    this.ReadCaseSet(42);
                                }
                                else
                                {
                                    this.ReadCaseSet(41);
                                }
                                break;

                            // Step 42 ends caseset[9] with index 0x2A, that is 42.
                            case 42:
                                if (iIndex == 0x2A)
                                {
                                    psUpdate.caseset[9].bZ4 = bRead[5];
                                    // caseset[9] being enabled later selects boundary steps 85 and
                                    // 86, the pair for group 10.
                                    if ((this.psUpdate.caseset[9].bZ1 + this.psUpdate.caseset[9].bZ2 + this.psUpdate.caseset[9].bZ3 + this.psUpdate.caseset[9].bZ4) > 0)
                                        psUpdate.caseset[9].bEnabled = true;
                                    else
                                        psUpdate.caseset[9].bEnabled = false;

                                    this.iProgressValue = 43;
                                    this.strContent = "读取区域组十一Z1配置";
                                    this.ReadCaseSet(43);
                                }
                                else
                                {
                                    this.ReadCaseSet(42);
                                }
                                break;

                            case 43:
                                if (iIndex == 0x2B)
                                {
                                    psUpdate.caseset[10].bZ1 = bRead[5];
                                    this.iProgressValue = 44;
                                    this.strContent = "读取区域组十一Z2配置";
                                    this.ReadCaseSet(44);
                                }
                                else
                                {
                                    this.ReadCaseSet(43);
                                }
                                break;

                            case 44:
                                if (iIndex == 0x2C)
                                {
                                    psUpdate.caseset[10].bZ2 = bRead[5];
                                    this.iProgressValue = 45;
                                    this.strContent = "读取区域组十一Z3配置";
                                    this.ReadCaseSet(45);
                                }
                                else
                                {
                                    this.ReadCaseSet(44);
                                }
                                break;

                            case 45:
                                if (iIndex == 0x2D)
                                {
                                    psUpdate.caseset[10].bZ3 = bRead[5];
                                    this.iProgressValue = 46;
                                    this.strContent = "读取区域组十一Z4配置";
                                    this.ReadCaseSet(46);
                                }
                                else
                                {
                                    this.ReadCaseSet(45);
                                }
                                break;

                            // Step 46 ends caseset[10] with index 0x2E, that is 46.
                            case 46:
                                if (iIndex == 0x2E)
                                {
                                    psUpdate.caseset[10].bZ4 = bRead[5];
                                    // caseset[10] being enabled later selects boundary steps 87
                                    // and 88, the pair for group 11.
                                    if ((this.psUpdate.caseset[10].bZ1 + this.psUpdate.caseset[10].bZ2 + this.psUpdate.caseset[10].bZ3 + this.psUpdate.caseset[10].bZ4) > 0)
                                        psUpdate.caseset[10].bEnabled = true;
                                    else
                                        psUpdate.caseset[10].bEnabled = false;

                                    this.iProgressValue = 47;
                                    this.strContent = "读取区域组十二Z1配置";
                                    this.ReadCaseSet(47);
                                }
                                else
                                {
                                    this.ReadCaseSet(46);
                                }
                                break;

                            case 47:
                                if (iIndex == 0x2F)
                                {
                                    psUpdate.caseset[11].bZ1 = bRead[5];
                                    this.iProgressValue = 48;
                                    this.strContent = "读取区域组十二Z2配置";
                                    this.ReadCaseSet(48);
                                }
                                else
                                {
                                    this.ReadCaseSet(47);
                                }
                                break;

                            case 48:
                                if (iIndex == 0x30)
                                {
                                    psUpdate.caseset[11].bZ2 = bRead[5];
                                    this.iProgressValue = 49;
                                    this.strContent = "读取区域组十二Z3配置";
                                    this.ReadCaseSet(49);
                                }
                                else
                                {
                                    this.ReadCaseSet(48);
                                }
                                break;

                            case 49:
                                if (iIndex == 0x31)
                                {
                                    psUpdate.caseset[11].bZ3 = bRead[5];
                                    this.iProgressValue = 50;
                                    this.strContent = "读取区域组十二Z4配置";
                                    this.ReadCaseSet(50);
                                }
                                else
                                {
                                    this.ReadCaseSet(49);
                                }
                                break;

                            // Step 50 ends caseset[11] with index 0x32, that is 50.
                            case 50:
                                if (iIndex == 0x32)
                                {
                                    psUpdate.caseset[11].bZ4 = bRead[5];
                                    // caseset[11] being enabled later selects boundary steps 89
                                    // and 90, the pair for group 12.
                                    if ((this.psUpdate.caseset[11].bZ1 + this.psUpdate.caseset[11].bZ2 + this.psUpdate.caseset[11].bZ3 + this.psUpdate.caseset[11].bZ4) > 0)
                                        psUpdate.caseset[11].bEnabled = true;
                                    else
                                        psUpdate.caseset[11].bEnabled = false;

                                    this.iProgressValue = 51;
                                    this.strContent = "读取区域组十三Z1配置";
                                    this.ReadCaseSet(51);
                                }
                                else
                                {
                                    this.ReadCaseSet(50);
                                }
                                break;

                            case 51:
                                if (iIndex == 0x33)
                                {
                                    psUpdate.caseset[12].bZ1 = bRead[5];
                                    this.iProgressValue = 52;
                                    this.strContent = "读取区域组十三Z2配置";
                                    this.ReadCaseSet(52);
                                }
                                else
                                {
                                    this.ReadCaseSet(51);
                                }
                                break;

                            case 52:
                                if (iIndex == 0x34)
                                {
                                    psUpdate.caseset[12].bZ2 = bRead[5];
                                    this.iProgressValue = 53;
                                    this.strContent = "读取区域组十三Z3配置";
                                    this.ReadCaseSet(53);
                                }
                                else
                                {
                                    this.ReadCaseSet(52);
                                }
                                break;

                            case 53:
                                if (iIndex == 0x35)
                                {
                                    psUpdate.caseset[12].bZ3 = bRead[5];
                                    this.iProgressValue = 54;
                                    this.strContent = "读取区域组十三Z4配置";
                                    this.ReadCaseSet(54);
                                }
                                else
                                {
                                    this.ReadCaseSet(53);
                                }
                                break;

                            // Step 54 ends caseset[12] with index 0x36, that is 54.
                            case 54:
                                if (iIndex == 0x36)
                                {
                                    psUpdate.caseset[12].bZ4 = bRead[5];
                                    // caseset[12] being enabled later selects boundary steps 91
                                    // and 92, the pair for group 13.
                                    if ((this.psUpdate.caseset[12].bZ1 + this.psUpdate.caseset[12].bZ2 + this.psUpdate.caseset[12].bZ3 + this.psUpdate.caseset[12].bZ4) > 0)
                                        psUpdate.caseset[12].bEnabled = true;
                                    else
                                        psUpdate.caseset[12].bEnabled = false;

                                    this.iProgressValue = 55;
                                    this.strContent = "读取区域组十四Z1配置";
                                    this.ReadCaseSet(55);
                                }
                                else
                                {
                                    this.ReadCaseSet(54);
                                }
                                break;

                            case 55:
                                if (iIndex == 0x37)
                                {
                                    psUpdate.caseset[13].bZ1 = bRead[5];
                                    this.iProgressValue = 56;
                                    this.strContent = "读取区域组十四Z2配置";
                                    this.ReadCaseSet(56);
                                }
                                else
                                {
                                    this.ReadCaseSet(55);
                                }
                                break;

                            case 56:
                                if (iIndex == 0x38)
                                {
                                    psUpdate.caseset[13].bZ2 = bRead[5];
                                    this.iProgressValue = 57;
                                    this.strContent = "读取区域组十四Z3配置";
                                    this.ReadCaseSet(57);
                                }
                                else
                                {
                                    this.ReadCaseSet(56);
                                }
                                break;

                            case 57:
                                if (iIndex == 0x39)
                                {
                                    psUpdate.caseset[13].bZ3 = bRead[5];
                                    this.iProgressValue = 58;
                                    this.strContent = "读取区域组十四Z4配置";
                                    this.ReadCaseSet(58);
                                }
                                else
                                {
                                    this.ReadCaseSet(57);
                                }
                                break;

                            // Step 58 ends caseset[13] with index 0x3A, that is 58.
                            case 58:
                                if (iIndex == 0x3A)
                                {
                                    psUpdate.caseset[13].bZ4 = bRead[5];
                                    // caseset[13] being enabled later selects boundary steps 93
                                    // and 94, the pair for group 14.
                                    if ((this.psUpdate.caseset[13].bZ1 + this.psUpdate.caseset[13].bZ2 + this.psUpdate.caseset[13].bZ3 + this.psUpdate.caseset[13].bZ4) > 0)
                                        psUpdate.caseset[13].bEnabled = true;
                                    else
                                        psUpdate.caseset[13].bEnabled = false;

                                    this.iProgressValue = 59;
                                    this.strContent = "读取区域组十五Z1配置";
                                    this.ReadCaseSet(59);
                                }
                                else
                                {
                                    this.ReadCaseSet(58);
                                }
                                break;

                            // Step 59 still follows index = step with index 0x3B, that is 59. It
                            // fills caseset[14].bZ1.
                            case 59:
                                if (iIndex == 0x3B)
                                {
                                    psUpdate.caseset[14].bZ1 = bRead[5];
                                    this.iProgressValue = 60;
                                    this.strContent = "读取区域组十五Z2配置";
                                    // The index run skips again here. Step 60 is sent index 61
                                    // (0x3D), so index 60 (0x3C) is never requested. From step 60
                                    // to step 66, the requested index is step + 1.
                                    this.ReadCaseSet(61);
                                }
                                else
                                {
                                    this.ReadCaseSet(59);
                                }
                                break;

                            // Steps 60 to 62 fill bZ2 to bZ4 of caseset[14] from indexes 61 to 63.
                            // Together with step 59, the group still takes four steps.
                            case 60:
                                // 0x3D is 61, the index ReadCaseSet(61) asked for at step 59.
                                if (iIndex == 0x3D)
                                {
                                    psUpdate.caseset[14].bZ2 = bRead[5];
                                    this.iProgressValue = 61;
                                    this.strContent = "读取区域组十五Z3配置";
                                    // Step 61 will accept index 62 (0x3E), one above its own step
                                    // number.
                                    this.ReadCaseSet(62);
                                }
                                else
                                {
                                    // The retry keeps to index 61, so step 60 never asks for index
                                    // 60.
                                    this.ReadCaseSet(61);
                                }
                                break;

                            case 61:
                                if (iIndex == 0x3E)
                                {
                                    psUpdate.caseset[14].bZ3 = bRead[5];
                                    this.iProgressValue = 62;
                                    this.strContent = "读取区域组十五Z4配置";
                                    this.ReadCaseSet(63);
                                }
                                else
                                {
                                    // A mismatch at step 61 asks for index 62 again.
                                    this.ReadCaseSet(62);
                                }
                                break;

                            // Step 62 ends caseset[14] with index 0x3F, that is 63.
                            case 62:
                                if (iIndex == 0x3F)
                                {
                                    psUpdate.caseset[14].bZ4 = bRead[5];
                                    // caseset[14] being enabled later selects boundary steps 95
                                    // and 96, the pair for group 15.
                                    if ((this.psUpdate.caseset[14].bZ1 + this.psUpdate.caseset[14].bZ2 + this.psUpdate.caseset[14].bZ3 + this.psUpdate.caseset[14].bZ4) > 0)
                                        psUpdate.caseset[14].bEnabled = true;
                                    else
                                        psUpdate.caseset[14].bEnabled = false;

                                    this.iProgressValue = 63;
                                    this.strContent = "读取区域组十六Z1配置";
                                    // Step 63 begins caseset[15], the last entry, with index 64
                                    // (0x40).
                                    this.ReadCaseSet(64);
                                }
                                else
                                {
                                    // 0x3F is 63, the same index step 61 requested, here written
                                    // in hex.
                                    this.ReadCaseSet(0x3F);
                                }
                                break;

                            // Steps 63 to 66 fill caseset[15] from indexes 64 to 67.
                            case 63:
                                if (iIndex == 0x40)
                                {
                                    psUpdate.caseset[15].bZ1 = bRead[5];
                                    this.iProgressValue = 64;
                                    this.strContent = "读取区域组十六Z2配置";
                                    this.ReadCaseSet(65);
                                }
                                else
                                {
                                    this.ReadCaseSet(64);
                                }
                                break;

                            case 64:
                                // 65 in decimal is 0x41, the index step 63 requested with
                                // ReadCaseSet(65).
                                if (iIndex == 65)
                                {
                                    psUpdate.caseset[15].bZ2 = bRead[5];
                                    this.iProgressValue = 65;
                                    this.strContent = "读取区域组十六Z3配置";
                                    // Step 65 will accept index 66 (0x42).
                                    this.ReadCaseSet(66);
                                }
                                else
                                {
                                    this.ReadCaseSet(65);
                                }
                                break;

                            // Step 65 keeps the step + 1 rule: step 65 accepts index 0x42, that is
                            // 66.
                            case 65:
                                if (iIndex == 0x42)
                                {
                                    psUpdate.caseset[15].bZ3 = bRead[5];
                                    this.iProgressValue = 66;
                                    this.strContent = "读取区域组十六Z4配置";
                                    // ReadCaseSet(67) asks for the last setting. Step 66 accepts
                                    // it as index 0x43, that is 67.
                                    this.ReadCaseSet(67);
                                }
                                else
                                {
                                    this.ReadCaseSet(66);
                                }
                                break;

                            // Step 66 is the last setting step. It stores caseset[15].bZ4, sets
                            // the last flag, and then picks what to read next, either the first
                            // enabled group's boundary or nothing.
                            case 66:
                                if (iIndex == 0x43)
                                {
                                    psUpdate.caseset[15].bZ4 = bRead[5];
                                    // caseset[15] being enabled later selects boundary steps 97
                                    // and 98, the pair for group 16.
                                    if ((this.psUpdate.caseset[15].bZ1 + this.psUpdate.caseset[15].bZ2 + this.psUpdate.caseset[15].bZ3 + this.psUpdate.caseset[15].bZ4) > 0)
                                        psUpdate.caseset[15].bEnabled = true;
                                    else
                                        psUpdate.caseset[15].bEnabled = false;

                                    // Now that all sixteen flags are known, the nested tests look
                                    // for the first enabled caseset entry from index 0 upward.
                                    // They jump to that group's zone 1 step, which is 65 + 2g for
                                    // group g = index + 1. If caseset[0] and caseset[1] are off
                                    // but caseset[2] is on, the search stops at index 2 and sets
                                    // step 71 for group 3. Disabled groups are skipped, so their
                                    // boundary targets are never written.
                                    if (!this.psUpdate.caseset[0].bEnabled)
                                    {
                                        if (!this.psUpdate.caseset[1].bEnabled)
                                        {
                                            if (!this.psUpdate.caseset[2].bEnabled)
                                            {
                                                if (!this.psUpdate.caseset[3].bEnabled)
                                                {
                                                    if (!this.psUpdate.caseset[4].bEnabled)
                                                    {
                                                        if (!this.psUpdate.caseset[5].bEnabled)
                                                        {
                                                            if (!this.psUpdate.caseset[6].bEnabled)
                                                            {
                                                                if (!this.psUpdate.caseset[7].bEnabled)
                                                                {
                                                                    if (!this.psUpdate.caseset[8].bEnabled)
                                                                    {
                                                                        if (!this.psUpdate.caseset[9].bEnabled)
                                                                        {
                                                                            if (!this.psUpdate.caseset[10].bEnabled)
                                                                            {
                                                                                if (!this.psUpdate.caseset[11].bEnabled)
                                                                                {
                                                                                    if (!this.psUpdate.caseset[12].bEnabled)
                                                                                    {
                                                                                        if (!this.psUpdate.caseset[13].bEnabled)
                                                                                        {
                                                                                            if (!this.psUpdate.caseset[14].bEnabled)
                                                                                            {
                                                                                                if (!this.psUpdate.caseset[15].bEnabled)
                                                                                                {
                                                                                                    // This point is reached only when all sixteen
                                                                                                    // caseset entries are disabled. No boundary is
                                                                                                    // requested, and the read ends straight from the
                                                                                                    // settings phase.
                                                                                                    strContent = "读取配置完成！";
                                                                                                    strTranslateResult = "读取配置完成！";

                                                                                                    // 98 is written here as the final progress value,
                                                                                                    // the same number step 98 uses for group 16's second
                                                                                                    // boundary. On this path bDone is also set, and that
                                                                                                    // flag is what tells a finished read apart from a
                                                                                                    // read waiting at step 98.
                                                                                                    this.iProgressValue = 98;

                                                                                                    this.bDone = true;
                                                                                                    // The 500 ms sleep blocks the thread running this
                                                                                                    // handler between setting bDone and changing
                                                                                                    // iCommunictionMode. For that half second, other
                                                                                                    // code sees bDone as true while the mode still has
                                                                                                    // its old value.
                                                                                                    Thread.Sleep(500);

                                                                                                    iCommunictionMode = 2;

                                                                                                    //工具，恢复初始状态

                                                                                                    myDedegateControl doUpdate = delegate
                                                                                                    {
                                                                                                        // InitTools runs here only because every group is
                                                                                                        // disabled. When any boundary is read, the read ends
                                                                                                        // in the boundary phase, where no InitTools call is
                                                                                                        // made.
                                                                                                        InitTools();
                                                                                                    };

                                                                                                    // Invoke waits for InitTools to finish on the form's
                                                                                                    // thread, so this handler returns only after the
                                                                                                    // tools are back in their initial state.
                                                                                                    this.Invoke(doUpdate);
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    // Group 16 is the only enabled group. Its zone 1
                                                                                                    // step is 65 + 2 × 16 = 97, and the request asks for
                                                                                                    // group 16, zone 1.
                                                                                                    this.iProgressValue = 97;
                                                                                                    this.strContent = "读取区域组十六防护区1边界";
                                                                                                    this.serialPortUploadProtectZone(16, 1);
                                                                                                }
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                // The first enabled entry is caseset[14]. Group 15's
                                                                                                // zone 1 step is 65 + 2 × 15 = 95.
                                                                                                this.iProgressValue = 95;
                                                                                                this.strContent = "读取区域组十五防护区1边界";
                                                                                                this.serialPortUploadProtectZone(15, 1);
                                                                                            }
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            // The first enabled entry is caseset[13]. Group 14's
                                                                                            // zone 1 step is 65 + 2 × 14 = 93.
                                                                                            this.iProgressValue = 93;
                                                                                            this.strContent = "读取区域组十四防护区1边界";
                                                                                            this.serialPortUploadProtectZone(14, 1);
                                                                                        }
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        // The first enabled entry is caseset[12]. Group 13's
                                                                                        // zone 1 step is 91.
                                                                                        this.iProgressValue = 91;
                                                                                        this.strContent = "读取区域组十三防护区1边界";
                                                                                        this.serialPortUploadProtectZone(13, 1);
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    this.iProgressValue = 89;
                                                                                    this.strContent = "读取区域组十二防护区1边界";
                                                                                    this.serialPortUploadProtectZone(12, 1);
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                this.iProgressValue = 87;
                                                                                this.strContent = "读取区域组十一防护区1边界";
                                                                                this.serialPortUploadProtectZone(11, 1);
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            this.iProgressValue = 85;
                                                                            this.strContent = "读取区域组十防护区1边界";
                                                                            this.serialPortUploadProtectZone(10, 1);
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        this.iProgressValue = 83;
                                                                        this.strContent = "读取区域组九防护区1边界";
                                                                        this.serialPortUploadProtectZone(9, 1);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    this.iProgressValue = 81;
                                                                    this.strContent = "读取区域组八防护区1边界";
                                                                    this.serialPortUploadProtectZone(8, 1);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                this.iProgressValue = 79;
                                                                this.strContent = "读取区域组七防护区1边界";
                                                                this.serialPortUploadProtectZone(7, 1);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            this.iProgressValue = 77;
                                                            this.strContent = "读取区域组六防护区1边界";
                                                            this.serialPortUploadProtectZone(6, 1);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // The first enabled entry is caseset[4]. Group 5's
                                                        // zone 1 step is 65 + 2 × 5 = 75.
                                                        this.iProgressValue = 75;
                                                        this.strContent = "读取区域组五防护区1边界";
                                                        this.serialPortUploadProtectZone(5, 1);
                                                    }
                                                }
                                                else
                                                {
                                                    // The first enabled entry is caseset[3]. Group 4's
                                                    // zone 1 step is 73.
                                                    this.iProgressValue = 73;
                                                    this.strContent = "读取区域组四防护区1边界";
                                                    this.serialPortUploadProtectZone(4, 1);
                                                }
                                            }
                                            else
                                            {
                                                // The first enabled entry is caseset[2]. Group 3's
                                                // zone 1 step is 71.
                                                this.iProgressValue = 71;
                                                this.strContent = "读取区域组三防护区1边界";
                                                this.serialPortUploadProtectZone(3, 1);
                                            }
                                        }
                                        else
                                        {
                                            // caseset[0] is off but caseset[1] is on, so group 2's
                                            // zone 1 step 69 is next and group 1 is never read.
                                            this.iProgressValue = 69;
                                            this.strContent = "读取区域组二防护区1边界";
                                            this.serialPortUploadProtectZone(2, 1);
                                        }
                                    }
                                    else
                                    {
                                        // Setting the step to 67 sends the
                                        // next reply into the 1086-byte branch, because short
                                        // frames are only parsed while iProgressValue is below
                                        // that value.
                                        this.iProgressValue = 67;
                                        this.strContent = "读取区域组一防护区1边界";
                                        this.serialPortUploadProtectZone(1, 1);
                                    }
                                }
                                else
                                {
                                    // Index 67 is requested again on a mismatch. Until it arrives,
                                    // no flag check and no boundary request happen.
                                    this.ReadCaseSet(67);
                                }
                                break;
                        }
                    }
                    else
                    {
                        // This is the resend path for every 8-byte failure: no frame found, a
                        // failed CheckData, or a byte 1 other than 0xA5. The step does not change,
                        // so the next block is judged against the same expectation. Bytes still
                        // waiting to go out are dropped first.
                        serialPort1.DiscardOutBuffer();
                        // Received bytes still waiting are dropped, so the next block is read from
                        // after this point rather than from what remained of the rejected one.
                        serialPort1.DiscardInBuffer();

                        // The first 8 bytes in bsnd are written again. Nothing in this method
                        // refills bsnd, so what goes out is whatever it held when this block
                        // arrived. bsnd must hold at least 8 bytes, otherwise Write throws and the
                        // catch below shows its message.
                        serialPort1.Write(this.bsnd, 0, 8);
                    }
                }
                else
                {
                    // Boundary replies are 1086 bytes long and are located by the same first-0xAA
                    // search as short replies. A block shorter than 1086 bytes skips the loop and
                    // leaves bReadBoundary zero-filled for CheckDataLong.
                    byte[] bReadBoundary = new byte[1086];
                    int I = 0;
                    // The bound Length - 1085 keeps I + 1085 inside the block. A block of exactly
                    // 1086 bytes tries only start 0, a 1090-byte block tries starts 0 to 4, and
                    // anything shorter skips the loop.
                    for (I = 0; I < (bDatasHaveRead.Length - 1085); ++I)
                    {
                        // Only the first 0xAA that leaves room for 1086 bytes is tried. The break
                        // ends the search after one copy, whether or not that copy passes
                        // CheckDataLong.
                        if (bDatasHaveRead[I] == 0xAA)
                        {
                            // The copy moves all 1086 bytes from the found start, including any
                            // 0xAA bytes inside the boundary data.
                            for (int J = 0; J < 1086; ++J)
                            {
                                bReadBoundary[J] = bDatasHaveRead[I + J];
                            }

                            break;
                        }
                    }

                    // Unlike the 8-byte branch, no fixed value of byte 1 is checked here. Byte 1
                    // is instead the tag each case below compares with the tag its step expects.
                    if (CheckDataLong(bReadBoundary))
                    {
                        // Cases 67 to 98 cover the boundary phase. A valid frame handled while the
                        // step is 99 or higher matches no case, so nothing is stored and nothing
                        // is resent.
                        switch (iProgressValue)
                        {
                            // Boundary steps come in pairs for each group g. Step 65 + 2g reads
                            // zone 1 and step 66 + 2g reads zone 2. Group 1 uses steps 67 and 68,
                            // and group 16 uses 97 and 98.
                            case 67:
                                // Byte 1 must be 0x17 for group 1 zone 1. Any other tag sends
                                // serialPortUploadProtectZone(1, 1) again and keeps the step at
                                // 67.
                                if (bReadBoundary[1] == 0x17)
                                {
                                    // The whole 1086-byte frame is passed on, with
                                    // fs1.pfProtectZone1 as the target. Step 68 passes
                                    // fs1.pfProtectZone2, and each later pair passes the fs object
                                    // with its group's number.
                                    this.serialPortGetProtectBoundary(bReadBoundary, fs1.pfProtectZone1);
                                    // Step 68 is set before the zone 2 request goes out, so the
                                    // reply is checked against tag 0x18 in case 68.
                                    this.iProgressValue = 68;
                                    this.strContent = "读取区域组一防护区2边界";
                                    this.serialPortUploadProtectZone(1, 2);
                                }
                                else
                                {
                                    // The retry asks again for group 1, zone 1. fs1.pfProtectZone1
                                    // is not touched until a frame tagged 0x17 passes
                                    // CheckDataLong.
                                    this.serialPortUploadProtectZone(1, 1);
                                }
                                break;

                            // Step 68 finishes group 1 and then picks the next enabled group, or
                            // ends the read.
                            case 68:
                                // Byte 1 must be 0x18 for group 1 zone 2.
                                if (bReadBoundary[1] == 0x18)
                                {
                                    // fs1.pfProtectZone2 is filled from the frame before the
                                    // search for the next group, so a failure later in this case
                                    // still leaves group 1 fully read.
                                    this.serialPortGetProtectBoundary(bReadBoundary, fs1.pfProtectZone2);
                                    // The search for the next group starts at caseset[1], because
                                    // group 1 has just been read. Earlier entries are never
                                    // checked again. If only caseset[0] and caseset[4] are
                                    // enabled, indexes 1 to 3 fail and step 75 reads group 5 next.
                                    if (!this.psUpdate.caseset[1].bEnabled)
                                    {
                                        if (!this.psUpdate.caseset[2].bEnabled)
                                        {
                                            if (!this.psUpdate.caseset[3].bEnabled)
                                            {
                                                if (!this.psUpdate.caseset[4].bEnabled)
                                                {
                                                    if (!this.psUpdate.caseset[5].bEnabled)
                                                    {
                                                        if (!this.psUpdate.caseset[6].bEnabled)
                                                        {
                                                            if (!this.psUpdate.caseset[7].bEnabled)
                                                            {
                                                                if (!this.psUpdate.caseset[8].bEnabled)
                                                                {
                                                                    if (!this.psUpdate.caseset[9].bEnabled)
                                                                    {
                                                                        if (!this.psUpdate.caseset[10].bEnabled)
                                                                        {
                                                                            if (!this.psUpdate.caseset[11].bEnabled)
                                                                            {
                                                                                if (!this.psUpdate.caseset[12].bEnabled)
                                                                                {
                                                                                    if (!this.psUpdate.caseset[13].bEnabled)
                                                                                    {
                                                                                        if (!this.psUpdate.caseset[14].bEnabled)
                                                                                        {
                                                                                            if (!this.psUpdate.caseset[15].bEnabled)
                                                                                            {
                                                                                                // This completion follows a boundary reply.
                                                                                                // strContent, strTranslateResult, the final progress
                                                                                                // value, bDone, a 500 ms sleep and mode 2 are
                                                                                                // applied in that order. Unlike the all-disabled
                                                                                                // completion in step 66, no InitTools call follows.
                                                                                                strContent = "读取配置完成！";
                                                                                                strTranslateResult = "读取配置完成！";

                                                                                                this.iProgressValue = 98;

                                                                                                this.bDone = true;
                                                                                                // The sleep again holds this handler's thread for
                                                                                                // 500 ms while bDone is already true and the mode
                                                                                                // has not yet changed.
                                                                                                Thread.Sleep(500);

                                                                                                iCommunictionMode = 2;
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                // Group 16 is the next enabled group after group 1,
                                                                                                // so every group in between is skipped and step 97
                                                                                                // follows.
                                                                                                this.iProgressValue = 97;
                                                                                                this.strContent = "读取区域组十六防护区1边界";
                                                                                                this.serialPortUploadProtectZone(16, 1);
                                                                                            }
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            this.iProgressValue = 95;
                                                                                            this.strContent = "读取区域组十五防护区1边界";
                                                                                            this.serialPortUploadProtectZone(15, 1);
                                                                                        }
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        this.iProgressValue = 93;
                                                                                        this.strContent = "读取区域组十四防护区1边界";
                                                                                        this.serialPortUploadProtectZone(14, 1);
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    this.iProgressValue = 91;
                                                                                    this.strContent = "读取区域组十三防护区1边界";
                                                                                    this.serialPortUploadProtectZone(13, 1);
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                this.iProgressValue = 89;
                                                                                this.strContent = "读取区域组十二防护区1边界";
                                                                                this.serialPortUploadProtectZone(12, 1);
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            this.iProgressValue = 87;
                                                                            this.strContent = "读取区域组十一防护区1边界";
                                                                            this.serialPortUploadProtectZone(11, 1);
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        this.iProgressValue = 85;
                                                                        this.strContent = "读取区域组十防护区1边界";
                                                                        this.serialPortUploadProtectZone(10, 1);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    this.iProgressValue = 83;
                                                                    this.strContent = "读取区域组九防护区1边界";
                                                                    this.serialPortUploadProtectZone(9, 1);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                this.iProgressValue = 81;
                                                                this.strContent = "读取区域组八防护区1边界";
                                                                this.serialPortUploadProtectZone(8, 1);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            this.iProgressValue = 79;
                                                            this.strContent = "读取区域组七防护区1边界";
                                                            this.serialPortUploadProtectZone(7, 1);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        this.iProgressValue = 77;
                                                        this.strContent = "读取区域组六防护区1边界";
                                                        this.serialPortUploadProtectZone(6, 1);
                                                    }
                                                }
                                                else
                                                {
                                                    this.iProgressValue = 75;
                                                    this.strContent = "读取区域组五防护区1边界";
                                                    this.serialPortUploadProtectZone(5, 1);
                                                }
                                            }
                                            else
                                            {
                                                this.iProgressValue = 73;
                                                this.strContent = "读取区域组四防护区1边界";
                                                this.serialPortUploadProtectZone(4, 1);
                                            }
                                        }
                                        else
                                        {
                                            this.iProgressValue = 71;
                                            this.strContent = "读取区域组三防护区1边界";
                                            this.serialPortUploadProtectZone(3, 1);
                                        }
                                    }
                                    else
                                    {
                                        // caseset[1] is enabled, so group 2 follows straight away
                                        // at step 65 + 2 × 2 = 69.
                                        this.iProgressValue = 69;
                                        this.strContent = "读取区域组二防护区1边界";
                                        this.serialPortUploadProtectZone(2, 1);
                                    }
                                }
                                else
                                {
                                    // A frame with any tag other than 0x18 asks for group 1 zone 2
                                    // again. The step stays at 68.
                                    this.serialPortUploadProtectZone(1, 2);
                                }
                                break;

                            // Steps 69 and 70 read group 2, filling fs2.pfProtectZone1 and
                            // fs2.pfProtectZone2.
                            case 69:
                                // Byte 1 must be 0x27 for group 2 zone 1.
                                if (bReadBoundary[1] == 0x27)
                                {
                                    this.serialPortGetProtectBoundary(bReadBoundary, fs2.pfProtectZone1);
                                    // 0x46 is 70, the zone 2 step for group 2 (66 + 2 × 2), here
                                    // written in hex.
                                    this.iProgressValue = 0x46;
                                    this.strContent = "读取区域组二防护区2边界";
                                    this.serialPortUploadProtectZone(2, 2);
                                }
                                else
                                {
                                    // Any other tag repeats the group 2 zone 1 request at step 69.
                                    this.serialPortUploadProtectZone(2, 1);
                                }
                                break;

                            // Step 70 finishes group 2 and looks for the next enabled group from
                            // caseset[2] on.
                            case 70:
                                // 40 in decimal is 0x28, the group 2 zone 2 tag.
                                if (bReadBoundary[1] == 40)
                                {
                                    this.serialPortGetProtectBoundary(bReadBoundary, fs2.pfProtectZone2);
                                    // The search starts at caseset[2], group 3. Groups 1 and 2 are
                                    // already done and are not checked.
                                    if (!this.psUpdate.caseset[2].bEnabled)
                                    {
                                        if (!this.psUpdate.caseset[3].bEnabled)
                                        {
                                            if (!this.psUpdate.caseset[4].bEnabled)
                                            {
                                                if (!this.psUpdate.caseset[5].bEnabled)
                                                {
                                                    if (!this.psUpdate.caseset[6].bEnabled)
                                                    {
                                                        if (!this.psUpdate.caseset[7].bEnabled)
                                                        {
                                                            if (!this.psUpdate.caseset[8].bEnabled)
                                                            {
                                                                if (!this.psUpdate.caseset[9].bEnabled)
                                                                {
                                                                    if (!this.psUpdate.caseset[10].bEnabled)
                                                                    {
                                                                        if (!this.psUpdate.caseset[11].bEnabled)
                                                                        {
                                                                            if (!this.psUpdate.caseset[12].bEnabled)
                                                                            {
                                                                                if (!this.psUpdate.caseset[13].bEnabled)
                                                                                {
                                                                                    if (!this.psUpdate.caseset[14].bEnabled)
                                                                                    {
                                                                                        if (!this.psUpdate.caseset[15].bEnabled)
                                                                                        {
                                                                                            // The read ends after group 2 because caseset[2] to
                                                                                            // caseset[15] are all disabled.
                                                                                            strContent = "读取配置完成！";
                                                                                            strTranslateResult = "读取配置完成！";

                                                                                            this.iProgressValue = 98;

                                                                                            this.bDone = true;
                                                                                            Thread.Sleep(500);

                                                                                            iCommunictionMode = 2;
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            this.iProgressValue = 97;
                                                                                            this.strContent = "读取区域组十六防护区1边界";
                                                                                            this.serialPortUploadProtectZone(16, 1);
                                                                                        }
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        this.iProgressValue = 95;
                                                                                        this.strContent = "读取区域组十五防护区1边界";
                                                                                        this.serialPortUploadProtectZone(15, 1);
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    this.iProgressValue = 93;
                                                                                    this.strContent = "读取区域组十四防护区1边界";
                                                                                    this.serialPortUploadProtectZone(14, 1);
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                this.iProgressValue = 91;
                                                                                this.strContent = "读取区域组十三防护区1边界";
                                                                                this.serialPortUploadProtectZone(13, 1);
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            this.iProgressValue = 89;
                                                                            this.strContent = "读取区域组十二防护区1边界";
                                                                            this.serialPortUploadProtectZone(12, 1);
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        this.iProgressValue = 87;
                                                                        this.strContent = "读取区域组十一防护区1边界";
                                                                        this.serialPortUploadProtectZone(11, 1);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    this.iProgressValue = 85;
                                                                    this.strContent = "读取区域组十防护区1边界";
                                                                    this.serialPortUploadProtectZone(10, 1);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                this.iProgressValue = 83;
                                                                this.strContent = "读取区域组九防护区1边界";
                                                                this.serialPortUploadProtectZone(9, 1);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            this.iProgressValue = 81;
                                                            this.strContent = "读取区域组八防护区1边界";
                                                            this.serialPortUploadProtectZone(8, 1);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        this.iProgressValue = 79;
                                                        this.strContent = "读取区域组七防护区1边界";
                                                        this.serialPortUploadProtectZone(7, 1);
                                                    }
                                                }
                                                else
                                                {
                                                    this.iProgressValue = 77;
                                                    this.strContent = "读取区域组六防护区1边界";
                                                    this.serialPortUploadProtectZone(6, 1);
                                                }
                                            }
                                            else
                                            {
                                                this.iProgressValue = 75;
                                                this.strContent = "读取区域组五防护区1边界";
                                                this.serialPortUploadProtectZone(5, 1);
                                            }
                                        }
                                        else
                                        {
                                            this.iProgressValue = 73;
                                            this.strContent = "读取区域组四防护区1边界";
                                            this.serialPortUploadProtectZone(4, 1);
                                        }
                                    }
                                    else
                                    {
                                        this.iProgressValue = 71;
                                        this.strContent = "读取区域组三防护区1边界";
                                        this.serialPortUploadProtectZone(3, 1);
                                    }
                                }
                                else
                                {
                                    // A mismatched tag repeats the group 2 zone 2 request.
                                    this.serialPortUploadProtectZone(2, 2);
                                }
                                break;

                            // Steps 71 and 72 read group 3 into fs3.
                            case 71:
                                // Byte 1 must be 0x37 for group 3 zone 1.
                                if (bReadBoundary[1] == 0x37)
                                {
                                    this.serialPortGetProtectBoundary(bReadBoundary, fs3.pfProtectZone1);
                                    // 0x48 is 72, the zone 2 step for group 3 (66 + 2 × 3).
                                    this.iProgressValue = 0x48;
                                    this.strContent = "读取区域组三防护区2边界";
                                    this.serialPortUploadProtectZone(3, 2);
                                }
                                else
                                {
                                    this.serialPortUploadProtectZone(3, 1);
                                }
                                break;

                            // Step 72 finishes group 3 and searches onward from caseset[3].
                            case 72:
                                // Byte 1 must be 0x38 for group 3 zone 2.
                                if (bReadBoundary[1] == 0x38)
                                {
                                    this.serialPortGetProtectBoundary(bReadBoundary, fs3.pfProtectZone2);
                                    // The search starts at caseset[3], group 4. Each later zone 2
                                    // case starts one entry further along, so the nesting gets one
                                    // level shallower per group.
                                    if (!this.psUpdate.caseset[3].bEnabled)
                                    {
                                        if (!this.psUpdate.caseset[4].bEnabled)
                                        {
                                            if (!this.psUpdate.caseset[5].bEnabled)
                                            {
                                                if (!this.psUpdate.caseset[6].bEnabled)
                                                {
                                                    if (!this.psUpdate.caseset[7].bEnabled)
                                                    {
                                                        if (!this.psUpdate.caseset[8].bEnabled)
                                                        {
                                                            if (!this.psUpdate.caseset[9].bEnabled)
                                                            {
                                                                if (!this.psUpdate.caseset[10].bEnabled)
                                                                {
                                                                    if (!this.psUpdate.caseset[11].bEnabled)
                                                                    {
                                                                        if (!this.psUpdate.caseset[12].bEnabled)
                                                                        {
                                                                            if (!this.psUpdate.caseset[13].bEnabled)
                                                                            {
                                                                                if (!this.psUpdate.caseset[14].bEnabled)
                                                                                {
                                                                                    if (!this.psUpdate.caseset[15].bEnabled)
                                                                                    {
                                                                                        strContent = "读取配置完成！";
                                                                                        strTranslateResult = "读取配置完成！";

                                                                                        this.iProgressValue = 98;

                                                                                        this.bDone = true;
                                                                                        Thread.Sleep(500);

                                                                                        iCommunictionMode = 2;
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        this.iProgressValue = 97;
                                                                                        this.strContent = "读取区域组十六防护区1边界";
                                                                                        this.serialPortUploadProtectZone(16, 1);
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    this.iProgressValue = 95;
                                                                                    this.strContent = "读取区域组十五防护区1边界";
                                                                                    this.serialPortUploadProtectZone(15, 1);
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                this.iProgressValue = 93;
                                                                                this.strContent = "读取区域组十四防护区1边界";
                                                                                this.serialPortUploadProtectZone(14, 1);
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            this.iProgressValue = 91;
                                                                            this.strContent = "读取区域组十三防护区1边界";
                                                                            this.serialPortUploadProtectZone(13, 1);
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        this.iProgressValue = 89;
                                                                        this.strContent = "读取区域组十二防护区1边界";
                                                                        this.serialPortUploadProtectZone(12, 1);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    this.iProgressValue = 87;
                                                                    this.strContent = "读取区域组十一防护区1边界";
                                                                    this.serialPortUploadProtectZone(11, 1);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                this.iProgressValue = 85;
                                                                this.strContent = "读取区域组十防护区1边界";
                                                                this.serialPortUploadProtectZone(10, 1);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            this.iProgressValue = 83;
                                                            this.strContent = "读取区域组九防护区1边界";
                                                            this.serialPortUploadProtectZone(9, 1);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        this.iProgressValue = 81;
                                                        this.strContent = "读取区域组八防护区1边界";
                                                        this.serialPortUploadProtectZone(8, 1);
                                                    }
                                                }
                                                else
                                                {
                                                    this.iProgressValue = 79;
                                                    this.strContent = "读取区域组七防护区1边界";
                                                    this.serialPortUploadProtectZone(7, 1);
                                                }
                                            }
                                            else
                                            {
                                                this.iProgressValue = 77;
                                                this.strContent = "读取区域组六防护区1边界";
                                                this.serialPortUploadProtectZone(6, 1);
                                            }
                                        }
                                        else
                                        {
                                            this.iProgressValue = 75;
                                            this.strContent = "读取区域组五防护区1边界";
                                            this.serialPortUploadProtectZone(5, 1);
                                        }
                                    }
                                    else
                                    {
                                        this.iProgressValue = 73;
                                        this.strContent = "读取区域组四防护区1边界";
                                        this.serialPortUploadProtectZone(4, 1);
                                    }
                                }
                                else
                                {
                                    // A mismatched tag repeats the group 3 zone 2 request.
                                    this.serialPortUploadProtectZone(3, 2);
                                }
                                break;

                            // Steps 73 and 74 read group 4 into fs4.
                            case 73:
                                // Byte 1 must be 0x47 for group 4 zone 1.
                                if (bReadBoundary[1] == 0x47)
                                {
                                    this.serialPortGetProtectBoundary(bReadBoundary, fs4.pfProtectZone1);
                                    // 0x4a is 74, the zone 2 step for group 4 (66 + 2 × 4).
                                    this.iProgressValue = 0x4a;
                                    this.strContent = "读取区域组四防护区2边界";
                                    this.serialPortUploadProtectZone(4, 2);
                                }
                                else
                                {
                                    this.serialPortUploadProtectZone(4, 1);
                                }
                                break;

                            // Step 74 finishes group 4 and searches onward from caseset[4].
                            case 74:
                                // This 0x48 is compared with the frame's byte 1, the tag, so it is
                                // unrelated to the step value 0x48 set in case 71.
                                if (bReadBoundary[1] == 0x48)
                                {
                                    this.serialPortGetProtectBoundary(bReadBoundary, fs4.pfProtectZone2);
                                    // The search starts at caseset[4], group 5.
                                    if (!this.psUpdate.caseset[4].bEnabled)
                                    {
                                        if (!this.psUpdate.caseset[5].bEnabled)
                                        {
                                            if (!this.psUpdate.caseset[6].bEnabled)
                                            {
                                                if (!this.psUpdate.caseset[7].bEnabled)
                                                {
                                                    if (!this.psUpdate.caseset[8].bEnabled)
                                                    {
                                                        if (!this.psUpdate.caseset[9].bEnabled)
                                                        {
                                                            if (!this.psUpdate.caseset[10].bEnabled)
                                                            {
                                                                if (!this.psUpdate.caseset[11].bEnabled)
                                                                {
                                                                    if (!this.psUpdate.caseset[12].bEnabled)
                                                                    {
                                                                        if (!this.psUpdate.caseset[13].bEnabled)
                                                                        {
                                                                            if (!this.psUpdate.caseset[14].bEnabled)
                                                                            {
                                                                                if (!this.psUpdate.caseset[15].bEnabled)
                                                                                {
                                                                                    strContent = "读取配置完成！";
                                                                                    strTranslateResult = "读取配置完成！";

                                                                                    this.iProgressValue = 98;

                                                                                    this.bDone = true;

                                                                                    Thread.Sleep(500);

                                                                                    iCommunictionMode = 2;
                                                                                }
                                                                                else
                                                                                {
                                                                                    this.iProgressValue = 97;
                                                                                    this.strContent = "读取区域组十六防护区1边界";
                                                                                    this.serialPortUploadProtectZone(16, 1);
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                this.iProgressValue = 95;
                                                                                this.strContent = "读取区域组十五防护区1边界";
                                                                                this.serialPortUploadProtectZone(15, 1);
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            this.iProgressValue = 93;
                                                                            this.strContent = "读取区域组十四防护区1边界";
                                                                            this.serialPortUploadProtectZone(14, 1);
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        this.iProgressValue = 91;
                                                                        this.strContent = "读取区域组十三防护区1边界";
                                                                        this.serialPortUploadProtectZone(13, 1);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    this.iProgressValue = 89;
                                                                    this.strContent = "读取区域组十二防护区1边界";
                                                                    this.serialPortUploadProtectZone(12, 1);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                this.iProgressValue = 87;
                                                                this.strContent = "读取区域组十一防护区1边界";
                                                                this.serialPortUploadProtectZone(11, 1);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            this.iProgressValue = 85;
                                                            this.strContent = "读取区域组十防护区1边界";
                                                            this.serialPortUploadProtectZone(10, 1);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        this.iProgressValue = 83;
                                                        this.strContent = "读取区域组九防护区1边界";
                                                        this.serialPortUploadProtectZone(9, 1);
                                                    }
                                                }
                                                else
                                                {
                                                    this.iProgressValue = 81;
                                                    this.strContent = "读取区域组八防护区1边界";
                                                    this.serialPortUploadProtectZone(8, 1);
                                                }
                                            }
                                            else
                                            {
                                                this.iProgressValue = 79;
                                                this.strContent = "读取区域组七防护区1边界";
                                                this.serialPortUploadProtectZone(7, 1);
                                            }
                                        }
                                        else
                                        {
                                            this.iProgressValue = 77;
                                            this.strContent = "读取区域组六防护区1边界";
                                            this.serialPortUploadProtectZone(6, 1);
                                        }
                                    }
                                    else
                                    {
                                        this.iProgressValue = 75;
                                        this.strContent = "读取区域组五防护区1边界";
                                        this.serialPortUploadProtectZone(5, 1);
                                    }
                                }
                                else
                                {
                                    this.serialPortUploadProtectZone(4, 2);
                                }
                                break;

                            // Steps 75 and 76 read group 5 into fs5.
                            case 75:
                                // Byte 1 must be 0x57 for group 5 zone 1.
                                if (bReadBoundary[1] == 0x57)
                                {
                                    this.serialPortGetProtectBoundary(bReadBoundary, fs5.pfProtectZone1);
                                    // 0x4c is 76, the zone 2 step for group 5 (66 + 2 × 5).
                                    this.iProgressValue = 0x4c;
                                    this.strContent = "读取区域组五防护区2边界";
                                    this.serialPortUploadProtectZone(5, 2);
                                }
                                else
                                {
                                    this.serialPortUploadProtectZone(5, 1);
                                }
                                break;

                            // Step 76 finishes group 5 and searches onward from caseset[5].
                            case 76:
                                // Byte 1 must be 0x58 for group 5 zone 2.
                                if (bReadBoundary[1] == 0x58)
                                {
                                    this.serialPortGetProtectBoundary(bReadBoundary, fs5.pfProtectZone2);
                                    // The search starts at caseset[5], group 6. If all of
                                    // caseset[5] to caseset[15] are disabled, the read ends here.
                                    if (!this.psUpdate.caseset[5].bEnabled)
                                    {
                                        if (!this.psUpdate.caseset[6].bEnabled)
                                        {
                                            if (!this.psUpdate.caseset[7].bEnabled)
                                            {
                                                if (!this.psUpdate.caseset[8].bEnabled)
                                                {
                                                    if (!this.psUpdate.caseset[9].bEnabled)
                                                    {
                                                        if (!this.psUpdate.caseset[10].bEnabled)
                                                        {
                                                            if (!this.psUpdate.caseset[11].bEnabled)
                                                            {
                                                                if (!this.psUpdate.caseset[12].bEnabled)
                                                                {
                                                                    if (!this.psUpdate.caseset[13].bEnabled)
                                                                    {
                                                                        if (!this.psUpdate.caseset[14].bEnabled)
                                                                        {
                                                                            if (!this.psUpdate.caseset[15].bEnabled)
                                                                            {
                                                                                strContent = "读取配置完成！";
                                                                                strTranslateResult = "读取配置完成！";

                                                                                this.iProgressValue = 98;

                                                                                this.bDone = true;

                                                                                Thread.Sleep(500);

                                                                                iCommunictionMode = 2;
                                                                            }
                                                                            else
                                                                            {
                                                                                this.iProgressValue = 97;
                                                                                this.strContent = "读取区域组十六防护区1边界";
                                                                                this.serialPortUploadProtectZone(16, 1);
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            this.iProgressValue = 95;
                                                                            this.strContent = "读取区域组十五防护区1边界";
                                                                            this.serialPortUploadProtectZone(15, 1);
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        this.iProgressValue = 93;
                                                                        this.strContent = "读取区域组十四防护区1边界";
                                                                        this.serialPortUploadProtectZone(14, 1);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    this.iProgressValue = 91;
                                                                    this.strContent = "读取区域组十三防护区1边界";
                                                                    this.serialPortUploadProtectZone(13, 1);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                this.iProgressValue = 89;
                                                                this.strContent = "读取区域组十二防护区1边界";
                                                                this.serialPortUploadProtectZone(12, 1);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            this.iProgressValue = 87;
                                                            this.strContent = "读取区域组十一防护区1边界";
                                                            this.serialPortUploadProtectZone(11, 1);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        this.iProgressValue = 85;
                                                        this.strContent = "读取区域组十防护区1边界";
                                                        this.serialPortUploadProtectZone(10, 1);
                                                    }
                                                }
                                                else
                                                {
                                                    this.iProgressValue = 83;
                                                    this.strContent = "读取区域组九防护区1边界";
                                                    this.serialPortUploadProtectZone(9, 1);
                                                }
                                            }
                                            else
                                            {
                                                this.iProgressValue = 81;
                                                this.strContent = "读取区域组八防护区1边界";
                                                this.serialPortUploadProtectZone(8, 1);
                                            }
                                        }
                                        else
                                        {
                                            this.iProgressValue = 79;
                                            this.strContent = "读取区域组七防护区1边界";
                                            this.serialPortUploadProtectZone(7, 1);
                                        }
                                    }
                                    else
                                    {
                                        this.iProgressValue = 77;
                                        this.strContent = "读取区域组六防护区1边界";
                                        this.serialPortUploadProtectZone(6, 1);
                                    }
                                }
                                else
                                {
                                    this.serialPortUploadProtectZone(5, 2);
                                }
                                break;

                            // Steps 77 and 78 read group 6 into fs6.
                            case 77:
                                // Byte 1 must be 0x67 for group 6 zone 1.
                                if (bReadBoundary[1] == 0x67)
                                {
                                    this.serialPortGetProtectBoundary(bReadBoundary, fs6.pfProtectZone1);
                                    // 0x4e is 78, the zone 2 step for group 6 (66 + 2 × 6).
                                    this.iProgressValue = 0x4e;
                                    this.strContent = "读取区域组六防护区2边界";
                                    this.serialPortUploadProtectZone(6, 2);
                                }
                                else
                                {
                                    this.serialPortUploadProtectZone(6, 1);
                                }
                                break;

                            // Step 78 finishes group 6 and searches onward from caseset[6].
                            case 78:
                                // Byte 1 must be 0x68 for group 6 zone 2.
                                if (bReadBoundary[1] == 0x68)
                                {
                                    this.serialPortGetProtectBoundary(bReadBoundary, fs6.pfProtectZone2);
                                    // The search starts at caseset[6], group 7.
                                    if (!this.psUpdate.caseset[6].bEnabled)
                                    {
                                        if (!this.psUpdate.caseset[7].bEnabled)
                                        {
                                            if (!this.psUpdate.caseset[8].bEnabled)
                                            {
                                                if (!this.psUpdate.caseset[9].bEnabled)
                                                {
                                                    if (!this.psUpdate.caseset[10].bEnabled)
                                                    {
                                                        if (!this.psUpdate.caseset[11].bEnabled)
                                                        {
                                                            if (!this.psUpdate.caseset[12].bEnabled)
                                                            {
                                                                if (!this.psUpdate.caseset[13].bEnabled)
                                                                {
                                                                    if (!this.psUpdate.caseset[14].bEnabled)
                                                                    {
                                                                        if (!this.psUpdate.caseset[15].bEnabled)
                                                                        {
                                                                            strContent = "读取配置完成！";
                                                                            strTranslateResult = "读取配置完成！";

                                                                            this.iProgressValue = 98;

                                                                            this.bDone = true;

                                                                            Thread.Sleep(500);

                                                                            iCommunictionMode = 2;
                                                                        }
                                                                        else
                                                                        {
                                                                            this.iProgressValue = 97;
                                                                            this.strContent = "读取区域组十六防护区1边界";
                                                                            this.serialPortUploadProtectZone(16, 1);
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        this.iProgressValue = 95;
                                                                        this.strContent = "读取区域组十五防护区1边界";
                                                                        this.serialPortUploadProtectZone(15, 1);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    this.iProgressValue = 93;
                                                                    this.strContent = "读取区域组十四防护区1边界";
                                                                    this.serialPortUploadProtectZone(14, 1);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                this.iProgressValue = 91;
                                                                this.strContent = "读取区域组十三防护区1边界";
                                                                this.serialPortUploadProtectZone(13, 1);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            this.iProgressValue = 89;
                                                            this.strContent = "读取区域组十二防护区1边界";
                                                            this.serialPortUploadProtectZone(12, 1);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        this.iProgressValue = 87;
                                                        this.strContent = "读取区域组十一防护区1边界";
                                                        this.serialPortUploadProtectZone(11, 1);
                                                    }
                                                }
                                                else
                                                {
                                                    this.iProgressValue = 85;
                                                    this.strContent = "读取区域组十防护区1边界";
                                                    this.serialPortUploadProtectZone(10, 1);
                                                }
                                            }
                                            else
                                            {
                                                this.iProgressValue = 83;
                                                this.strContent = "读取区域组九防护区1边界";
                                                this.serialPortUploadProtectZone(9, 1);
                                            }
                                        }
                                        else
                                        {
                                            this.iProgressValue = 81;
                                            this.strContent = "读取区域组八防护区1边界";
                                            this.serialPortUploadProtectZone(8, 1);
                                        }
                                    }
                                    else
                                    {
                                        this.iProgressValue = 79;
                                        this.strContent = "读取区域组七防护区1边界";
                                        this.serialPortUploadProtectZone(7, 1);
                                    }
                                }
                                else
                                {
                                    this.serialPortUploadProtectZone(6, 2);
                                }
                                break;

                            // Steps 79 and 80 read group 7 into fs7.
                            case 79:
                                // Group 7 zone 1 accepts only tag 0x76. Any other tag repeats
                                // serialPortUploadProtectZone(7, 1).
                                if (bReadBoundary[1] == 0x76)
                                {
                                    this.serialPortGetProtectBoundary(bReadBoundary, fs7.pfProtectZone1);
                                    // 80 is 66 + 2 × 7, the zone 2 step for group 7, written in
                                    // decimal from here on.
                                    this.iProgressValue = 80;
                                    this.strContent = "读取区域组七防护区2边界";
                                    this.serialPortUploadProtectZone(7, 2);
                                }
                                else
                                {
                                    this.serialPortUploadProtectZone(7, 1);
                                }
                                break;

                            // Step 80 finishes group 7 and searches onward from caseset[7].
                            case 80:
                                // Group 7 zone 2 accepts only tag 0x78. Any other tag sends
                                // serialPortUploadProtectZone(7, 2) again with the step left at
                                // 80.
                                if (bReadBoundary[1] == 0x78)
                                {
                                    this.serialPortGetProtectBoundary(bReadBoundary, fs7.pfProtectZone2);
                                    // The search starts at caseset[7], group 8.
                                    if (!this.psUpdate.caseset[7].bEnabled)
                                    {
                                        if (!this.psUpdate.caseset[8].bEnabled)
                                        {
                                            if (!this.psUpdate.caseset[9].bEnabled)
                                            {
                                                if (!this.psUpdate.caseset[10].bEnabled)
                                                {
                                                    if (!this.psUpdate.caseset[11].bEnabled)
                                                    {
                                                        if (!this.psUpdate.caseset[12].bEnabled)
                                                        {
                                                            if (!this.psUpdate.caseset[13].bEnabled)
                                                            {
                                                                if (!this.psUpdate.caseset[14].bEnabled)
                                                                {
                                                                    if (!this.psUpdate.caseset[15].bEnabled)
                                                                    {
                                                                        strContent = "读取配置完成！";
                                                                        strTranslateResult = "读取配置完成！";

                                                                        this.iProgressValue = 98;

                                                                        this.bDone = true;

                                                                        Thread.Sleep(500);

                                                                        iCommunictionMode = 2;
                                                                    }
                                                                    else
                                                                    {
                                                                        this.iProgressValue = 97;
                                                                        this.strContent = "读取区域组十六防护区1边界";
                                                                        this.serialPortUploadProtectZone(16, 1);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    this.iProgressValue = 95;
                                                                    this.strContent = "读取区域组十五防护区1边界";
                                                                    this.serialPortUploadProtectZone(15, 1);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                this.iProgressValue = 93;
                                                                this.strContent = "读取区域组十四防护区1边界";
                                                                this.serialPortUploadProtectZone(14, 1);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            this.iProgressValue = 91;
                                                            this.strContent = "读取区域组十三防护区1边界";
                                                            this.serialPortUploadProtectZone(13, 1);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        this.iProgressValue = 89;
                                                        this.strContent = "读取区域组十二防护区1边界";
                                                        this.serialPortUploadProtectZone(12, 1);
                                                    }
                                                }
                                                else
                                                {
                                                    this.iProgressValue = 87;
                                                    this.strContent = "读取区域组十一防护区1边界";
                                                    this.serialPortUploadProtectZone(11, 1);
                                                }
                                            }
                                            else
                                            {
                                                this.iProgressValue = 85;
                                                this.strContent = "读取区域组十防护区1边界";
                                                this.serialPortUploadProtectZone(10, 1);
                                            }
                                        }
                                        else
                                        {
                                            this.iProgressValue = 83;
                                            this.strContent = "读取区域组九防护区1边界";
                                            this.serialPortUploadProtectZone(9, 1);
                                        }
                                    }
                                    else
                                    {
                                        this.iProgressValue = 81;
                                        this.strContent = "读取区域组八防护区1边界";
                                        this.serialPortUploadProtectZone(8, 1);
                                    }
                                }
                                else
                                {
                                    this.serialPortUploadProtectZone(7, 2);
                                }
                                break;

                            // Steps 81 and 82 read group 8 into fs8.
                            case 81:
                                // Byte 1 must be 0x87 for group 8 zone 1.
                                if (bReadBoundary[1] == 0x87)
                                {
                                    this.serialPortGetProtectBoundary(bReadBoundary, fs8.pfProtectZone1);
                                    // 82 is the zone 2 step for group 8 (66 + 2 × 8).
                                    this.iProgressValue = 82;
                                    this.strContent = "读取区域组八防护区2边界";
                                    this.serialPortUploadProtectZone(8, 2);
                                }
                                else
                                {
                                    this.serialPortUploadProtectZone(8, 1);
                                }
                                break;

                            // Step 82 finishes group 8 and searches onward from caseset[8].
                            case 82:
                                // Byte 1 must be 0x88 for group 8 zone 2.
                                if (bReadBoundary[1] == 0x88)
                                {
                                    this.serialPortGetProtectBoundary(bReadBoundary, fs8.pfProtectZone2);
                                    // The search starts at caseset[8], group 9.
                                    if (!this.psUpdate.caseset[8].bEnabled)
                                    {
                                        if (!this.psUpdate.caseset[9].bEnabled)
                                        {
                                            if (!this.psUpdate.caseset[10].bEnabled)
                                            {
                                                if (!this.psUpdate.caseset[11].bEnabled)
                                                {
                                                    if (!this.psUpdate.caseset[12].bEnabled)
                                                    {
                                                        if (!this.psUpdate.caseset[13].bEnabled)
                                                        {
                                                            if (!this.psUpdate.caseset[14].bEnabled)
                                                            {
                                                                if (!this.psUpdate.caseset[15].bEnabled)
                                                                {
                                                                    strContent = "读取配置完成！";
                                                                    strTranslateResult = "读取配置完成！";

                                                                    this.iProgressValue = 98;

                                                                    this.bDone = true;
                                                                    Thread.Sleep(500);

                                                                    iCommunictionMode = 2;
                                                                }
                                                                else
                                                                {
                                                                    this.iProgressValue = 97;
                                                                    this.strContent = "读取区域组十六防护区1边界";
                                                                    this.serialPortUploadProtectZone(16, 1);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                this.iProgressValue = 95;
                                                                this.strContent = "读取区域组十五防护区1边界";
                                                                this.serialPortUploadProtectZone(15, 1);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            this.iProgressValue = 93;
                                                            this.strContent = "读取区域组十四防护区1边界";
                                                            this.serialPortUploadProtectZone(14, 1);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        this.iProgressValue = 91;
                                                        this.strContent = "读取区域组十三防护区1边界";
                                                        this.serialPortUploadProtectZone(13, 1);
                                                    }
                                                }
                                                else
                                                {
                                                    this.iProgressValue = 89;
                                                    this.strContent = "读取区域组十二防护区1边界";
                                                    this.serialPortUploadProtectZone(12, 1);
                                                }
                                            }
                                            else
                                            {
                                                this.iProgressValue = 87;
                                                this.strContent = "读取区域组十一防护区1边界";
                                                this.serialPortUploadProtectZone(11, 1);
                                            }
                                        }
                                        else
                                        {
                                            this.iProgressValue = 85;
                                            this.strContent = "读取区域组十防护区1边界";
                                            this.serialPortUploadProtectZone(10, 1);
                                        }
                                    }
                                    else
                                    {
                                        this.iProgressValue = 83;
                                        this.strContent = "读取区域组九防护区1边界";
                                        this.serialPortUploadProtectZone(9, 1);
                                    }
                                }
                                else
                                {
                                    this.serialPortUploadProtectZone(8, 2);
                                }
                                break;

                            // Steps 83 and 84 read group 9 into fs9.
                            case 83:
                                // Byte 1 must be 0x97 for group 9 zone 1.
                                if (bReadBoundary[1] == 0x97)
                                {
                                    this.serialPortGetProtectBoundary(bReadBoundary, fs9.pfProtectZone1);
                                    // 84 is the zone 2 step for group 9 (66 + 2 × 9).
                                    this.iProgressValue = 84;
                                    this.strContent = "读取区域组九防护区2边界";
                                    this.serialPortUploadProtectZone(9, 2);
                                }
                                else
                                {
                                    this.serialPortUploadProtectZone(9, 1);
                                }
                                break;

                            // Step 84 finishes group 9 and searches onward from caseset[9].
                            case 84:
                                // Byte 1 must be 0x98 for group 9 zone 2.
                                if (bReadBoundary[1] == 0x98)
                                {
                                    this.serialPortGetProtectBoundary(bReadBoundary, fs9.pfProtectZone2);
                                    // The search starts at caseset[9], group 10.
                                    if (!this.psUpdate.caseset[9].bEnabled)
                                    {
                                        if (!this.psUpdate.caseset[10].bEnabled)
                                        {
                                            if (!this.psUpdate.caseset[11].bEnabled)
                                            {
                                                if (!this.psUpdate.caseset[12].bEnabled)
                                                {
                                                    if (!this.psUpdate.caseset[13].bEnabled)
                                                    {
                                                        if (!this.psUpdate.caseset[14].bEnabled)
                                                        {
                                                            if (!this.psUpdate.caseset[15].bEnabled)
                                                            {
                                                                strContent = "读取配置完成！";
                                                                strTranslateResult = "读取配置完成！";

                                                                this.iProgressValue = 98;

                                                                this.bDone = true;

                                                                Thread.Sleep(500);

                                                                iCommunictionMode = 2;
                                                            }
                                                            else
                                                            {
                                                                this.iProgressValue = 97;
                                                                this.strContent = "读取区域组十六防护区1边界";
                                                                this.serialPortUploadProtectZone(16, 1);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            this.iProgressValue = 95;
                                                            this.strContent = "读取区域组十五防护区1边界";
                                                            this.serialPortUploadProtectZone(15, 1);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        this.iProgressValue = 93;
                                                        this.strContent = "读取区域组十四防护区1边界";
                                                        this.serialPortUploadProtectZone(14, 1);
                                                    }
                                                }
                                                else
                                                {
                                                    this.iProgressValue = 91;
                                                    this.strContent = "读取区域组十三防护区1边界";
                                                    this.serialPortUploadProtectZone(13, 1);
                                                }
                                            }
                                            else
                                            {
                                                this.iProgressValue = 89;
                                                this.strContent = "读取区域组十二防护区1边界";
                                                this.serialPortUploadProtectZone(12, 1);
                                            }
                                        }
                                        else
                                        {
                                            this.iProgressValue = 87;
                                            this.strContent = "读取区域组十一防护区1边界";
                                            this.serialPortUploadProtectZone(11, 1);
                                        }
                                    }
                                    else
                                    {
                                        this.iProgressValue = 85;
                                        this.strContent = "读取区域组十防护区1边界";
                                        this.serialPortUploadProtectZone(10, 1);
                                    }
                                }
                                else
                                {
                                    this.serialPortUploadProtectZone(9, 2);
                                }
                                break;

                            // Steps 85 and 86 read group 10 into fs10.
                            case 85:
                                // Group 10 zone 1 accepts only tag 0x93. Any other tag repeats
                                // serialPortUploadProtectZone(10, 1).
                                if (bReadBoundary[1] == 0x93)
                                {
                                    this.serialPortGetProtectBoundary(bReadBoundary, fs10.pfProtectZone1);
                                    // 86 is the zone 2 step for group 10 (66 + 2 × 10).
                                    this.iProgressValue = 86;
                                    this.strContent = "读取区域组十防护区2边界";
                                    this.serialPortUploadProtectZone(10, 2);
                                }
                                else
                                {
                                    this.serialPortUploadProtectZone(10, 1);
                                }
                                break;

                            // Step 86 finishes group 10 and searches onward from caseset[10].
                            case 86:
                                // Group 10 zone 2 accepts only tag 0x94.
                                if (bReadBoundary[1] == 0x94)
                                {
                                    this.serialPortGetProtectBoundary(bReadBoundary, fs10.pfProtectZone2);
                                    // The search starts at caseset[10], group 11.
                                    if (!this.psUpdate.caseset[10].bEnabled)
                                    {
                                        if (!this.psUpdate.caseset[11].bEnabled)
                                        {
                                            if (!this.psUpdate.caseset[12].bEnabled)
                                            {
                                                if (!this.psUpdate.caseset[13].bEnabled)
                                                {
                                                    if (!this.psUpdate.caseset[14].bEnabled)
                                                    {
                                                        if (!this.psUpdate.caseset[15].bEnabled)
                                                        {
                                                            strContent = "读取配置完成！";
                                                            strTranslateResult = "读取配置完成！";

                                                            this.iProgressValue = 98;

                                                            this.bDone = true;
                                                            Thread.Sleep(500);

                                                            iCommunictionMode = 2;
                                                        }
                                                        else
                                                        {
                                                            this.iProgressValue = 97;
                                                            this.strContent = "读取区域组十六防护区1边界";
                                                            this.serialPortUploadProtectZone(16, 1);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        this.iProgressValue = 95;
                                                        this.strContent = "读取区域组十五防护区1边界";
                                                        this.serialPortUploadProtectZone(15, 1);
                                                    }
                                                }
                                                else
                                                {
                                                    this.iProgressValue = 93;
                                                    this.strContent = "读取区域组十四防护区1边界";
                                                    this.serialPortUploadProtectZone(14, 1);
                                                }
                                            }
                                            else
                                            {
                                                this.iProgressValue = 91;
                                                this.strContent = "读取区域组十三防护区1边界";
                                                this.serialPortUploadProtectZone(13, 1);
                                            }
                                        }
                                        else
                                        {
                                            this.iProgressValue = 89;
                                            this.strContent = "读取区域组十二防护区1边界";
                                            this.serialPortUploadProtectZone(12, 1);
                                        }
                                    }
                                    else
                                    {
                                        this.iProgressValue = 87;
                                        this.strContent = "读取区域组十一防护区1边界";
                                        this.serialPortUploadProtectZone(11, 1);
                                    }
                                }
                                else
                                {
                                    this.serialPortUploadProtectZone(10, 2);
                                }
                                break;

                            // Steps 87 and 88 read group 11 into fs11.
                            case 87:
                                // Byte 1 must be 0xB7 for group 11 zone 1.
                                if (bReadBoundary[1] == 0xB7)
                                {
                                    this.serialPortGetProtectBoundary(bReadBoundary, fs11.pfProtectZone1);
                                    // 88 is the zone 2 step for group 11 (66 + 2 × 11).
                                    this.iProgressValue = 88;
                                    this.strContent = "读取区域组十一防护区2边界";
                                    this.serialPortUploadProtectZone(11, 2);
                                }
                                else
                                {
                                    this.serialPortUploadProtectZone(11, 1);
                                }
                                break;

                            // Step 88 finishes group 11 and searches onward from caseset[11].
                            case 88:
                                // Byte 1 must be 0xB8 for group 11 zone 2.
                                if (bReadBoundary[1] == 0xB8)
                                {
                                    this.serialPortGetProtectBoundary(bReadBoundary, fs11.pfProtectZone2);
                                    // The search starts at caseset[11], group 12.
                                    if (!this.psUpdate.caseset[11].bEnabled)
                                    {
                                        if (!this.psUpdate.caseset[12].bEnabled)
                                        {
                                            if (!this.psUpdate.caseset[13].bEnabled)
                                            {
                                                if (!this.psUpdate.caseset[14].bEnabled)
                                                {
                                                    if (!this.psUpdate.caseset[15].bEnabled)
                                                    {
                                                        strContent = "读取配置完成！";
                                                        strTranslateResult = "读取配置完成！";

                                                        this.iProgressValue = 98;

                                                        this.bDone = true;
                                                        Thread.Sleep(500);

                                                        iCommunictionMode = 2;
                                                    }
                                                    else
                                                    {
                                                        this.iProgressValue = 97;
                                                        this.strContent = "读取区域组十六防护区1边界";
                                                        this.serialPortUploadProtectZone(16, 1);
                                                    }
                                                }
                                                else
                                                {
                                                    this.iProgressValue = 95;
                                                    this.strContent = "读取区域组十五防护区1边界";
                                                    this.serialPortUploadProtectZone(15, 1);
                                                }
                                            }
                                            else
                                            {
                                                this.iProgressValue = 93;
                                                this.strContent = "读取区域组十四防护区1边界";
                                                this.serialPortUploadProtectZone(14, 1);
                                            }
                                        }
                                        else
                                        {
                                            this.iProgressValue = 91;
                                            this.strContent = "读取区域组十三防护区1边界";
                                            this.serialPortUploadProtectZone(13, 1);
                                        }
                                    }
                                    else
                                    {
                                        this.iProgressValue = 89;
                                        this.strContent = "读取区域组十二防护区1边界";
                                        this.serialPortUploadProtectZone(12, 1);
                                    }
                                }
                                else
                                {
                                    this.serialPortUploadProtectZone(11, 2);
                                }
                                break;

                            // Steps 89 and 90 read group 12 into fs12.
                            case 89:
                                // Byte 1 must be 0xC7 for group 12 zone 1.
                                if (bReadBoundary[1] == 0xC7)
                                {
                                    this.serialPortGetProtectBoundary(bReadBoundary, fs12.pfProtectZone1);
                                    // 90 is the zone 2 step for group 12 (66 + 2 × 12).
                                    this.iProgressValue = 90;
                                    this.strContent = "读取区域组十二防护区2边界";
                                    this.serialPortUploadProtectZone(12, 2);
                                }
                                else
                                {
                                    this.serialPortUploadProtectZone(12, 1);
                                }
                                break;

                            // Step 90 finishes group 12 and searches onward from caseset[12].
                            case 90:
                                // 200 in decimal is 0xC8, the group 12 zone 2 tag.
                                if (bReadBoundary[1] == 200)
                                {
                                    this.serialPortGetProtectBoundary(bReadBoundary, fs12.pfProtectZone2);
                                    // The search starts at caseset[12], group 13, so at most four
                                    // more groups can follow.
                                    if (!this.psUpdate.caseset[12].bEnabled)
                                    {
                                        if (!this.psUpdate.caseset[13].bEnabled)
                                        {
                                            if (!this.psUpdate.caseset[14].bEnabled)
                                            {
                                                if (!this.psUpdate.caseset[15].bEnabled)
                                                {
                                                    strContent = "读取配置完成！";
                                                    strTranslateResult = "读取配置完成！";

                                                    this.iProgressValue = 98;

                                                    this.bDone = true;
                                                    Thread.Sleep(500);

                                                    iCommunictionMode = 2;
                                                }
                                                else
                                                {
                                                    this.iProgressValue = 97;
                                                    this.strContent = "读取区域组十六防护区1边界";
                                                    this.serialPortUploadProtectZone(16, 1);
                                                }
                                            }
                                            else
                                            {
                                                this.iProgressValue = 95;
                                                this.strContent = "读取区域组十五防护区1边界";
                                                this.serialPortUploadProtectZone(15, 1);
                                            }
                                        }
                                        else
                                        {
                                            this.iProgressValue = 93;
                                            this.strContent = "读取区域组十四防护区1边界";
                                            this.serialPortUploadProtectZone(14, 1);
                                        }
                                    }
                                    else
                                    {
                                        this.iProgressValue = 91;
                                        this.strContent = "读取区域组十三防护区1边界";
                                        this.serialPortUploadProtectZone(13, 1);
                                    }
                                }
                                else
                                {
                                    this.serialPortUploadProtectZone(12, 2);
                                }
                                break;

                            // Steps 91 and 92 read group 13 into fs13.
                            case 91:
                                // Byte 1 must be 0xD7 for group 13 zone 1.
                                if (bReadBoundary[1] == 0xD7)
                                {
                                    this.serialPortGetProtectBoundary(bReadBoundary, fs13.pfProtectZone1);
                                    // 92 is the zone 2 step for group 13 (66 + 2 × 13).
                                    this.iProgressValue = 92;
                                    this.strContent = "读取区域组十三防护区2边界";
                                    this.serialPortUploadProtectZone(13, 2);
                                }
                                else
                                {
                                    this.serialPortUploadProtectZone(13, 1);
                                }
                                break;

                            // Step 92 finishes group 13 and searches onward from caseset[13].
                            case 92:
                                // Byte 1 must be 0xD8 for group 13 zone 2.
                                if (bReadBoundary[1] == 0xD8)
                                {
                                    this.serialPortGetProtectBoundary(bReadBoundary, fs13.pfProtectZone2);
                                    // The search starts at caseset[13], group 14. Only
                                    // caseset[13], caseset[14] and caseset[15] remain to be
                                    // checked.
                                    if (!this.psUpdate.caseset[13].bEnabled)
                                    {
                                        if (!this.psUpdate.caseset[14].bEnabled)
                                        {
                                            if (!this.psUpdate.caseset[15].bEnabled)
                                            {
                                                strContent = "读取配置完成！";
                                                strTranslateResult = "读取配置完成！";

                                                this.iProgressValue = 98;

                                                this.bDone = true;
                                                Thread.Sleep(500);

                                                iCommunictionMode = 2;
                                            }
                                            else
                                            {
                                                this.iProgressValue = 97;
                                                this.strContent = "读取区域组十六防护区1边界";
                                                this.serialPortUploadProtectZone(16, 1);
                                            }
                                        }
                                        else
                                        {
                                            this.iProgressValue = 95;
                                            this.strContent = "读取区域组十五防护区1边界";
                                            this.serialPortUploadProtectZone(15, 1);
                                        }
                                    }
                                    else
                                    {
                                        this.iProgressValue = 93;
                                        this.strContent = "读取区域组十四防护区1边界";
                                        this.serialPortUploadProtectZone(14, 1);
                                    }
                                }
                                else
                                {
                                    this.serialPortUploadProtectZone(13, 2);
                                }
                                break;

                            // Steps 93 and 94 read group 14 into fs14.
                            case 93:
                                // Byte 1 must be 0xE7 for group 14 zone 1.
                                if (bReadBoundary[1] == 0xE7)
                                {
                                    this.serialPortGetProtectBoundary(bReadBoundary, fs14.pfProtectZone1);
                                    // 94 is the zone 2 step for group 14 (66 + 2 × 14).
                                    this.iProgressValue = 94;
                                    this.strContent = "读取区域组十四防护区2边界";
                                    this.serialPortUploadProtectZone(14, 2);
                                }
                                else
                                {
                                    this.serialPortUploadProtectZone(14, 1);
                                }
                                break;

                            // Step 94 finishes group 14 and checks only the last two entries.
                            case 94:
                                // Byte 1 must be 0xE8 for group 14 zone 2.
                                if (bReadBoundary[1] == 0xE8)
                                {
                                    this.serialPortGetProtectBoundary(bReadBoundary, fs14.pfProtectZone2);
                                    // If caseset[14] is enabled, group 15 follows at step 95.
                                    // Otherwise caseset[15] decides between group 16 and the end
                                    // of the read.
                                    if (!this.psUpdate.caseset[14].bEnabled)
                                    {
                                        if (!this.psUpdate.caseset[15].bEnabled)
                                        {
                                            strContent = "读取配置完成！";
                                            strTranslateResult = "读取配置完成！";

                                            this.iProgressValue = 98;

                                            this.bDone = true;
                                            Thread.Sleep(500);

                                            iCommunictionMode = 2;
                                        }
                                        else
                                        {
                                            this.iProgressValue = 97;
                                            this.strContent = "读取区域组十六防护区1边界";
                                            this.serialPortUploadProtectZone(16, 1);
                                        }
                                    }
                                    else
                                    {
                                        this.iProgressValue = 95;
                                        this.strContent = "读取区域组十五防护区1边界";
                                        this.serialPortUploadProtectZone(15, 1);
                                    }
                                }
                                else
                                {
                                    this.serialPortUploadProtectZone(14, 2);
                                }
                                break;

                            // Steps 95 and 96 read group 15 into fs15.
                            case 95:
                                // Byte 1 must be 0xF7 for group 15 zone 1.
                                if (bReadBoundary[1] == 0xF7)
                                {
                                    this.serialPortGetProtectBoundary(bReadBoundary, fs15.pfProtectZone1);
                                    // 96 is the zone 2 step for group 15 (66 + 2 × 15).
                                    this.iProgressValue = 96;
                                    this.strContent = "读取区域组十五防护区2边界";
                                    this.serialPortUploadProtectZone(15, 2);
                                }
                                else
                                {
                                    this.serialPortUploadProtectZone(15, 1);
                                }
                                break;

                            // Step 96 finishes group 15 and checks only caseset[15].
                            case 96:
                                // Byte 1 must be 0xF8 for group 15 zone 2.
                                if (bReadBoundary[1] == 0xF8)
                                {
                                    this.serialPortGetProtectBoundary(bReadBoundary, fs15.pfProtectZone2);
                                    // caseset[15] alone decides whether group 16 is read at steps
                                    // 97 and 98 or whether the read ends here.
                                    if (!this.psUpdate.caseset[15].bEnabled)
                                    {
                                        strContent = "读取配置完成！";
                                        strTranslateResult = "读取配置完成！";

                                        this.iProgressValue = 98;

                                        this.bDone = true;
                                        Thread.Sleep(500);

                                        iCommunictionMode = 2;
                                    }
                                    else
                                    {
                                        this.iProgressValue = 97;
                                        this.strContent = "读取区域组十六防护区1边界";
                                        this.serialPortUploadProtectZone(16, 1);
                                    }
                                }
                                else
                                {
                                    this.serialPortUploadProtectZone(15, 2);
                                }
                                break;

                            // Step 97 reads group 16 zone 1 into fs16.pfProtectZone1.
                            case 97:
                                // Group 16 zone 1 accepts only tag 7 (0x07). Any other tag repeats
                                // serialPortUploadProtectZone(16, 1).
                                if (bReadBoundary[1] == 7)
                                {
                                    this.serialPortGetProtectBoundary(bReadBoundary, fs16.pfProtectZone1);
                                    // Step 98 is both the zone 2 step for group 16 and the value
                                    // every completion path writes. Here bDone stays false, so the
                                    // read is still running and the next boundary frame is taken
                                    // by case 98.
                                    this.iProgressValue = 98;
                                    this.strContent = "读取区域组十六防护区2边界";
                                    this.serialPortUploadProtectZone(16, 2);
                                }
                                else
                                {
                                    this.serialPortUploadProtectZone(16, 1);
                                }
                                break;

                            // Step 98 is the last boundary step. No next group can follow, so a
                            // match always ends the read.
                            case 98:
                                // Group 16 zone 2 accepts only tag 8 (0x08).
                                if (bReadBoundary[1] == 8)
                                {
                                    // fs16.pfProtectZone2 is filled before the completion fields
                                    // are set, so by the time bDone is true all requested
                                    // boundaries are in their targets.
                                    this.serialPortGetProtectBoundary(bReadBoundary, fs16.pfProtectZone2);
                                    // This completion differs from the others. It has no 500 ms
                                    // sleep and no InitTools call, and it leaves the step at 98.
                                    // bDone, strContent, strTranslateResult and iCommunictionMode
                                    // are set directly in that order.
                                    this.bDone = true;
                                    this.strContent = "读取配置完成";
                                    strTranslateResult = "读取配置完成！";
                                    iCommunictionMode = 2;
                                }
                                else
                                    this.serialPortUploadProtectZone(16, 2);
                                // A tag other than 8 took the else above and repeated the group 16
                                // zone 2 request. Either way the case ends here.
                                break;
                        }
                    }
                    else
                    {
                        // This is the resend path for a 1086-byte frame that fails CheckDataLong,
                        // including the zero-filled buffer left by a failed search. The step is
                        // not changed. Both buffers are cleared before the write, so the order of
                        // the two Discard calls does not affect what is sent.
                        serialPort1.DiscardInBuffer();
                        serialPort1.DiscardOutBuffer();
                        // 1086 bytes of bsnd are written again, as they stand. bsnd must hold at
                        // least 1086 bytes, otherwise Write throws and the catch below shows its
                        // message instead of sending anything.
                        serialPort1.Write(this.bsnd, 0, 1086);
                    }
                }
            }
            catch
            {
                // Any exception in parsing, storing or sending lands here. A message box is shown,
                // no request is resent, and the step keeps whatever value it had reached before
                // the throw. Fields set earlier in the same call stay as they are.
                MessageBox.Show("读取配置异常！");
            }
        }
        #endregion

    }
}
