/*
 * Exchanges request and reply frames with a scanner over serialPort1, and builds one request for
 * serialPort2. Each serialPort1 sender writes an 8-byte command into the shared bsnd buffer, sets
 * ReceivedBytesThreshold to the reply size it expects, and writes it; the command is 0xAA, a
 * command byte, four parameter bytes and two bytes from ps.DoCheckSum. serialPort1_DataReceived
 * runs on the port's event thread, waits briefly for a full reply and passes the bytes to a parser
 * chosen by iCommunictionMode. The parsers here take the first 0xAA byte as the frame start and
 * check the frame's command byte. On a match they update form state and send the next request;
 * otherwise they clear the port buffers and write bsnd again. Multi-step exchanges keep their step
 * in iProgressValue, and most UI work is marshalled through this.Invoke.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Media;
using System.IO.Ports;
using System.Xml.Serialization;


namespace LaserProtect
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Runs for each serialPort1 receive event on a thread other than the UI thread, which is
        /// why the parsers it calls go through this.Invoke for UI work. iSendCount is raised on
        /// every event, and the command senders set it back to 0. Any exception, including one from
        /// Read, is swallowed, so a failed event ends without any report.
        /// </summary>
        private void serialPort1_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                iSendCount++;
                // The guard is equivalent to bDone || bCancel || bUsbOut. In that state the
                // handler sleeps one second on the event thread and returns without reading, so
                // the received bytes stay in the input buffer.
                if (!(!bDone && !bCancel) || bUsbOut)
                {
                    System.Threading.Thread.Sleep(1000);
                    return;
                }
                // The buffer is 1200 bytes whatever count is read, and bytes past the received
                // data stay 0. The parsers scan this whole array, so their header search also
                // walks the zero tail.
                byte[] bDatasHaveRead = new byte[1200];
                // This is only a snapshot; the wait loops below refresh it while more bytes
                // arrive.
                int iCountToRead = serialPort1.BytesToRead;
                // Mode 0 reads nothing and leaves the bytes buffered.
                switch (iCommunictionMode)
                {
                    case 0:
                        break;
                    case 1:
                        serialPort1.Read(bDatasHaveRead, 0, iCountToRead);
                        serialPortBuildConnection(bDatasHaveRead);
                        break;
                    // Mode 2 reads the bytes and drops whatever remains, acting as an idle drain.
                    // The error paths and the end of the minimum-boundary exchange switch to this
                    // mode.
                    case 2:
                        serialPort1.Read(bDatasHaveRead, 0, iCountToRead);
                        serialPort1.DiscardInBuffer();
                        break;                    
                    case 3:
                        // Download replies are waited for as 8-byte frames. iOperateMode 0 and 1
                        // go to serialPortDownload1, and every other mode goes to
                        // serialPortDownload2.
                        if (iOperateMode == 0 || iOperateMode == 1)
                        {
                            // Polls up to 10 times at 1 ms each, stopping early once 8 bytes are
                            // present. After the cap it reads whatever arrived, even fewer than 8
                            // bytes, and leaves the parser to reject a short frame.
                            while (iCountToRead < 8 && iCount < 10)
                            {
                                Thread.Sleep(1);
                                iCount++;
                                iCountToRead = serialPort1.BytesToRead;
                            }
                            // iCount is a form field, not a local, so it must be reset after each
                            // wait; otherwise the next wait would start with its cap already used
                            // up.
                            iCount = 0;
                            serialPort1.Read(bDatasHaveRead, 0, iCountToRead);                      //处理接收到的数据
                            serialPortDownload1(bDatasHaveRead);
                        }
                        else
                        {           //处理接收到的数据
                            while (iCountToRead < 8 && iCount < 10)
                            {
                                Thread.Sleep(1);
                                iCount++;
                                iCountToRead = serialPort1.BytesToRead;
                            }
                            iCount = 0;
                            serialPort1.Read(bDatasHaveRead, 0, iCountToRead);
                            serialPortDownload2(bDatasHaveRead);
                        }
                        break;
                    // First blocks this event thread until bShow is set elsewhere. While
                    // iProgressValue is below 67 an 8-byte frame is awaited; from 67 on, 1086
                    // bytes are awaited, the threshold serialPortUploadProtectZone sets. Each wait
                    // is at most 10 polls of 100 ms, about one second.
                    case 4:
                        while (!bShow) Thread.Sleep(100);
                        if (iProgressValue < 67)
                        {
                            while (iCountToRead < 8 && iCount < 10)
                            {
                                Thread.Sleep(100);
                                iCount++;
                                iCountToRead = serialPort1.BytesToRead;
                            }
                        }
                        else
                        {
                            while (iCountToRead < 1086 && iCount < 10)
                            {
                                Thread.Sleep(100);
                                iCount++;
                                iCountToRead = serialPort1.BytesToRead;
                            }
                        }
                        iCount = 0;
                        serialPort1.Read(bDatasHaveRead, 0, iCountToRead);
                        serialPortUpload(bDatasHaveRead);
                        break;
                    // In steps 0 and 2, serialPortMiniBoundaryScan expects 8-byte
                    // acknowledgements, polled 10 times at 10 ms. In step 1 it expects the
                    // 1090-byte boundary frame, polled 10 times at 100 ms.
                    case 5:
                        if (iProgressValue == 0 || iProgressValue == 2)
                        {
                            while (iCountToRead < 8 && iCount < 10)
                            {
                                Thread.Sleep(10);
                                iCount++;
                                iCountToRead = serialPort1.BytesToRead;
                            }
                        }
                        else
                        {
                            while (iCountToRead < 1090 && iCount < 10)
                            {
                                Thread.Sleep(100);
                                iCount++;
                                iCountToRead = serialPort1.BytesToRead;
                            }
                        }
                        iCount = 0;
                        serialPort1.Read(bDatasHaveRead, 0, iCountToRead);
                        serialPortMiniBoundaryScan(bDatasHaveRead);
                        break;
                    // In the continuous boundary scan every reply is a 1090-byte frame, so there
                    // is no step check.
                    case 6:
                        while (iCountToRead < 1090 && iCount < 10)
                        {
                            Thread.Sleep(100);
                            iCount++;
                            iCountToRead = serialPort1.BytesToRead;
                        }
                        iCount = 0;
                        serialPort1.Read(bDatasHaveRead, 0, iCountToRead);
                        serialPortBoundaryScanDataHandle(bDatasHaveRead);
                        break;
                    // Modes 7 to 9 read only the bytes present when the event fires, with no wait
                    // loop. In mode 8 the boundary step is covered by the threshold, which
                    // serialPortBoundaryScan raises to 1090 before that step.
                    case 7:
                        serialPort1.Read(bDatasHaveRead, 0, iCountToRead);
                        serialPortRealTimeDetectReadConfig(bDatasHaveRead);
                        break;
                    case 8:
                        serialPort1.Read(bDatasHaveRead, 0, iCountToRead);
                        serialPortRealTimeDetectDataHandle(bDatasHaveRead);
                        break;
                    case 9:
                        serialPort1.Read(bDatasHaveRead, 0, iCountToRead);
                        serialPortDisconnect(bDatasHaveRead);
                        break;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Runs live monitoring as three steps kept in iProgressValue. Step 0 decodes the 0x77
        /// status frame and calls ReadDirty. Step 1 reads the 0xAC soiling flag and requests a
        /// boundary scan. Step 2 turns the 0xA4 distance frame into ptsReal and returns to step 0
        /// through ReadScanWord. A frame that fails its check or carries another command byte
        /// leaves the step unchanged and rewrites the current contents of bsnd. Any exception
        /// switches to mode 2 and shows an error dialog on the UI thread.
        /// </summary>
        private void serialPortRealTimeDetectDataHandle(byte[] bDatasHaveRead)
        {
            try
            {
                if (iProgressValue == 0)
                {
                    byte[] bSub = new byte[8];
                    // Copies 8 bytes from the first 0xAA byte found; the bound Length - 7 keeps i
                    // + 7 inside the array. If no 0xAA is present, bSub stays all zeros and goes
                    // to CheckData as it is.
                    for (int i = 0; i < bDatasHaveRead.Length - 7; i++)
                    {
                        if (bDatasHaveRead[i] == 0xAA)
                        {
                            for (int j = 0; j < 8; j++)
                            {
                                bSub[j] = bDatasHaveRead[i + j];
                            }
                            break;
                        }
                    }
                    // Worked example: bSub[3] = 0x40 sets only bit 6, so bZone2 is true and bZone1
                    // false, and the chain below gives iCurrentMachineActiveFieldSet = 1.
                    if (CheckData(bSub) && bSub[1] == 0x77)
                    {
                        // From bit 0 up, byte 3 holds the three shade flags, bRst, bNoZone and
                        // zones 1 to 3.
                        bProtect1Shade = ((bSub[3] & 0x1) == 0x1) ? true : false;
                        bProtect2Shade = (((bSub[3] >> 1) & 0x1) == 0x1) ? true : false;
                        bProtect3Shade = (((bSub[3] >> 2) & 0x1) == 0x1) ? true : false;
                        bRst = (((bSub[3] >> 3) & 0x1) == 0x1) ? true : false;
                        bNoZone = (((bSub[3] >> 4) & 0x1) == 0x1) ? true : false;
                        bZone1 = (((bSub[3] >> 5) & 0x1) == 0x1) ? true : false;
                        bZone2 = (((bSub[3] >> 6) & 0x1) == 0x1) ? true : false;
                        bZone3 = (((bSub[3] >> 7) & 0x1) == 0x1) ? true : false;

                        // In byte 2, bit 0 is zone 4, bits 1 and 2 are the OSSD error and
                        // communicating flags, and bits 4 to 6 are the config, EDM error and
                        // system error flags; bits 3 and 7 are not read.
                        bZone4 = ((bSub[2] & 0x1) == 0x1) ? true : false;
                        bOSSDerr = (((bSub[2] >> 1) & 0x1) == 0x1) ? true : false;
                        bCommunicating = (((bSub[2] >> 2) & 0x1) == 0x1) ? true : false;
                        bConfig = (((bSub[2] >> 4) & 0x1) == 0x1) ? true : false;
                        bEDMerr = (((bSub[2] >> 5) & 0x1) == 0x1) ? true : false;
                        bSystemErr = (((bSub[2] >> 6) & 0x1) == 0x1) ? true : false;

                        // Bits 0 to 6 of byte 5 are zones 5 to 11, and bits 0 to 4 of byte 4 below
                        // are zones 12 to 16; the remaining high bits of both bytes are ignored.
                        bZone5 = ((bSub[5] & 0x1) == 0x1) ? true : false;
                        bZone6 = (((bSub[5] >> 1) & 0x1) == 0x1) ? true : false;
                        bZone7 = (((bSub[5] >> 2) & 0x1) == 0x1) ? true : false;
                        bZone8 = (((bSub[5] >> 3) & 0x1) == 0x1) ? true : false;
                        bZone9 = (((bSub[5] >> 4) & 0x1) == 0x1) ? true : false;
                        bZone10 = (((bSub[5] >> 5) & 0x1) == 0x1) ? true : false;
                        bZone11 = (((bSub[5] >> 6) & 0x1) == 0x1) ? true : false;

                        bZone12 = ((bSub[4] & 0x1) == 0x1) ? true : false;
                        bZone13 = (((bSub[4] >> 1) & 0x1) == 0x1) ? true : false;
                        bZone14 = (((bSub[4] >> 2) & 0x1) == 0x1) ? true : false;
                        bZone15 = (((bSub[4] >> 3) & 0x1) == 0x1) ? true : false;
                        bZone16 = (((bSub[4] >> 4) & 0x1) == 0x1) ? true : false;

                        // The active field set is the zero-based index of the lowest-numbered zone
                        // flag that is set, so if several are set the lowest zone wins; -1 means
                        // none of the 16 flags is set.
                        if (bZone1) iCurrentMachineActiveFieldSet = 0;
                        else if (bZone2) iCurrentMachineActiveFieldSet = 1;
                        else if (bZone3) iCurrentMachineActiveFieldSet = 2;
                        else if (bZone4) iCurrentMachineActiveFieldSet = 3;
                        else if (bZone5) iCurrentMachineActiveFieldSet = 4;
                        else if (bZone6) iCurrentMachineActiveFieldSet = 5;
                        else if (bZone7) iCurrentMachineActiveFieldSet = 6;
                        else if (bZone8) iCurrentMachineActiveFieldSet = 7;
                        else if (bZone9) iCurrentMachineActiveFieldSet = 8;
                        else if (bZone10) iCurrentMachineActiveFieldSet = 9;
                        else if (bZone11) iCurrentMachineActiveFieldSet = 10;
                        else if (bZone12) iCurrentMachineActiveFieldSet = 11;
                        else if (bZone13) iCurrentMachineActiveFieldSet = 12;
                        else if (bZone14) iCurrentMachineActiveFieldSet = 13;
                        else if (bZone15) iCurrentMachineActiveFieldSet = 14;
                        else if (bZone16) iCurrentMachineActiveFieldSet = 15;
                        else iCurrentMachineActiveFieldSet = -1;
                        // iProgressValue is advanced before ReadDirty is called, so any reply
                        // arriving afterwards is handled by the step-1 branch.
                        iProgressValue = 1;
                        ReadDirty();
                    }
                    else
                    {
                        // Clearing both buffers keeps leftover bytes from being matched on the
                        // next event. Then the 8 bytes in bsnd are written again, with
                        // iProgressValue left unchanged.
                        serialPort1.DiscardOutBuffer();
                        serialPort1.DiscardInBuffer();
                        serialPort1.Write(bsnd, 0, 8);
                    }
                }

                else if (iProgressValue == 1)
                {
                    byte[] bSub = new byte[8];
                    for (int i = 0; i < bDatasHaveRead.Length - 7; i++)
                    {
                        if (bDatasHaveRead[i] == 0xAA)
                        {
                            for (int j = 0; j < 8; j++)
                            {
                                bSub[j] = bDatasHaveRead[i + j];
                            }
                            break;
                        }
                    }
                    // Step 1 accepts only a 0xAC frame: byte 2 equal to 0x01 sets bDirty, and any
                    // other value clears it.
                    if (CheckData(bSub) && bSub[1] == 0xAC)
                    {
                        if (bSub[2] == 0x01)
                        {
                            //脏污
                            bDirty = true;
                        }
                        else
                        {
                            bDirty = false;
                        }
                        // serialPortBoundaryScan raises the threshold to 1090 and writes the 0xA4
                        // request, which matches the 1090-byte frame the next branch looks for.
                        iProgressValue = 2;
                        serialPortBoundaryScan();
                    }
                    else
                    {
                        serialPort1.DiscardOutBuffer();
                        serialPort1.DiscardInBuffer();
                        serialPort1.Write(bsnd, 0, 8);
                    }
                }
                else
                {
                    // The 1090-byte frame must start within the first 111 bytes (i < 1200 - 1089),
                    // because the whole frame has to fit after its 0xAA.
                    byte[] bSub = new byte[1090];
                    for (int i = 0; i < bDatasHaveRead.Length - 1089; i++)
                    {
                        if (bDatasHaveRead[i] == 0xAA)
                        {
                            for (int j = 0; j < 1090; j++)
                            {
                                bSub[j] = bDatasHaveRead[i + j];
                            }
                            break;
                        }
                    }
                    if (CheckDataBoundary(bSub) && bSub[1] == 0xA4)
                    {
                        int iDistance = 0;
                        for (int i = 0; i < Program.iPointCount; i++)
                        {
                            // Each distance is a big-endian pair at bytes 2i+6 and 2i+7, and point
                            // i lies at i * dAngleResolution - 45 degrees. Example: bytes 0x01
                            // 0x2C give 300, and for i = 0 the angle is -45°, so X ≈ 212.1 and Y ≈
                            // -212.1.
                            iDistance = bSub[2 * i + 6] * 256 + bSub[2 * i + 7];
                            ptsReal[i].X = (float)(iDistance * Math.Cos((i * Program.dAngleResolution - 45) * Math.PI / 180));
                            ptsReal[i].Y = (float)(iDistance * Math.Sin((i * Program.dAngleResolution - 45) * Math.PI / 180));
                        }
                        // The step is reset before ReadScanWord is called, so any reply that
                        // follows is handled by step 0.
                        iProgressValue = 0;
                        ReadScanWord();
                    }
                    else
                    {
                        serialPort1.DiscardOutBuffer();
                        serialPort1.DiscardInBuffer();
                        serialPort1.Write(bsnd, 0, 8);
                    }
                }
            }
            catch
            {
                // Switching to drain mode 2 ends monitoring before the dialog appears. Invoke
                // waits until the dialog is closed, so this event thread blocks until then.
                iCommunictionMode = 2;
                myDelegateWithoutParameter = delegate
                {
                    MessageBox.Show("实时监测数据异常！");
                };
                this.Invoke(myDelegateWithoutParameter);
            }

        }
        /// <summary>
        /// Handles mode 6, the continuous boundary scan. Each accepted 0xA4 frame is converted into
        /// ptsScan, picMain is invalidated on the UI thread, and the next scan is requested at
        /// once, so scans chain for as long as replies pass the check. A rejected frame rewrites
        /// bsnd instead. The method returns false on both of those paths and true only after a
        /// caught exception, which also shows a dialog, switches to mode 2 and runs InitTools on
        /// the UI thread.
        /// </summary>
        private bool serialPortBoundaryScanDataHandle(byte[] bDatasHaveRead)
        {
            try
            {
                byte[] bSub = new byte[1090];
                for (int i = 0; i < bDatasHaveRead.Length - 1089; i++)
                {
                    if (bDatasHaveRead[i] == 0xAA)
                    {
                        for (int j = 0; j < 1090; j++)
                        {
                            bSub[j] = bDatasHaveRead[i + j];
                        }
                        break;
                    }
                }
                if (CheckDataBoundary(bSub) && bSub[1] == 0xA4)
                {
                    for (int i = 0; i < Program.iPointCount; i++)
                    {
                        // Uses the same conversion as live monitoring: a big-endian distance from
                        // bytes 2i+6 and 2i+7 placed at i * dAngleResolution - 45 degrees.
                        ptsScan[i].X = (float)((bSub[2 * i + 6] * 256 + bSub[2 * i + 7]) * Math.Cos((i * Program.dAngleResolution - 45) * Math.PI / 180));
                        ptsScan[i].Y = (float)((bSub[2 * i + 6] * 256 + bSub[2 * i + 7]) * Math.Sin((i * Program.dAngleResolution - 45) * Math.PI / 180));
                    }
                    myDelegateWithoutParameter = delegate
                    {
                        picMain.Invalidate();
                    };
                    // Invoke returns only after the UI thread has run the delegate, so the repaint
                    // is queued before the next request goes out.
                    this.Invoke(myDelegateWithoutParameter);
                    serialPortBoundaryScan();
                    return false;
                }
                else
                {
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, 8);
                    return false;
                }
            }
            catch (Exception ex)
            {
                myDelegateWithoutParameter = delegate
                {
                    MessageBox.Show(ex.Message);
                    // These lines run inside the delegate, so iCommunictionMode becomes 2 only
                    // after the dialog is closed.
                    iCommunictionMode = 2;
                    InitTools();
                };
                this.Invoke(myDelegateWithoutParameter);

                return true;
            }
        }
        /// <summary>
        /// Requests a boundary scan of points 0 to iPointCount - 1 with command 0xA4. Clearing both
        /// buffers first drops stale bytes, and the 1090 threshold holds back DataReceived until
        /// 1090 bytes are buffered. The command is left in bsnd, so the parsers resend this same
        /// request when a reply is rejected.
        /// </summary>
        private void serialPortBoundaryScan()
        {
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                serialPort1.DiscardOutBuffer();
                serialPort1.DiscardInBuffer();
                serialPort1.ReceivedBytesThreshold = 1090;
                byte[] bCommand = new byte[6];
                byte[] bCheckSum = new byte[2];
                bCommand[0] = 0xAA;
                bCommand[1] = 0xA4;
                bCommand[2] = 0;
                bCommand[3] = 0;
                // The end index is sent as two bytes, high byte first. For example, iPointCount =
                // 541 gives 540 = 0x021C, sent as 0x02 and 0x1C.
                bCommand[4] = (byte)((Program.iPointCount - 1) >> 8);
                bCommand[5] = (byte)(Program.iPointCount - 1);
                bCommand.CopyTo(bsnd, 0);
                // The checksum covers the six command bytes and fills bsnd[6] and bsnd[7], after
                // bytes 0 to 5 were copied in from bCommand.
                bCheckSum = ps.DoCheckSum(bCommand);
                bsnd[6] = bCheckSum[0];
                bsnd[7] = bCheckSum[1];
                serialPort1.Write(bsnd, 0, 8);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Sends the same 0xA4 request as serialPortBoundaryScan, but on serialPort2, using
        /// bsndFront, iPointCountFront and the front counters. No receive threshold is set here;
        /// instead the sent length and the expected reply length are stored in iSendBytesCountFront
        /// and iReceiveBytesCountFront.
        /// </summary>
        private void serialPortBoundaryScanFront()
        {
            try
            {
                iSendCountFront = 0;
                iTimesToBreakFront = 0;
                serialPort2.DiscardOutBuffer();
                serialPort2.DiscardInBuffer();
                byte[] bCommand = new byte[6];
                byte[] bCheckSum = new byte[2];
                bCommand[0] = 0xAA;
                bCommand[1] = 0xA4;
                bCommand[2] = 0;
                bCommand[3] = 0;
                bCommand[4] = (byte)((Program.iPointCountFront - 1) >> 8);
                bCommand[5] = (byte)(Program.iPointCountFront - 1);
                bCommand.CopyTo(bsndFront, 0);
                bCheckSum = ps.DoCheckSum(bCommand);
                bsndFront[6] = bCheckSum[0];
                bsndFront[7] = bCheckSum[1];
                iSendBytesCountFront = 8;
                // The expected reply is two bytes per point plus 8; for example, 271 points expect
                // 550 bytes.
                iReceiveBytesCountFront = Program.iPointCountFront * 2 + 8;
                serialPort2.Write(bsndFront, 0, iSendBytesCountFront);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Handles mode 5, the minimum-boundary exchange, with its step kept in iProgressValue.
        /// Step 0 waits for the 8-byte 0xA6 acknowledgement and moves to step 1. Step 1 turns each
        /// 1090-byte 0xA8 frame into field points, saves them and requests the next frame; nothing
        /// in this method moves iProgressValue on from 1. Any later step waits for the 0xA9
        /// acknowledgement that ends the exchange. Each rejected frame rewrites bsnd without
        /// changing the step. The return value is false except after a caught exception.
        /// </summary>
        private bool serialPortMiniBoundaryScan(byte[] bDatasHaveRead)
        {
            try
            {
                if (iProgressValue == 0)
                {
                    byte[] bSub = new byte[8];
                    for (int i = 0; i < bDatasHaveRead.Length - 7; i++)
                    {
                        if (bDatasHaveRead[i] == 0xAA)
                        {
                            for (int j = 0; j < 8; j++)
                            {
                                bSub[j] = bDatasHaveRead[i + j];
                            }
                            break;
                        }
                    }
                    if (CheckData(bSub) && bSub[1] == 0xA6)
                    {
                        // The step is advanced before the read request is written, so the
                        // 1090-byte reply is parsed by the step-1 branch.
                        iProgressValue = 1;
                        serialPortReadMiniBoundary();
                        return false;
                    }
                    else
                    {
                        serialPort1.DiscardOutBuffer();
                        serialPort1.DiscardInBuffer();
                        serialPort1.Write(bsnd, 0, 8);
                        return false;
                    }
                }

                else if (iProgressValue == 1)
                {
                    byte[] bSub = new byte[1090];
                    for (int i = 0; i < bDatasHaveRead.Length - 1089; i++)
                    {
                        if (bDatasHaveRead[i] == 0xAA)
                        {
                            for (int j = 0; j < 1090; j++)
                            {
                                bSub[j] = bDatasHaveRead[i + j];
                            }
                            break;
                        }
                    }
                    if (CheckDataBoundary(bSub) && bSub[1] == 0xA8)
                    {
                        // Invoke waits for SerializeNow to finish on the UI thread, so the edited
                        // points are saved before the next read request is written.
                        serialPortGetMinBoundary(bSub);
                        bPointsEdited = true;
                        myDelegateWithoutParameter = delegate
                        {
                            SerializeNow();
                        };
                        this.Invoke(myDelegateWithoutParameter);
                        serialPortReadMiniBoundary();
                        return false;
                    }
                    else
                    {
                        serialPort1.DiscardOutBuffer();
                        serialPort1.DiscardInBuffer();
                        serialPort1.Write(bsnd, 0, 8);
                        return false;
                    }
                }
                else
                {
                    byte[] bSub = new byte[8];
                    for (int i = 0; i < bDatasHaveRead.Length - 7; i++)
                    {
                        if (bDatasHaveRead[i] == 0xAA)
                        {
                            for (int j = 0; j < 8; j++)
                            {
                                bSub[j] = bDatasHaveRead[i + j];
                            }
                            break;
                        }
                    }
                    if (CheckData(bSub) && bSub[1] == 0xA9)
                    {
                        // The closing acknowledgement puts the port into drain mode 2, then resets
                        // the tools and saves on the UI thread.
                        iCommunictionMode = 2;
                        bPointsEdited = true;
                        myDelegateWithoutParameter = delegate
                        {
                            InitTools();
                            SerializeNow();
                        };
                        this.Invoke(myDelegateWithoutParameter);
                        return false;
                    }
                    else
                    {
                        serialPort1.DiscardOutBuffer();
                        serialPort1.DiscardInBuffer();
                        serialPort1.Write(bsnd, 0, 8);
                        return false;
                    }
                }
            }
            catch
            {
                myDelegateWithoutParameter = delegate
                {
                    MessageBox.Show("最小轮廓扫描异常！");
                    iCommunictionMode = 2;
                    InitTools();
                };
                this.Invoke(myDelegateWithoutParameter);

                return true;
            }
        }
        /// <summary>
        /// Converts one 0xA8 frame into screen points for the field chosen by iFieldSelected: 0
        /// fills pProtectField, 1 fills pAlarmField, and any other value fills pProtectZone3. Each
        /// distance is first clamped to a ceiling chosen by iFieldSelected, iDeviceType and
        /// iOperateMode, then placed in polar form and passed through PhysicsToScreen, so a clamped
        /// point keeps its angle and only its radius shrinks. An exception shows a dialog and
        /// leaves in place the entries written before the failure.
        /// </summary>
        private void serialPortGetMinBoundary(byte[] bDatasHaveRead)
        {
            try
            {
                int iDistance = 0;
                PointF pPhysics;
                for (int i = 0; i < Program.iPointCount; i++)
                {

                    iDistance = bDatasHaveRead[2 * i + 6] * 256 + bDatasHaveRead[2 * i + 7];
                    // The field 0 ceiling is 1000 when iDeviceType is 170 and 300 otherwise.
                    if (iFieldSelected == 0)
                    {
                        if (iDeviceType == 170)
                        {
                            if (iDistance > 1000)
                            {
                                iDistance = 1000;
                            }
                        }
                        else
                        {
                            if (iDistance > 300)
                            {
                                iDistance = 300;
                            }
                        }
                        pPhysics = new PointF((float)(iDistance * Math.Cos((i * Program.dAngleResolution - 45) * Math.PI / 180)), (float)(iDistance * Math.Sin((i * Program.dAngleResolution - 45) * Math.PI / 180)));
                        pProtectField[i] = PhysicsToScreen(pPhysics);

                    }
                    else if (iFieldSelected == 1)
                    {
                        // For field 1 with device type 170, the ceiling is 2000 in operate modes 0
                        // and 2 and 1000 otherwise; with any other device it is 600 in mode 0 and
                        // 300 otherwise. Example: device 170 in mode 1 turns a raw 1500 into 1000.
                        if (iDeviceType == 170)
                        {
                            if (iOperateMode == 0 || iOperateMode == 2)
                            {
                                if (iDistance > 2000)
                                {
                                    iDistance = 2000;
                                }
                            }
                            else
                            {
                                if (iDistance > 1000)
                                {
                                    iDistance = 1000;
                                }
                            }
                        }
                        else
                        {
                            if (iOperateMode == 0)
                            {
                                if (iDistance > 600)
                                {
                                    iDistance = 600;
                                }
                            }
                            else
                            {
                                if (iDistance > 300)
                                {
                                    iDistance = 300;
                                }
                            }
                        }
                        pPhysics = new PointF((float)(iDistance * Math.Cos((i * Program.dAngleResolution - 45) * Math.PI / 180)), (float)(iDistance * Math.Sin((i * Program.dAngleResolution - 45) * Math.PI / 180)));
                        pAlarmField[i] = PhysicsToScreen(pPhysics);

                    }
                    else
                    {
                        // For the other fields the ceiling is 3000 in operate mode 2 and 1000 in
                        // mode 3, and there is none in any other mode, whatever the device type.
                        if (iOperateMode == 2)
                        {
                            if (iDistance > 3000)
                            {
                                iDistance = 3000;
                            }
                        }
                        else if (iOperateMode == 3)
                        {
                            if (iDistance > 1000)
                            {
                                iDistance = 1000;
                            }
                        }
                        pPhysics = new PointF((float)(iDistance * Math.Cos((i * Program.dAngleResolution - 45) * Math.PI / 180)), (float)(iDistance * Math.Sin((i * Program.dAngleResolution - 45) * Math.PI / 180)));
                        pProtectZone3[i] = PhysicsToScreen(pPhysics);
                    }
                }
            }
            catch
            {
                myDelegateWithoutParameter = delegate
                {
                    MessageBox.Show("最小轮廓数据处理异常");
                };
                this.Invoke(myDelegateWithoutParameter);
            }
        }
        /// <summary>
        /// Writes the 0xA8 read request for points 0 to iPointCount - 1 and sets the 1090 threshold
        /// for the boundary frame. The request stays in bsnd, so rejected frames in
        /// serialPortMiniBoundaryScan resend it.
        /// </summary>
        private void serialPortReadMiniBoundary()
        {
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                byte[] bCommand = new byte[6];
                byte[] bCheckSum = new byte[2];
                bCommand[0] = 0xAA;
                bCommand[1] = 0xA8;
                bCommand[2] = 0;
                bCommand[3] = 0;
                bCommand[4] = (byte)((Program.iPointCount - 1) >> 8);
                bCommand[5] = (byte)(Program.iPointCount - 1);
                bCommand.CopyTo(bsnd, 0);
                bCheckSum = ps.DoCheckSum(bCommand);
                bsnd[6] = bCheckSum[0];
                bsnd[7] = bCheckSum[1];
                serialPort1.DiscardInBuffer();
                serialPort1.DiscardOutBuffer();
                serialPort1.ReceivedBytesThreshold = 1090;
                serialPort1.Write(bsnd, 0, 8);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Sends the operate-mode read 0xA5, with 0x44 in byte 3. The reply is an
        /// 8-byte frame, so the threshold drops back to 8.
        /// </summary>
        private void serialPortReadOperateMode()
        {
            try
            {
                // Unlike the other senders, this one leaves bytes 4 and 5 at 0 and does not clear
                // the port buffers.
                iSendCount = 0;
                iTimesToBreak = 0;
                byte[] bCheckSum = new byte[2];
                byte[] bPara = new byte[6];
                bPara[0] = 0xAA;
                bPara[1] = 0xA5;
                bPara[2] = 0;
                bPara[3] = 0x44;
                bPara.CopyTo(bsnd, 0);
                bCheckSum = ps.DoCheckSum(bPara);
                bsnd[6] = bCheckSum[0];
                bsnd[7] = bCheckSum[1];
                serialPort1.ReceivedBytesThreshold = 8;
                serialPort1.Write(bsnd, 0, 8);
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Requests one protection-zone block: iProtectZone 1 or 2 picks that zone, any other value
        /// picks zone 3, and iZoneGroup picks the group. Up to group 15, the command byte has the
        /// group in its high nibble and 7, 8 or 9 in its low nibble, with fixed bytes for some
        /// groups. Bytes 2 to 5 hold the start and end address of a 1082-byte block, high byte
        /// first.
        /// </summary>
        private void serialPortUploadProtectZone(int iZoneGroup, int iProtectZone)
        {
            try
            {
                iSendCount = 0;
                iTimesToBreak = 0;
                byte[] bPara = new byte[8];
                byte[] bCheckSum = new byte[2];
                bPara[0] = 0xAA;
                if (iProtectZone == 1)
                {
                    // Group 7 uses 0x76 and group 10 uses 0x93 instead of the formula's 0x77 and
                    // 0xA7. For group 16, the formula's 263 would truncate to 0x07 anyway.
                    // Example: group 2 gives 0x27.
                    if (iZoneGroup == 7)
                    {
                        bPara[1] = 0x76;
                    }
                    else if (iZoneGroup == 10)
                    {
                        bPara[1] = 0x93;
                    }
                    else if (iZoneGroup == 16)
                    {
                        bPara[1] = 0x07;
                    }
                    else
                    {
                        bPara[1] = (byte)(iZoneGroup * 16 + 7);
                    }
                    // Zone-1 blocks start at 1024, and each group sits 3 * 1082 = 3246 further on,
                    // with end = start + 1081. Example: group 2 spans 4270 = 0x10AE to 5351 =
                    // 0x14E7.
                    bPara[2] = (byte)((1024 + (iZoneGroup - 1) * 1082 * 3) >> 8);
                    bPara[3] = (byte)(1024 + (iZoneGroup - 1) * 1082 * 3);
                    bPara[4] = (byte)((1024 + (iZoneGroup - 1) * 1082 * 3 + 1081) >> 8);
                    bPara[5] = (byte)(1024 + (iZoneGroup - 1) * 1082 * 3 + 1081);
                    bCheckSum = ps.DoCheckSum(bPara);
                    bPara.CopyTo(bsnd, 0);
                    bsnd[6] = bCheckSum[0];
                    bsnd[7] = bCheckSum[1];
                }
                else if (iProtectZone == 2)
                {
                    // Zone 2 uses 0x94 for group 10 and 0x08 for group 16, otherwise group * 16 +
                    // 8. Its blocks start at 2106, directly after the 1082-byte zone-1 block.
                    if (iZoneGroup == 10)
                    {
                        bPara[1] = 0x94;
                    }
                    else if (iZoneGroup == 16)
                    {
                        bPara[1] = 0x08;
                    }
                    else
                    {
                        bPara[1] = (byte)(iZoneGroup * 16 + 8);
                    }
                    // Example: group 2, zone 2 spans 5352 = 0x14E8 to 6433 = 0x1921, right after
                    // zone 1 of the same group.
                    bPara[2] = (byte)((2106 + (iZoneGroup - 1) * 1082 * 3) >> 8);
                    bPara[3] = (byte)(2106 + (iZoneGroup - 1) * 1082 * 3);
                    bPara[4] = (byte)((2106 + (iZoneGroup - 1) * 1082 * 3 + 1081) >> 8);
                    bPara[5] = (byte)(2106 + (iZoneGroup - 1) * 1082 * 3 + 1081);
                    bCheckSum = ps.DoCheckSum(bPara);
                    bPara.CopyTo(bsnd, 0);
                    bsnd[6] = bCheckSum[0];
                    bsnd[7] = bCheckSum[1];
                }
                else
                {
                    // Zone 3 uses 0x96 for group 10 and 0x09 for group 16, otherwise group * 16 +
                    // 9, with blocks starting at 3188. For group 16 the end is 3188 + 15 * 3246 +
                    // 1081 = 52959, which still fits in two bytes.
                    if (iZoneGroup == 10)
                    {
                        bPara[1] = 0x96;
                    }
                    else if (iZoneGroup == 16)
                    {
                        bPara[1] = 0x09;
                    }
                    else
                    {
                        bPara[1] = (byte)(iZoneGroup * 16 + 9);
                    }
                    bPara[2] = (byte)((3188 + (iZoneGroup - 1) * 1082 * 3) >> 8);
                    bPara[3] = (byte)(3188 + (iZoneGroup - 1) * 1082 * 3);
                    bPara[4] = (byte)((3188 + (iZoneGroup - 1) * 1082 * 3 + 1081) >> 8);
                    bPara[5] = (byte)(3188 + (iZoneGroup - 1) * 1082 * 3 + 1081);
                    bCheckSum = ps.DoCheckSum(bPara);
                    bPara.CopyTo(bsnd, 0);
                    bsnd[6] = bCheckSum[0];
                    bsnd[7] = bCheckSum[1];
                }
                // Stale bytes are dropped before the write, so bytes from an earlier exchange are
                // not read together with this reply. The 1086 threshold holds back DataReceived
                // until the block reply is buffered.
                serialPort1.DiscardInBuffer();
                serialPort1.DiscardOutBuffer();
                serialPort1.ReceivedBytesThreshold = 1086;
                serialPort1.Write(bsnd, 0, 8);
            }
            catch
            {
                MessageBox.Show("读取防护区边界异常");
            }
        }
    }
}
