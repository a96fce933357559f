/*
 * Runs the request and reply exchanges with a lidar on serialPort1 and a second unit on
 * serialPort2, plus the toolbar and button handlers that start some of them. A button handler
 * builds a request in bsnd, sets the send and reply sizes and a mode number, and writes the
 * request. The worker loop ReceiveAndSendThread then polls serialPort1, waits for the reply and
 * passes it to the parser chosen by iCommunictionMode. A parser that accepts the reply resets the
 * retry counters, moves the mode back to idle and updates the UI on the form's thread; a parser
 * that rejects it sends bsnd again. Continuous scan frames are rebuilt across reads by
 * ReceivedDataHandle, ReceiveAndSendThreadFront does the same kind of polling for serialPort2, and
 * timer4_Tick runs a separate tick-driven exchange on serialPort1.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.Windows.Forms.DataVisualization.Charting;
namespace LaserProtect
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Reply handler for mode 11 of ReceiveAndSendThread. It checks the reply through
        /// serialPortAngleTurn and passes this method's own text to the success dialog.
        /// </summary>
        private bool serialPortAngleRight(byte[] bDatasHaveRead, int iBytes)
        {
            return serialPortAngleTurn(bDatasHaveRead, iBytes, "右旋成功！");
        }
        /// <summary>
        /// Reply handler for mode 10. It is the same check as serialPortAngleRight; only the dialog
        /// text differs.
        /// </summary>
        private bool serialPortAngleLeft(byte[] bDatasHaveRead, int iBytes)
        {
            return serialPortAngleTurn(bDatasHaveRead, iBytes, "左旋成功！");
        }
        /// <summary>
        /// Looks for the reply to a rotate command: it copies iReceiveBytesCount bytes from the
        /// first 0x02 and accepts them only if bytes 1 and 2 are 0x16 and 0x01; any other reply
        /// resends the last command in bsnd.
        /// </summary>
        private bool serialPortAngleTurn(byte[] bDatasHaveRead, int iBytes, string strSuccess)
        {
            bool bReturnValue = false;
            // The buffer is sized to the expected reply length, so the fixed-index tests below
            // stay inside it. Bytes that were not received stay zero.
            byte[] bReceiveData = new byte[iReceiveBytesCount];
            int iCopiedCount = 0;
            // Only the first 0x02 counts. If the bytes after it are too few, a later 0x02 is not
            // tried and the reply is treated as bad.
            for (int i = 0; i < iBytes; i++)
            {
                if (bDatasHaveRead[i] == 0x02)
                {
                    for (int j = i; j < iBytes; j++)
                    {
                        bReceiveData[j - i] = bDatasHaveRead[j];
                        iCopiedCount++;
                        if (iCopiedCount >= iReceiveBytesCount)
                        {
                            break;
                        }
                    }
                    break;
                }
            }
            // The length test comes first, so a short copy with a zero tail is rejected. For
            // example, with iReceiveBytesCount 6 and only 4 bytes from the 0x02 on, the resend
            // branch runs.
            if (iCopiedCount >= iReceiveBytesCount && bReceiveData[1] == 0x16 && bReceiveData[2] == 0x01)
            {
                // Success clears both retry counters, so the loop's resend and give-up limits
                // start over. Mode 1 parks the worker in its idle case.
                iSendCount = 0;
                iTimesToBreak = 0;
                iCommunictionMode = 1;
                // This is a multicast delegate, so InitTools runs first and the dialog second.
                // Invoke runs both on the UI thread and blocks this worker until the dialog is
                // closed.
                myDelegateWithoutParameter = InitTools;
                myDelegateWithoutParameter += delegate ()
                {
                    MessageBox.Show(strSuccess);
                };
                this.Invoke(myDelegateWithoutParameter);
            }
            else
            {
                // On a bad or partial reply, stale bytes in both directions are dropped and the
                // same request in bsnd goes out again. iSendCount is not reset here, so the loop's
                // own pass count keeps rising toward its resend.
                serialPort1.DiscardInBuffer();
                serialPort1.DiscardOutBuffer();
                serialPort1.Write(bsnd, 0, iSendBytesCount);
            }
            return bReturnValue;
        }
        /// <summary>
        /// Reply to the single contour scan (Query_ever): two bytes of distance a point.
        /// </summary>
        private bool serialPortReadBoundaryData(byte[] bDatasHaveRead, int iBytes)
        {
            return serialPortReadBoundary(bDatasHaveRead, iBytes, false);
        }
        /// <summary>
        /// Reply to the single contour-and-echo scan (Query_once): distance and one echo byte a
        /// point.
        /// </summary>
        private bool serialPortReadBoundaryEchoData(byte[] bDatasHaveRead, int iBytes)
        {
            return serialPortReadBoundary(bDatasHaveRead, iBytes, true);
        }
        /// <summary>
        /// Handles a single-scan reply 02 lenH lenL LRC cmd state data… 03, taken from the first
        /// 0x02 as the sibling parsers do. Byte 3 is the 8-bit sum of bytes 4 to the end. A good
        /// reply fills ptsScan for iStartNumber..iEndNumber, shows it and returns the link to mode
        /// 1; any other reply resends bsnd.
        /// </summary>
        private bool serialPortReadBoundary(byte[] bDatasHaveRead, int iBytes, bool bWithEcho)
        {
            bool bOperateSuccess = false;
            // The buffer is sized to the whole reply, and any part that was not copied stays zero.
            byte[] bDatasValid = new byte[iReceiveBytesCount];

            int iCopiedCount = 0;
            // This is the same copy as in the sibling parsers: iReceiveBytesCount bytes are taken
            // from the first byte equal to 2.
            for (int i = 0; i < iBytes; i++)
            {
                if (bDatasHaveRead[i] == 2)
                {
                    for (int j = i; j < iBytes; j++)
                    {
                        bDatasValid[j - i] = bDatasHaveRead[j];
                        iCopiedCount++;
                        if (iCopiedCount >= iReceiveBytesCount)
                        {
                            break;
                        }
                    }
                    break;
                }
            }
            // The sum runs from byte 4 (the command) to the end and wraps at 256 because it is a
            // byte. For example, bytes 0xF0 and 0x20 sum to 0x10. With a short copy the zero tail
            // is summed too, but the length test below rejects that case anyway.
            byte sum = 0;
            for (int i = 4; i < iReceiveBytesCount; i++)
            {
                sum += bDatasValid[i];
            }
            // The expected command follows the echo flag, so a reply to one scan type is never
            // parsed with the other type's layout.
            byte bCommand = (byte)(bWithEcho ? CommandEnum.Query_once : CommandEnum.Query_ever);
            if (iCopiedCount >= iReceiveBytesCount && bDatasValid[4] == bCommand && sum == bDatasValid[3])
            {
                // Each point takes two distance bytes, plus one echo byte when the echo flag is
                // set.
                int iStep = bWithEcho ? 3 : 2;
                for (int i = Program.iStartNumber; i <= Program.iEndNumber; i++)
                {
                    // Point data starts at byte 6, after the header (bytes 0 to 3), the command
                    // (byte 4) and the state (byte 5). Example: iStartNumber 10, i 12 and echo on
                    // give offset 6 + 2 × 3 = 12. The distance then comes from bytes 12 and 13 and
                    // the echo from byte 14.
                    int iOffset = 6 + (i - Program.iStartNumber) * iStep;
                    // The distance is big-endian: bytes 0x01 and 0x2C give 300.
                    iScanData[i] = bDatasValid[iOffset] * 256 + bDatasValid[iOffset + 1];
                    ptsScan[i] = getPoint(i, iScanData[i]);
                    if (bWithEcho)
                    {
                        bEcho[i] = bDatasValid[iOffset + 2];
                    }
                }
                // Clearing bScanBoundary and returning to mode 1 ends this one-shot exchange, so
                // the loop stops waiting for further replies.
                iSendCount = 0;
                iTimesToBreak = 0;
                bScanBoundary = false;
                iCommunictionMode = 1;
                // Rows of listView1 are indexed by point number, so the list must hold rows up to
                // iEndNumber. Column 1 gets the distance and, with echo, column 2 gets the echo
                // byte.
                myDelegateWithoutParameter = () =>
                {
                    for (int i = Program.iStartNumber; i <= Program.iEndNumber; i++)
                    {
                        listView1.Items[i].SubItems[1].Text = iScanData[i].ToString();
                        if (bWithEcho)
                        {
                            listView1.Items[i].SubItems[2].Text = bEcho[i].ToString();
                        }
                    }
                    picMain.Invalidate();
                    InitTools();
                };
                // Invoke blocks this thread until the list and the picture are refreshed. This
                // thread therefore cannot overwrite iScanData or bEcho while the UI reads them.
                this.Invoke(myDelegateWithoutParameter);
                // Only this branch returns true. ReceiveAndSendThread ignores the result, because
                // the mode change above already ends the exchange.
                bOperateSuccess = true;
            }
            else
            {
                // The resend keeps the same request and length. The give-up count in the loop
                // still rises once iSendCount passes 10.
                serialPort1.DiscardInBuffer();
                serialPort1.DiscardOutBuffer();
                serialPort1.Write(bsnd, 0, iSendBytesCount);
            }
            return bOperateSuccess;
        }
        /// <summary>
        /// Looks for the stop acknowledgement 02 00 03 AD AA 03 anywhere in the bytes read; once
        /// found the periodic scan is over and the link returns to mode 1.
        /// </summary>
        private bool serialPortStopConsectiveOut(byte[] bDatasHaveRead, int iBytes)
        {
            // The bound i + 5 < iBytes keeps all six compared bytes inside what was read, so fewer
            // than six bytes never match.
            for (int i = 0; i + 5 < iBytes; i++)
            {
                // The fourth byte 0xAD is the byte sum of the two bytes after it, 0xAA + 0x03,
                // which is the same sum the scan cases use to build the stop request.
                if (bDatasHaveRead[i] == 0x02 && bDatasHaveRead[i + 1] == 0x00 && bDatasHaveRead[i + 2] == 0x03
                    && bDatasHaveRead[i + 3] == 0xAD && bDatasHaveRead[i + 4] == 0xAA && bDatasHaveRead[i + 5] == 0x03)
                {
                    // Clearing bStopScan keeps the scan cases from sending the stop request again
                    // if the mode is later set back to 7 or 8.
                    iSendCount = 0;
                    iTimesToBreak = 0;
                    bStopScan = false;
                    bScanBoundary = false;
                    iCommunictionMode = 1;
                    myDelegateWithoutParameter = () =>
                    {
                        // timer1 is switched off and InitTools runs in the same UI-thread call, so
                        // the toolbar is refreshed with the timer already off.
                        timer1.Enabled = false;
                        InitTools();
                    };
                    this.Invoke(myDelegateWithoutParameter);
                    return true;
                }
            }
            // Without the acknowledgement the mode stays 9. The loop keeps reading and gives up
            // after more than 10 passes.
            return false;
        }
        /// <summary>
        /// This is the serialPort2 copy of serialPortAngleTurn. It uses the front buffers and
        /// counters, has a fixed text, and on success puts the front link back to mode 2, its
        /// connected and idle mode, not mode 1.
        /// </summary>
        private bool serialPortAngleRightFront(byte[] bDatasHaveRead, int iBytes)
        {
            bool bReturnValue = false;
            byte[] bReceiveData = new byte[iReceiveBytesCountFront];
            int iCopiedCount = 0;
            for (int i = 0; i < iBytes; i++)
            {
                if (bDatasHaveRead[i] == 0x02)
                {
                    for (int j = i; j < iBytes; j++)
                    {
                        bReceiveData[j - i] = bDatasHaveRead[j];
                        iCopiedCount++;
                        if (iCopiedCount >= iReceiveBytesCountFront)
                        {
                            break;
                        }
                    }
                    break;
                }
            }
            // The reply is accepted on the same rule as on serialPort1: a full copy with bytes 1
            // and 2 equal to 0x16 and 0x01.
            if (iCopiedCount >= iReceiveBytesCountFront && bReceiveData[1] == 0x16 && bReceiveData[2] == 0x01)
            {
                iSendCountFront = 0;
                iTimesToBreakFront = 0;
                iCommunictionModeFront = 2;
                myDelegateWithoutParameterFront = InitTools;
                myDelegateWithoutParameterFront += delegate ()
                {
                    MessageBox.Show("右旋成功！");
                };
                this.Invoke(myDelegateWithoutParameterFront);
            }
            else
            {
                // A rejected reply resends bsndFront without resetting iSendCountFront.
                serialPort2.DiscardInBuffer();
                serialPort2.DiscardOutBuffer();
                serialPort2.Write(bsndFront, 0, iSendBytesCountFront);
            }
            return bReturnValue;
        }
        /// <summary>
        /// Rebuilds one continuous-scan frame in radarFrame from datasReceived[0..memIndex), across
        /// as many calls as the frame needs. The index fields of radarFrame act as a state machine:
        /// header, then state byte, then info bytes, then one trailing byte that sets recvAll.
        /// Consumed bytes are removed by shifting the rest to the front and lowering memIndex, so
        /// the caller appends its next read at memIndex. Any exception is swallowed and memIndex is
        /// then left unchanged.
        /// </summary>
        private void ReceivedDataHandle(byte[] datasReceived, ref int memIndex, RadarFrame radarFrame)
        {
            try
            {
                int i = 0;
                while (i < memIndex)
                {
                    // All four header indexes still below one means that no header has been
                    // matched yet for this frame.
                    if (radarFrame.headerIndex < 1 && radarFrame.lenthIndex < 2 &&
                        radarFrame.checkSumIndex < 1 && radarFrame.cmdIndex < 1)
                    {
                        // Five bytes are needed: 0x02, two length bytes, the check byte and the
                        // command. With fewer, the loop stops and keeps them for the next call.
                        // For example, memIndex 3 holding 02 xx xx breaks at i = 0 and drops
                        // nothing.
                        if (i + 4 < memIndex)
                        {
                            // A header is taken only if the length field equals frameLenth and the
                            // command is one of the two repeated-scan commands. A lone 0x02 inside
                            // point data therefore starts no frame unless the following bytes
                            // match too.
                            if (datasReceived[i] == 0x02 && datasReceived[i + 1] * 256 + datasReceived[i + 2] == frameLenth &&
                                (datasReceived[i + 4] == (byte)CommandEnum.Query_x_times || datasReceived[i + 4] == (byte)CommandEnum.Query_x_times_echo))
                            {
                                radarFrame.frameLenth[0] = datasReceived[i + 1];
                                radarFrame.frameLenth[1] = datasReceived[i + 2];
                                // infoLenth is the length field minus 4. For example, a length of
                                // 0x021C (540) gives 536 info bytes, which is 268 points at two
                                // bytes each.
                                radarFrame.infoLenth = radarFrame.frameLenth[0] * 256 + radarFrame.frameLenth[1] - 4;
                                // The info buffer is reused while it is large enough, so a new
                                // array is made only for the first frame or a longer one.
                                if (radarFrame.info == null || radarFrame.info.Length < radarFrame.infoLenth)
                                {
                                    radarFrame.info = new byte[radarFrame.infoLenth];
                                }
                                // The check byte is kept in checkSum; this method does not compare
                                // it with the data.
                                radarFrame.checkSum = datasReceived[i + 3];
                                radarFrame.cmdType = datasReceived[i + 4];
                                // Setting all four indexes moves the state machine past the header
                                // branch for the rest of this frame.
                                radarFrame.headerIndex = 1;
                                radarFrame.lenthIndex = 2;
                                radarFrame.checkSumIndex = 1;
                                radarFrame.cmdIndex = 1;
                                i += 5;
                            }
                            else
                            {
                                // If the bytes are not a header, one byte is dropped and the test
                                // is retried, so noise before a frame is skipped a byte at a time.
                                i++;
                            }
                        }
                        else
                            break;
                    }
                    else if (radarFrame.stateIndex < 1)
                    {
                        // The byte after the command is taken as the device state, exactly once
                        // per frame.
                        radarFrame.deviceState = datasReceived[i];
                        radarFrame.stateIndex++;
                        i++;
                    }
                    else if (radarFrame.infoIndex < radarFrame.infoLenth)
                    {
                        // When enough bytes remain to finish info, exactly the missing part is
                        // copied, and any later bytes are left for the trailing-byte step.
                        if (radarFrame.infoLenth - radarFrame.infoIndex <= memIndex - i)
                        {
                            Array.Copy(datasReceived, i, radarFrame.info, radarFrame.infoIndex, radarFrame.infoLenth - radarFrame.infoIndex);
                            i = i + radarFrame.infoLenth - radarFrame.infoIndex;
                            radarFrame.infoIndex = radarFrame.infoIndex + radarFrame.infoLenth - radarFrame.infoIndex;
                        }
                        else
                        {
                            // Otherwise every available byte is copied and infoIndex records the
                            // progress. Example: infoLenth 536, 200 bytes already held and 100
                            // available give infoIndex 300 and i = memIndex.
                            Array.Copy(datasReceived, i, radarFrame.info, radarFrame.infoIndex, memIndex - i);
                            radarFrame.infoIndex = radarFrame.infoIndex + memIndex - i;
                            i = memIndex;
                        }
                    }
                    else
                    {
                        // Once info is full, the next byte is consumed without a check and the
                        // frame is marked complete. The break leaves any following bytes, such as
                        // the start of the next frame, in the buffer.
                        i++;
                        radarFrame.recvAll = true;
                        break;
                    }
                }

                // When everything was consumed, the buffer is simply emptied.
                if (i == memIndex)
                {
                    memIndex = 0;
                }
                else
                {
                    // Leftover bytes move to the front of the same array. Array.Copy handles the
                    // overlapping source and destination as if through a temporary copy.
                    Array.Copy(datasReceived, i, datasReceived, 0, memIndex - i);
                    memIndex = memIndex - i;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Worker loop for serialPort1. Each pass adds one to iSendCount and dispatches on
        /// iCommunictionMode. The request modes wait up to about 100 ms (500 ms in modes 5, 6, 10
        /// and 11) for iReceiveBytesCount bytes, read what came and hand it to that mode's parser.
        /// After more than 10 passes without a parser resetting iSendCount, bsnd is resent and
        /// iTimesToBreak rises; more than 5 resends close the port and end the loop.
        /// </summary>
        private void ReceiveAndSendThread()
        {
            bool bJump = false;
            try
            {
                // The 10 KB buffer serves every mode. In modes 7 and 8 it also holds partial
                // frames between passes, up to memIndex.
                byte[] bDatasHaveRead = new byte[1024 * 10];
                int memIndex = 0;
                int iBytes;
                // swLostFrm times the gap between two complete frames; swFrequency times a block
                // of 100 frames.
                Stopwatch swLostFrm = new Stopwatch();
                Stopwatch swFrequency = new Stopwatch();
                long timeElapse = 0;
                int lostFrm = 0;
                while (!bJump)
                {
                    iSendCount++;
                    iBytes = serialPort1.BytesToRead;
                    switch (iCommunictionMode)
                    {
                        case 0:
                            // In mode 0 the resend rule is the same, but a true result from
                            // serialPortBuildConnectionBack ends the loop through bJump.
                            if (iSendCount > 10)
                            {
                                iSendCount = 0;
                                iTimesToBreak++;
                                serialPort1.DiscardInBuffer();
                                serialPort1.DiscardOutBuffer();
                                serialPort1.Write(bsnd, 0, iSendBytesCount);
                            }
                            else
                            {
                                // iCount is a field and is reset after every wait. The wait ends
                                // when the expected byte count is waiting or after 10 sleeps.
                                while (iBytes < iReceiveBytesCount && iCount < 10)
                                {
                                    Thread.Sleep(10);
                                    iBytes = serialPort1.BytesToRead;
                                    iCount++;
                                }
                                iCount = 0;
                                try
                                {
                                    // Read copies at most the count seen waiting and returns how
                                    // many bytes it actually copied.
                                    iBytes = serialPort1.Read(bDatasHaveRead, 0, iBytes);
                                    // Nothing arrived within the wait, so the exchange is
                                    // abandoned: enableBackCalibrate is turned off and the link
                                    // goes idle.
                                    if (iBytes == 0)
                                    {
                                        enableBackCalibrate = false;
                                        iCommunictionMode = 1;
                                        myDelegateWithoutParameter = InitTools;
                                        this.Invoke(myDelegateWithoutParameter);
                                    }
                                    else
                                        bJump = serialPortBuildConnectionBack(bDatasHaveRead);
                                }
                                catch 
                                {
                                    // A read that throws is handled the same way as no reply.
                                    enableBackCalibrate = false;
                                    iCommunictionMode = 1;
                                    myDelegateWithoutParameter = InitTools;
                                    this.Invoke(myDelegateWithoutParameter);
                                }
                            }
                            break;
                        case 1:
                            // The idle mode sleeps 30 ms and holds both counters at zero, so idle
                            // time never counts toward a resend or a close.
                            Thread.Sleep(30);
                            iSendCount = 0;
                            iTimesToBreak = 0;
                            break;
                        case 2:
                            // Modes 2 to 6, 10 and 11 share this pattern; only the wait step and
                            // the parser differ.
                            if (iSendCount > 10)
                            {
                                iSendCount = 0;
                                iTimesToBreak++;
                                serialPort1.DiscardInBuffer();
                                serialPort1.DiscardOutBuffer();
                                serialPort1.Write(bsnd, 0, iSendBytesCount);
                            }
                            else
                            {
                                while (iBytes < iReceiveBytesCount && iCount < 10)
                                {
                                    Thread.Sleep(10);
                                    iCount++;
                                    iBytes = serialPort1.BytesToRead;
                                }
                                iCount = 0;
                                // The count passed on is the one from BytesToRead, not the value
                                // Read returns.
                                serialPort1.Read(bDatasHaveRead, 0, iBytes);
                                serialPortReadLidarConfigPara(bDatasHaveRead, iBytes); // 读取激光雷达配置参数
                            }
                            break;
                        case 3:
                            if (iSendCount > 10)
                            {
                                iSendCount = 0;
                                iTimesToBreak++;
                                serialPort1.DiscardInBuffer();
                                serialPort1.DiscardOutBuffer();
                                serialPort1.Write(bsnd, 0, iSendBytesCount);
                            }
                            else
                            {
                                while (iBytes < iReceiveBytesCount && iCount < 10)
                                {
                                    Thread.Sleep(10);
                                    iCount++;
                                    iBytes = serialPort1.BytesToRead;
                                }
                                iCount = 0;
                                serialPort1.Read(bDatasHaveRead, 0, iBytes);
                                serialPortChangeLidarConfigPara(bDatasHaveRead, iBytes);// 配置激光雷达参数
                            }
                            break;
                        case 4:
                            if (iSendCount > 10)
                            {
                                iSendCount = 0;
                                iTimesToBreak++;
                                serialPort1.DiscardInBuffer();
                                serialPort1.DiscardOutBuffer();
                                serialPort1.Write(bsnd, 0, iSendBytesCount);
                            }
                            else
                            {
                                while (iBytes < iReceiveBytesCount && iCount < 10)
                                {
                                    Thread.Sleep(10);
                                    iCount++;
                                    iBytes = serialPort1.BytesToRead;
                                }
                                iCount = 0;
                                serialPort1.Read(bDatasHaveRead, 0, iBytes);
                                serialPortReadLidarInfor(bDatasHaveRead, iBytes);// 读取激光雷达信息
                            }
                            break;
                        case 5:
                            if (iSendCount > 10)
                            {
                                iSendCount = 0;
                                iTimesToBreak++;
                                serialPort1.DiscardInBuffer();
                                serialPort1.DiscardOutBuffer();
                                serialPort1.Write(bsnd, 0, iSendBytesCount);
                            }
                            else
                            {
                                while (iBytes < iReceiveBytesCount && iCount < 10)
                                {
                                    // The 50 ms steps give the longer scan replies up to 500 ms to
                                    // arrive.
                                    Thread.Sleep(50);
                                    iCount++;
                                    iBytes = serialPort1.BytesToRead;
                                }
                                iCount = 0;
                                serialPort1.Read(bDatasHaveRead, 0, iBytes);
                                serialPortReadBoundaryData(bDatasHaveRead, iBytes);// 读取边界检测数据
                            }
                            break;
                        case 6:
                            if (iSendCount > 10)
                            {
                                iSendCount = 0;
                                iTimesToBreak++;
                                serialPort1.DiscardInBuffer();
                                serialPort1.DiscardOutBuffer();
                                serialPort1.Write(bsnd, 0, iSendBytesCount);
                            }
                            else
                            {
                                while (iBytes < iReceiveBytesCount && iCount < 10)
                                {
                                    Thread.Sleep(50);
                                    iCount++;
                                    iBytes = serialPort1.BytesToRead;
                                }
                                iCount = 0;
                                serialPort1.Read(bDatasHaveRead, 0, iBytes);
                                serialPortReadBoundaryEchoData(bDatasHaveRead, iBytes);// 读取边界检测的回波数据
                            }
                            break;
                        case 7:
                            // Mode 7 appends whatever is waiting after the bytes kept from earlier
                            // passes.
                            iBytes = serialPort1.Read(bDatasHaveRead, memIndex, iBytes);
                            memIndex += iBytes;
                            // radarFrame is a field that survives between passes, so a frame split
                            // over several reads is finished on a later pass.
                            ReceivedDataHandle(bDatasHaveRead, ref memIndex, radarFrame);//  分包处理
                            if (radarFrame.recvAll == false)
                            {
                                // While a frame is incomplete the loop goes straight round again.
                                // The continue also skips the iTimesToBreak check at the end, and
                                // this mode never resends.
                                continue;
                            }
                            if (enableLostFrameCapture == true)
                            {
                                // Lost frames are counted as the gap divided by scanPeriod, with a
                                // remainder within scanPeriodDlt of a full period rounded up. With
                                // scanPeriod 40 and scanPeriodDlt 5, a gap of 118 gives 2, the
                                // remainder 38 > 35 raises it to 3, and 2 frames count as lost. A
                                // gap of 41 loses none. For the first frame the watch has not run,
                                // so the gap is 0.
                                swLostFrm.Stop();
                                timeElapse = swLostFrm.ElapsedMilliseconds;
                                lostFrm = (int)(timeElapse / scanPeriod);
                                if (timeElapse - lostFrm * scanPeriod > scanPeriod - scanPeriodDlt)
                                    lostFrm++;
                                if (lostFrm > 1)
                                    lostFrameCount += lostFrm - 1;
                                recvFrameCount++;

                                // The rate is counted only once swFrequency has been started by
                                // the previous frame. At 100 frames it becomes frames per second;
                                // for example, 100 frames in 2500 ms show 40.00.
                                if (swFrequency.IsRunning == true)
                                {
                                    scanCnt++;
                                    if (scanCnt >= 100)
                                        frequency = scanCnt * 1000.0 / swFrequency.ElapsedMilliseconds;
                                }

                            }
                            // 坐标变换，转直角坐标系
                            for (int i = Program.iStartNumber; i <=  Program.iEndNumber; i++)
                            {
                                // Polar to Cartesian: each distance is a big-endian pair, two
                                // bytes per point from info[0], and the angle in degrees is i ×
                                // dAngleResolution − 45. With a resolution of 0.5, i 90 gives 0°,
                                // so X is the distance and Y is 0, while i 0 gives −45°.
                                ptsScan[i].X = (float)((radarFrame.info[(i - Program.iStartNumber) * 2] * 256 + radarFrame.info[(i - Program.iStartNumber) * 2 + 1]) * Math.Cos((i * Program.dAngleResolution - 45) * Math.PI / 180));
                                ptsScan[i].Y = (float)((radarFrame.info[(i - Program.iStartNumber) * 2] * 256 + radarFrame.info[(i - Program.iStartNumber) * 2 + 1]) * Math.Sin((i * Program.dAngleResolution - 45) * Math.PI / 180));
                            }
                            // BeginInvoke queues the display update without waiting, so the loop
                            // can go on reading. The labels read timeElapse, frequency and the
                            // counters when the UI thread runs, which may be after this thread has
                            // changed them.
                            myDelegateWithoutParameter = delegate ()
                            {
                                lbTime.Text = "接收时间： " + timeElapse;
                                lbFrequency.Text = "测试频率： " + frequency.ToString("0.00");
                                tbLostFramesCount.Text = lostFrameCount.ToString();
                                tbRecvFramesCount.Text = recvFrameCount.ToString();
                                picMain.Invalidate();
                            };
                            this.BeginInvoke(myDelegateWithoutParameter);

                            // swLostFrm restarts to time the gap to the next frame. swFrequency
                            // starts on the first counted frame and restarts after each block of
                            // 100.
                            if (enableLostFrameCapture == true)
                            {
                                // 丢帧统计
                                swLostFrm.Restart();
                                if (swFrequency.IsRunning == false)
                                {
                                    swFrequency.Restart();
                                }
                                if (scanCnt >= 100)
                                {
                                    scanCnt = 0;
                                    swFrequency.Restart();
                                }
                            }
                            // ReceivedDataHandle never lowers the frame's indexes or clears
                            // recvAll itself. This call therefore comes after the points are read
                            // and before the next frame can be parsed.
                            radarFrame.Initialize();
                            // The stop flag is checked only after a complete frame, so the request
                            // goes out on a frame boundary. The request is 02 00 03 LRC AA 03 with
                            // LRC = 0xAA + 0x03 = 0xAD, the frame that mode 9 waits to see echoed.
                            // Both watches are cleared so a later scan starts with fresh timing.
                            if (bStopScan == true)
                            {
                                iSendCount = 0;
                                iTimesToBreak = 0;
                                bsnd[0] = 0x02;
                                bsnd[1] = 0x00;
                                bsnd[2] = 0x03;
                                bsnd[4] = 0xAA;
                                bsnd[5] = 0x03;
                                bsnd[3] = (byte)(bsnd[4] + bsnd[5]);
                                iSendBytesCount = 6;
                                iReceiveBytesCount = 6;
                                iCommunictionMode = 9;
                                serialPort1.DiscardInBuffer();
                                serialPort1.DiscardOutBuffer();
                                serialPort1.Write(bsnd, 0, iSendBytesCount);
                                swLostFrm.Stop();
                                swLostFrm.Reset();
                                swFrequency.Stop();
                                swFrequency.Reset();
                            }
                            break;
                        case 8:
                            // Mode 8 works like mode 7 but with three bytes per point, and it also
                            // stores the echo and the raw distance.
                            iBytes = serialPort1.Read(bDatasHaveRead, memIndex, iBytes);
                            memIndex += iBytes;
                            ReceivedDataHandle(bDatasHaveRead, ref memIndex, radarFrame);//  分包处理
                            if (radarFrame.recvAll == false)
                            {
                                continue;
                            }
                            if (enableLostFrameCapture == true)
                            {
                                swLostFrm.Stop();
                                timeElapse = swLostFrm.ElapsedMilliseconds;
                                lostFrm = (int)(timeElapse / scanPeriod);
                                if (timeElapse - lostFrm * scanPeriod > scanPeriod - scanPeriodDlt)
                                    lostFrm++;
                                if (lostFrm > 1)
                                    lostFrameCount += lostFrm - 1;
                                recvFrameCount++;

                                if (swFrequency.IsRunning == true)
                                {
                                    scanCnt++;
                                    if (scanCnt >= 100)
                                        frequency = scanCnt * 1000.0 / swFrequency.ElapsedMilliseconds;
                                }

                            }
                            // 坐标变换，转直角坐标系
                            for (int i = Program.iStartNumber; i <= Program.iEndNumber; i++)
                            {
                                // With a stride of 3, point offset 2 takes its distance from info
                                // bytes 6 and 7 and its echo from byte 8.
                                ptsScan[i].X = (float)((radarFrame.info[(i - Program.iStartNumber) * 3] * 256 + radarFrame.info[(i - Program.iStartNumber) * 3 + 1]) * Math.Cos((i * Program.dAngleResolution - 45) * Math.PI / 180));
                                ptsScan[i].Y = (float)((radarFrame.info[(i - Program.iStartNumber) * 3] * 256 + radarFrame.info[(i - Program.iStartNumber) * 3 + 1]) * Math.Sin((i * Program.dAngleResolution - 45) * Math.PI / 180));
                                bEcho[i] = radarFrame.info[(i - Program.iStartNumber) * 3 + 2];
                                // iScanData gets the same big-endian distance used for the
                                // coordinates, so the list and the drawing agree.
                                iScanData[i] = radarFrame.info[(i - Program.iStartNumber) * 3] * 256 + radarFrame.info[(i - Program.iStartNumber) * 3 + 1];
                            }
                            myDelegateWithoutParameter = delegate ()
                            {
                                lbTime.Text = "接收时间： " + timeElapse;
                                lbFrequency.Text = "测试频率： " + frequency.ToString("0.00");
                                tbLostFramesCount.Text = lostFrameCount.ToString();
                                tbRecvFramesCount.Text = recvFrameCount.ToString();
                                picMain.Invalidate();
                            };
                            this.BeginInvoke(myDelegateWithoutParameter);
                            if (enableLostFrameCapture == true)
                            {
                                // 丢帧统计
                                swLostFrm.Restart();
                                if (swFrequency.IsRunning == false)
                                {
                                    swFrequency.Restart();
                                }
                                if (scanCnt >= 100)
                                {
                                    scanCnt = 0;
                                    swFrequency.Restart();
                                }
                            }
                            radarFrame.Initialize();
                            if (bStopScan == true)
                            {
                                iSendCount = 0;
                                iTimesToBreak = 0;
                                bsnd[0] = 0x02;
                                bsnd[1] = 0x00;
                                bsnd[2] = 0x03;
                                bsnd[4] = 0xAA;
                                bsnd[5] = 0x03;
                                bsnd[3] = (byte)(bsnd[4] + bsnd[5]);
                                iSendBytesCount = 6;
                                iReceiveBytesCount = 6;
                                iCommunictionMode = 9;
                                serialPort1.DiscardInBuffer();
                                serialPort1.DiscardOutBuffer();
                                serialPort1.Write(bsnd, 0, iSendBytesCount);
                                swLostFrm.Stop();
                                swLostFrm.Reset();
                                swFrequency.Stop();
                                swFrequency.Reset();
                            }
                            break;
                        case 9:
                            // Mode 9 never resends. After more than 10 passes without the
                            // acknowledgement it gives up, goes idle and reports. iTimesToBreak is
                            // zeroed, so this path never closes the port.
                            if (iSendCount > 10)
                            {
                                serialPort1.DiscardOutBuffer();
                                serialPort1.DiscardInBuffer();
                                iCommunictionMode = 1;
                                iTimesToBreak = 0;
                                myDelegateWithoutParameter = InitTools;
                                myDelegateWithoutParameter += delegate ()
                                {
                                    MessageBox.Show("停止连续深度输出失败！");
                                };
                                this.Invoke(myDelegateWithoutParameter);
                            }
                            else
                            {
                                while (iBytes < iReceiveBytesCount && iCount < 10)
                                {
                                    Thread.Sleep(10);
                                    iBytes = serialPort1.BytesToRead;
                                    iCount++;
                                }
                                iCount = 0;
                                serialPort1.Read(bDatasHaveRead, 0, iBytes);
                                // The result is ignored because a found acknowledgement changes
                                // the mode itself.
                                serialPortStopConsectiveOut(bDatasHaveRead, iBytes);
                            }
                            break;
                        case 10:
                            if (iSendCount > 10)
                            {
                                iSendCount = 0;
                                iTimesToBreak++;
                                serialPort1.DiscardInBuffer();
                                serialPort1.DiscardOutBuffer();
                                serialPort1.Write(bsnd, 0, iSendBytesCount);
                            }
                            else
                            {
                                while (iBytes < iReceiveBytesCount && iCount < 10)
                                {
                                    Thread.Sleep(50);
                                    iCount++;
                                    iBytes = serialPort1.BytesToRead;
                                }
                                iCount = 0;
                                serialPort1.Read(bDatasHaveRead, 0, iBytes);
                                serialPortAngleLeft(bDatasHaveRead, iBytes);// 改变左旋命令
                            }
                            break;
                        case 11:
                            if (iSendCount > 10)
                            {
                                iSendCount = 0;
                                iTimesToBreak++;
                                serialPort1.DiscardInBuffer();
                                serialPort1.DiscardOutBuffer();
                                serialPort1.Write(bsnd, 0, iSendBytesCount);
                            }
                            else
                            {
                                while (iBytes < iReceiveBytesCount && iCount < 10)
                                {
                                    Thread.Sleep(50);
                                    iCount++;
                                    iBytes = serialPort1.BytesToRead;
                                }
                                iCount = 0;
                                serialPort1.Read(bDatasHaveRead, 0, iBytes);
                                serialPortAngleRight(bDatasHaveRead, iBytes);// 改变右旋命令
                            }
                            break;
                    }
                    // A connection accepted in mode 0 ends the loop before the give-up check.
                    if (bJump) 
                        break;
                    // More than five resends close the port, clear strBackSerialPortName and set
                    // mode 0. The UI is reset and the message is shown through Invoke before the
                    // loop ends.
                    if (iTimesToBreak > 5)
                    {
                        bJump = true;
                        iSendCount = 0;
                        iTimesToBreak = 0;
                        if (serialPort1.IsOpen == true)
                            serialPort1.Close();
                        iCommunictionMode = 0;
                        strBackSerialPortName = "";
                        myDelegateWithoutParameter = InitTools;
                        myDelegateWithoutParameter += delegate()
                        {
                            AllViewWindowsRefresh();
                            MessageBox.Show("通信数据异常！");
                        };
                        this.Invoke(myDelegateWithoutParameter);
                    }

                }
            }
            catch (ThreadAbortException)//正常退出线程，不抛出异常对话框
            {
            }
            catch (Exception ex)
            {
                // Any other exception also ends the loop. The UI is reset and the exception text
                // shown on the UI thread, and the port is left as it was.
                myDelegateWithoutParameter = InitTools;
                myDelegateWithoutParameter += delegate ()
                {
                    MessageBox.Show(ex.Message);
                };
                this.Invoke(myDelegateWithoutParameter);
            }
        }
        /// <summary>
        /// Background loop for serialPort2 driven by iCommunictionModeFront: 1 link set-up, 2
        /// connected, 3 scanning, 5 read angle, 6 restore default angle, 7 clear cell 94. A request
        /// is resent every 11 passes without a valid reply, more than 5 resends close the link, and
        /// mode 0 (ConnectionClose) ends the loop.
        /// </summary>
        private void ReceiveAndSendThreadFront()
        {
            bool bJump = false;
            try
            {
                // This buffer belongs to this thread only. The serialPort1 loop uses its own
                // buffer.
                byte[] bDatasHaveRead = new byte[1024 * 10];
                int iBytes;
                // The loop also stops as soon as another thread sets the front mode to 0, without
                // waiting for a reply.
                while (!bJump && iCommunictionModeFront != 0)
                {
                    iSendCountFront++;
                    iBytes = serialPort2.BytesToRead;
                    if (iCommunictionModeFront == 2 || iCommunictionModeFront == 4)
                    {
                        // Connected and idle, or closing: nothing is awaited.
                        Thread.Sleep(30);
                        iSendCountFront = 0;
                        iTimesToBreakFront = 0;
                        continue;
                    }
                    // The resend rule is the same as on serialPort1: more than 10 passes without a
                    // parser resetting iSendCountFront.
                    if (iSendCountFront > 10)
                    {
                        iSendCountFront = 0;
                        iTimesToBreakFront++;
                        serialPort2.DiscardInBuffer();
                        serialPort2.DiscardOutBuffer();
                        serialPort2.Write(bsndFront, 0, iSendBytesCountFront);
                    }
                    else
                    {
                        // iCountFront is separate from iCount, so both loops can wait at the same
                        // time without cutting each other's wait short.
                        while (iBytes < iReceiveBytesCountFront && iCountFront < 10)
                        {
                            Thread.Sleep(10);
                            iCountFront++;
                            iBytes = serialPort2.BytesToRead;
                        }
                        iCountFront = 0;
                        // The value Read returns replaces iBytes, so the searches below scan only
                        // bytes actually read.
                        iBytes = serialPort2.Read(bDatasHaveRead, 0, iBytes);
                        switch (iCommunictionModeFront)
                        {
                            case 1:
                                // In mode 1 a true result from serialPortBuildConnection ends the
                                // loop.
                                bJump = serialPortBuildConnection(bDatasHaveRead);
                                break;
                            case 3:
                                // Scan reply: AA A4, four header bytes, two big-endian bytes a
                                // point from byte 6, then the checksum.
                                byte[] bSub = new byte[iReceiveBytesCountFront];
                                // The search requires a whole reply after the match (i + length ≤
                                // iBytes), so Array.Copy never reads past the data.
                                for (int i = 0; i + iReceiveBytesCountFront <= iBytes; i++)
                                {
                                    if (bDatasHaveRead[i] == 0xAA && bDatasHaveRead[i + 1] == 0xA4)
                                    {
                                        Array.Copy(bDatasHaveRead, i, bSub, 0, iReceiveBytesCountFront);
                                        break;
                                    }
                                }
                                // If no header matched, bSub stays all zero and fails the bSub[1]
                                // test, which sends bsndFront again.
                                if (CheckDataBoundary(bSub) && bSub[1] == 0xA4)
                                {
                                    for (int i = 0; i < Program.iPointCountFront; i++)
                                    {
                                        // This is the same polar formula as on serialPort1, with
                                        // dAngleResolutionFront and points counted from 0. Point
                                        // 3, for example, takes bytes 12 and 13.
                                        ptsScanFront[i].X = (float)((bSub[2 * i + 6] * 256 + bSub[2 * i + 7]) * Math.Cos((i * Program.dAngleResolutionFront - 45) * Math.PI / 180));
                                        ptsScanFront[i].Y = (float)((bSub[2 * i + 6] * 256 + bSub[2 * i + 7]) * Math.Sin((i * Program.dAngleResolutionFront - 45) * Math.PI / 180));
                                    }
                                    myDelegateWithoutParameterFront = delegate ()
                                    {
                                        picMainFront.Invalidate();
                                    };
                                    // The redraw is queued without waiting, so the next request
                                    // goes out at once.
                                    this.BeginInvoke(myDelegateWithoutParameterFront);
                                    // The next scan is asked for only while the scan is still on.
                                    if (iCommunictionModeFront == 3)
                                        serialPortBoundaryScanFront();
                                }
                                else
                                {
                                    serialPort2.DiscardInBuffer();
                                    serialPort2.DiscardOutBuffer();
                                    serialPort2.Write(bsndFront, 0, iSendBytesCountFront);
                                }
                                break;
                            case 5:
                                // Angle reply: AA 14, the angle in hundredths of a degree as a
                                // signed big-endian word, then the checksum.
                                byte[] bAngle = new byte[iReceiveBytesCountFront];
                                // Only 0xAA is matched here; the type byte 0x14 is tested after
                                // the copy. A missing match leaves bAngle all zero, which fails
                                // that test.
                                for (int i = 0; i + iReceiveBytesCountFront <= iBytes; i++)
                                {
                                    if (bDatasHaveRead[i] == 0xAA)
                                    {
                                        Array.Copy(bDatasHaveRead, i, bAngle, 0, iReceiveBytesCountFront);
                                        break;
                                    }
                                }
                                if (CheckData(bAngle) && bAngle[1] == 0x14)
                                {
                                    // The cast to short keeps the sign: 0xFF38 gives −200, which
                                    // is −2.00°, and 0x0FA0 gives 4000, which is 40.00°.
                                    double dAngle = (short)(bAngle[2] << 8 | bAngle[3]) / 100.0;
                                    iSendCountFront = 0;
                                    iTimesToBreakFront = 0;
                                    // A valid angle ends the exchange and returns the front link
                                    // to its connected and idle mode 2.
                                    iCommunictionModeFront = 2;
                                    myDelegateWithoutParameterFront = delegate ()
                                    {
                                        bOn = false;
                                        bOff = false;
                                        InitTools();
                                        MessageBox.Show("雷达角度：" + dAngle.ToString("0.00") + "°");
                                    };
                                    this.Invoke(myDelegateWithoutParameterFront);
                                }
                                else
                                {
                                    serialPort2.DiscardInBuffer();
                                    serialPort2.DiscardOutBuffer();
                                    serialPort2.Write(bsndFront, 0, iSendBytesCountFront);
                                }
                                break;
                            case 6:
                                // These handlers get the bytes and the count, and they choose the
                                // resend or the mode change themselves.
                                RecoveryDefaultAngleHandleFront(bDatasHaveRead, iBytes);
                                break;
                            case 7:
                                Clear94MemoryHandleFront(bDatasHaveRead, iBytes);
                                break;
                        }
                    }
                    // After more than five resends the port closes, strFrontSerialPortName is
                    // cleared and bOn and bOff are reset. Mode 0 then ends the loop.
                    if (iTimesToBreakFront > 5)
                    {
                        bJump = true;
                        iSendCountFront = 0;
                        iTimesToBreakFront = 0;
                        if (serialPort2.IsOpen == true)
                            serialPort2.Close();
                        iCommunictionModeFront = 0;
                        strFrontSerialPortName = "";
                        bOn = false;
                        bOff = false;
                        myDelegateWithoutParameterFront = InitTools;
                        myDelegateWithoutParameterFront += delegate ()
                        {
                            MessageBox.Show("前置USB通信数据异常！");
                        };
                        this.Invoke(myDelegateWithoutParameterFront);
                    }
                }
            }
            catch (Exception ex)
            {
                // A port closed by ConnectionClose ends the loop without a message.
                if (iCommunictionModeFront != 0)
                {
                    // A message is shown only while the front mode is nonzero, so a close that set
                    // mode 0 first ends quietly.
                    myDelegateWithoutParameterFront = InitTools;
                    myDelegateWithoutParameterFront += delegate ()
                    {
                        MessageBox.Show(ex.Message);
                    };
                    this.Invoke(myDelegateWithoutParameterFront);
                }
            }
        }
        /// <summary>
        /// Tick handler for an exchange on serialPort1 in which the iCommunictionMode values select
        /// other handlers than in ReceiveAndSendThread. It shares iSendCount, iTimesToBreak, iCount
        /// and bsnd with that loop, sends 8-byte or 1086-byte requests, and waits for 8-byte,
        /// 1086-byte or 1090-byte replies. It calls InitTools and MessageBox directly, without
        /// Invoke.
        /// </summary>
        private void timer4_Tick(object sender, EventArgs e)// 定时器：检测设备
        {
            try
            {
                iSendCount++;
                // A fresh 4096-byte buffer is made each tick. The early return skips a tick when
                // more bytes are waiting than fit.
                Byte[] bDatasHaveRead = new Byte[4096];
                int iBytes = serialPort1.BytesToRead;
                if (iBytes > 4096)
                    return;
                switch (iCommunictionMode)
                {
                    case 0:

                        break;
                    case 1:
                        // In mode 1 more than 10 ticks only raise iTimesToBreak, with no resend.
                        // Every tick reads and passes the bytes to serialPortBuildConnection.
                        if (iSendCount > 10)
                            iTimesToBreak++;
                        serialPort1.Read(bDatasHaveRead, 0, iBytes);
                        serialPortBuildConnection(bDatasHaveRead);
                        break;
                    case 2://断开连接
                        // Mode 2 only drains what arrives and discards the rest.
                        serialPort1.Read(bDatasHaveRead, 0, iBytes);
                        serialPort1.DiscardInBuffer();
                        break;
                    case 3://数据下载
                        // While bShow is false, this tick pauses once for 100 ms.
                        if (bShow == false)
                            System.Threading.Thread.Sleep(100);
                        if (iSendCount > 10)
                        {
                            iSendCount = 0;
                            iTimesToBreak++;
                            serialPort1.DiscardOutBuffer();
                            serialPort1.DiscardInBuffer();
                            // The resend length follows iProgressValue. In operate modes 0 and 1,
                            // values below 19 send 8 bytes, 19 to 50 send 1086 and later values
                            // send 8. Other operate modes use 67 as the upper bound, so
                            // iProgressValue 30 with iOperateMode 2 sends 1086.
                            if (iOperateMode == 0 || iOperateMode == 1)
                            {
                                if (iProgressValue < 19)
                                {
                                    serialPort1.Write(bsnd, 0, 8);
                                }
                                else if (iProgressValue < 51)
                                {
                                    serialPort1.Write(bsnd, 0, 1086);
                                }
                                else
                                {
                                    serialPort1.Write(bsnd, 0, 8);
                                }
                            }
                            else
                            {
                                if (iProgressValue < 19)
                                {
                                    serialPort1.Write(bsnd, 0, 8);
                                }
                                else if (iProgressValue < 67)
                                {
                                    serialPort1.Write(bsnd, 0, 1086);
                                }
                                else
                                {
                                    serialPort1.Write(bsnd, 0, 8);
                                }
                            }
                           
                        }
                        else
                        {
                            // The wait is for at least an 8-byte reply, up to about 100 ms.
                            while (iBytes < 8 && iCount < 10)
                            {
                                Thread.Sleep(10);
                                iCount++;
                                iBytes = serialPort1.BytesToRead;
                            }
                            iCount = 0;
                            serialPort1.Read(bDatasHaveRead, 0, iBytes);
                            // The same operate-mode split as the resend picks the download
                            // handler.
                            if (iOperateMode == 0 || iOperateMode == 1)
                            {
                                serialPortDownload1(bDatasHaveRead);
                            }
                            else
                            {
                                serialPortDownload2(bDatasHaveRead);
                            }
                        }
                        break;
                    case 4://数据上传
                        // This waits in 100 ms steps, with no limit, until bShow becomes true.
                        while (bShow == false)
                            System.Threading.Thread.Sleep(100);
                        if (iSendCount > 10)
                        {
                            iSendCount = 0;
                            iTimesToBreak++;
                            serialPort1.DiscardInBuffer();
                            serialPort1.DiscardOutBuffer();
                            serialPort1.Write(bsnd, 0, 8);
                        }
                        else
                        {
                            // Below progress 67 an 8-byte reply is expected. From 67 on, a
                            // 1086-byte block is expected, with up to 1 s of waiting.
                            if (iProgressValue < 67)
                            {
                                while (iBytes < 8 && iCount < 10)
                                {
                                    Thread.Sleep(10);
                                    iCount++;
                                    iBytes = serialPort1.BytesToRead;
                                }
                            }
                            else
                            {
                                while (iBytes < 1086 && iCount < 10)
                                {
                                    Thread.Sleep(100);
                                    iCount++;
                                    iBytes = serialPort1.BytesToRead;
                                }
                            }
                            iCount = 0;
                            serialPort1.Read(bDatasHaveRead, 0, iBytes);
                            serialPortUpload(bDatasHaveRead);
                        }
                        break;
                    case 5:
                        if (iSendCount > 10)
                        {
                            iSendCount = 0;
                            iTimesToBreak++;
                            serialPort1.DiscardInBuffer();
                            serialPort1.DiscardOutBuffer();
                            serialPort1.Write(bsnd, 0, 8);
                        }
                        else
                        {
                            // In mode 5, progress 0 and 2 expect 8-byte replies; every other step
                            // expects 1090 bytes.
                            if (iProgressValue == 0 || iProgressValue == 2)
                            {
                                while (iBytes < 8 && iCount < 10)
                                {
                                    Thread.Sleep(10);
                                    iCount++;
                                    iBytes = serialPort1.BytesToRead;
                                }
                            }
                            else
                            {
                                while (iBytes < 1090 && iCount < 10)
                                {
                                    Thread.Sleep(100);
                                    iCount++;
                                    iBytes = serialPort1.BytesToRead;
                                }
                            }
                            iCount = 0;
                            serialPort1.Read(bDatasHaveRead, 0, iBytes);
                            serialPortMiniBoundaryScan(bDatasHaveRead);
                        }
                        break;
                    case 6:
                        if (iSendCount > 10)
                        {
                            iSendCount = 0;
                            iTimesToBreak++;
                            serialPort1.DiscardInBuffer();
                            serialPort1.DiscardOutBuffer();
                            serialPort1.Write(bsnd, 0, 8);
                        }
                        else
                        {
                            // Mode 6 always expects 1090 bytes and waits up to 1 s.
                            while (iBytes < 1090 && iCount < 10)
                            {
                                Thread.Sleep(100);
                                iCount++;
                                iBytes = serialPort1.BytesToRead;
                            }
                            iCount = 0;
                            serialPort1.Read(bDatasHaveRead, 0, iBytes);
                            serialPortBoundaryScanDataHandle(bDatasHaveRead);
                        }
                        break;
                    case 7://实时检测读取配置
                        while (bShow == false)
                            System.Threading.Thread.Sleep(100);
                        if (iSendCount > 10)
                        {
                            iSendCount = 0;
                            iTimesToBreak++;
                            serialPort1.DiscardInBuffer();
                            serialPort1.DiscardOutBuffer();
                            serialPort1.Write(bsnd, 0, 8);
                        }
                        else
                        {
                            if (iProgressValue < 67)
                            {
                                // This is the same size split as in mode 4: 8 bytes below progress
                                // 67, then 1086 bytes.
                                while (iBytes < 8 && iCount < 10)
                                {
                                    Thread.Sleep(10);
                                    iCount++;
                                    iBytes = serialPort1.BytesToRead;
                                }
                            }
                            else
                            {
                                while (iBytes < 1086 && iCount < 10)
                                {
                                    Thread.Sleep(100);
                                    iCount++;
                                    iBytes = serialPort1.BytesToRead;
                                }
                            }
                            iCount = 0;
                            serialPort1.Read(bDatasHaveRead, 0, iBytes);
                            serialPortRealTimeDetectReadConfig(bDatasHaveRead);
                        }
                        break;
                    case 8:
                        if (iSendCount > 10)
                        {
                            iSendCount = 0;
                            iTimesToBreak++;
                            serialPort1.DiscardInBuffer();
                            serialPort1.DiscardOutBuffer();
                            serialPort1.Write(bsnd, 0, 8);
                        }
                        else
                        {
                            // In mode 8, progress 0 and 1 expect 8-byte replies; later steps
                            // expect 1090 bytes.
                            if (iProgressValue == 0 || iProgressValue == 1)
                            {
                                while (iBytes < 8 && iCount < 10)
                                {
                                    Thread.Sleep(10);
                                    iCount++;
                                    iBytes = serialPort1.BytesToRead;
                                }
                            }
                            else
                            {
                                while (iBytes < 1090 && iCount < 10)
                                {
                                    Thread.Sleep(100);
                                    iCount++;
                                    iBytes = serialPort1.BytesToRead;
                                }
                            }
                            iCount = 0;
                            serialPort1.Read(bDatasHaveRead, 0, iBytes);
                            serialPortRealTimeDetectDataHandle(bDatasHaveRead);
                        }
                        break;
                    case 9://断开设备
                        // After more than 10 ticks in mode 9, the timer stops, the mode becomes 2
                        // and a message is shown. The read and serialPortDisconnect below still
                        // run in that same tick.
                        if (iSendCount > 10)
                        {
                            timer4.Enabled = false;
                            serialPort1.DiscardOutBuffer();
                            serialPort1.DiscardInBuffer();
                            iCommunictionMode = 2;
                            InitTools();
                            MessageBox.Show("断开设备失败！");
                        }
                        serialPort1.Read(bDatasHaveRead, 0, iBytes);
                        serialPortDisconnect(bDatasHaveRead);
                        break;
                }
                // When giving up, modes 3, 4 and 7 keep their mode and set bOverTime. Every other
                // mode is reset to 0 and reported.
                if (iTimesToBreak > 5)
                {
                    timer4.Enabled = false;
                    iSendCount = 0;
                    iTimesToBreak = 0;
                    if (serialPort1.IsOpen == true)
                        serialPort1.Close();
                    if (iCommunictionMode == 3 || iCommunictionMode == 4 || iCommunictionMode == 7)
                    {
                        bOverTime = true;
                    }
                    else
                    {
                        iCommunictionMode = 0;
                        InitTools();
                        AllViewWindowsRefresh();
                        MessageBox.Show("通信异常！");
                    }
                }
            }
            catch
            {
                // Any exception stops the timer, clears all counters and puts the link back to
                // mode 0.
                iSendCount = 0;
                iTimesToBreak = 0;
                iCount = 0;
                timer4.Enabled = false;
                iCommunictionMode = 0;
                InitTools();
                AllViewWindowsRefresh();
                MessageBox.Show("未处理通信异常！");
            }
        }
        #region 划线时切换到下一个线段
        /// <summary>
        /// Escape on a focused picMain, while the Line tool has a start point, abandons the open
        /// segment. The vertex at iNoStart is cleared in the array picked by iFieldSelected: 0, 1
        /// or any other value. Indexes and points are then reset and the picture redrawn. Other
        /// keys, or no start point, do nothing.
        /// </summary>
        private void picMain_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if(e.KeyCode == Keys.Escape && picMain.Focused == true)
            {
                if (iToolType == (int)enumToolType.Line && !pStart.IsEmpty)
                {
                    pStart = PointF.Empty;
                    if (iFieldSelected == 0)
                    {
                        pProtectField[iNoStart] = PointF.Empty;
                    }
                    else if (iFieldSelected == 1)
                    {
                        pAlarmField[iNoStart] = PointF.Empty;
                    }
                    else
                    {
                        pProtectZone3[iNoStart] = PointF.Empty;
                    }
                    iNoStart = 0;
                    pNow = PointF.Empty;
                    pNext = PointF.Empty;
                    pStart = PointF.Empty;
                    pEnd = PointF.Empty;
                    iNoEnd = 0;
                    picMain.Invalidate();
                }
            }
        }
        #endregion
        #region 顶点坐标UI触发事件函数

        /// <summary>
        /// The mode toggles between 0 and 1; any nonzero value becomes 0. InitTools runs before the
        /// redraw.
        /// </summary>
        private void tsbCoordinateMode_Click(object sender, EventArgs e)
        {
            if(iCoordinateMode == 0)
            {
                iCoordinateMode = 1;
            }
            else
            {
                iCoordinateMode = 0;
            }
            InitTools();
            picMain.Invalidate();
        }
        #endregion
        #region 扫描点绘制方式
        /// <summary>
        /// The same toggle is applied to iScanDrawMode: 0 becomes 1 and anything else becomes 0.
        /// </summary>
        private void tsbScanDrawMode_Click(object sender, EventArgs e)
        {
            if(iScanDrawMode == 0)
            {
                iScanDrawMode = 1;
            }
            else
            {
                iScanDrawMode = 0;
            }
            InitTools();
            picMain.Invalidate();
        }
        #endregion
        #region 查看全部
        /// <summary>
        /// ResetZeroPoint runs before RebuildPoints, then the picture is redrawn. Any exception
        /// only shows a message.
        /// </summary>
        private void tsbShowAll_Click(object sender, EventArgs e)
        {
            try
            {
                ResetZeroPoint();
                RebuildPoints();
                picMain.Invalidate();
            }
            catch (Exception)
            {
                MessageBox.Show("全部显示出现错误!");
            }
        }
        #endregion
        /// <summary>
        /// Builds the request 02 00 03 LRC cmd 03, where LRC is the byte sum of cmd and 0x03. The
        /// mode and the expected reply size are set before Write, because the worker reads them to
        /// parse the reply. Zeroed counters restart the retry limits.
        /// </summary>
        private void btReadDeviceInfor_Click(object sender, EventArgs e)
        {
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                bsnd[0] = 0x02;
                bsnd[1] = 0x00;
                bsnd[2] = 0x03;
                bsnd[4] = (byte)CommandEnum.read_information;
                bsnd[5] = 0x03;
                // The checksum covers bytes 4 and 5 and wraps at 256. For example, a command byte
                // of 0xFE gives 0xFE + 0x03 = 0x01.
                bsnd[3] = (byte)(bsnd[4] + bsnd[5]);
                serialPort1.DiscardInBuffer();
                serialPort1.DiscardOutBuffer();
                iCommunictionMode = 4;
                iSendBytesCount = 6;
                iReceiveBytesCount = 19;
                InitTools();
                serialPort1.Write(bsnd, 0, iSendBytesCount);
            }
            catch
            {
                MessageBox.Show("读取设备信息异常！");
            }
        }
        /// <summary>
        /// Builds a 9-byte request, 02 00 06 LRC cmd 00 00 00 03. The worker's mode 2 then waits
        /// for a 9-byte reply.
        /// </summary>
        private void btReadRidarPara_Click(object sender, EventArgs e)
        {
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                // 读取激光雷达配置参数
                bsnd[0] = 0x02;
                bsnd[1] = 0x00;
                bsnd[2] = 0x06;
                bsnd[4] = (byte)CommandEnum.read_configure;
                bsnd[5] = 0x00;
                bsnd[6] = 0x00;
                bsnd[7] = 0x00;
                bsnd[8] = 0x03;
                // With three zero parameters the sum is cmd + 0x03, wrapping at 256.
                bsnd[3] = (byte)(bsnd[4] + bsnd[5] + bsnd[6] + bsnd[7] + bsnd[8]);
                serialPort1.DiscardInBuffer();
                serialPort1.DiscardOutBuffer();
                bScanBoundary = false; // 设置参数界面
                iSendBytesCount = 9;
                iReceiveBytesCount = 9;
                // Here the mode and sizes are set before Write as well, and InitTools runs after
                // the request is sent.
                iCommunictionMode = 2; // 读取配置参数
                serialPort1.Write(bsnd, 0, iSendBytesCount);
                InitTools();
            }
            catch {
                MessageBox.Show("读取配置参数异常！");
            }
        }
        private void btWriteLidarPara_Click(object sender, EventArgs e)
        {
            try
            {
                // Index 0 is rejected before anything changes, so bsnd, the sizes and the mode
                // stay as they were.
                if (cmbBaud.SelectedIndex == 0)
                {
                    MessageBox.Show("当前设备不支持此波特率！");
                    return;
                }
                iSendCount = 0;
                iTimesToBreak = 0;
                // 配置激光雷达参数
                bsnd[0] = 0x02;
                bsnd[1] = 0x00;
                bsnd[2] = 0x06;
                bsnd[4] = (byte)CommandEnum.chang_configure;
                // The parameters are list indexes shifted by fixed amounts: cmbBaud + 1,
                // cmbResolution + 1, cmbHZ + 15. Indexes 2, 0 and 5 give 3, 1 and 20, and the LRC
                // becomes cmd + 3 + 1 + 20 + 3 = cmd + 27, wrapping at 256.
                bsnd[5] = (byte)(cmbBaud.SelectedIndex+1);
                bsnd[6] = (byte)(cmbResolution.SelectedIndex+1);
                bsnd[7] = (byte)(cmbHZ.SelectedIndex+15);
                bsnd[8] = 0x03;
                bsnd[3] = (byte)(bsnd[4] + bsnd[5] + bsnd[6] + bsnd[7] + bsnd[8]);
                serialPort1.DiscardInBuffer();
                serialPort1.DiscardOutBuffer();
                // Mode 3 makes the worker pass the 9-byte reply to
                // serialPortChangeLidarConfigPara.
                iCommunictionMode = 3; // 写入配置参数
                iSendBytesCount = 9;
                iReceiveBytesCount = 9;
                InitTools();
                serialPort1.Write(bsnd, 0, iSendBytesCount);
            }
            catch
            {
                MessageBox.Show("配置激光雷达参数异常！");
            }
        }
    }
    }
