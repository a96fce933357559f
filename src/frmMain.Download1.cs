/*
 * Handles each buffer of bytes read back from serialPort1 during a configuration download, as a
 * state machine keyed on the shared field iProgressValue. The method takes one 8-byte frame
 * starting at 0xAA out of the buffer and checks it with CheckData. It then either advances to the
 * next step and calls that step's method, or calls the current step's method again. Steps 0 to 18
 * cover transfer start, sample count, operating mode and sixteen region-group settings, steps 19
 * to 50 cover two zone boundaries for each enabled region group, and 51 and above wait for the
 * closing reply. Progress text goes to strContent, and the outcome goes to strTranslateResult,
 * iCommunictionMode and bDone.
 */
using System;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace LaserProtect
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Handles one received buffer. If several 0xAA bytes appear, only the first one with seven
        /// bytes after it is used, and the rest of the buffer is ignored for this call. A branch
        /// either moves iProgressValue forward and calls the next step's method, or leaves
        /// iProgressValue unchanged and calls again the method of the step it is waiting on. A
        /// wrong reply byte therefore leads to a repeat rather than an error. Only a thrown
        /// exception ends the download with a failure.
        /// </summary>
        private void serialPortDownload1(byte[] bDatasHaveRead)
        {
            // Everything runs inside this try, including the step methods and the serial port
            // writes. An exception raised anywhere on the way ends the download through the catch
            // at the bottom with the read-error result, and does not reach the caller.
            try
            {
                // i and j serve only as counters for the frame scan and the 8-byte copy.
                int i; int j;
                // bAnswer is a new zero-filled 8-byte array on every call. If the scan below finds
                // no 0xAA in range, it is passed to CheckData still holding zeros.
                byte[] bAnswer = new byte[8];
                // The bound Length - 7 keeps i + 7 inside the buffer, so the 8-byte copy never
                // reads past the end. Example: a 12-byte buffer lets i run from 0 to 4. An 0xAA at
                // index 4 copies bytes 4 to 11, while an 0xAA first seen at index 6 is not picked
                // up. A buffer shorter than 8 bytes skips the loop entirely, and a null buffer
                // throws here and goes to the catch.
                for (i = 0; i < bDatasHaveRead.Length - 7; i++)
                {
                    // 0xAA is taken as the first byte of a reply frame. Byte 0 of bAnswer is that
                    // marker, and byte 1 is the value every case below compares against.
                    if (bDatasHaveRead[i] == 0xAA)
                    {
                        for (j = 0; j < 8; j++)
                        {
                            bAnswer[j] = bDatasHaveRead[i + j];
                        }
                        // Leaving after the first match means a later frame in the same buffer is
                        // dropped for this call.
                        break;
                    }
                }

                // iProgressValue picks one of three phases. Below 19 are the 8-byte settings
                // exchanges, 19 to 50 are the zone boundary exchanges, and 51 or more is the final
                // reply that follows CommunicationClose.
                if (iProgressValue < 19)
                {
                    // A frame that fails CheckData never reaches the switch. The else at the end
                    // of this phase resends bsnd instead, and iProgressValue stays where it was.
                    if (CheckData(bAnswer))
                    {
                        // Each case waits for one fixed value in bAnswer[1]. A match sets the next
                        // iProgressValue, sets strContent and calls the next step's method. Any
                        // other value calls the current step's method again. A negative
                        // iProgressValue matches no case, so the call does nothing.
                        switch (iProgressValue)
                        {
                            // Step 0 pairs with TransferStart, because a wrong byte calls
                            // TransferStart again. The expected byte moves the download on to the
                            // sample count step.
                            case 0://1
                                if (bAnswer[1] == 85)
                                {
                                    // iProgressValue is changed before the next step's method is
                                    // called. The next reply handled by this method is therefore
                                    // matched against the new step, not the one just finished.
                                    iProgressValue = 1;
                                    strContent = "采样次数配置";
                                    // SampleFrequent is called both here, as the next step, and
                                    // from case 1's else branch as its repeat.
                                    SampleFrequent();
                                }
                                else TransferStart();
                                break;
                            // Step 1 waits on SampleFrequent. The expected byte moves on to
                            // operateMode, and anything else calls SampleFrequent again.
                            case 1://2.1
                                if (bAnswer[1] == 161)
                                {
                                    iProgressValue = 2;
                                    strContent = "操作模式配置";
                                    // operateMode is the request that step 2 waits on, as its else
                                    // branch shows.
                                    operateMode();
                                }
                                else SampleFrequent();
                                break;
                            // Step 2 pairs with operateMode. Its success starts the sixteen
                            // region-group steps with CaseAvtice(0), the first group.
                            case 2://3.1
                                if (bAnswer[1] == 68)
                                {
                                    iProgressValue = 3;
                                    strContent = "区域组一配置";
                                    // CaseAvtice takes a zero-based group index. Index 0 goes with
                                    // the first group's status text and index 15 with the
                                    // sixteenth.
                                    CaseAvtice(0);
                                }
                                else operateMode();
                                break;
                            // Steps 3 to 17 follow one pattern. Step s waits for its own reply
                            // byte, then calls CaseAvtice(s - 2) for the next group, or calls
                            // CaseAvtice(s - 3) again on a mismatch. Example: at step 5 the byte
                            // 58 leads to iProgressValue 6 and CaseAvtice(3), while any other byte
                            // calls CaseAvtice(2) again. All sixteen indexes are called here
                            // whether or not ps.caseset marks the group enabled; bEnabled is first
                            // consulted at step 18.
                            case 3://4.1
                                if (bAnswer[1] == 26)
                                {
                                    iProgressValue = 4;
                                    strContent = "区域组二配置";
                                    // Second group, index 1, follows once the first group's reply
                                    // is accepted.
                                    CaseAvtice(1);
                                }
                                else CaseAvtice(0);
                                break;
                            // Step 4 waits on CaseAvtice(1) and on success moves to index 2, the
                            // third group.
                            case 4://4.2
                                if (bAnswer[1] == 42)
                                {
                                    iProgressValue = 5;
                                    strContent = "区域组三配置";
                                    CaseAvtice(2);
                                }
                                else CaseAvtice(1);
                                break;
                            // Step 5 waits on CaseAvtice(2). It carries no step-number comment
                            // like its neighbours, but it follows the same pattern.
                            case 5:
                                if (bAnswer[1] == 58)
                                {
                                    iProgressValue = 6;
                                    strContent = "区域组四配置";
                                    CaseAvtice(3);
                                }
                                else CaseAvtice(2);
                                break;
                            // Step 6 waits on CaseAvtice(3) and on success calls CaseAvtice(4).
                            case 6://4.5
                                if (bAnswer[1] == 74)
                                {
                                    iProgressValue = 7;
                                    strContent = "区域组五配置";
                                    CaseAvtice(4);
                                }
                                else CaseAvtice(3);
                                break;
                            // Step 7 waits on CaseAvtice(4). Success goes to index 5, and a
                            // mismatch repeats index 4.
                            case 7://4.6
                                if (bAnswer[1] == 90)
                                {
                                    iProgressValue = 8;
                                    strContent = "区域组六配置";
                                    CaseAvtice(5);
                                }
                                else CaseAvtice(4);
                                break;
                            // Step 8 waits on CaseAvtice(5) and on success calls CaseAvtice(6),
                            // the seventh group.
                            case 8://4.7
                                if (bAnswer[1] == 106)
                                {
                                    iProgressValue = 9;
                                    strContent = "区域组七配置";
                                    CaseAvtice(6);
                                }
                                else CaseAvtice(5);
                                break;
                            // Step 9 waits on CaseAvtice(6). Success calls index 7, the eighth
                            // group.
                            case 9://4.8
                                if (bAnswer[1] == 122)
                                {
                                    iProgressValue = 10;
                                    strContent = "区域组八配置";
                                    CaseAvtice(7);
                                }
                                else CaseAvtice(6);
                                break;
                            // Step 10 waits on CaseAvtice(7). Success sets iProgressValue 11 and
                            // calls index 8.
                            case 10://4.9
                                if (bAnswer[1] == 138)
                                {
                                    iProgressValue = 11;
                                    strContent = "区域组九配置";
                                    CaseAvtice(8);
                                }
                                else CaseAvtice(7);
                                break;
                            // Step 11 waits on CaseAvtice(8) and on success calls index 9, the
                            // tenth group.
                            case 11://4.10
                                if (bAnswer[1] == 154)
                                {
                                    iProgressValue = 12;
                                    strContent = "区域组十配置";
                                    CaseAvtice(9);
                                }
                                else CaseAvtice(8);
                                break;
                            // Step 12 waits on CaseAvtice(9). Its expected byte is 170, which is
                            // also the frame marker 0xAA, but byte 1 is compared only after the
                            // frame has been located.
                            case 12://4.11
                                if (bAnswer[1] == 170)
                                {
                                    iProgressValue = 13;
                                    strContent = "区域组十一配置";
                                    CaseAvtice(10);
                                }
                                else CaseAvtice(9);
                                break;
                            // Step 13 waits on CaseAvtice(10) and on success calls index 11.
                            case 13://4.12
                                if (bAnswer[1] == 186)
                                {
                                    iProgressValue = 14;
                                    strContent = "区域组十二配置";
                                    CaseAvtice(11);
                                }
                                else CaseAvtice(10);
                                break;
                            // Step 14 waits on CaseAvtice(11) and on success calls index 12, the
                            // thirteenth group.
                            case 14://4.13
                                if (bAnswer[1] == 202)
                                {
                                    iProgressValue = 15;
                                    strContent = "区域组十三配置";
                                    CaseAvtice(12);
                                }
                                else CaseAvtice(11);
                                break;
                            // Step 15 waits on CaseAvtice(12). Success calls index 13.
                            case 15://4.14
                                if (bAnswer[1] == 218)
                                {
                                    iProgressValue = 16;
                                    strContent = "区域组十四配置";
                                    CaseAvtice(13);
                                }
                                else CaseAvtice(12);
                                break;
                            // Step 16 waits on CaseAvtice(13). Success calls index 14, the
                            // fifteenth group.
                            case 16://4.15
                                if (bAnswer[1] == 234)
                                {
                                    iProgressValue = 17;
                                    strContent = "区域组十五配置";
                                    CaseAvtice(14);
                                }
                                else CaseAvtice(13);
                                break;
                            // Step 17 waits on CaseAvtice(14). Success calls index 15, the last
                            // group.
                            case 17://4.16
                                if (bAnswer[1] == 250)
                                {
                                    iProgressValue = 18;
                                    strContent = "区域组十六配置";
                                    // After this call, step 18 is the last step of the settings
                                    // phase.
                                    CaseAvtice(15);
                                }
                                else CaseAvtice(14);
                                break;
                            // Step 18 waits on CaseAvtice(15). On the expected byte, ps.caseset is
                            // checked from index 0 to 15 in order, and the first enabled group's
                            // zone 1 boundary is started. With no group enabled, the boundary
                            // phase is skipped and the download goes straight to 51. Indexes 0 to
                            // 15 are read without a length check, so a caseset with fewer than 16
                            // entries would throw and end the download through the catch.
                            case 18://5.1
                                if (bAnswer[1] == 10)
                                {
                                    // Each branch sets iProgressValue to 19 + 2 × index, the step
                                    // that waits on that group's first boundary. Example: if
                                    // caseset[0] and caseset[1] are off and caseset[2] is on,
                                    // iProgressValue becomes 23 and
                                    // serialPortDownloadProtectZone(3, 1) is called. The group
                                    // number passed there is one-based.
                                    if (ps.caseset[0].bEnabled)
                                    {
                                        strContent = "区域组一防区1边界";
                                        iProgressValue = 19;
                                        // SerialPort.ReceivedBytesThreshold is the number of bytes
                                        // the input buffer must hold before the DataReceived event
                                        // is raised. It is set to 1086 here, before the first
                                        // boundary request. This is the only place in the method
                                        // that changes it, and the boundary-phase cases below
                                        // leave it as it is.
                                        serialPort1.ReceivedBytesThreshold = 1086;
                                        serialPortDownloadProtectZone(1, 1);
                                    }
                                    else if (ps.caseset[1].bEnabled)
                                    {
                                        // Reached only when caseset[0] is off. The group has index
                                        // 1, so iProgressValue is 19 + 2 × 1 = 21. Each following
                                        // else-if repeats this with the next index and a progress
                                        // value two higher.
                                        strContent = "区域组二防区1边界";
                                        iProgressValue = 21;
                                        serialPort1.ReceivedBytesThreshold = 1086;
                                        serialPortDownloadProtectZone(2, 1);
                                    }
                                    else if (ps.caseset[2].bEnabled)
                                    {
                                        // Third group, index 2, gives 19 + 4 = 23 as the step that
                                        // waits on its zone 1.
                                        strContent = "区域组三防区1边界";
                                        iProgressValue = 23;
                                        serialPort1.ReceivedBytesThreshold = 1086;
                                        serialPortDownloadProtectZone(3, 1);
                                    }
                                    else if (ps.caseset[3].bEnabled)
                                    {
                                        strContent = "区域组四防区1边界";
                                        iProgressValue = 25;
                                        serialPort1.ReceivedBytesThreshold = 1086;
                                        serialPortDownloadProtectZone(4, 1);
                                    }
                                    else if (ps.caseset[4].bEnabled)
                                    {
                                        strContent = "区域组五防区1边界";
                                        iProgressValue = 27;
                                        serialPort1.ReceivedBytesThreshold = 1086;
                                        serialPortDownloadProtectZone(5, 1);
                                    }
                                    else if (ps.caseset[5].bEnabled)
                                    {
                                        strContent = "区域组六防区1边界";
                                        iProgressValue = 29;
                                        serialPort1.ReceivedBytesThreshold = 1086;
                                        serialPortDownloadProtectZone(6, 1);
                                    }
                                    else if (ps.caseset[6].bEnabled)
                                    {
                                        strContent = "区域组七防区1边界";
                                        iProgressValue = 31;
                                        serialPort1.ReceivedBytesThreshold = 1086;
                                        serialPortDownloadProtectZone(7, 1);
                                    }
                                    else if (ps.caseset[7].bEnabled)
                                    {
                                        strContent = "区域组八防区1边界";
                                        iProgressValue = 33;
                                        serialPort1.ReceivedBytesThreshold = 1086;
                                        serialPortDownloadProtectZone(8, 1);
                                    }
                                    else if (ps.caseset[8].bEnabled)
                                    {
                                        // Ninth group, index 8, gives 19 + 16 = 35.
                                        strContent = "区域组九防区1边界";
                                        iProgressValue = 35;
                                        serialPort1.ReceivedBytesThreshold = 1086;
                                        serialPortDownloadProtectZone(9, 1);
                                    }
                                    else if (ps.caseset[9].bEnabled)
                                    {
                                        strContent = "区域组十防区1边界";
                                        iProgressValue = 37;
                                        serialPort1.ReceivedBytesThreshold = 1086;
                                        serialPortDownloadProtectZone(10, 1);
                                    }
                                    else if (ps.caseset[10].bEnabled)
                                    {
                                        strContent = "区域组十一防区1边界";
                                        iProgressValue = 39;
                                        serialPort1.ReceivedBytesThreshold = 1086;
                                        serialPortDownloadProtectZone(11, 1);
                                    }
                                    else if (ps.caseset[11].bEnabled)
                                    {
                                        strContent = "区域组十二防区1边界";
                                        iProgressValue = 41;
                                        serialPort1.ReceivedBytesThreshold = 1086;
                                        serialPortDownloadProtectZone(12, 1);
                                    }
                                    else if (ps.caseset[12].bEnabled)
                                    {
                                        strContent = "区域组十三防区1边界";
                                        iProgressValue = 43;
                                        serialPort1.ReceivedBytesThreshold = 1086;
                                        serialPortDownloadProtectZone(13, 1);
                                    }
                                    else if (ps.caseset[13].bEnabled)
                                    {
                                        strContent = "区域组十四防区1边界";
                                        iProgressValue = 45;
                                        serialPort1.ReceivedBytesThreshold = 1086;
                                        serialPortDownloadProtectZone(14, 1);
                                    }
                                    else if (ps.caseset[14].bEnabled)
                                    {
                                        strContent = "区域组十五防区1边界";
                                        iProgressValue = 47;
                                        serialPort1.ReceivedBytesThreshold = 1086;
                                        serialPortDownloadProtectZone(15, 1);
                                    }
                                    else if (ps.caseset[15].bEnabled)
                                    {
                                        // The last group, index 15, gives 19 + 30 = 49. Its two
                                        // steps, 49 and 50, are the last steps of the boundary
                                        // phase.
                                        strContent = "区域组十六防区1边界";
                                        iProgressValue = 49;
                                        serialPort1.ReceivedBytesThreshold = 1086;
                                        serialPortDownloadProtectZone(16, 1);
                                    }
                                    else
                                    {
                                        // With every group disabled, no boundary is sent.
                                        // iProgressValue jumps to 51 and CommunicationClose is
                                        // called, so the next reply is handled by the final phase
                                        // below.
                                        strContent = "配置传输完毕！";
                                        iProgressValue = 51;
                                        CommunicationClose();
                                    }
                                }
                                else CaseAvtice(15);
                                // On a mismatch at step 18, the else branch above calls
                                // CaseAvtice(15) again.
                                break;
                        }
                    }
                    else
                    {
                        // The settings phase handles a failed check here. Both port buffers are
                        // emptied first, so stale or partial bytes are not mixed with the next
                        // reply.
                        serialPort1.DiscardInBuffer();
                        serialPort1.DiscardOutBuffer();
                        // Only the first 8 bytes of the shared buffer bsnd are written in this
                        // phase. iProgressValue is unchanged, so the reply to this write is judged
                        // by the same case again.
                        serialPort1.Write(bsnd, 0, 8);
                    }
                }
                else if (iProgressValue < 51)
                {
                    // As in the settings phase, a failed CheckData falls to the else at the end of
                    // this phase, which resends without advancing.
                    if (CheckData(bAnswer))
                    {
                        // Odd cases wait on zone 1 and, on success, go to zone 2 of the same group
                        // without checking bEnabled. An odd step is only ever entered from a
                        // branch that found that group enabled. Even cases wait on zone 2 and, on
                        // success, look for the next enabled group after it, or close the
                        // transfer.
                        switch (iProgressValue)
                        {
                            // Step 19 waits on group 1 zone 1. It is reached only from step 18
                            // with caseset[0] enabled.
                            case 19://5.2
                                if (bAnswer[1] == 30)
                                {
                                    iProgressValue = 20;
                                    strContent = "区域组一防区2边界";
                                    // iProgressValue 20 now waits on the reply to this zone 2
                                    // request.
                                    serialPortDownloadProtectZone(1, 2);
                                }
                                else serialPortDownloadProtectZone(1, 1);
                                break;
                            // Step 20 waits on group 1 zone 2. A mismatch calls
                            // serialPortDownloadProtectZone(1, 2) again.
                            case 20://5.3
                                if (bAnswer[1] == 31)
                                {
                                    // The search starts at caseset[1], the second group, so a
                                    // group already sent is never visited again. Unlike step 18,
                                    // these branches do not touch ReceivedBytesThreshold, which
                                    // keeps the value set on entering this phase.
                                    if (ps.caseset[1].bEnabled)
                                    {
                                        strContent = "区域组二防区1边界";
                                        iProgressValue = 21;
                                        serialPortDownloadProtectZone(2, 1);
                                    }
                                    else if (ps.caseset[2].bEnabled)
                                    {
                                        strContent = "区域组三防区1边界";
                                        iProgressValue = 23;
                                        serialPortDownloadProtectZone(3, 1);
                                    }
                                    else if (ps.caseset[3].bEnabled)
                                    {
                                        strContent = "区域组四防区1边界";
                                        iProgressValue = 25;
                                        serialPortDownloadProtectZone(4, 1);
                                    }
                                    else if (ps.caseset[4].bEnabled)
                                    {
                                        strContent = "区域组五防区1边界";
                                        iProgressValue = 27;
                                        serialPortDownloadProtectZone(5, 1);
                                    }
                                    else if (ps.caseset[5].bEnabled)
                                    {
                                        strContent = "区域组六防区1边界";
                                        iProgressValue = 29;
                                        serialPortDownloadProtectZone(6, 1);
                                    }
                                    else if (ps.caseset[6].bEnabled)
                                    {
                                        strContent = "区域组七防区1边界";
                                        iProgressValue = 31;
                                        serialPortDownloadProtectZone(7, 1);
                                    }
                                    else if (ps.caseset[7].bEnabled)
                                    {
                                        strContent = "区域组八防区1边界";
                                        iProgressValue = 33;
                                        serialPortDownloadProtectZone(8, 1);
                                    }
                                    else if (ps.caseset[8].bEnabled)
                                    {
                                        strContent = "区域组九防区1边界";
                                        iProgressValue = 35;
                                        serialPortDownloadProtectZone(9, 1);
                                    }
                                    else if (ps.caseset[9].bEnabled)
                                    {
                                        strContent = "区域组十防区1边界";
                                        iProgressValue = 37;
                                        serialPortDownloadProtectZone(10, 1);
                                    }
                                    else if (ps.caseset[10].bEnabled)
                                    {
                                        strContent = "区域组十一防区1边界";
                                        iProgressValue = 39;
                                        serialPortDownloadProtectZone(11, 1);
                                    }
                                    else if (ps.caseset[11].bEnabled)
                                    {
                                        strContent = "区域组十二防区1边界";
                                        iProgressValue = 41;
                                        serialPortDownloadProtectZone(12, 1);
                                    }
                                    else if (ps.caseset[12].bEnabled)
                                    {
                                        strContent = "区域组十三防区1边界";
                                        iProgressValue = 43;
                                        serialPortDownloadProtectZone(13, 1);
                                    }
                                    else if (ps.caseset[13].bEnabled)
                                    {
                                        strContent = "区域组十四防区1边界";
                                        iProgressValue = 45;
                                        serialPortDownloadProtectZone(14, 1);
                                    }
                                    else if (ps.caseset[14].bEnabled)
                                    {
                                        strContent = "区域组十五防区1边界";
                                        iProgressValue = 47;
                                        serialPortDownloadProtectZone(15, 1);
                                    }
                                    else if (ps.caseset[15].bEnabled)
                                    {
                                        strContent = "区域组十六防区1边界";
                                        iProgressValue = 49;
                                        serialPortDownloadProtectZone(16, 1);
                                    }
                                    else
                                    {
                                        // When no later group is enabled, progress jumps to 51 and
                                        // CommunicationClose is called. The next call then lands
                                        // in the final phase.
                                        strContent = "配置传输完毕！";
                                        iProgressValue = 51;
                                        CommunicationClose();
                                    }
                                }
                                else serialPortDownloadProtectZone(1, 2);
                                break;
                            // Step 21 waits on group 2 zone 1, which is entered only with
                            // caseset[1] enabled. Success moves on to zone 2 of the same group.
                            case 21://5.4
                                if (bAnswer[1] == 46)
                                {
                                    strContent = "区域组二防区2边界";
                                    iProgressValue = 22;
                                    serialPortDownloadProtectZone(2, 2);
                                }
                                else serialPortDownloadProtectZone(2, 1);
                                break;
                            // Step 22 waits on group 2 zone 2. Success searches caseset from index
                            // 2, the third group, so this chain has one branch fewer than the one
                            // in step 20. A mismatch calls serialPortDownloadProtectZone(2, 2)
                            // again.
                            case 22://5.5
                                if (bAnswer[1] == 47)
                                {
                                    if (ps.caseset[2].bEnabled)
                                    {
                                        strContent = "区域组三防区1边界";
                                        iProgressValue = 23;
                                        serialPortDownloadProtectZone(3, 1);
                                    }
                                    else if (ps.caseset[3].bEnabled)
                                    {
                                        strContent = "区域组四防区1边界";
                                        iProgressValue = 25;
                                        serialPortDownloadProtectZone(4, 1);
                                    }
                                    else if (ps.caseset[4].bEnabled)
                                    {
                                        strContent = "区域组五防区1边界";
                                        iProgressValue = 27;
                                        serialPortDownloadProtectZone(5, 1);
                                    }
                                    else if (ps.caseset[5].bEnabled)
                                    {
                                        strContent = "区域组六防区1边界";
                                        iProgressValue = 29;
                                        serialPortDownloadProtectZone(6, 1);
                                    }
                                    else if (ps.caseset[6].bEnabled)
                                    {
                                        strContent = "区域组七防区1边界";
                                        iProgressValue = 31;
                                        serialPortDownloadProtectZone(7, 1);
                                    }
                                    else if (ps.caseset[7].bEnabled)
                                    {
                                        strContent = "区域组八防区1边界";
                                        iProgressValue = 33;
                                        serialPortDownloadProtectZone(8, 1);
                                    }
                                    else if (ps.caseset[8].bEnabled)
                                    {
                                        strContent = "区域组九防区1边界";
                                        iProgressValue = 35;
                                        serialPortDownloadProtectZone(9, 1);
                                    }
                                    else if (ps.caseset[9].bEnabled)
                                    {
                                        strContent = "区域组十防区1边界";
                                        iProgressValue = 37;
                                        serialPortDownloadProtectZone(10, 1);
                                    }
                                    else if (ps.caseset[10].bEnabled)
                                    {
                                        strContent = "区域组十一防区1边界";
                                        iProgressValue = 39;
                                        serialPortDownloadProtectZone(11, 1);
                                    }
                                    else if (ps.caseset[11].bEnabled)
                                    {
                                        strContent = "区域组十二防区1边界";
                                        iProgressValue = 41;
                                        serialPortDownloadProtectZone(12, 1);
                                    }
                                    else if (ps.caseset[12].bEnabled)
                                    {
                                        strContent = "区域组十三防区1边界";
                                        iProgressValue = 43;
                                        serialPortDownloadProtectZone(13, 1);
                                    }
                                    else if (ps.caseset[13].bEnabled)
                                    {
                                        strContent = "区域组十四防区1边界";
                                        iProgressValue = 45;
                                        serialPortDownloadProtectZone(14, 1);
                                    }
                                    else if (ps.caseset[14].bEnabled)
                                    {
                                        strContent = "区域组十五防区1边界";
                                        iProgressValue = 47;
                                        serialPortDownloadProtectZone(15, 1);
                                    }
                                    else if (ps.caseset[15].bEnabled)
                                    {
                                        strContent = "区域组十六防区1边界";
                                        iProgressValue = 49;
                                        serialPortDownloadProtectZone(16, 1);
                                    }
                                    else
                                    {
                                        strContent = "配置传输完毕！";
                                        iProgressValue = 51;
                                        CommunicationClose();
                                    }
                                }
                                else serialPortDownloadProtectZone(2, 2);
                                break;
                            // Step 23 waits on group 3 zone 1, and success moves to group 3 zone
                            // 2.
                            case 23://5.6
                                if (bAnswer[1] == 62)
                                {
                                    strContent = "区域组三防区2边界";
                                    iProgressValue = 24;
                                    serialPortDownloadProtectZone(3, 2);
                                }
                                else serialPortDownloadProtectZone(3, 1);
                                break;
                            // Step 24 waits on group 3 zone 2. Success searches from caseset[3],
                            // the fourth group.
                            case 24://5.7
                                if (bAnswer[1] == 63)
                                {
                                    // Index 3 is the fourth group, sent as
                                    // serialPortDownloadProtectZone(4, 1) with iProgressValue 19 +
                                    // 2 × 3 = 25.
                                    if (ps.caseset[3].bEnabled)
                                    {
                                        strContent = "区域组四防区1边界";
                                        iProgressValue = 25;
                                        serialPortDownloadProtectZone(4, 1);
                                    }
                                    else if (ps.caseset[4].bEnabled)
                                    {
                                        strContent = "区域组五防区1边界";
                                        iProgressValue = 27;
                                        serialPortDownloadProtectZone(5, 1);
                                    }
                                    else if (ps.caseset[5].bEnabled)
                                    {
                                        strContent = "区域组六防区1边界";
                                        iProgressValue = 29;
                                        serialPortDownloadProtectZone(6, 1);
                                    }
                                    else if (ps.caseset[6].bEnabled)
                                    {
                                        strContent = "区域组七防区1边界";
                                        iProgressValue = 31;
                                        serialPortDownloadProtectZone(7, 1);
                                    }
                                    else if (ps.caseset[7].bEnabled)
                                    {
                                        strContent = "区域组八防区1边界";
                                        iProgressValue = 33;
                                        serialPortDownloadProtectZone(8, 1);
                                    }
                                    else if (ps.caseset[8].bEnabled)
                                    {
                                        strContent = "区域组九防区1边界";
                                        iProgressValue = 35;
                                        serialPortDownloadProtectZone(9, 1);
                                    }
                                    else if (ps.caseset[9].bEnabled)
                                    {
                                        strContent = "区域组十防区1边界";
                                        iProgressValue = 37;
                                        serialPortDownloadProtectZone(10, 1);
                                    }
                                    else if (ps.caseset[10].bEnabled)
                                    {
                                        strContent = "区域组十一防区1边界";
                                        iProgressValue = 39;
                                        serialPortDownloadProtectZone(11, 1);
                                    }
                                    else if (ps.caseset[11].bEnabled)
                                    {
                                        strContent = "区域组十二防区1边界";
                                        iProgressValue = 41;
                                        serialPortDownloadProtectZone(12, 1);
                                    }
                                    else if (ps.caseset[12].bEnabled)
                                    {
                                        strContent = "区域组十三防区1边界";
                                        iProgressValue = 43;
                                        serialPortDownloadProtectZone(13, 1);
                                    }
                                    else if (ps.caseset[13].bEnabled)
                                    {
                                        strContent = "区域组十四防区1边界";
                                        iProgressValue = 45;
                                        serialPortDownloadProtectZone(14, 1);
                                    }
                                    else if (ps.caseset[14].bEnabled)
                                    {
                                        strContent = "区域组十五防区1边界";
                                        iProgressValue = 47;
                                        serialPortDownloadProtectZone(15, 1);
                                    }
                                    else if (ps.caseset[15].bEnabled)
                                    {
                                        strContent = "区域组十六防区1边界";
                                        iProgressValue = 49;
                                        serialPortDownloadProtectZone(16, 1);
                                    }
                                    else
                                    {
                                        strContent = "配置传输完毕！";
                                        iProgressValue = 51;
                                        CommunicationClose();
                                    }
                                }
                                else serialPortDownloadProtectZone(3, 2);
                                break;
                            // Step 25 waits on group 4 zone 1, and success moves to group 4 zone
                            // 2.
                            case 25://5.8
                                if (bAnswer[1] == 78)
                                {
                                    iProgressValue = 26;
                                    strContent = "区域组四防区2边界";
                                    serialPortDownloadProtectZone(4, 2);
                                }
                                else serialPortDownloadProtectZone(4, 1);
                                break;
                            // Step 26 waits on group 4 zone 2. Success searches from caseset[4],
                            // the fifth group, and a mismatch repeats
                            // serialPortDownloadProtectZone(4, 2).
                            case 26://5.9
                                if (bAnswer[1] == 79)
                                {
                                    if (ps.caseset[4].bEnabled)
                                    {
                                        strContent = "区域组五防区1边界";
                                        iProgressValue = 27;
                                        serialPortDownloadProtectZone(5, 1);
                                    }
                                    else if (ps.caseset[5].bEnabled)
                                    {
                                        strContent = "区域组六防区1边界";
                                        iProgressValue = 29;
                                        serialPortDownloadProtectZone(6, 1);
                                    }
                                    else if (ps.caseset[6].bEnabled)
                                    {
                                        strContent = "区域组七防区1边界";
                                        iProgressValue = 31;
                                        serialPortDownloadProtectZone(7, 1);
                                    }
                                    else if (ps.caseset[7].bEnabled)
                                    {
                                        strContent = "区域组八防区1边界";
                                        iProgressValue = 33;
                                        serialPortDownloadProtectZone(8, 1);
                                    }
                                    else if (ps.caseset[8].bEnabled)
                                    {
                                        strContent = "区域组九防区1边界";
                                        iProgressValue = 35;
                                        serialPortDownloadProtectZone(9, 1);
                                    }
                                    else if (ps.caseset[9].bEnabled)
                                    {
                                        strContent = "区域组十防区1边界";
                                        iProgressValue = 37;
                                        serialPortDownloadProtectZone(10, 1);
                                    }
                                    else if (ps.caseset[10].bEnabled)
                                    {
                                        strContent = "区域组十一防区1边界";
                                        iProgressValue = 39;
                                        serialPortDownloadProtectZone(11, 1);
                                    }
                                    else if (ps.caseset[11].bEnabled)
                                    {
                                        strContent = "区域组十二防区1边界";
                                        iProgressValue = 41;
                                        serialPortDownloadProtectZone(12, 1);
                                    }
                                    else if (ps.caseset[12].bEnabled)
                                    {
                                        strContent = "区域组十三防区1边界";
                                        iProgressValue = 43;
                                        serialPortDownloadProtectZone(13, 1);
                                    }
                                    else if (ps.caseset[13].bEnabled)
                                    {
                                        strContent = "区域组十四防区1边界";
                                        iProgressValue = 45;
                                        serialPortDownloadProtectZone(14, 1);
                                    }
                                    else if (ps.caseset[14].bEnabled)
                                    {
                                        strContent = "区域组十五防区1边界";
                                        iProgressValue = 47;
                                        serialPortDownloadProtectZone(15, 1);
                                    }
                                    else if (ps.caseset[15].bEnabled)
                                    {
                                        strContent = "区域组十六防区1边界";
                                        iProgressValue = 49;
                                        serialPortDownloadProtectZone(16, 1);
                                    }
                                    else
                                    {
                                        strContent = "配置传输完毕！";
                                        iProgressValue = 51;
                                        CommunicationClose();
                                    }
                                }
                                else serialPortDownloadProtectZone(4, 2);
                                break;
                            // Step 27 waits on group 5 zone 1, and success moves to group 5 zone
                            // 2.
                            case 27://5.10
                                if (bAnswer[1] == 94)
                                {
                                    strContent = "区域组五防区2边界";
                                    iProgressValue = 28;
                                    serialPortDownloadProtectZone(5, 2);
                                }
                                else serialPortDownloadProtectZone(5, 1);
                                break;
                            // Step 28 waits on group 5 zone 2. Success searches from caseset[5],
                            // the sixth group.
                            case 28://5.11
                                if (bAnswer[1] == 95)
                                {
                                    if (ps.caseset[5].bEnabled)
                                    {
                                        strContent = "区域组六防区1边界";
                                        iProgressValue = 29;
                                        serialPortDownloadProtectZone(6, 1);
                                    }
                                    else if (ps.caseset[6].bEnabled)
                                    {
                                        strContent = "区域组七防区1边界";
                                        iProgressValue = 31;
                                        serialPortDownloadProtectZone(7, 1);
                                    }
                                    else if (ps.caseset[7].bEnabled)
                                    {
                                        strContent = "区域组八防区1边界";
                                        iProgressValue = 33;
                                        serialPortDownloadProtectZone(8, 1);
                                    }
                                    else if (ps.caseset[8].bEnabled)
                                    {
                                        strContent = "区域组九防区1边界";
                                        iProgressValue = 35;
                                        serialPortDownloadProtectZone(9, 1);
                                    }
                                    else if (ps.caseset[9].bEnabled)
                                    {
                                        strContent = "区域组十防区1边界";
                                        iProgressValue = 37;
                                        serialPortDownloadProtectZone(10, 1);
                                    }
                                    else if (ps.caseset[10].bEnabled)
                                    {
                                        strContent = "区域组十一防区1边界";
                                        iProgressValue = 39;
                                        serialPortDownloadProtectZone(11, 1);
                                    }
                                    else if (ps.caseset[11].bEnabled)
                                    {
                                        strContent = "区域组十二防区1边界";
                                        iProgressValue = 41;
                                        serialPortDownloadProtectZone(12, 1);
                                    }
                                    else if (ps.caseset[12].bEnabled)
                                    {
                                        strContent = "区域组十三防区1边界";
                                        iProgressValue = 43;
                                        serialPortDownloadProtectZone(13, 1);
                                    }
                                    else if (ps.caseset[13].bEnabled)
                                    {
                                        strContent = "区域组十四防区1边界";
                                        iProgressValue = 45;
                                        serialPortDownloadProtectZone(14, 1);
                                    }
                                    else if (ps.caseset[14].bEnabled)
                                    {
                                        strContent = "区域组十五防区1边界";
                                        iProgressValue = 47;
                                        serialPortDownloadProtectZone(15, 1);
                                    }
                                    else if (ps.caseset[15].bEnabled)
                                    {
                                        strContent = "区域组十六防区1边界";
                                        iProgressValue = 49;
                                        serialPortDownloadProtectZone(16, 1);
                                    }
                                    else
                                    {
                                        strContent = "配置传输完毕！";
                                        iProgressValue = 51;
                                        CommunicationClose();
                                    }
                                }
                                else serialPortDownloadProtectZone(5, 2);
                                break;
                            // Step 29 waits on group 6 zone 1, and success moves to group 6 zone
                            // 2.
                            case 29://5.12
                                if (bAnswer[1] == 110)
                                {
                                    strContent = "区域组六防区2边界";
                                    iProgressValue = 30;
                                    serialPortDownloadProtectZone(6, 2);
                                }
                                else serialPortDownloadProtectZone(6, 1);
                                break;
                            // Step 30 waits on group 6 zone 2. Success searches from caseset[6],
                            // the seventh group.
                            case 30://5.13
                                if (bAnswer[1] == 111)
                                {
                                    if (ps.caseset[6].bEnabled)
                                    {
                                        strContent = "区域组七防区1边界";
                                        iProgressValue = 31;
                                        serialPortDownloadProtectZone(7, 1);
                                    }
                                    else if (ps.caseset[7].bEnabled)
                                    {
                                        strContent = "区域组八防区1边界";
                                        iProgressValue = 33;
                                        serialPortDownloadProtectZone(8, 1);
                                    }
                                    else if (ps.caseset[8].bEnabled)
                                    {
                                        strContent = "区域组九防区1边界";
                                        iProgressValue = 35;
                                        serialPortDownloadProtectZone(9, 1);
                                    }
                                    else if (ps.caseset[9].bEnabled)
                                    {
                                        strContent = "区域组十防区1边界";
                                        iProgressValue = 37;
                                        serialPortDownloadProtectZone(10, 1);
                                    }
                                    else if (ps.caseset[10].bEnabled)
                                    {
                                        strContent = "区域组十一防区1边界";
                                        iProgressValue = 39;
                                        serialPortDownloadProtectZone(11, 1);
                                    }
                                    else if (ps.caseset[11].bEnabled)
                                    {
                                        strContent = "区域组十二防区1边界";
                                        iProgressValue = 41;
                                        serialPortDownloadProtectZone(12, 1);
                                    }
                                    else if (ps.caseset[12].bEnabled)
                                    {
                                        strContent = "区域组十三防区1边界";
                                        iProgressValue = 43;
                                        serialPortDownloadProtectZone(13, 1);
                                    }
                                    else if (ps.caseset[13].bEnabled)
                                    {
                                        strContent = "区域组十四防区1边界";
                                        iProgressValue = 45;
                                        serialPortDownloadProtectZone(14, 1);
                                    }
                                    else if (ps.caseset[14].bEnabled)
                                    {
                                        strContent = "区域组十五防区1边界";
                                        iProgressValue = 47;
                                        serialPortDownloadProtectZone(15, 1);
                                    }
                                    else if (ps.caseset[15].bEnabled)
                                    {
                                        strContent = "区域组十六防区1边界";
                                        iProgressValue = 49;
                                        serialPortDownloadProtectZone(16, 1);
                                    }
                                    else
                                    {
                                        strContent = "配置传输完毕！";
                                        iProgressValue = 51;
                                        CommunicationClose();
                                    }
                                }
                                else serialPortDownloadProtectZone(6, 2);
                                break;
                            // Step 31 waits on group 7 zone 1, and success moves to group 7 zone
                            // 2.
                            case 31://5.14
                                if (bAnswer[1] == 126)
                                {
                                    strContent = "区域组七防区2边界";
                                    iProgressValue = 32;
                                    serialPortDownloadProtectZone(7, 2);
                                }
                                else serialPortDownloadProtectZone(7, 1);
                                break;
                            // Step 32 waits on group 7 zone 2. Success searches from caseset[7],
                            // the eighth group.
                            case 32://5.15
                                if (bAnswer[1] == 127)
                                {
                                    if (ps.caseset[7].bEnabled)
                                    {
                                        strContent = "区域组八防区1边界";
                                        iProgressValue = 33;
                                        serialPortDownloadProtectZone(8, 1);
                                    }
                                    else if (ps.caseset[8].bEnabled)
                                    {
                                        strContent = "区域组九防区1边界";
                                        iProgressValue = 35;
                                        serialPortDownloadProtectZone(9, 1);
                                    }
                                    else if (ps.caseset[9].bEnabled)
                                    {
                                        strContent = "区域组十防区1边界";
                                        iProgressValue = 37;
                                        serialPortDownloadProtectZone(10, 1);
                                    }
                                    else if (ps.caseset[10].bEnabled)
                                    {
                                        strContent = "区域组十一防区1边界";
                                        iProgressValue = 39;
                                        serialPortDownloadProtectZone(11, 1);
                                    }
                                    else if (ps.caseset[11].bEnabled)
                                    {
                                        strContent = "区域组十二防区1边界";
                                        iProgressValue = 41;
                                        serialPortDownloadProtectZone(12, 1);
                                    }
                                    else if (ps.caseset[12].bEnabled)
                                    {
                                        strContent = "区域组十三防区1边界";
                                        iProgressValue = 43;
                                        serialPortDownloadProtectZone(13, 1);
                                    }
                                    else if (ps.caseset[13].bEnabled)
                                    {
                                        strContent = "区域组十四防区1边界";
                                        iProgressValue = 45;
                                        serialPortDownloadProtectZone(14, 1);
                                    }
                                    else if (ps.caseset[14].bEnabled)
                                    {
                                        strContent = "区域组十五防区1边界";
                                        iProgressValue = 47;
                                        serialPortDownloadProtectZone(15, 1);
                                    }
                                    else if (ps.caseset[15].bEnabled)
                                    {
                                        strContent = "区域组十六防区1边界";
                                        iProgressValue = 49;
                                        serialPortDownloadProtectZone(16, 1);
                                    }
                                    else
                                    {
                                        strContent = "配置传输完毕！";
                                        iProgressValue = 51;
                                        CommunicationClose();
                                    }
                                }
                                else serialPortDownloadProtectZone(7, 2);
                                break;
                            // Step 33 waits on group 8 zone 1, and success moves to group 8 zone
                            // 2.
                            case 33://5.16
                                if (bAnswer[1] == 142)
                                {
                                    strContent = "区域组八防区2边界";
                                    iProgressValue = 34;
                                    serialPortDownloadProtectZone(8, 2);
                                }
                                else serialPortDownloadProtectZone(8, 1);
                                break;
                            // Step 34 waits on group 8 zone 2. Success searches from caseset[8],
                            // the ninth group.
                            case 34://5.17
                                if (bAnswer[1] == 143)
                                {
                                    if (ps.caseset[8].bEnabled)
                                    {
                                        strContent = "区域组九防区1边界";
                                        iProgressValue = 35;
                                        serialPortDownloadProtectZone(9, 1);
                                    }
                                    else if (ps.caseset[9].bEnabled)
                                    {
                                        strContent = "区域组十防区1边界";
                                        iProgressValue = 37;
                                        serialPortDownloadProtectZone(10, 1);
                                    }
                                    else if (ps.caseset[10].bEnabled)
                                    {
                                        strContent = "区域组十一防区1边界";
                                        iProgressValue = 39;
                                        serialPortDownloadProtectZone(11, 1);
                                    }
                                    else if (ps.caseset[11].bEnabled)
                                    {
                                        strContent = "区域组十二防区1边界";
                                        iProgressValue = 41;
                                        serialPortDownloadProtectZone(12, 1);
                                    }
                                    else if (ps.caseset[12].bEnabled)
                                    {
                                        strContent = "区域组十三防区1边界";
                                        iProgressValue = 43;
                                        serialPortDownloadProtectZone(13, 1);
                                    }
                                    else if (ps.caseset[13].bEnabled)
                                    {
                                        strContent = "区域组十四防区1边界";
                                        iProgressValue = 45;
                                        serialPortDownloadProtectZone(14, 1);
                                    }
                                    else if (ps.caseset[14].bEnabled)
                                    {
                                        strContent = "区域组十五防区1边界";
                                        iProgressValue = 47;
                                        serialPortDownloadProtectZone(15, 1);
                                    }
                                    else if (ps.caseset[15].bEnabled)
                                    {
                                        strContent = "区域组十六防区1边界";
                                        iProgressValue = 49;
                                        serialPortDownloadProtectZone(16, 1);
                                    }
                                    else
                                    {
                                        strContent = "配置传输完毕！";
                                        iProgressValue = 51;
                                        CommunicationClose();
                                    }
                                }
                                else serialPortDownloadProtectZone(8, 2);
                                break;
                            // Step 35 waits on group 9 zone 1, and success moves to group 9 zone
                            // 2.
                            case 35://5.18
                                if (bAnswer[1] == 158)
                                {
                                    strContent = "区域组九防区2边界";
                                    iProgressValue = 36;
                                    serialPortDownloadProtectZone(9, 2);
                                }
                                else serialPortDownloadProtectZone(9, 1);
                                break;
                            // Step 36 waits on group 9 zone 2. Success searches from caseset[9],
                            // the tenth group.
                            case 36://5.19
                                if (bAnswer[1] == 159)
                                {
                                    if (ps.caseset[9].bEnabled)
                                    {
                                        strContent = "区域组十防区1边界";
                                        iProgressValue = 37;
                                        serialPortDownloadProtectZone(10, 1);
                                    }
                                    else if (ps.caseset[10].bEnabled)
                                    {
                                        strContent = "区域组十一防区1边界";
                                        iProgressValue = 39;
                                        serialPortDownloadProtectZone(11, 1);
                                    }
                                    else if (ps.caseset[11].bEnabled)
                                    {
                                        strContent = "区域组十二防区1边界";
                                        iProgressValue = 41;
                                        serialPortDownloadProtectZone(12, 1);
                                    }
                                    else if (ps.caseset[12].bEnabled)
                                    {
                                        strContent = "区域组十三防区1边界";
                                        iProgressValue = 43;
                                        serialPortDownloadProtectZone(13, 1);
                                    }
                                    else if (ps.caseset[13].bEnabled)
                                    {
                                        strContent = "区域组十四防区1边界";
                                        iProgressValue = 45;
                                        serialPortDownloadProtectZone(14, 1);
                                    }
                                    else if (ps.caseset[14].bEnabled)
                                    {
                                        strContent = "区域组十五防区1边界";
                                        iProgressValue = 47;
                                        serialPortDownloadProtectZone(15, 1);
                                    }
                                    else if (ps.caseset[15].bEnabled)
                                    {
                                        strContent = "区域组十六防区1边界";
                                        iProgressValue = 49;
                                        serialPortDownloadProtectZone(16, 1);
                                    }
                                    else
                                    {
                                        strContent = "配置传输完毕！";
                                        iProgressValue = 51;
                                        CommunicationClose();
                                    }
                                }
                                else serialPortDownloadProtectZone(9, 2);
                                break;
                            // Step 37 waits on group 10 zone 1, and success moves to group 10 zone
                            // 2.
                            case 37://5.20
                                if (bAnswer[1] == 160)
                                {
                                    strContent = "区域组十防区2边界";
                                    iProgressValue = 38;
                                    serialPortDownloadProtectZone(10, 2);
                                }
                                else serialPortDownloadProtectZone(10, 1);
                                break;
                            // Step 38 waits on group 10 zone 2. Success searches from caseset[10],
                            // the eleventh group.
                            case 38://5.21
                                if (bAnswer[1] == 175)
                                {
                                    if (ps.caseset[10].bEnabled)
                                    {
                                        strContent = "区域组十一防区1边界";
                                        iProgressValue = 39;
                                        serialPortDownloadProtectZone(11, 1);
                                    }
                                    else if (ps.caseset[11].bEnabled)
                                    {
                                        strContent = "区域组十二防区1边界";
                                        iProgressValue = 41;
                                        serialPortDownloadProtectZone(12, 1);
                                    }
                                    else if (ps.caseset[12].bEnabled)
                                    {
                                        strContent = "区域组十三防区1边界";
                                        iProgressValue = 43;
                                        serialPortDownloadProtectZone(13, 1);
                                    }
                                    else if (ps.caseset[13].bEnabled)
                                    {
                                        strContent = "区域组十四防区1边界";
                                        iProgressValue = 45;
                                        serialPortDownloadProtectZone(14, 1);
                                    }
                                    else if (ps.caseset[14].bEnabled)
                                    {
                                        strContent = "区域组十五防区1边界";
                                        iProgressValue = 47;
                                        serialPortDownloadProtectZone(15, 1);
                                    }
                                    else if (ps.caseset[15].bEnabled)
                                    {
                                        strContent = "区域组十六防区1边界";
                                        iProgressValue = 49;
                                        serialPortDownloadProtectZone(16, 1);
                                    }
                                    else
                                    {
                                        strContent = "配置传输完毕！";
                                        iProgressValue = 51;
                                        CommunicationClose();
                                    }
                                }
                                else serialPortDownloadProtectZone(10, 2);
                                break;
                            // Step 39 waits on group 11 zone 1, and success moves to group 11 zone
                            // 2.
                            case 39://5.22
                                if (bAnswer[1] == 190)
                                {
                                    strContent = "区域组十一防区2边界";
                                    iProgressValue = 40;
                                    serialPortDownloadProtectZone(11, 2);
                                }
                                else serialPortDownloadProtectZone(11, 1);
                                break;
                            // Step 40 waits on group 11 zone 2. Success searches from caseset[11],
                            // the twelfth group.
                            case 40://5.23
                                if (bAnswer[1] == 191)
                                {
                                    if (ps.caseset[11].bEnabled)
                                    {
                                        strContent = "区域组十二防区1边界";
                                        iProgressValue = 41;
                                        serialPortDownloadProtectZone(12, 1);
                                    }
                                    else if (ps.caseset[12].bEnabled)
                                    {
                                        strContent = "区域组十三防区1边界";
                                        iProgressValue = 43;
                                        serialPortDownloadProtectZone(13, 1);
                                    }
                                    else if (ps.caseset[13].bEnabled)
                                    {
                                        strContent = "区域组十四防区1边界";
                                        iProgressValue = 45;
                                        serialPortDownloadProtectZone(14, 1);
                                    }
                                    else if (ps.caseset[14].bEnabled)
                                    {
                                        strContent = "区域组十五防区1边界";
                                        iProgressValue = 47;
                                        serialPortDownloadProtectZone(15, 1);
                                    }
                                    else if (ps.caseset[15].bEnabled)
                                    {
                                        strContent = "区域组十六防区1边界";
                                        iProgressValue = 49;
                                        serialPortDownloadProtectZone(16, 1);
                                    }
                                    else
                                    {
                                        strContent = "配置传输完毕！";
                                        iProgressValue = 51;
                                        CommunicationClose();
                                    }
                                }
                                else serialPortDownloadProtectZone(11, 2);
                                break;
                            // Step 41 waits on group 12 zone 1, and success moves to group 12 zone
                            // 2.
                            case 41://5.24
                                if (bAnswer[1] == 206)
                                {
                                    strContent = "区域组十二防区2边界";
                                    iProgressValue = 42;
                                    serialPortDownloadProtectZone(12, 2);
                                }
                                else serialPortDownloadProtectZone(12, 1);
                                break;
                            // Step 42 waits on group 12 zone 2. Success searches from caseset[12],
                            // the thirteenth group.
                            case 42://5.25
                                if (bAnswer[1] == 207)
                                {
                                    if (ps.caseset[12].bEnabled)
                                    {
                                        strContent = "区域组十三防区1边界";
                                        iProgressValue = 43;
                                        serialPortDownloadProtectZone(13, 1);
                                    }
                                    else if (ps.caseset[13].bEnabled)
                                    {
                                        strContent = "区域组十四防区1边界";
                                        iProgressValue = 45;
                                        serialPortDownloadProtectZone(14, 1);
                                    }
                                    else if (ps.caseset[14].bEnabled)
                                    {
                                        strContent = "区域组十五防区1边界";
                                        iProgressValue = 47;
                                        serialPortDownloadProtectZone(15, 1);
                                    }
                                    else if (ps.caseset[15].bEnabled)
                                    {
                                        strContent = "区域组十六防区1边界";
                                        iProgressValue = 49;
                                        serialPortDownloadProtectZone(16, 1);
                                    }
                                    else
                                    {
                                        strContent = "配置传输完毕！";
                                        iProgressValue = 51;
                                        CommunicationClose();
                                    }
                                }
                                else serialPortDownloadProtectZone(12, 2);
                                break;
                            // Step 43 waits on group 13 zone 1, and success moves to group 13 zone
                            // 2.
                            case 43://5.26
                                if (bAnswer[1] == 222)
                                {
                                    strContent = "区域组十三防区2边界";
                                    iProgressValue = 44;
                                    serialPortDownloadProtectZone(13, 2);
                                }
                                else serialPortDownloadProtectZone(13, 1);
                                break;
                            // Step 44 waits on group 13 zone 2. Only indexes 13 to 15 are left to
                            // check before closing.
                            case 44://5.27
                                if (bAnswer[1] == 223)
                                {
                                    if (ps.caseset[13].bEnabled)
                                    {
                                        strContent = "区域组十四防区1边界";
                                        iProgressValue = 45;
                                        serialPortDownloadProtectZone(14, 1);
                                    }
                                    else if (ps.caseset[14].bEnabled)
                                    {
                                        strContent = "区域组十五防区1边界";
                                        iProgressValue = 47;
                                        serialPortDownloadProtectZone(15, 1);
                                    }
                                    else if (ps.caseset[15].bEnabled)
                                    {
                                        strContent = "区域组十六防区1边界";
                                        iProgressValue = 49;
                                        serialPortDownloadProtectZone(16, 1);
                                    }
                                    else
                                    {
                                        strContent = "配置传输完毕！";
                                        iProgressValue = 51;
                                        CommunicationClose();
                                    }
                                }
                                else serialPortDownloadProtectZone(13, 2);
                                break;
                            // Step 45 waits on group 14 zone 1, and success moves to group 14 zone
                            // 2.
                            case 45://5.28
                                if (bAnswer[1] == 224)
                                {
                                    strContent = "区域组十四防区2边界";
                                    iProgressValue = 46;
                                    serialPortDownloadProtectZone(14, 2);
                                }
                                else serialPortDownloadProtectZone(14, 1);
                                break;
                            // Step 46 waits on group 14 zone 2. Only the fifteenth and sixteenth
                            // groups remain to check.
                            case 46://5.29
                                if (bAnswer[1] == 239)
                                {
                                    if (ps.caseset[14].bEnabled)
                                    {
                                        strContent = "区域组十五防区1边界";
                                        iProgressValue = 47;
                                        serialPortDownloadProtectZone(15, 1);
                                    }
                                    else if (ps.caseset[15].bEnabled)
                                    {
                                        strContent = "区域组十六防区1边界";
                                        iProgressValue = 49;
                                        serialPortDownloadProtectZone(16, 1);
                                    }
                                    else
                                    {
                                        strContent = "配置传输完毕！";
                                        iProgressValue = 51;
                                        CommunicationClose();
                                    }
                                }
                                else serialPortDownloadProtectZone(14, 2);
                                break;
                            // Step 47 waits on group 15 zone 1, and success moves to group 15 zone
                            // 2.
                            case 47://5.30
                                if (bAnswer[1] == 254)
                                {
                                    strContent = "区域组十五防区2边界";
                                    iProgressValue = 48;
                                    serialPortDownloadProtectZone(15, 2);
                                }
                                else serialPortDownloadProtectZone(15, 1);
                                break;
                            // Step 48 waits on group 15 zone 2. Only caseset[15] is left, so
                            // success either starts group 16 at step 49 or closes the transfer.
                            case 48://5.31
                                if (bAnswer[1] == 255)
                                {
                                    if (ps.caseset[15].bEnabled)
                                    {
                                        strContent = "区域组十六防区1边界";
                                        iProgressValue = 49;
                                        serialPortDownloadProtectZone(16, 1);
                                    }
                                    else
                                    {
                                        strContent = "配置传输完毕！";
                                        iProgressValue = 51;
                                        CommunicationClose();
                                    }
                                }
                                else serialPortDownloadProtectZone(15, 2);
                                break;
                            // Step 49 waits on group 16 zone 1, and success moves to group 16 zone
                            // 2 at step 50.
                            case 49://5.32
                                if (bAnswer[1] == 14)
                                {
                                    strContent = "区域组十六防区2边界";
                                    iProgressValue = 50;
                                    serialPortDownloadProtectZone(16, 2);
                                }
                                else serialPortDownloadProtectZone(16, 1);
                                break;
                            // Step 50 waits on group 16 zone 2, the last boundary. No later group
                            // exists, so success always sets 51 and calls CommunicationClose.
                            case 50://5.33
                                if (bAnswer[1] == 15)
                                {
                                    strContent = "配置传输完毕！";
                                    iProgressValue = 51;
                                    CommunicationClose();
                                }
                                else serialPortDownloadProtectZone(16, 2);
                                break;
                        }
                    }
                    else
                    {
                        // The boundary phase handles a failed check here. The output buffer is
                        // emptied before the input buffer, the reverse of the order used in the
                        // settings phase.
                        serialPort1.DiscardOutBuffer();
                        serialPort1.DiscardInBuffer();
                        // This retry writes 1086 bytes of bsnd rather than 8. iProgressValue is
                        // kept, so the same case judges the next reply.
                        serialPort1.Write(bsnd, 0, 1086);
                    }
                }
                else
                {
                    // Once iProgressValue is 51 or more, any frame that passes CheckData ends the
                    // download as a success. bAnswer[1] is not examined in this phase.
                    if (CheckData(bAnswer))
                    {
                        // iCommunictionMode 2 with bDone set is the same end state the catch
                        // produces. Only strTranslateResult, success text here and error text
                        // there, separates the two outcomes.
                        iCommunictionMode = 2;
                        strTranslateResult = "配置成功！";
                        bDone = true;
                    }
                    else
                    {
                        // A frame that fails the final check resends the first 8 bytes of bsnd and
                        // keeps waiting. The method counts no retries, so this repeats for as long
                        // as frames fail CheckData.
                        serialPort1.DiscardInBuffer();
                        serialPort1.DiscardOutBuffer();
                        serialPort1.Write(bsnd, 0, 8);
                    }
                }
            }
            catch
            {
                // Any exception from the frame scan, the step methods or the serial port writes
                // ends up here. It stops the download with the read-error text in
                // strTranslateResult and leaves iProgressValue at the step where it failed.
                iCommunictionMode = 2;
                strTranslateResult = "读取数据异常！";
                bDone = true;
            }
        }
    }
}
