/*
 * Runs the host side of a configuration download over serialPort1, one acknowledged frame at a
 * time, and stores the current step in iProgressValue. Each batch of received bytes arrives here.
 * The method takes the first 8-byte window that starts with 0xAA, validates it with CheckData, and
 * compares its second byte with the code the current step expects. A match moves the step forward
 * and calls the sender for the next item: SampleFrequent, operateMode, CaseAvtice,
 * serialPortDownloadProtectZone or CommunicationClose. A wrong code calls the current step's
 * sender again, and a frame that fails CheckData makes the handler write bsnd out directly. The
 * step counter, strContent, ps, bsnd and the port are form fields shared with other code. This
 * method sets bDone only on the closing reply 0x66 or inside its catch.
 */
using System.IO.Ports;
using System.Windows.Forms;

namespace LaserProtect
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Receive handler for the download. iProgressValue is the step whose acknowledgement is
        /// awaited: 0 is the transfer start, 1 is sample count, 2 is operating mode, and 3 to 18
        /// are the sixteen group activations. Steps 19 to 66 are three boundary frames for each
        /// enabled group. Any value from 67 upward waits for the closing reply.
        /// A valid reply either advances one step and sends the next frame, or sends the current
        /// step's frame again.
        /// </summary>
        private void serialPortDownload2(byte[] bDatasHaveRead)
        {
            // Every exception raised below lands in the single catch at the end of the method.
            // That includes an index error, a null argument, or a failure in Discard or Write on
            // the port. The catch turns it into a finished download with an error text, so nothing
            // propagates out of the receive path to whatever raised this call.
            try
            {
                // The buffer starts as eight zero bytes. If the read holds no 0xAA, it stays that
                // way and is still passed to CheckData. What happens next then depends on
                // CheckData's result for that window, not on anything in this method.
                byte[] buffer = new byte[8];
                // The bound Length - 7 keeps i + 7 inside the array. For a 10-byte read, i runs
                // from 0 to 2, and the last window covers bytes 2 to 9. A read shorter than eight
                // bytes skips the loop entirely, and the zero-filled buffer is used.
                for (int i = 0; i < bDatasHaveRead.Length - 7; i++)
                {
                    // The first 0xAA in the read is taken as the header. A stray 0xAA before the
                    // real one shifts the window by that many bytes, and the result is left to
                    // CheckData. Frames later in the same read are never looked at, so each call
                    // handles at most one reply.
                    if (bDatasHaveRead[i] == 0xAA)
                    {
                        // Exactly eight bytes are copied, matching the reply size that CheckData
                        // and the switch read. The loop bound above guarantees that i + j never
                        // passes the end of the array.
                        for (int j = 0; j < 8; j++)
                        {
                            // Only this copied window is examined from here on. That holds in the
                            // boundary stage too, where the port threshold of 1086 bytes can
                            // deliver far more data than one reply.
                            buffer[j] = bDatasHaveRead[i + j];
                        }
                        // Stopping at the first header keeps later bytes from overwriting the
                        // copy. A step-12 reply carries 0xAA as its second byte as well. Without
                        // the break, the scan would move on one byte and replace the good window
                        // with a shifted one.
                        break;
                    }
                }

                // 18 + 1 is where the 8-byte stage ends: steps 0 to 18 exchange short frames.
                // Steps from 19 up to 67 are boundary frames.
                if (iProgressValue < (18 + 1))
                {
                    // Only a window that CheckData accepts has its second byte compared with the
                    // awaited code. A rejected window skips the switch entirely and goes to the
                    // raw resend in the else branch, and iProgressValue stays as it is.
                    if (CheckData(buffer))
                    {
                        // Steps 0 to 18 each have a case, so every valid value in this stage is
                        // handled. A negative iProgressValue also passes the < 19 test but matches
                        // no case. The reply is then used up without any frame being sent and
                        // without a change of step.
                        switch (iProgressValue)
                        {
                            // Step 0 is the transfer start. It is the only short step whose retry
                            // calls TransferStart, and the only one that moves to step 1.
                            case 0:
                                // Of the eight bytes, only buffer[1] decides the branch. The other
                                // six are seen only by CheckData, so any payload in them plays no
                                // part in the step logic.
                                if (buffer[1] == 0x55)
                                {
                                    // The step is advanced before SampleFrequent is called. A
                                    // reply to the new frame is therefore checked against step 1's
                                    // code, 0xa1, and not against 0x55 again.
                                    iProgressValue = 1;
                                    // strContent is updated before the next frame goes out.
                                    // Whatever reads it sees the text for the item now being sent,
                                    // not the one just acknowledged.
                                    strContent = "采样次数配置";
                                    SampleFrequent();
                                }
                                else
                                {
                                    // A valid frame with a code other than 0x55 leaves the step at
                                    // 0 and calls TransferStart again. This repeats for every such
                                    // reply, with no limit on the number of retries in this
                                    // method.
                                    TransferStart();
                                }
                                break;
                            // Step 1 awaits 0xa1 for the frame SampleFrequent sent. A mismatch
                            // repeats SampleFrequent only and does not fall back to the transfer
                            // start.
                            case 1:
                                if (buffer[1] == 0xa1)
                                {
                                    // Moving to 2 means the next valid reply is compared with
                                    // 0x44, the operating-mode code, whatever frame it actually
                                    // answers.
                                    iProgressValue = 2;
                                    strContent = "操作模式配置";
                                    operateMode();
                                }
                                else
                                {
                                    // The retry stays at step 1. The same sender goes out until
                                    // 0xa1 comes back or a frame fails CheckData and triggers the
                                    // raw resend instead.
                                    SampleFrequent();
                                }
                                break;
                            case 2:
                                // 0x44 acknowledges the operating mode.
                                if (buffer[1] == 0x44)
                                {
                                    // CaseAvtice takes a zero-based group index, so step s sends
                                    // CaseAvtice(s - 3). Step 3 therefore sends index 0, the first
                                    // of sixteen activations.
                                    iProgressValue = 3;
                                    strContent = "区域组一配置";
                                    CaseAvtice(0);
                                }
                                else
                                {
                                    // The operating-mode frame is rebuilt and sent again until
                                    // 0x44 comes back.
                                    operateMode();
                                }
                                break;
                            // Steps 3 to 17 expect the group number times 16 plus 10, kept to one
                            // byte, where the group number is s - 2. Step 3 is group 1, so 16 + 10
                            // = 26 = 0x1a. Step 12 is group 10, so 160 + 10 = 170 = 0xaa.
                            case 3:
                                if (buffer[1] == 0x1a)
                                {
                                    iProgressValue = 4;
                                    strContent = "区域组二配置";
                                    // On success, step 4 begins by sending index 1. The activation
                                    // just acknowledged (index 0) is not sent again.
                                    CaseAvtice(1);
                                }
                                else
                                {
                                    // The retry keeps iProgressValue at 3. The next valid reply is
                                    // checked against 0x1a again, and CaseAvtice(0) is repeated
                                    // until it matches.
                                    CaseAvtice(0);
                                }
                                break;
                            // The activation steps run through all sixteen groups in order without
                            // reading ps.caseset. Whether a group is enabled matters only later,
                            // when boundary frames are chosen.
                            case 4:
                                if (buffer[1] == 0x2a)
                                {
                                    iProgressValue = 5;
                                    strContent = "区域组三配置";
                                    CaseAvtice(2);
                                }
                                else
                                {
                                    CaseAvtice(1);
                                }
                                break;
                            // Step 5 expects 0x3a, which is 3 × 16 + 10 = 58. On a match it sends
                            // index 2's successor, CaseAvtice(3). Otherwise it repeats
                            // CaseAvtice(2).
                            case 5:
                                if (buffer[1] == 0x3a)
                                {
                                    iProgressValue = 6;
                                    strContent = "区域组四配置";
                                    CaseAvtice(3);
                                }
                                else
                                {
                                    CaseAvtice(2);
                                }
                                break;
                            // Step 6 expects 0x4a (4 × 16 + 10 = 74). As in every activation case,
                            // the advance and the retry differ by exactly one in the index passed
                            // to CaseAvtice.
                            case 6:
                                if (buffer[1] == 0x4a)
                                {
                                    iProgressValue = 7;
                                    strContent = "区域组五配置";
                                    CaseAvtice(4);
                                }
                                else
                                {
                                    CaseAvtice(3);
                                }
                                break;
                            // Step 7 expects 0x5a (90). A match sends CaseAvtice(5), and a
                            // mismatch repeats CaseAvtice(4).
                            case 7:
                                if (buffer[1] == 0x5a)
                                {
                                    iProgressValue = 8;
                                    strContent = "区域组六配置";
                                    CaseAvtice(5);
                                }
                                else
                                {
                                    CaseAvtice(4);
                                }
                                break;
                            // Step 8 expects 0x6a (106). The pattern holds: the step number minus
                            // 2 gives the group whose code is awaited.
                            case 8:
                                if (buffer[1] == 0x6a)
                                {
                                    iProgressValue = 9;
                                    strContent = "区域组七配置";
                                    CaseAvtice(6);
                                }
                                else
                                {
                                    CaseAvtice(5);
                                }
                                break;
                            // Step 9 expects 0x7a (122). A match moves to step 10 and sends
                            // CaseAvtice(7).
                            case 9:
                                if (buffer[1] == 0x7a)
                                {
                                    iProgressValue = 10;
                                    strContent = "区域组八配置";
                                    CaseAvtice(7);
                                }
                                else
                                {
                                    CaseAvtice(6);
                                }
                                break;
                            // Step 10 expects 0x8a (138). CaseAvtice(8), sent on success, is the
                            // ninth activation.
                            case 10:
                                if (buffer[1] == 0x8a)
                                {
                                    iProgressValue = 11;
                                    strContent = "区域组九配置";
                                    CaseAvtice(8);
                                }
                                else
                                {
                                    CaseAvtice(7);
                                }
                                break;
                            // Step 11 expects 0x9a (154). A match advances to 12, whose code
                            // equals the header byte.
                            case 11:
                                if (buffer[1] == 0x9a)
                                {
                                    iProgressValue = 12;
                                    strContent = "区域组十配置";
                                    CaseAvtice(9);
                                }
                                else
                                {
                                    CaseAvtice(8);
                                }
                                break;
                            // At step 12, buffer[1] must equal 0xaa, the same value the frame
                            // search uses as its header. A reply that begins AA AA is still copied
                            // from its first byte, so index 1 holds the code.
                            case 12:
                                if (buffer[1] == 0xaa)
                                {
                                    iProgressValue = 13;
                                    strContent = "区域组十一配置";
                                    CaseAvtice(10);
                                }
                                else
                                {
                                    CaseAvtice(9);
                                }
                                break;
                            // Step 13 expects 0xba (186). A match sends CaseAvtice(11), and a
                            // mismatch repeats CaseAvtice(10).
                            case 13:
                                if (buffer[1] == 0xba)
                                {
                                    iProgressValue = 14;
                                    strContent = "区域组十二配置";
                                    CaseAvtice(11);
                                }
                                else
                                {
                                    CaseAvtice(10);
                                }
                                break;
                            // Step 14 expects 0xca (202). A match sends CaseAvtice(12).
                            case 14:
                                if (buffer[1] == 0xca)
                                {
                                    iProgressValue = 15;
                                    strContent = "区域组十三配置";
                                    CaseAvtice(12);
                                }
                                else
                                {
                                    CaseAvtice(11);
                                }
                                break;
                            // Step 15 expects 0xda (218). A match sends CaseAvtice(13).
                            case 15:
                                if (buffer[1] == 0xda)
                                {
                                    iProgressValue = 16;
                                    strContent = "区域组十四配置";
                                    CaseAvtice(13);
                                }
                                else
                                {
                                    CaseAvtice(12);
                                }
                                break;
                            // Step 16 expects 0xea (234). A match sends CaseAvtice(14).
                            case 16:
                                if (buffer[1] == 0xea)
                                {
                                    iProgressValue = 17;
                                    strContent = "区域组十五配置";
                                    CaseAvtice(14);
                                }
                                else
                                {
                                    CaseAvtice(13);
                                }
                                break;
                            // Step 17 expects 0xfa (250). On a match it sends CaseAvtice(15), the
                            // last activation, and moves to step 18 to await its reply.
                            case 17:
                                if (buffer[1] == 0xfa)
                                {
                                    iProgressValue = 18;
                                    strContent = "区域组十六配置";
                                    CaseAvtice(15);
                                }
                                else
                                {
                                    CaseAvtice(14);
                                }
                                break;
                            // Step 18's code follows the same rule with the value kept to one
                            // byte. 16 × 16 + 10 = 266, and 266 - 256 = 10 = 0x0A. After this
                            // reply, the handler leaves the short-frame stage for good.
                            case 18:
                                if (buffer[1] == 0x0a)
                                {
                                    // From here on, timer4's interval is 50 milliseconds. This
                                    // happens before either the boundary stage or the closing
                                    // frame starts, and this method never sets it back.
                                    timer4.Interval = 50;
                                    // The else-if chain tests ps.caseset[0] to [15] in order, and
                                    // only the first enabled group is started here. Later groups
                                    // are reached from each group's third-boundary case.
                                    // Zero-based index k starts at step 19 + 3k, so index 5 starts
                                    // at 34 and index 11 at 52.
                                    if (ps.caseset[0].bEnabled)
                                    {
                                        strContent = "区域组一防区1边界";
                                        iProgressValue = 19;
                                        // With ReceivedBytesThreshold at 1086, the port raises
                                        // DataReceived only once at least that many bytes are
                                        // buffered. It is set before the first boundary frame is
                                        // sent, so the new size is in place before a reply can
                                        // come back.
                                        serialPort1.ReceivedBytesThreshold = 1086;
                                        // serialPortDownloadProtectZone takes a one-based group
                                        // number and a boundary number from 1 to 3, unlike
                                        // CaseAvtice's zero-based index. Here caseset[0] is sent
                                        // as group 1, boundary 1.
                                        serialPortDownloadProtectZone(1, 1);
                                    }
                                    else if (ps.caseset[1].bEnabled)
                                    {
                                        strContent = "区域组二防区1边界";
                                        // With group 1 disabled and group 2 enabled, the download
                                        // skips steps 19 to 21 entirely. Group 2's first step is
                                        // 19 + 3 × 1 = 22.
                                        iProgressValue = 22;
                                        serialPort1.ReceivedBytesThreshold = 1086;
                                        serialPortDownloadProtectZone(2, 1);
                                    }
                                    else if (ps.caseset[2].bEnabled)
                                    {
                                        strContent = "区域组三防区1边界";
                                        iProgressValue = 25;
                                        serialPort1.ReceivedBytesThreshold = 1086;
                                        serialPortDownloadProtectZone(3, 1);
                                    }
                                    else if (ps.caseset[3].bEnabled)
                                    {
                                        strContent = "区域组四防区1边界";
                                        iProgressValue = 28;
                                        serialPort1.ReceivedBytesThreshold = 1086;
                                        serialPortDownloadProtectZone(4, 1);
                                    }
                                    else if (ps.caseset[4].bEnabled)
                                    {
                                        strContent = "区域组五防区1边界";
                                        iProgressValue = 31;
                                        serialPort1.ReceivedBytesThreshold = 1086;
                                        serialPortDownloadProtectZone(5, 1);
                                    }
                                    else if (ps.caseset[5].bEnabled)
                                    {
                                        strContent = "区域组六防区1边界";
                                        iProgressValue = 34;
                                        serialPort1.ReceivedBytesThreshold = 1086;
                                        serialPortDownloadProtectZone(6, 1);
                                    }
                                    else if (ps.caseset[6].bEnabled)
                                    {
                                        strContent = "区域组七防区1边界";
                                        iProgressValue = 37;
                                        serialPort1.ReceivedBytesThreshold = 1086;
                                        serialPortDownloadProtectZone(7, 1);
                                    }
                                    else if (ps.caseset[7].bEnabled)
                                    {
                                        strContent = "区域组八防区1边界";
                                        iProgressValue = 40;
                                        serialPort1.ReceivedBytesThreshold = 1086;
                                        serialPortDownloadProtectZone(8, 1);
                                    }
                                    else if (ps.caseset[8].bEnabled)
                                    {
                                        strContent = "区域组九防区1边界";
                                        iProgressValue = 43;
                                        serialPort1.ReceivedBytesThreshold = 1086;
                                        serialPortDownloadProtectZone(9, 1);
                                    }
                                    else if (ps.caseset[9].bEnabled)
                                    {
                                        strContent = "区域组十防区1边界";
                                        iProgressValue = 46;
                                        serialPort1.ReceivedBytesThreshold = 1086;
                                        serialPortDownloadProtectZone(10, 1);
                                    }
                                    else if (ps.caseset[10].bEnabled)
                                    {
                                        strContent = "区域组十一防区1边界";
                                        iProgressValue = 49;
                                        serialPort1.ReceivedBytesThreshold = 1086;
                                        serialPortDownloadProtectZone(11, 1);
                                    }
                                    else if (ps.caseset[11].bEnabled)
                                    {
                                        strContent = "区域组十二防区1边界";
                                        // Group twelve's first step is 52, the case that checks
                                        // 0xCE. Otherwise the reply matches no case and nothing is
                                        // sent.
                                        iProgressValue = 52;
                                        serialPort1.ReceivedBytesThreshold = 1086;
                                        serialPortDownloadProtectZone(12, 1);
                                    }
                                    else if (ps.caseset[12].bEnabled)
                                    {
                                        strContent = "区域组十三防区1边界";
                                        iProgressValue = 55;
                                        serialPort1.ReceivedBytesThreshold = 1086;
                                        serialPortDownloadProtectZone(13, 1);
                                    }
                                    else if (ps.caseset[13].bEnabled)
                                    {
                                        strContent = "区域组十四防区1边界";
                                        // Group fourteen's first step is 58, the case that checks
                                        // 0xE0.
                                        iProgressValue = 58;
                                        serialPort1.ReceivedBytesThreshold = 1086;
                                        serialPortDownloadProtectZone(14, 1);
                                    }
                                    else if (ps.caseset[14].bEnabled)
                                    {
                                        strContent = "区域组十五防区1边界";
                                        iProgressValue = 61;
                                        serialPort1.ReceivedBytesThreshold = 1086;
                                        serialPortDownloadProtectZone(15, 1);
                                    }
                                    else if (ps.caseset[15].bEnabled)
                                    {
                                        strContent = "区域组十六防区1边界";
                                        iProgressValue = 64;
                                        serialPort1.ReceivedBytesThreshold = 1086;
                                        // If only group 16 is enabled, the boundary stage is steps
                                        // 64, 65 and 66, and step 66 then leads to closing.
                                        serialPortDownloadProtectZone(16, 1);
                                    }
                                    else
                                    {
                                        strContent = "配置完成";
                                        // Step 67 is above 66. That sends the
                                        // next reply to the closing branch instead of any boundary
                                        // case.
                                        iProgressValue = 67;
                                        // With no group enabled, no boundary frame is sent. The
                                        // threshold goes back to 8 for the short closing reply,
                                        // and CommunicationClose sends the closing frame.
                                        serialPort1.ReceivedBytesThreshold = 8;
                                        CommunicationClose();
                                    }
                                }
                                else
                                {
                                    // A wrong code at step 18 resends CaseAvtice(15), the
                                    // sixteenth activation. The boundary stage does not start, and
                                    // timer4 is not changed, until 0x0A arrives.
                                    CaseAvtice(15);
                                }
                                break;
                        }
                    }
                    else
                    {
                        // Clearing the input drops any bytes already received after this batch, so
                        // a stale partial reply is not read on the next event. Clearing the output
                        // drops anything still queued from the earlier send.
                        serialPort1.DiscardInBuffer();
                        serialPort1.DiscardOutBuffer();
                        // The first eight bytes of bsnd are written out without calling any sender
                        // and without changing the step. What goes out is whatever that shared
                        // array holds at this moment.
                        serialPort1.Write(bsnd, 0, 8);
                    }
                }
                else if (iProgressValue < 67)
                {
                    // Steps 19 to 66 give each group three steps. For group g, the first is 19 +
                    // 3(g - 1), and the second and third follow it. Group 7 therefore uses 37, 38
                    // and 39, and group 16 uses 64, 65 and 66.
                    if (CheckData(buffer))
                    {
                        // Every value from 19 to 66 has a case, so each step in this range has its
                        // own code check and its own retry sender.
                        switch (iProgressValue)
                        {
                            // For most groups, the three boundary codes are g × 16 plus 14, 15 and
                            // 13, kept to one byte. Group 1 gives 0x1E, 0x1F and 0x1D, and group 3
                            // gives 0x3E, 0x3F and 0x3D.
                            case 19:
                                if (buffer[1] == 0x1E)
                                {
                                    // Group one's second step is 20, the case that checks
                                    // 0x1F. If the value
                                    // matches no case label, the next valid reply is silently
                                    // dropped.
                                    iProgressValue = 20;
                                    strContent = "区域组一防区2边界";
                                    // On 0x1E, group 1's second boundary goes out. Within a group,
                                    // the boundaries are always sent in the order 1, 2, 3.
                                    serialPortDownloadProtectZone(1, 2);
                                }
                                else
                                {
                                    // A valid frame with the wrong code sends the same group and
                                    // boundary again, and the step stays unchanged. Each boundary
                                    // case retries through serialPortDownloadProtectZone with its
                                    // own pair of numbers.
                                    serialPortDownloadProtectZone(1, 1);
                                }
                                break;
                            // Step 20 moves on only for 0x1F, the group 1 value 16 + 15 = 31.
                            case 20:
                                if (buffer[1] == 0x1F)
                                {
                                    iProgressValue = 21;
                                    strContent = "区域组一防区3边界";
                                    // Boundary 3 is the group's last frame. The reply to it is
                                    // handled by the step that chooses what comes next.
                                    serialPortDownloadProtectZone(1, 3);
                                }
                                else
                                {
                                    serialPortDownloadProtectZone(1, 2);
                                }
                                break;
                            // The third-boundary code ends the group. The chain that follows
                            // starts at ps.caseset[1], the next group, so groups with bEnabled
                            // false get no boundary frames at all.
                            case 21:
                                if (buffer[1] == 0x1D)
                                {
                                    // Each branch jumps to its target group's first step, 19 + 3k
                                    // for index k. The chain is the step-18 chain with the groups
                                    // already finished removed. bEnabled is read again at this
                                    // moment, not taken from the earlier pass.
                                    if (ps.caseset[1].bEnabled)
                                    {
                                        strContent = "区域组二防区1边界";
                                        // When group 2 is enabled, it follows group 1 directly,
                                        // and the step moves from 21 to 22 with no gap.
                                        iProgressValue = 22;
                                        serialPortDownloadProtectZone(2, 1);
                                    }
                                    else if (ps.caseset[2].bEnabled)
                                    {
                                        strContent = "区域组三防区1边界";
                                        iProgressValue = 25;
                                        serialPortDownloadProtectZone(3, 1);
                                    }
                                    else if (ps.caseset[3].bEnabled)
                                    {
                                        strContent = "区域组四防区1边界";
                                        iProgressValue = 28;
                                        serialPortDownloadProtectZone(4, 1);
                                    }
                                    else if (ps.caseset[4].bEnabled)
                                    {
                                        strContent = "区域组五防区1边界";
                                        iProgressValue = 31;
                                        serialPortDownloadProtectZone(5, 1);
                                    }
                                    else if (ps.caseset[5].bEnabled)
                                    {
                                        strContent = "区域组六防区1边界";
                                        iProgressValue = 34;
                                        serialPortDownloadProtectZone(6, 1);
                                    }
                                    else if (ps.caseset[6].bEnabled)
                                    {
                                        strContent = "区域组七防区1边界";
                                        iProgressValue = 37;
                                        serialPortDownloadProtectZone(7, 1);
                                    }
                                    else if (ps.caseset[7].bEnabled)
                                    {
                                        strContent = "区域组八防区1边界";
                                        iProgressValue = 40;
                                        serialPortDownloadProtectZone(8, 1);
                                    }
                                    else if (ps.caseset[8].bEnabled)
                                    {
                                        strContent = "区域组九防区1边界";
                                        iProgressValue = 43;
                                        serialPortDownloadProtectZone(9, 1);
                                    }
                                    else if (ps.caseset[9].bEnabled)
                                    {
                                        strContent = "区域组十防区1边界";
                                        iProgressValue = 46;
                                        serialPortDownloadProtectZone(10, 1);
                                    }
                                    else if (ps.caseset[10].bEnabled)
                                    {
                                        strContent = "区域组十一防区1边界";
                                        iProgressValue = 49;
                                        serialPortDownloadProtectZone(11, 1);
                                    }
                                    else if (ps.caseset[11].bEnabled)
                                    {
                                        strContent = "区域组十二防区1边界";
                                        iProgressValue = 52;
                                        serialPortDownloadProtectZone(12, 1);
                                    }
                                    else if (ps.caseset[12].bEnabled)
                                    {
                                        strContent = "区域组十三防区1边界";
                                        iProgressValue = 55;
                                        serialPortDownloadProtectZone(13, 1);
                                    }
                                    else if (ps.caseset[13].bEnabled)
                                    {
                                        strContent = "区域组十四防区1边界";
                                        iProgressValue = 58;
                                        serialPortDownloadProtectZone(14, 1);
                                    }
                                    else if (ps.caseset[14].bEnabled)
                                    {
                                        strContent = "区域组十五防区1边界";
                                        iProgressValue = 61;
                                        serialPortDownloadProtectZone(15, 1);
                                    }
                                    else if (ps.caseset[15].bEnabled)
                                    {
                                        strContent = "区域组十六防区1边界";
                                        iProgressValue = 64;
                                        serialPortDownloadProtectZone(16, 1);
                                    }
                                    else
                                    {
                                        strContent = "配置完成";
                                        iProgressValue = 67;
                                        // When no later group is enabled, the step jumps to 67 and
                                        // the closing frame goes out. This path does not touch
                                        // ReceivedBytesThreshold, which keeps the value set at
                                        // step 18.
                                        CommunicationClose();
                                    }
                                }
                                else
                                {
                                    // A wrong code at step 21 resends boundary 3 of group 1, the
                                    // frame whose reply is being awaited.
                                    serialPortDownloadProtectZone(1, 3);
                                }
                                break;
                            // Group 2 uses steps 22, 23 and 24, with codes 0x2E, 0x2F and 0x2D.
                            case 22:
                                if (buffer[1] == 0x2E)
                                {
                                    strContent = "区域组二告警区1边界";
                                    iProgressValue = 23;
                                    // On success, boundary 2 of group 2 goes out. Only strContent
                                    // differs in wording here, and it has no effect on the step
                                    // numbers or codes.
                                    serialPortDownloadProtectZone(2, 2);
                                }
                                else
                                {
                                    serialPortDownloadProtectZone(2, 1);
                                }
                                break;
                            // Step 23 awaits 0x2F, which is 2 × 16 + 15 = 47.
                            case 23:
                                if (buffer[1] == 0x2F)
                                {
                                    strContent = "区域组二防区3边界";
                                    iProgressValue = 24;
                                    serialPortDownloadProtectZone(2, 3);
                                }
                                else
                                {
                                    serialPortDownloadProtectZone(2, 2);
                                }
                                break;
                            // After group 2, the chain begins at caseset[2]. With only groups 2
                            // and 5 enabled, the download goes from step 24 to step 31, skipping
                            // 25 to 30.
                            case 24:
                                if (buffer[1] == 0x2D)
                                {
                                    if (ps.caseset[2].bEnabled)
                                    {
                                        strContent = "区域组三防区1边界";
                                        // Group 3 starts at 19 + 3 × 2 = 25.
                                        iProgressValue = 25;
                                        serialPortDownloadProtectZone(3, 1);
                                    }
                                    else if (ps.caseset[3].bEnabled)
                                    {
                                        strContent = "区域组四防区1边界";
                                        iProgressValue = 28;
                                        serialPortDownloadProtectZone(4, 1);
                                    }
                                    else if (ps.caseset[4].bEnabled)
                                    {
                                        strContent = "区域组五防区1边界";
                                        iProgressValue = 31;
                                        serialPortDownloadProtectZone(5, 1);
                                    }
                                    else if (ps.caseset[5].bEnabled)
                                    {
                                        strContent = "区域组六防区1边界";
                                        iProgressValue = 34;
                                        serialPortDownloadProtectZone(6, 1);
                                    }
                                    else if (ps.caseset[6].bEnabled)
                                    {
                                        strContent = "区域组七防区1边界";
                                        iProgressValue = 37;
                                        serialPortDownloadProtectZone(7, 1);
                                    }
                                    else if (ps.caseset[7].bEnabled)
                                    {
                                        strContent = "区域组八防区1边界";
                                        iProgressValue = 40;
                                        serialPortDownloadProtectZone(8, 1);
                                    }
                                    else if (ps.caseset[8].bEnabled)
                                    {
                                        strContent = "区域组九防区1边界";
                                        iProgressValue = 43;
                                        serialPortDownloadProtectZone(9, 1);
                                    }
                                    else if (ps.caseset[9].bEnabled)
                                    {
                                        strContent = "区域组十防区1边界";
                                        iProgressValue = 46;
                                        serialPortDownloadProtectZone(10, 1);
                                    }
                                    else if (ps.caseset[10].bEnabled)
                                    {
                                        strContent = "区域组十一防区1边界";
                                        iProgressValue = 49;
                                        serialPortDownloadProtectZone(11, 1);
                                    }
                                    else if (ps.caseset[11].bEnabled)
                                    {
                                        strContent = "区域组十二防区1边界";
                                        iProgressValue = 52;
                                        serialPortDownloadProtectZone(12, 1);
                                    }
                                    else if (ps.caseset[12].bEnabled)
                                    {
                                        strContent = "区域组十三防区1边界";
                                        iProgressValue = 55;
                                        serialPortDownloadProtectZone(13, 1);
                                    }
                                    else if (ps.caseset[13].bEnabled)
                                    {
                                        strContent = "区域组十四防区1边界";
                                        iProgressValue = 58;
                                        serialPortDownloadProtectZone(14, 1);
                                    }
                                    else if (ps.caseset[14].bEnabled)
                                    {
                                        strContent = "区域组十五防区1边界";
                                        iProgressValue = 61;
                                        serialPortDownloadProtectZone(15, 1);
                                    }
                                    else if (ps.caseset[15].bEnabled)
                                    {
                                        strContent = "区域组十六防区1边界";
                                        iProgressValue = 64;
                                        serialPortDownloadProtectZone(16, 1);
                                    }
                                    else
                                    {
                                        strContent = "配置完成";
                                        iProgressValue = 67;
                                        CommunicationClose();
                                    }
                                }
                                else
                                {
                                    // A wrong code at step 24 resends boundary 3 of group 2. The
                                    // chain is evaluated only after the correct 0x2D arrives.
                                    serialPortDownloadProtectZone(2, 3);
                                }
                                break;
                            case 25:
                                // 0x3e confirms group three's first boundary.
                                if (buffer[1] == 0x3e)
                                {
                                    strContent = "读取区域组三防护区2边界";
                                    // Group 3's second step, 26, awaits 0x3F. The step is set
                                    // before the frame is sent, as in every case.
                                    iProgressValue = 26;
                                    serialPortDownloadProtectZone(3, 2);
                                }
                                else
                                {
                                    serialPortDownloadProtectZone(3, 1);
                                }
                                break;
                            // Step 26 checks 0x3F. Its else branch has no braces, so it contains
                            // only the resend, and the break runs after either branch.
                            case 26:
                                if (buffer[1] == 0x3F)
                                {
                                    strContent = "读取区域组三防护区3边界";
                                    iProgressValue = 27;
                                    serialPortDownloadProtectZone(3, 3);
                                }
                                else
                                    serialPortDownloadProtectZone(3, 2);
                                break;
                            // Group 3 closes on 0x3D, and the chain then starts at caseset[3],
                            // group 4.
                            case 27:
                                if (buffer[1] == 0x3D)
                                {
                                    if (ps.caseset[3].bEnabled)
                                    {
                                        strContent = "区域组四防区1边界";
                                        iProgressValue = 28;
                                        serialPortDownloadProtectZone(4, 1);
                                    }
                                    else if (ps.caseset[4].bEnabled)
                                    {
                                        strContent = "区域组五防区1边界";
                                        iProgressValue = 31;
                                        serialPortDownloadProtectZone(5, 1);
                                    }
                                    else if (ps.caseset[5].bEnabled)
                                    {
                                        strContent = "区域组六防区1边界";
                                        iProgressValue = 34;
                                        serialPortDownloadProtectZone(6, 1);
                                    }
                                    else if (ps.caseset[6].bEnabled)
                                    {
                                        strContent = "区域组七防区1边界";
                                        iProgressValue = 37;
                                        serialPortDownloadProtectZone(7, 1);
                                    }
                                    else if (ps.caseset[7].bEnabled)
                                    {
                                        strContent = "区域组八防区1边界";
                                        iProgressValue = 40;
                                        serialPortDownloadProtectZone(8, 1);
                                    }
                                    else if (ps.caseset[8].bEnabled)
                                    {
                                        strContent = "区域组九防区1边界";
                                        iProgressValue = 43;
                                        serialPortDownloadProtectZone(9, 1);
                                    }
                                    else if (ps.caseset[9].bEnabled)
                                    {
                                        strContent = "区域组十防区1边界";
                                        iProgressValue = 46;
                                        serialPortDownloadProtectZone(10, 1);
                                    }
                                    else if (ps.caseset[10].bEnabled)
                                    {
                                        strContent = "区域组十一防区1边界";
                                        iProgressValue = 49;
                                        serialPortDownloadProtectZone(11, 1);
                                    }
                                    else if (ps.caseset[11].bEnabled)
                                    {
                                        strContent = "区域组十二防区1边界";
                                        iProgressValue = 52;
                                        serialPortDownloadProtectZone(12, 1);
                                    }
                                    else if (ps.caseset[12].bEnabled)
                                    {
                                        strContent = "区域组十三防区1边界";
                                        iProgressValue = 55;
                                        serialPortDownloadProtectZone(13, 1);
                                    }
                                    else if (ps.caseset[13].bEnabled)
                                    {
                                        strContent = "区域组十四防区1边界";
                                        iProgressValue = 58;
                                        serialPortDownloadProtectZone(14, 1);
                                    }
                                    else if (ps.caseset[14].bEnabled)
                                    {
                                        strContent = "区域组十五防区1边界";
                                        iProgressValue = 61;
                                        serialPortDownloadProtectZone(15, 1);
                                    }
                                    else if (ps.caseset[15].bEnabled)
                                    {
                                        strContent = "区域组十六防区1边界";
                                        iProgressValue = 64;
                                        serialPortDownloadProtectZone(16, 1);
                                    }
                                    else
                                    {
                                        strContent = "配置完成";
                                        iProgressValue = 67;
                                        CommunicationClose();
                                    }
                                }
                                else
                                {
                                    serialPortDownloadProtectZone(3, 3);
                                }
                                break;
                            // Group 4 uses steps 28 to 30, with codes 0x4E, 0x4F and 0x4D (78, 79
                            // and 77).
                            case 28:
                                if (buffer[1] == 0x4E)
                                {
                                    strContent = "读取区域组四防护区2边界";
                                    iProgressValue = 29;
                                    serialPortDownloadProtectZone(4, 2);
                                }
                                else
                                {
                                    serialPortDownloadProtectZone(4, 1);
                                }
                                break;
                            case 29:
                                if (buffer[1] == 0x4F)
                                {
                                    strContent = "读取区域组四防护区3边界";
                                    iProgressValue = 30;
                                    serialPortDownloadProtectZone(4, 3);
                                }
                                else
                                    serialPortDownloadProtectZone(4, 2);
                                break;
                            // Step 30 closes group 4 on 0x4D. The search then runs over caseset[4]
                            // to [15].
                            case 30:
                                if (buffer[1] == 0x4D)
                                {
                                    if (ps.caseset[4].bEnabled)
                                    {
                                        strContent = "区域组五防区1边界";
                                        iProgressValue = 31;
                                        serialPortDownloadProtectZone(5, 1);
                                    }
                                    else if (ps.caseset[5].bEnabled)
                                    {
                                        strContent = "区域组六防区1边界";
                                        iProgressValue = 34;
                                        serialPortDownloadProtectZone(6, 1);
                                    }
                                    else if (ps.caseset[6].bEnabled)
                                    {
                                        strContent = "区域组七防区1边界";
                                        iProgressValue = 37;
                                        serialPortDownloadProtectZone(7, 1);
                                    }
                                    else if (ps.caseset[7].bEnabled)
                                    {
                                        strContent = "区域组八防区1边界";
                                        iProgressValue = 40;
                                        serialPortDownloadProtectZone(8, 1);
                                    }
                                    else if (ps.caseset[8].bEnabled)
                                    {
                                        strContent = "区域组九防区1边界";
                                        iProgressValue = 43;
                                        serialPortDownloadProtectZone(9, 1);
                                    }
                                    else if (ps.caseset[9].bEnabled)
                                    {
                                        strContent = "区域组十防区1边界";
                                        iProgressValue = 46;
                                        serialPortDownloadProtectZone(10, 1);
                                    }
                                    else if (ps.caseset[10].bEnabled)
                                    {
                                        strContent = "区域组十一防区1边界";
                                        iProgressValue = 49;
                                        serialPortDownloadProtectZone(11, 1);
                                    }
                                    else if (ps.caseset[11].bEnabled)
                                    {
                                        strContent = "区域组十二防区1边界";
                                        iProgressValue = 52;
                                        serialPortDownloadProtectZone(12, 1);
                                    }
                                    else if (ps.caseset[12].bEnabled)
                                    {
                                        strContent = "区域组十三防区1边界";
                                        iProgressValue = 55;
                                        serialPortDownloadProtectZone(13, 1);
                                    }
                                    else if (ps.caseset[13].bEnabled)
                                    {
                                        strContent = "区域组十四防区1边界";
                                        iProgressValue = 58;
                                        serialPortDownloadProtectZone(14, 1);
                                    }
                                    else if (ps.caseset[14].bEnabled)
                                    {
                                        strContent = "区域组十五防区1边界";
                                        iProgressValue = 61;
                                        serialPortDownloadProtectZone(15, 1);
                                    }
                                    else if (ps.caseset[15].bEnabled)
                                    {
                                        strContent = "区域组十六防区1边界";
                                        iProgressValue = 64;
                                        serialPortDownloadProtectZone(16, 1);
                                    }
                                    else
                                    {
                                        strContent = "配置完成";
                                        iProgressValue = 67;
                                        CommunicationClose();
                                    }
                                }
                                else
                                {
                                    serialPortDownloadProtectZone(4, 3);
                                }
                                break;
                            // Group 5 uses steps 31 to 33, with codes 0x5E, 0x5F and 0x5D.
                            case 31:
                                if (buffer[1] == 0x5E)
                                {
                                    strContent = "区域组五防护区2边界";
                                    iProgressValue = 32;
                                    serialPortDownloadProtectZone(5, 2);
                                }
                                else
                                {
                                    serialPortDownloadProtectZone(5, 1);
                                }
                                break;
                            case 32:
                                if (buffer[1] == 0x5F)
                                {
                                    strContent = "区域组五防护区3边界";
                                    iProgressValue = 33;
                                    serialPortDownloadProtectZone(5, 3);
                                }
                                else
                                {
                                    serialPortDownloadProtectZone(5, 2);
                                }
                                break;
                            // If groups 6 to 16 are all disabled, the 0x5D reply moves straight to
                            // step 67 and the closing frame.
                            case 33:
                                if (buffer[1] == 0x5D)
                                {
                                    if (ps.caseset[5].bEnabled)
                                    {
                                        strContent = "区域组六防区1边界";
                                        iProgressValue = 34;
                                        serialPortDownloadProtectZone(6, 1);
                                    }
                                    else if (ps.caseset[6].bEnabled)
                                    {
                                        strContent = "区域组七防区1边界";
                                        iProgressValue = 37;
                                        serialPortDownloadProtectZone(7, 1);
                                    }
                                    else if (ps.caseset[7].bEnabled)
                                    {
                                        strContent = "区域组八防区1边界";
                                        iProgressValue = 40;
                                        serialPortDownloadProtectZone(8, 1);
                                    }
                                    else if (ps.caseset[8].bEnabled)
                                    {
                                        strContent = "区域组九防区1边界";
                                        iProgressValue = 43;
                                        serialPortDownloadProtectZone(9, 1);
                                    }
                                    else if (ps.caseset[9].bEnabled)
                                    {
                                        strContent = "区域组十防区1边界";
                                        iProgressValue = 46;
                                        serialPortDownloadProtectZone(10, 1);
                                    }
                                    else if (ps.caseset[10].bEnabled)
                                    {
                                        strContent = "区域组十一防区1边界";
                                        iProgressValue = 49;
                                        serialPortDownloadProtectZone(11, 1);
                                    }
                                    else if (ps.caseset[11].bEnabled)
                                    {
                                        strContent = "区域组十二防区1边界";
                                        iProgressValue = 52;
                                        serialPortDownloadProtectZone(12, 1);
                                    }
                                    else if (ps.caseset[12].bEnabled)
                                    {
                                        strContent = "区域组十三防区1边界";
                                        iProgressValue = 55;
                                        serialPortDownloadProtectZone(13, 1);
                                    }
                                    else if (ps.caseset[13].bEnabled)
                                    {
                                        strContent = "区域组十四防区1边界";
                                        iProgressValue = 58;
                                        serialPortDownloadProtectZone(14, 1);
                                    }
                                    else if (ps.caseset[14].bEnabled)
                                    {
                                        strContent = "区域组十五防区1边界";
                                        iProgressValue = 61;
                                        serialPortDownloadProtectZone(15, 1);
                                    }
                                    else if (ps.caseset[15].bEnabled)
                                    {
                                        strContent = "区域组十六防区1边界";
                                        iProgressValue = 64;
                                        serialPortDownloadProtectZone(16, 1);
                                    }
                                    else
                                    {
                                        strContent = "配置完成";
                                        iProgressValue = 67;
                                        CommunicationClose();
                                    }
                                }
                                else
                                {
                                    serialPortDownloadProtectZone(5, 3);
                                }
                                break;
                            // Group 6 uses steps 34 to 36, with codes 0x6E, 0x6F and 0x6D.
                            case 34:
                                if (buffer[1] == 0x6E)
                                {
                                    strContent = "区域组六防护区2边界";
                                    iProgressValue = 35;
                                    serialPortDownloadProtectZone(6, 2);
                                }
                                else
                                {
                                    serialPortDownloadProtectZone(6, 1);
                                }
                                break;
                            case 35:
                                if (buffer[1] == 0x6F)
                                {
                                    strContent = "区域组六防护区3边界";
                                    iProgressValue = 36;
                                    serialPortDownloadProtectZone(6, 3);
                                }
                                else
                                {
                                    serialPortDownloadProtectZone(6, 2);
                                }
                                break;
                            // Step 36 closes group 6 on 0x6D, and the search starts at caseset[6],
                            // group 7.
                            case 36:
                                if (buffer[1] == 0x6D)
                                {
                                    if (ps.caseset[6].bEnabled)
                                    {
                                        strContent = "区域组七防区1边界";
                                        iProgressValue = 37;
                                        serialPortDownloadProtectZone(7, 1);
                                    }
                                    else if (ps.caseset[7].bEnabled)
                                    {
                                        strContent = "区域组八防区1边界";
                                        iProgressValue = 40;
                                        serialPortDownloadProtectZone(8, 1);
                                    }
                                    else if (ps.caseset[8].bEnabled)
                                    {
                                        strContent = "区域组九防区1边界";
                                        iProgressValue = 43;
                                        serialPortDownloadProtectZone(9, 1);
                                    }
                                    else if (ps.caseset[9].bEnabled)
                                    {
                                        strContent = "区域组十防区1边界";
                                        iProgressValue = 46;
                                        serialPortDownloadProtectZone(10, 1);
                                    }
                                    else if (ps.caseset[10].bEnabled)
                                    {
                                        strContent = "区域组十一防区1边界";
                                        iProgressValue = 49;
                                        serialPortDownloadProtectZone(11, 1);
                                    }
                                    else if (ps.caseset[11].bEnabled)
                                    {
                                        strContent = "区域组十二防区1边界";
                                        iProgressValue = 52;
                                        serialPortDownloadProtectZone(12, 1);
                                    }
                                    else if (ps.caseset[12].bEnabled)
                                    {
                                        strContent = "区域组十三防区1边界";
                                        iProgressValue = 55;
                                        serialPortDownloadProtectZone(13, 1);
                                    }
                                    else if (ps.caseset[13].bEnabled)
                                    {
                                        strContent = "区域组十四防区1边界";
                                        iProgressValue = 58;
                                        serialPortDownloadProtectZone(14, 1);
                                    }
                                    else if (ps.caseset[14].bEnabled)
                                    {
                                        strContent = "区域组十五防区1边界";
                                        iProgressValue = 61;
                                        serialPortDownloadProtectZone(15, 1);
                                    }
                                    else if (ps.caseset[15].bEnabled)
                                    {
                                        strContent = "区域组十六防区1边界";
                                        iProgressValue = 64;
                                        serialPortDownloadProtectZone(16, 1);
                                    }
                                    else
                                    {
                                        strContent = "配置完成";
                                        iProgressValue = 67;
                                        CommunicationClose();
                                    }
                                }
                                else
                                {
                                    serialPortDownloadProtectZone(6, 3);
                                }
                                break;
                            // Group 7 uses steps 37 to 39, with codes 0x7E, 0x7F and 0x7D. Its
                            // retries sit in else branches without braces, each holding only the
                            // single resend call.
                            case 37:
                                if (buffer[1] == 0x7E)
                                {
                                    strContent = "区域组七防护区2边界";
                                    iProgressValue = 38;
                                    serialPortDownloadProtectZone(7, 2);
                                }
                                else
                                    serialPortDownloadProtectZone(7, 1);
                                break;
                            case 38:
                                if (buffer[1] == 0x7F)
                                {
                                    strContent = "区域组七防护区3边界";
                                    iProgressValue = 39;
                                    serialPortDownloadProtectZone(7, 3);
                                }
                                else
                                    serialPortDownloadProtectZone(7, 2);
                                break;
                            // Step 39 closes group 7 on 0x7D, and the search starts at caseset[7],
                            // group 8.
                            case 39:
                                if (buffer[1] == 0x7D)
                                {
                                    if (ps.caseset[7].bEnabled)
                                    {
                                        strContent = "区域组八防区1边界";
                                        iProgressValue = 40;
                                        serialPortDownloadProtectZone(8, 1);
                                    }
                                    else if (ps.caseset[8].bEnabled)
                                    {
                                        strContent = "区域组九防区1边界";
                                        iProgressValue = 43;
                                        serialPortDownloadProtectZone(9, 1);
                                    }
                                    else if (ps.caseset[9].bEnabled)
                                    {
                                        strContent = "区域组十防区1边界";
                                        iProgressValue = 46;
                                        serialPortDownloadProtectZone(10, 1);
                                    }
                                    else if (ps.caseset[10].bEnabled)
                                    {
                                        strContent = "区域组十一防区1边界";
                                        iProgressValue = 49;
                                        serialPortDownloadProtectZone(11, 1);
                                    }
                                    else if (ps.caseset[11].bEnabled)
                                    {
                                        strContent = "区域组十二防区1边界";
                                        iProgressValue = 52;
                                        serialPortDownloadProtectZone(12, 1);
                                    }
                                    else if (ps.caseset[12].bEnabled)
                                    {
                                        strContent = "区域组十三防区1边界";
                                        iProgressValue = 55;
                                        serialPortDownloadProtectZone(13, 1);
                                    }
                                    else if (ps.caseset[13].bEnabled)
                                    {
                                        strContent = "区域组十四防区1边界";
                                        iProgressValue = 58;
                                        serialPortDownloadProtectZone(14, 1);
                                    }
                                    else if (ps.caseset[14].bEnabled)
                                    {
                                        strContent = "区域组十五防区1边界";
                                        iProgressValue = 61;
                                        serialPortDownloadProtectZone(15, 1);
                                    }
                                    else if (ps.caseset[15].bEnabled)
                                    {
                                        strContent = "区域组十六防区1边界";
                                        iProgressValue = 64;
                                        serialPortDownloadProtectZone(16, 1);
                                    }
                                    else
                                    {
                                        strContent = "配置完成";
                                        iProgressValue = 67;
                                        CommunicationClose();
                                    }
                                }
                                else
                                    serialPortDownloadProtectZone(7, 3);

                                // The blank line before this break does not matter. The break ends
                                // case 39 after either branch.
                                break;
                            // Group 8 uses steps 40 to 42, with codes 0x8E, 0x8F and 0x8D.
                            case 40:
                                if (buffer[1] == 0x8E)
                                {
                                    strContent = "区域组八防护区2边界";
                                    iProgressValue = 41;
                                    serialPortDownloadProtectZone(8, 2);
                                }
                                else
                                    serialPortDownloadProtectZone(8, 1);
                                break;
                            case 41:
                                if (buffer[1] == 0x8F)
                                {
                                    strContent = "区域组八防护区3边界";
                                    iProgressValue = 42;
                                    serialPortDownloadProtectZone(8, 3);
                                }
                                else
                                    serialPortDownloadProtectZone(8, 2);
                                break;
                            // Step 42 closes group 8 on 0x8D, and the search starts at caseset[8],
                            // group 9.
                            case 42:
                                if (buffer[1] == 0x8D)
                                {
                                    if (ps.caseset[8].bEnabled)
                                    {
                                        strContent = "区域组九防区1边界";
                                        iProgressValue = 43;
                                        serialPortDownloadProtectZone(9, 1);
                                    }
                                    else if (ps.caseset[9].bEnabled)
                                    {
                                        strContent = "区域组十防区1边界";
                                        iProgressValue = 46;
                                        serialPortDownloadProtectZone(10, 1);
                                    }
                                    else if (ps.caseset[10].bEnabled)
                                    {
                                        strContent = "区域组十一防区1边界";
                                        iProgressValue = 49;
                                        serialPortDownloadProtectZone(11, 1);
                                    }
                                    else if (ps.caseset[11].bEnabled)
                                    {
                                        strContent = "区域组十二防区1边界";
                                        iProgressValue = 52;
                                        serialPortDownloadProtectZone(12, 1);
                                    }
                                    else if (ps.caseset[12].bEnabled)
                                    {
                                        strContent = "区域组十三防区1边界";
                                        iProgressValue = 55;
                                        serialPortDownloadProtectZone(13, 1);
                                    }
                                    else if (ps.caseset[13].bEnabled)
                                    {
                                        strContent = "区域组十四防区1边界";
                                        iProgressValue = 58;
                                        serialPortDownloadProtectZone(14, 1);
                                    }
                                    else if (ps.caseset[14].bEnabled)
                                    {
                                        strContent = "区域组十五防区1边界";
                                        iProgressValue = 61;
                                        serialPortDownloadProtectZone(15, 1);
                                    }
                                    else if (ps.caseset[15].bEnabled)
                                    {
                                        strContent = "区域组十六防区1边界";
                                        iProgressValue = 64;
                                        serialPortDownloadProtectZone(16, 1);
                                    }
                                    else
                                    {
                                        strContent = "配置完成";
                                        iProgressValue = 67;
                                        CommunicationClose();
                                    }
                                }
                                else
                                    serialPortDownloadProtectZone(8, 3);
                                break;
                            // Group 9 uses steps 43 to 45, with codes 0x9E, 0x9F and 0x9D.
                            case 43:
                                if (buffer[1] == 0x9E)
                                {
                                    strContent = "区域组九防护区2边界";
                                    iProgressValue = 44;
                                    serialPortDownloadProtectZone(9, 2);
                                }
                                else
                                    serialPortDownloadProtectZone(9, 1);
                                break;
                            case 44:
                                if (buffer[1] == 0x9F)
                                {
                                    strContent = "区域组九防护区3边界";
                                    iProgressValue = 45;
                                    serialPortDownloadProtectZone(9, 3);
                                }
                                else
                                    serialPortDownloadProtectZone(9, 2);
                                break;
                            // Step 45 closes group 9 on 0x9D, and the search starts at caseset[9],
                            // group 10.
                            case 45:
                                if (buffer[1] == 0x9D)
                                {
                                    if (ps.caseset[9].bEnabled)
                                    {
                                        strContent = "区域组十防区1边界";
                                        iProgressValue = 46;
                                        serialPortDownloadProtectZone(10, 1);
                                    }
                                    else if (ps.caseset[10].bEnabled)
                                    {
                                        strContent = "区域组十一防区1边界";
                                        iProgressValue = 49;
                                        serialPortDownloadProtectZone(11, 1);
                                    }
                                    else if (ps.caseset[11].bEnabled)
                                    {
                                        strContent = "区域组十二防区1边界";
                                        iProgressValue = 52;
                                        serialPortDownloadProtectZone(12, 1);
                                    }
                                    else if (ps.caseset[12].bEnabled)
                                    {
                                        strContent = "区域组十三防区1边界";
                                        iProgressValue = 55;
                                        serialPortDownloadProtectZone(13, 1);
                                    }
                                    else if (ps.caseset[13].bEnabled)
                                    {
                                        strContent = "区域组十四防区1边界";
                                        iProgressValue = 58;
                                        serialPortDownloadProtectZone(14, 1);
                                    }
                                    else if (ps.caseset[14].bEnabled)
                                    {
                                        strContent = "区域组十五防区1边界";
                                        iProgressValue = 61;
                                        serialPortDownloadProtectZone(15, 1);
                                    }
                                    else if (ps.caseset[15].bEnabled)
                                    {
                                        strContent = "区域组十六防区1边界";
                                        iProgressValue = 64;
                                        serialPortDownloadProtectZone(16, 1);
                                    }
                                    else
                                    {
                                        strContent = "配置完成";
                                        iProgressValue = 67;
                                        CommunicationClose();
                                    }
                                }
                                else
                                    serialPortDownloadProtectZone(9, 3);
                                break;
                            case 46:
                                // Group 10 uses steps 46 to 48 and checks 0xA0, then 0xAF, then
                                // 0x9C. These values do not follow the g × 16 + 14, 15, 13 rule,
                                // so codes derived from that rule do not apply to this group.
                                if (buffer[1] == 0xA0)
                                {
                                    strContent = "区域组十防护区2边界";
                                    iProgressValue = 47;
                                    serialPortDownloadProtectZone(10, 2);
                                }
                                else
                                    serialPortDownloadProtectZone(10, 1);
                                break;
                            case 47:
                                if (buffer[1] == 0xAF)
                                {
                                    strContent = "区域组十防护区3边界";
                                    iProgressValue = 48;
                                    serialPortDownloadProtectZone(10, 3);
                                }
                                else
                                    serialPortDownloadProtectZone(10, 2);
                                break;
                            case 48:
                                // Step 48 closes group 10 on 0x9C and searches from caseset[10],
                                // group 11.
                                if (buffer[1] == 0x9C)
                                {
                                    if (ps.caseset[10].bEnabled)
                                    {
                                        strContent = "区域组十一防区1边界";
                                        iProgressValue = 49;
                                        serialPortDownloadProtectZone(11, 1);
                                    }
                                    else if (ps.caseset[11].bEnabled)
                                    {
                                        strContent = "区域组十二防区1边界";
                                        iProgressValue = 52;
                                        serialPortDownloadProtectZone(12, 1);
                                    }
                                    else if (ps.caseset[12].bEnabled)
                                    {
                                        strContent = "区域组十三防区1边界";
                                        iProgressValue = 55;
                                        serialPortDownloadProtectZone(13, 1);
                                    }
                                    else if (ps.caseset[13].bEnabled)
                                    {
                                        strContent = "区域组十四防区1边界";
                                        iProgressValue = 58;
                                        serialPortDownloadProtectZone(14, 1);
                                    }
                                    else if (ps.caseset[14].bEnabled)
                                    {
                                        strContent = "区域组十五防区1边界";
                                        iProgressValue = 61;
                                        serialPortDownloadProtectZone(15, 1);
                                    }
                                    else if (ps.caseset[15].bEnabled)
                                    {
                                        strContent = "区域组十六防区1边界";
                                        iProgressValue = 64;
                                        serialPortDownloadProtectZone(16, 1);
                                    }
                                    else
                                    {
                                        strContent = "配置完成";
                                        iProgressValue = 67;
                                        CommunicationClose();
                                    }
                                }
                                else
                                    serialPortDownloadProtectZone(10, 3);
                                break;
                            // Group 11 uses steps 49 to 51, with codes 0xBE, 0xBF and 0xBD (190,
                            // 191 and 189).
                            case 49:
                                if (buffer[1] == 0xBE)
                                {
                                    strContent = "区域组十一防护区2边界";
                                    iProgressValue = 50;
                                    serialPortDownloadProtectZone(11, 2);
                                }
                                else
                                    serialPortDownloadProtectZone(11, 1);
                                break;
                            case 50:
                                if (buffer[1] == 0xBF)
                                {
                                    strContent = "区域组十一防护区3边界";
                                    iProgressValue = 51;
                                    serialPortDownloadProtectZone(11, 3);
                                }
                                else
                                    serialPortDownloadProtectZone(11, 2);
                                break;
                            // Step 51 closes group 11 on 0xBD, and the search starts at
                            // caseset[11], group 12, whose first step is 52.
                            case 51:
                                if (buffer[1] == 0xBD)
                                {
                                    if (ps.caseset[11].bEnabled)
                                    {
                                        strContent = "区域组十二防区1边界";
                                        iProgressValue = 52;
                                        serialPortDownloadProtectZone(12, 1);
                                    }
                                    else if (ps.caseset[12].bEnabled)
                                    {
                                        strContent = "区域组十三防区1边界";
                                        iProgressValue = 55;
                                        serialPortDownloadProtectZone(13, 1);
                                    }
                                    else if (ps.caseset[13].bEnabled)
                                    {
                                        strContent = "区域组十四防区1边界";
                                        iProgressValue = 58;
                                        serialPortDownloadProtectZone(14, 1);
                                    }
                                    else if (ps.caseset[14].bEnabled)
                                    {
                                        strContent = "区域组十五防区1边界";
                                        iProgressValue = 61;
                                        serialPortDownloadProtectZone(15, 1);
                                    }
                                    else if (ps.caseset[15].bEnabled)
                                    {
                                        strContent = "区域组十六防区1边界";
                                        iProgressValue = 64;
                                        serialPortDownloadProtectZone(16, 1);
                                    }
                                    else
                                    {
                                        strContent = "配置完成";
                                        iProgressValue = 67;
                                        CommunicationClose();
                                    }
                                }
                                else
                                    serialPortDownloadProtectZone(11, 3);
                                break;
                            case 52:
                                // 0xCE confirms group twelve's first boundary. Step 52 is reached
                                // only from the steps that set it.
                                if (buffer[1] == 0xCE)
                                {
                                    strContent = "区域组十二防护区2边界";
                                    iProgressValue = 53;
                                    serialPortDownloadProtectZone(12, 2);
                                }
                                else
                                    serialPortDownloadProtectZone(12, 1);
                                break;
                            // Step 53 awaits 0xCF, which is 12 × 16 + 15 = 207.
                            case 53:
                                if (buffer[1] == 0xCF)
                                {
                                    strContent = "区域组十二防护区3边界";
                                    // Group twelve's third step is 54, the case that checks 0xCD and searches onward.
                                    iProgressValue = 54;
                                    serialPortDownloadProtectZone(12, 3);
                                }
                                else
                                    serialPortDownloadProtectZone(12, 2);
                                break;
                            // Group 12 closes on 0xCD, and only groups 13 to 16 remain in this
                            // chain.
                            case 54:
                                if (buffer[1] == 0xCD)
                                {
                                    if (ps.caseset[12].bEnabled)
                                    {
                                        strContent = "区域组十三防区1边界";
                                        iProgressValue = 55;
                                        serialPortDownloadProtectZone(13, 1);
                                    }
                                    else if (ps.caseset[13].bEnabled)
                                    {
                                        strContent = "区域组十四防区1边界";
                                        iProgressValue = 58;
                                        serialPortDownloadProtectZone(14, 1);
                                    }
                                    else if (ps.caseset[14].bEnabled)
                                    {
                                        strContent = "区域组十五防区1边界";
                                        iProgressValue = 61;
                                        serialPortDownloadProtectZone(15, 1);
                                    }
                                    else if (ps.caseset[15].bEnabled)
                                    {
                                        strContent = "区域组十六防区1边界";
                                        iProgressValue = 64;
                                        serialPortDownloadProtectZone(16, 1);
                                    }
                                    else
                                    {
                                        strContent = "配置完成";
                                        iProgressValue = 67;
                                        CommunicationClose();
                                    }
                                }
                                else
                                    serialPortDownloadProtectZone(12, 3);
                                break;
                            // Group 13 uses steps 55 to 57, with codes 0xDE, 0xDF and 0xDD.
                            case 55:
                                if (buffer[1] == 0xDE)
                                {
                                    strContent = "区域组十三防护区2边界";
                                    // Group thirteen's second step is 56, the case that checks
                                    // 0xDF.
                                    iProgressValue = 56;
                                    serialPortDownloadProtectZone(13, 2);
                                }
                                else
                                    serialPortDownloadProtectZone(13, 1);
                                break;
                            case 56:
                                if (buffer[1] == 0xDF)
                                {
                                    strContent = "区域组十三防护区3边界";
                                    iProgressValue = 57;
                                    serialPortDownloadProtectZone(13, 3);
                                }
                                else
                                    serialPortDownloadProtectZone(13, 2);
                                break;
                            // After group 13, only caseset[13] to [15] are checked.
                            case 57:
                                if (buffer[1] == 0xDD)
                                {
                                    if (ps.caseset[13].bEnabled)
                                    {
                                        strContent = "区域组十四防区1边界";
                                        iProgressValue = 58;
                                        serialPortDownloadProtectZone(14, 1);
                                    }
                                    else if (ps.caseset[14].bEnabled)
                                    {
                                        strContent = "区域组十五防区1边界";
                                        iProgressValue = 61;
                                        serialPortDownloadProtectZone(15, 1);
                                    }
                                    else if (ps.caseset[15].bEnabled)
                                    {
                                        strContent = "区域组十六防区1边界";
                                        iProgressValue = 64;
                                        serialPortDownloadProtectZone(16, 1);
                                    }
                                    else
                                    {
                                        strContent = "配置完成";
                                        iProgressValue = 67;
                                        CommunicationClose();
                                    }
                                }
                                else
                                    serialPortDownloadProtectZone(13, 3);
                                break;
                            case 58:
                                // 0xE0 confirms group fourteen's first boundary. Step 58 is
                                // reached only from the steps that set it.
                                if (buffer[1] == 0xE0)
                                {
                                    strContent = "区域组十四防护区2边界";
                                    iProgressValue = 59;
                                    serialPortDownloadProtectZone(14, 2);
                                }
                                else
                                    serialPortDownloadProtectZone(14, 1);
                                break;
                            // Group 14's second and third codes, 0xEF and 0xED, follow the rule
                            // again after its first code, 0xE0.
                            case 59:
                                if (buffer[1] == 0xEF)
                                {
                                    strContent = "区域组十四防护区3边界";
                                    iProgressValue = 60;
                                    serialPortDownloadProtectZone(14, 3);
                                }
                                else
                                    serialPortDownloadProtectZone(14, 2);
                                break;
                            // Step 60 closes group 14 on 0xED, leaving only groups 15 and 16 to
                            // test.
                            case 60:
                                if (buffer[1] == 0xED)
                                {
                                    if (ps.caseset[14].bEnabled)
                                    {
                                        strContent = "区域组十五防区1边界";
                                        iProgressValue = 61;
                                        serialPortDownloadProtectZone(15, 1);
                                    }
                                    else if (ps.caseset[15].bEnabled)
                                    {
                                        strContent = "区域组十六防区1边界";
                                        iProgressValue = 64;
                                        serialPortDownloadProtectZone(16, 1);
                                    }
                                    else
                                    {
                                        strContent = "配置完成";
                                        iProgressValue = 67;
                                        CommunicationClose();
                                    }
                                }
                                else
                                    serialPortDownloadProtectZone(14, 3);
                                break;
                            case 61:
                                // Group 15 uses steps 61 to 63, with codes 0xFE, 0xFF and 0xFD.
                                // For example, 15 × 16 + 14 = 254 = 0xFE.
                                if (buffer[1] == 0xFE)
                                {
                                    strContent = "区域组十五防护区2边界";
                                    // Group fifteen's second step is 62, the case that checks
                                    // 0xFF.
                                    iProgressValue = 62;
                                    serialPortDownloadProtectZone(15, 2);
                                }
                                else
                                    serialPortDownloadProtectZone(15, 1);
                                break;
                            case 62:
                                if (buffer[1] == 0xFF)
                                {
                                    strContent = "区域组十五防护区3边界";
                                    iProgressValue = 63;
                                    serialPortDownloadProtectZone(15, 3);
                                }
                                else
                                    serialPortDownloadProtectZone(15, 2);
                                break;
                            // Only group 16 remains. If it is disabled, 0xFD leads straight to
                            // step 67.
                            case 63:
                                if (buffer[1] == 0xFD)
                                {
                                    if (ps.caseset[15].bEnabled)
                                    {
                                        strContent = "区域组十六防区1边界";
                                        iProgressValue = 64;
                                        serialPortDownloadProtectZone(16, 1);
                                    }
                                    else
                                    {
                                        strContent = "配置完成";
                                        iProgressValue = 67;
                                        CommunicationClose();
                                    }
                                }
                                else
                                    serialPortDownloadProtectZone(15, 3);
                                break;
                            case 64:
                                // Group 16's codes overflow one byte and keep only the low byte.
                                // 16 × 16 + 14 = 270, kept as 270 - 256 = 14 = 0x0E. Likewise 271
                                // becomes 0x0F and 269 becomes 0x0D.
                                if (buffer[1] == 0x0E)
                                {
                                    strContent = "区域组十六防护区2边界";
                                    iProgressValue = 65;
                                    serialPortDownloadProtectZone(16, 2);
                                }
                                else
                                    serialPortDownloadProtectZone(16, 1);
                                break;
                            case 65:
                                if (buffer[1] == 0x0F)
                                {
                                    strContent = "区域组十六防护区3边界";
                                    // Step 66 is the case that waits for group
                                    // sixteen's third acknowledgement 0x0D.
                                    iProgressValue = 66;
                                    serialPortDownloadProtectZone(16, 3);
                                }
                                else
                                    serialPortDownloadProtectZone(16, 2);
                                break;
                            case 66:
                                // Step 66 is the last boundary step, so there is no chain to
                                // search. On 0x0D it goes to 67.
                                if (buffer[1] == 0x0D)
                                {
                                    strContent = "配置完成";
                                    iProgressValue = 67;
                                    // CommunicationClose sends the closing frame. From now on,
                                    // every reply is handled by the closing branch, because no
                                    // later code lowers iProgressValue.
                                    CommunicationClose();
                                }
                                else
                                    serialPortDownloadProtectZone(16, 3);
                                break;
                        }
                    }
                    else
                    {
                        // Both buffers are cleared before writing, here output first and then
                        // input. Stale bytes from the rejected exchange are not parsed as the next
                        // reply.
                        serialPort1.DiscardOutBuffer();
                        serialPort1.DiscardInBuffer();
                        // In the boundary stage, the raw resend writes 1086 bytes of bsnd, where
                        // the short and closing stages write 8. bsnd must be at least 1086 bytes
                        // long at this point, or Write throws and the catch ends the download.
                        serialPort1.Write(bsnd, 0, 1086);
                    }
                }
                else
                {
                    // The closing stage covers every step from 67 upward, and
                    // it resends short 8-byte frames.
                    if (CheckData(buffer))
                    {
                        // 0x66 is the only code that ends the download with the success text.
                        if (buffer[1] == 0x66)
                        {
                            // The catch below also sets iCommunictionMode to 2 and bDone to true.
                            // A caller can tell success from failure only by strTranslateResult.
                            iCommunictionMode = 2;
                            strTranslateResult = "配置成功！";
                            bDone = true;
                        }
                        else
                        {
                            // Any other valid code sends the closing frame again. iProgressValue
                            // does not change, so every later reply lands in this branch as well.
                            CommunicationClose();
                        }

                    }
                    else
                    {
                        serialPort1.DiscardOutBuffer();
                        serialPort1.DiscardInBuffer();
                        // This is the same 8-byte raw write of bsnd as in the short stage, used
                        // here while waiting for 0x66.
                        serialPort1.Write(bsnd, 0, 8);
                    }
                }
            }
            catch
            {
                // Any exception in parsing or sending ends the download with the same mode and
                // done flag as success. iProgressValue and the port threshold are left as they
                // were. Only the result text separates this outcome from success.
                iCommunictionMode = 2;
                strTranslateResult = "读取数据异常！";
                bDone = true;
            }
        }
    }
}
