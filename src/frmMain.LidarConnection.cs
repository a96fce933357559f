/*
 * Handles the replies that arrive on the two serial links (serialPort1 and serialPort2) while the
 * form sits in a particular communication mode, plus the three operate-mode radio buttons. Each
 * reply handler finds a frame start byte in the bytes it was given: 0xaa for connect and
 * disconnect replies, 2 for lidar command replies. It copies one frame into a buffer and checks
 * it, either with CheckData or with a byte sum compared against byte 3. A good frame moves state
 * forward through iCommunictionMode or iCommunictionModeFront, the send and receive byte counts,
 * and the Program-wide scan settings; a bad frame makes the handler resend the last request. UI
 * changes are run on the form thread through the delegate fields, mostly ending in InitTools.
 * Reading the configuration can chain into reading the device information and then into a scan
 * request, and each step sets the mode and expected size that the next reply is parsed with.
 */
using System;
using System.IO.Ports;
using System.Media;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing;


namespace LaserProtect
{
    public partial class frmMain : Form
    {
        //************************segment读取的***************************//
        /// <summary>
        /// Runs when a reply arrives on serialPort1 while a disconnect is pending. It returns true
        /// once the device has confirmed the disconnect or the attempt failed, and false after the
        /// request has been sent again.
        /// </summary>
        bool serialPortDisconnect(byte[] bDatasHaveRead)
        {

            // Any exception, including one thrown by Close or Write, lands in the catch below. The
            // catch shows an error box and returns the delegate's value, which is false.
            try
            {
                // If no 0xaa start byte is found, this buffer stays zeroed, so byte 1 is not 0xee
                // and the outcome rests on CheckData alone.
                byte[] bDatasValid = new byte[8];
                int i = 0;
                // The bound Length - 7 keeps a whole 8-byte frame inside the input. For example,
                // with 10 bytes read, i runs from 0 to 2, so i + j reaches at most index 9.
                for (i = 0; i < bDatasHaveRead.Length - 7; i++)
                {
                    if (bDatasHaveRead[i] == 0xaa)
                    {
                        for (int j = 0; j < 8; j++)
                        {
                            // Only the first 0xaa found is used; the break stops the search after
                            // one 8-byte frame has been copied.
                            bDatasValid[j] = bDatasHaveRead[i + j];
                        }
                        break;
                    }
                }
                // A frame that passes CheckData, or one whose second byte is 0xee, is treated as
                // the device's confirmation of the disconnect.
                if (CheckData(bDatasValid) || bDatasValid[1] == 0xee)
                {
                    //* 设备已设置为null或者断开，设置通讯模式为null
                    iCommunictionMode = 0;
                    //关闭usb接口
                    serialPort1.Close();
                    //还原为初始界面
                    myDelegateWithReturnValue = () => { InitTools(); MessageBox.Show("设备已断开！"); return true; };
                    // Invoke blocks until InitTools and the message box have run on the UI thread,
                    // then hands back the lambda's true as this method's result.
                    return (bool)this.Invoke(myDelegateWithReturnValue);
                }
                else
                {
                    // Stale bytes in both directions are dropped before the 8-byte request in bsnd
                    // is resent, so the next reply is not mixed with old data.
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, 8);
                    return false;
                }
            }
            catch (Exception)
            {
                myDelegateWithReturnValue = () => { MessageBox.Show("设备断开异常！"); return false; };
                return (bool)this.Invoke(myDelegateWithReturnValue);
            }
        }

        //*************************建立连接******************************//
        bool serialPortBuildConnection(byte[] bDatasHaveRead)
        {
            try
            {
                // The frame is copied from the first 0xaa until either the input runs out or
                // iReceiveBytesCountFront bytes have been taken. For example, with a limit of 10
                // and 15 bytes read with 0xaa at index 3, indexes 3 to 12 are copied and
                // iCopiedCount ends at 10. The method returns true on the paths that end the
                // attempt: type mismatch, unsupported device, CommunicationEstablished, and the
                // catch. It returns false after sending another query and after reporting success.
                byte[] bFrameBuffer = new byte[iReceiveBytesCountFront];
                int iCopiedCount = 0;
                for (int i = 0; i < bDatasHaveRead.Length; i++)
                {
                    if (bDatasHaveRead[i] == 0xaa)
                    {
                        for (int k = 0; k < bDatasHaveRead.Length - i; k++)
                        {
                            bFrameBuffer[k] = bDatasHaveRead[i + k];
                            iCopiedCount++;

                            if (iCopiedCount >= iReceiveBytesCountFront)
                            {
                                break;
                            }
                        }
                        break;
                    }
                }
                // iCopiedCount is 0 when no 0xaa was seen, which gives an empty frame. A short
                // frame can make the index checks below throw, and that ends in the catch.
                byte[] bDatasValid = new byte[iCopiedCount];
                Array.Copy(bFrameBuffer, bDatasValid, iCopiedCount);
                // A frame that fails CheckData falls to the final else, which resends bsndFront
                // and keeps waiting. Frames that pass are dispatched on byte 1.
                if (CheckData(bDatasValid))
                {
                    //***********host连接的设备识别******************//
                    if (bDatasValid[1] == 0xbb)
                    {
                        // A 0xbb reply moves the handshake on to the device information query;
                        // returning false keeps the caller waiting for that reply.
                        DeviceInfoQuery();
                        return false;
                    }
                    else if (bDatasValid[0] == 0xaa && bDatasValid[1] == 0xf0)
                    {
                        // A reply of 8 bytes or fewer is too short to hold the device information
                        // block, so the type query is sent again. A longer reply is copied from
                        // offset 6 for 128 bytes, so iCopiedCount must be at least 134, or Array.Copy
                        // throws and the catch below reports a connection failure.
                        if (iCopiedCount > 8)
                        {
                            Array.Copy(bDatasValid, 6, bDeviceInfo, 0, 128);
                            //观光AE4高分辨率
                            if (bDeviceInfo[iInfoDevTypeBit] == 0x4c && bDeviceInfo[21] == 0x53 && bDeviceInfo[23] == 0x30
                              && bDeviceInfo[24] == 0x36 && bDeviceInfo[27] == 0x44 && bDeviceInfo[30] == 0x48)
                            {
                                // The device block is tested against fixed positions
                                // (iInfoDevTypeBit and indexes 21 to 31), and the first matching
                                // branch wins. Every matching branch follows the same steps: clear
                                // DisplaySwitch, set the resolution flag and the range pair in
                                // Program, mark the front link as mode 2, then reset the UI with a
                                // success message. In this branch the pair is 100000 and 10000.0
                                // with bHighResolution true.
                                DisplaySwitch = false;
                                Program.bHighResolution = true;
                                Program.iMaxDistance = 100000;
                                Program.dLaserZone1Distance = 10000.0;

                                // Mode 2 on the front link is the same connected state that the
                                // 0xa5 path sets further down.
                                iCommunictionModeFront = 2;
                                myDelegateWithoutParameterFront = () =>
                                {
                                    InitTools();
                                    MessageBox.Show("前置USB连接成功！");
                                };
                                // Invoke waits for the UI reset to finish before the method
                                // returns false.
                                this.Invoke(myDelegateWithoutParameterFront);
                                return false;
                            }
                            //观光AE4标准分辨率
                            else if (bDeviceInfo[iInfoDevTypeBit] == 0x4c && bDeviceInfo[21] == 0x53 && bDeviceInfo[23] == 0x30
                              && bDeviceInfo[24] == 0x36 && bDeviceInfo[27] == 0x44 && bDeviceInfo[30] == 0x4d)
                            {
                                // This test differs from the previous one only in bDeviceInfo[30],
                                // and it selects the 10000 / 1000.0 pair with bHighResolution
                                // false.
                                DisplaySwitch = false;
                                Program.bHighResolution = false;
                                Program.iMaxDistance = 10000;
                                Program.dLaserZone1Distance = 1000.0;

                                iCommunictionModeFront = 2;
                                myDelegateWithoutParameterFront = () =>
                                {
                                    InitTools();
                                    MessageBox.Show("前置USB连接成功！");
                                };
                                this.Invoke(myDelegateWithoutParameterFront);
                                return false;
                            }
                            //观光1AE4标准分辨率
                            else if (bDeviceInfo[iInfoDevTypeBit] == 0x4c && bDeviceInfo[21] == 0x53 && bDeviceInfo[23] == 0x31
                              && bDeviceInfo[24] == 0x30 && bDeviceInfo[27] == 0x44 && bDeviceInfo[30] == 0x4d)
                            {
                                // The next four branches change the bytes tested at 23 and 24.
                                // Byte 30 again picks between the standard pair (10000 / 1000.0)
                                // and the high pair (100000 / 10000.0).
                                DisplaySwitch = false;
                                Program.bHighResolution = false;
                                Program.iMaxDistance = 10000;
                                Program.dLaserZone1Distance = 1000.0;

                                iCommunictionModeFront = 2;
                                myDelegateWithoutParameterFront = () =>
                                {
                                    InitTools();
                                    MessageBox.Show("前置USB连接成功！");
                                };
                                this.Invoke(myDelegateWithoutParameterFront);
                                return false;
                            }
                            //观光1AE4高分辨率
                            else if (bDeviceInfo[iInfoDevTypeBit] == 0x4c && bDeviceInfo[21] == 0x53 && bDeviceInfo[23] == 0x31
                                && bDeviceInfo[24] == 0x30 && bDeviceInfo[27] == 0x44 && bDeviceInfo[30] == 0x48)
                            {
                                // Same byte 23 and 24 values as the branch above; byte 30 selects
                                // the 100000 / 10000.0 pair with bHighResolution true.
                                DisplaySwitch = false;
                                Program.bHighResolution = true;
                                Program.iMaxDistance = 100000;
                                Program.dLaserZone1Distance = 10000.0;

                                iCommunictionModeFront = 2;
                                myDelegateWithoutParameterFront = () =>
                                {
                                    InitTools();
                                    MessageBox.Show("前置USB连接成功！");
                                };
                                this.Invoke(myDelegateWithoutParameterFront);
                                return false;
                            }
                            //观光2AE4标准分辨率
                            else if (bDeviceInfo[iInfoDevTypeBit] == 0x4c && bDeviceInfo[21] == 0x53 && bDeviceInfo[23] == 0x32
                                && bDeviceInfo[24] == 0x30 && bDeviceInfo[27] == 0x44 && bDeviceInfo[30] == 0x4d)
                            {
                                // Byte 23 changes once more; byte 30 selects the standard pair
                                // here and the high pair in the following branch.
                                DisplaySwitch = false;
                                Program.bHighResolution = false;
                                Program.iMaxDistance = 10000;
                                Program.dLaserZone1Distance = 1000.0;

                                iCommunictionModeFront = 2;
                                myDelegateWithoutParameterFront = () =>
                                {
                                    InitTools();
                                    MessageBox.Show("前置USB连接成功！");
                                };
                                this.Invoke(myDelegateWithoutParameterFront);
                                return false;
                            }
                            //观光2AE4高分辨率
                            else if (bDeviceInfo[iInfoDevTypeBit] == 0x4c && bDeviceInfo[21] == 0x53 && bDeviceInfo[23] == 0x32
                                && bDeviceInfo[24] == 0x30 && bDeviceInfo[27] == 0x44 && bDeviceInfo[30] == 0x48)
                            {
                                DisplaySwitch = false;
                                Program.bHighResolution = true;
                                Program.iMaxDistance = 100000;
                                Program.dLaserZone1Distance = 10000.0;

                                iCommunictionModeFront = 2;
                                myDelegateWithoutParameterFront = () =>
                                {
                                    InitTools();
                                    MessageBox.Show("前置USB连接成功！");
                                };
                                this.Invoke(myDelegateWithoutParameterFront);
                                return false;
                            }
                            //监护AE4高分辨率
                            else if (bDeviceInfo[iInfoDevTypeBit] == 0x4c && bDeviceInfo[21] == 0x53 && bDeviceInfo[22] == 0x45
                                && bDeviceInfo[24] == 0x30 && bDeviceInfo[25] == 0x36 && bDeviceInfo[28] == 0x44 && bDeviceInfo[31] == 0x48)
                            {
                                // These six patterns test a byte at 22 and then read positions 24,
                                // 25, 28 and 31, one place further on than the branches above. So
                                // a block laid out this way cannot be confused with them through
                                // byte 30.
                                DisplaySwitch = false;
                                Program.bHighResolution = true;
                                Program.iMaxDistance = 100000;
                                Program.dLaserZone1Distance = 10000.0;

                                iCommunictionModeFront = 2;
                                myDelegateWithoutParameterFront = () =>
                                {
                                    InitTools();
                                    MessageBox.Show("前置USB连接成功！");
                                };
                                this.Invoke(myDelegateWithoutParameterFront);
                                return false;
                            }
                            //监护AE4 1高分辨率
                            else if (bDeviceInfo[iInfoDevTypeBit] == 0x4c && bDeviceInfo[21] == 0x53 && bDeviceInfo[22] == 0x45
                                && bDeviceInfo[24] == 0x31 && bDeviceInfo[25] == 0x30 && bDeviceInfo[28] == 0x44 && bDeviceInfo[31] == 0x48)
                            {
                                DisplaySwitch = false;
                                Program.bHighResolution = true;
                                Program.iMaxDistance = 100000;
                                Program.dLaserZone1Distance = 10000.0;

                                iCommunictionModeFront = 2;
                                myDelegateWithoutParameterFront = () =>
                                {
                                    InitTools();
                                    MessageBox.Show("前置USB连接成功！");
                                };
                                this.Invoke(myDelegateWithoutParameterFront);
                                return false;
                            }
                            //监护AE4 2高分辨率
                            else if (bDeviceInfo[iInfoDevTypeBit] == 0x4c && bDeviceInfo[21] == 0x53 && bDeviceInfo[22] == 0x45
                                && bDeviceInfo[24] == 0x32 && bDeviceInfo[25] == 0x30 && bDeviceInfo[28] == 0x44 && bDeviceInfo[31] == 0x48)
                            {
                                DisplaySwitch = false;
                                Program.bHighResolution = true;
                                Program.iMaxDistance = 100000;
                                Program.dLaserZone1Distance = 10000.0;

                                iCommunictionModeFront = 2;
                                myDelegateWithoutParameterFront = () =>
                                {
                                    InitTools();
                                    MessageBox.Show("前置USB连接成功！");
                                };
                                this.Invoke(myDelegateWithoutParameterFront);
                                return false;
                            }
                            //监护AE4标准分辨率
                            else if (bDeviceInfo[iInfoDevTypeBit] == 0x4c && bDeviceInfo[21] == 0x53 && bDeviceInfo[22] == 0x45
                                && bDeviceInfo[24] == 0x30 && bDeviceInfo[25] == 0x36 && bDeviceInfo[28] == 0x44 && bDeviceInfo[31] == 0x4d)
                            {
                                // In this branch and the two after it, bHighResolution is set
                                // false while range and zone 1 distance keep the 100000 / 10000.0
                                // pair.
                                DisplaySwitch = false;
                                Program.bHighResolution = false;
                                Program.iMaxDistance = 100000;
                                Program.dLaserZone1Distance = 10000.0;

                                iCommunictionModeFront = 2;
                                myDelegateWithoutParameterFront = () =>
                                {
                                    InitTools();
                                    MessageBox.Show("前置USB连接成功！");
                                };
                                this.Invoke(myDelegateWithoutParameterFront);
                                return false;
                            }
                            //监护AE4 1标准
                            else if (bDeviceInfo[iInfoDevTypeBit] == 0x4c && bDeviceInfo[21] == 0x53 && bDeviceInfo[22] == 0x45
                                && bDeviceInfo[24] == 0x31 && bDeviceInfo[25] == 0x30 && bDeviceInfo[28] == 0x44 && bDeviceInfo[31] == 0x4d)
                            {
                                DisplaySwitch = false;
                                Program.bHighResolution = false;
                                Program.iMaxDistance = 100000;
                                Program.dLaserZone1Distance = 10000.0;

                                iCommunictionModeFront = 2;
                                myDelegateWithoutParameterFront = () =>
                                {
                                    InitTools();
                                    MessageBox.Show("前置USB连接成功！");
                                };
                                this.Invoke(myDelegateWithoutParameterFront);
                                return false;
                            }
                            //监护AE4 2标准
                            else if (bDeviceInfo[iInfoDevTypeBit] == 0x4c && bDeviceInfo[21] == 0x53 && bDeviceInfo[22] == 0x45
                                && bDeviceInfo[24] == 0x32 && bDeviceInfo[25] == 0x30 && bDeviceInfo[28] == 0x44 && bDeviceInfo[31] == 0x4d)
                            {
                                DisplaySwitch = false;
                                Program.bHighResolution = false;
                                Program.iMaxDistance = 100000;
                                Program.dLaserZone1Distance = 10000.0;

                                iCommunictionModeFront = 2;
                                myDelegateWithoutParameterFront = () =>
                                {
                                    InitTools();
                                    MessageBox.Show("前置USB连接成功！");
                                };
                                this.Invoke(myDelegateWithoutParameterFront);
                                return false;
                            }
                            else
                            {
                                // No pattern matched: the front link goes back to mode 0, the UI
                                // is reset with a type error, and true ends the connection
                                // attempt.
                                iCommunictionModeFront = 0;  //查询设备类型失败，重回开始界面
                                myDelegateWithoutParameterFront = () =>
                                {
                                    InitTools();
                                    MessageBox.Show("设备类型异常，建立连接失败！");
                                };
                                this.Invoke(myDelegateWithoutParameterFront);

                                return true;
                            }
                        }
                        else
                        {
                            DeviceTypeQuery();   
                            return false;
                        }
                    }
                    //雷达设备有错，返还重连开始界面
                    else if (bDatasValid[1] == 0xa5)
                    {

                        // For a 0xa5 reply, byte 5 decides the result: 0xaa means the link is
                        // usable, and any other value is reported as an unsupported device.
                        if (bDatasValid[5] == 0xaa)
                        {
                            // Both front counters go back to zero so that later counting on this
                            // link starts fresh after the connection succeeds.
                            iSendCountFront = 0;
                            iTimesToBreakFront = 0;
                            iCommunictionModeFront = 2;//串口正常连接
                            if (!bHaveRead) //上次退出没有读取雷达信息，开机读取一次
                            {
                                DisplaySwitch = true;
                            }
                            else
                            {
                                DisplaySwitch = false;
                            }
                            myDelegateWithoutParameterFront = () => { InitTools(); MessageBox.Show("前置USB连接成功！"); };
                            this.Invoke(myDelegateWithoutParameterFront);
                            return false;
                        }
                        else
                        {
                            // The counters are cleared, the mode is set to 0 and ConnectionClose
                            // runs before the UI reset, so the port is closed by the time the
                            // message appears.
                            iSendCountFront = 0;
                            iTimesToBreakFront = 0;
                            iCommunictionModeFront = 0;
                            ConnectionClose();
                            myDelegateWithoutParameterFront = () => { InitTools(); MessageBox.Show("该软件不适用于此类型设备！"); };
                            this.Invoke(myDelegateWithoutParameterFront);
                            return true;
                        }
                    }
                    else
                    {
                        // Any other verified frame hands control to CommunicationEstablished, and
                        // true tells the caller this handler is finished.
                        CommunicationEstablished();
                        return true;
                    }
                }
                else
                {
                    // The input and output buffers are cleared so the resent request and its reply
                    // are not mixed with leftover bytes; iSendBytesCountFront sets how much of
                    // bsndFront is sent.
                    serialPort2.DiscardInBuffer();
                    serialPort2.DiscardOutBuffer();
                    serialPort2.Write(bsndFront, 0, iSendBytesCountFront);
                    return false;
                }
            }
            catch (Exception)
            {
                // The error message, the mode reset and InitTools all run in one UI delegate.
                // Invoke waits for them before true is returned.
                myDelegateWithoutParameterFront = () =>
                  {
                      MessageBox.Show("前置USB建立连接异常！");
                      iCommunictionModeFront = 0;
                      InitTools();
                  };
                this.Invoke(myDelegateWithoutParameterFront);
                return true;
            }
        }
        //*************************建立连接******************************//
        bool serialPortBuildConnectionBack(byte[] bDatasHaveRead)
        {
            try
            {
                // Same framing as the front handler, but on serialPort1, sized by
                // iReceiveBytesCount. Only a verified frame whose second byte is 0xbb ends the
                // wait; every other frame, valid or not, resends bsnd.
                byte[] bFrameBuffer = new byte[iReceiveBytesCount];
                int iCopiedCount = 0;
                for (int i = 0; i < bDatasHaveRead.Length; i++)
                {
                    if (bDatasHaveRead[i] == 0xaa)
                    {
                        for (int k = 0; k < bDatasHaveRead.Length - i; k++)
                        {
                            bFrameBuffer[k] = bDatasHaveRead[i + k];
                            iCopiedCount++;
                            if (iCopiedCount >= iReceiveBytesCount)
                            {
                                break;
                            }
                        }
                        break;
                    }
                }
                byte[] bDatasValid = new byte[iCopiedCount];
                Array.Copy(bFrameBuffer, bDatasValid, iCopiedCount);
                if (CheckData(bDatasValid))
                {
                    //***********host连接的设备识别******************//
                    if (bDatasValid[1] == 0xbb)
                    {
                        // On success the three counters are zeroed, back calibration is enabled
                        // and the mode becomes 1 before the UI is reset.
                        iSendBytesCount = 0;
                        iTimesToBreak = 0;
                        iCount = 0;
                        enableBackCalibrate = true;
                        iCommunictionMode = 1;
                        myDelegateWithoutParameter = () =>
                        {
                            InitTools();
                            MessageBox.Show("建立连接成功！");
                        };
                        this.Invoke(myDelegateWithoutParameter);
                        return false;
                    }
                    else
                    {
                        // A valid frame with any other second byte is handled exactly like a
                        // failed check.
                        serialPort1.DiscardInBuffer();
                        serialPort1.DiscardOutBuffer();
                        serialPort1.Write(bsnd, 0, iSendBytesCount);
                        return false;
                    }
                }
                else
                {
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, iSendBytesCount);
                    return false;
                }
            }
            catch (Exception)
            {
                // Mode 0 and InitTools run inside the delegate, so the UI thread sees the reset
                // only after the message box is closed.
                myDelegateWithoutParameter = () =>
                {
                    MessageBox.Show("建立连接异常！");
                    iCommunictionMode = 0;
                    InitTools();
                };
                this.Invoke(myDelegateWithoutParameter);
                return true;
            }
        }
        /// <summary>
        /// Switching happens only when the mode actually changes and the user confirms. Protect
        /// zones are reset first, then the mode is stored in both iOperateMode and ps, then
        /// GetConfiguration(ps) and InitTools refresh the form, in that order.
        /// </summary>
        void rbOperateMode2_Click(object sender, System.EventArgs e)
        {

            if (iOperateMode != 1)
            {
                if (MessageBox.Show("改变工作模式，所有已配置的防护区将重置！是否继续改变工作模式？", "警告", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    afterChangeOperateModeProtectZoneInitial();
                    iOperateMode = 1;
                    ps.iOperateMode = 1;
                    // Field selection 2 is cleared to 0 only on the switch into mode 1; the other
                    // two mode handlers leave iFieldSelected alone.
                    if (iFieldSelected == 2)
                        iFieldSelected = 0;
                    GetConfiguration(ps);
                    InitTools();

                }
            }
            // Checked is reassigned on every path, so the button shows the real mode even when the
            // user answers No or clicks the mode already active.
            rbOperateMode2.Checked = iOperateMode == 1;
        }

        /// <summary>
        /// Same confirm, reset, store and refresh sequence as the mode 1 handler, for mode 2.
        /// </summary>
        void rbOperateMode3_Click(object sender, System.EventArgs e)
        {
            if (iOperateMode != 2)
            {
                if (MessageBox.Show("改变工作模式，所有已配置的防护区将重置！是否继续改变工作模式？", "警告", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    afterChangeOperateModeProtectZoneInitial();
                    iOperateMode = 2;
                    ps.iOperateMode = 2;
                    GetConfiguration(ps);
                    InitTools();

                }
            }
            rbOperateMode3.Checked = iOperateMode == 2;
        }

        /// <summary>
        /// Same sequence for mode 3, with the button state resynced at the end.
        /// </summary>
        private void rbOperateMode4_Click(object sender, EventArgs e)
        {
            if (iOperateMode != 3)
            {
                if (MessageBox.Show("改变工作模式，所有已配置的防护区将重置！是否继续改变工作模式？", "警告", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    afterChangeOperateModeProtectZoneInitial();
                    iOperateMode = 3;
                    ps.iOperateMode = 3;
                    GetConfiguration(ps);
                    InitTools();

                }
            }
            rbOperateMode4.Checked = iOperateMode == 3;
        }


        /// <summary>
        /// Snaps an angle, in place, to the nearest multiple of Program.dAngleResolution counted
        /// from -45, rounding halves up. For example, with resolution 0.5 and an angle of 10.3:
        /// 55.3 / 0.5 = 110.6 truncates to 110 steps, the offset 0.3 is at least 0.25, so 111 steps
        /// gives 111 × 0.5 - 45 = 10.5.
        /// </summary>
        void FindAngle(ref double dAngle)
        {
            int iSteps = (int)((dAngle + 45) / Program.dAngleResolution);
            double dOffset = dAngle + 45 - iSteps * Program.dAngleResolution;
            if (dOffset >= Program.dAngleResolution / 2)
            {
                iSteps++;
            }
            dAngle = iSteps * Program.dAngleResolution - 45;
       }

        /// <summary>
        /// Parses the reply to the read_information request chained from reading the configuration.
        /// A frame starts at byte value 2 and must reach the full iReceiveBytesCount (19 when
        /// chained); byte 4 must hold the command code and byte 3 the checksum. A short, mismatched
        /// or bad-sum frame leads to the same bsnd request being resent.
        /// </summary>
        bool serialPortReadLidarInfor(byte[] bDatasHaveRead, int iBytes)
        {

            bool bOperateSuccess = false;
            byte[] bDatasValid = new byte[iReceiveBytesCount];

            int iCopiedCount = 0;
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
            // A partial frame is never kept: fewer bytes than expected after the start byte means
            // the whole request is sent again.
            if (iCopiedCount >= iReceiveBytesCount)
            {
                if (bDatasValid[4] == (byte)CommandEnum.read_information)
                {
                    // The checksum is the byte sum of index 4 to the end, wrapping at 256. For
                    // example, 0x10 and 0xF5 add to 0x105, which is stored as 0x05.
                    byte sum = 0;
                    for (int i = 4; i < iReceiveBytesCount; i++)
                    {
                        sum += bDatasValid[i];
                    }
                    if (sum == bDatasValid[3])
                    {
                        iSendCount = 0;
                        iTimesToBreak = 0;
                        bHaveRead = true;
                        DisplaySwitch = false;
                        string FirmVersion = "";
                        string DeviceVersion = "";
                        for (int i = 5; i < 17; i++)
                        {
                            if (i < 9)
                            {
                                FirmVersion += ((char)bDatasValid[i]);
                                if (i < 8)
                                {
                                    FirmVersion += ".";
                                }
                            }
                            else
                            {
                                DeviceVersion += ((char)bDatasValid[i]);
                            }
                        }
                        // When a scan range is set, both angles are snapped and turned into point
                        // indexes. A scan request is then built whose kind depends on bSingleScan
                        // and iDataType, and each kind has its own mode from 5 to 8.
                        if (bScanBoundary)
                        {
                            //* 通过角度值找到对应的分割索引

                            FindAngle(ref dStartAngle);

                            FindAngle(ref dEndAngle);
                            // The index counts steps from -45. For example, with 0.5 resolution,
                            // -45 gives index 0 and 225 gives index 540.
                            Program.iStartNumber = (int)((dStartAngle + 45) / Program.dAngleResolution);
                            Program.iEndNumber = (int)((dEndAngle + 45) / Program.dAngleResolution); 
  
    
                            if (bSingleScan)  //单次扫描
                            {
                                if (iDataType == 0)
                                {
                                    // Request layout: byte 0 is 2, bytes 1 and 2 are the length
                                    // 0x0007, byte 3 is the checksum, byte 4 is the command, bytes
                                    // 5 to 8 are the start and end indexes high byte first, and
                                    // byte 9 is 3. For example, start 0 and end 540 give 0x00,
                                    // 0x00, 0x02, 0x1C.
                                    bsnd[0] = 0x2;
                                    bsnd[1] = 0x0;
                                    bsnd[2] = 0x7;
                                    bsnd[4] = (byte)CommandEnum.Query_ever;
                                    bsnd[5] = (byte)(Program.iStartNumber >> 8);
                                    bsnd[6] = (byte)(Program.iStartNumber);
                                    bsnd[7] = (byte)(Program.iEndNumber >> 8);
                                    bsnd[8] = (byte)(Program.iEndNumber);
                                    bsnd[9] = 0X3;
                                    // Byte 3 is filled last because it sums bytes 4 to 9; the cast
                                    // to byte keeps only the low 8 bits, matching the wrapping sum
                                    // used to check replies.
                                    bsnd[3] = (byte)(bsnd[4] + bsnd[5] + bsnd[6] + bsnd[7] + bsnd[8] + bsnd[9]);
                                    serialPort1.DiscardInBuffer();
                                    serialPort1.DiscardOutBuffer();
                                    iSendBytesCount = 10;
                                    // With two bytes per point and 7 framing bytes, 541 points
                                    // give (540 - 0 + 1) × 2 + 7 = 1089 bytes to expect.
                                    iReceiveBytesCount = (Program.iEndNumber - Program.iStartNumber + 1) * 2 + 7;
                                    iCommunictionMode = 5;
                                }
                                else
                                {
                                    bsnd[0] = 0x2;
                                    bsnd[1] = 0x0;
                                    bsnd[2] = 0x7;
                                    bsnd[4] = (byte)CommandEnum.Query_once;
                                    bsnd[5] = (byte)(Program.iStartNumber >> 8);
                                    bsnd[6] = (byte)(Program.iStartNumber);
                                    bsnd[7] = (byte)(Program.iEndNumber >> 8);
                                    bsnd[8] = (byte)(Program.iEndNumber);
                                    bsnd[9] = 0X3;
                                    bsnd[3] = (byte)(bsnd[4] + bsnd[5] + bsnd[6] + bsnd[7] + bsnd[8] + bsnd[9]);
                                    serialPort1.DiscardInBuffer();
                                    serialPort1.DiscardOutBuffer();
                                    iSendBytesCount = 10;
                                    // This variant expects three bytes per point, so 541 points
                                    // give 1630 bytes.
                                    iReceiveBytesCount = (Program.iEndNumber - Program.iStartNumber + 1) * 3 + 7;
                                    iCommunictionMode = 6;
                                }
                            }
                            else //连续扫描
                            {
                                if (iDataType == 0)
                                {
                                    bsnd[0] = 0x2;
                                    bsnd[1] = 0x0;
                                    bsnd[2] = 0x7;
                                    bsnd[4] = (byte)CommandEnum.Query_x_times;
                                    bsnd[5] = (byte)(Program.iStartNumber >> 8);
                                    bsnd[6] = (byte)(Program.iStartNumber);
                                    bsnd[7] = (byte)(Program.iEndNumber >> 8);
                                    bsnd[8] = (byte)(Program.iEndNumber);
                                    bsnd[9] = 0X3;
                                    bsnd[3] = (byte)(bsnd[4] + bsnd[5] + bsnd[6] + bsnd[7] + bsnd[8] + bsnd[9]);
                                    serialPort1.DiscardInBuffer();
                                    serialPort1.DiscardOutBuffer();
                                    iSendBytesCount = 10;
                                    iReceiveBytesCount = (Program.iEndNumber - Program.iStartNumber + 1) * 2 + 7;
                                    // frameLenth counts only the point data plus 4, which for 541
                                    // points at two bytes each is 1086.
                                    frameLenth = 4 + (Program.iEndNumber - Program.iStartNumber + 1) * 2;
                                    iCommunictionMode = 7;
                                }
                                else
                                {
                                    bsnd[0] = 0x2;
                                    bsnd[1] = 0x0;
                                    bsnd[2] = 0x7;
                                    bsnd[4] = (byte)CommandEnum.Query_x_times_echo;
                                    bsnd[5] = (byte)(Program.iStartNumber >> 8);
                                    bsnd[6] = (byte)(Program.iStartNumber);
                                    bsnd[7] = (byte)(Program.iEndNumber >> 8);
                                    bsnd[8] = (byte)(Program.iEndNumber);
                                    bsnd[9] = 0X3;
                                    bsnd[3] = (byte)(bsnd[4] + bsnd[5] + bsnd[6] + bsnd[7] + bsnd[8] + bsnd[9]);
                                    serialPort1.DiscardInBuffer();
                                    serialPort1.DiscardOutBuffer();
                                    iSendBytesCount = 10;
                                    iReceiveBytesCount = (Program.iEndNumber - Program.iStartNumber + 1) * 3 + 7;
                                    // Three bytes per point here as well, so 541 points give
                                    // frameLenth 1627.
                                    frameLenth = 4 + (Program.iEndNumber - Program.iStartNumber + 1) * 3;
                                    iCommunictionMode = 8;
                                    // timer1 is started only on this path (mode 8). BeginInvoke
                                    // queues the change without waiting.
                                    myDelegateWithoutParameter = () => { timer1.Enabled = true; };
                                    this.BeginInvoke(myDelegateWithoutParameter);
                                }
                            }

                            // The UI delegate is queued with BeginInvoke, so the Program range
                            // settings chosen from bDatasValid[17] may be applied after the scan
                            // request below has already gone out. A zero byte selects 10000 /
                            // 1000.0 with low resolution; any other value selects 100000 / 10000.0
                            // with high resolution.
                            myDelegateWithoutParameter = () =>
                            {
                                tbFirmwareVersion.Text = FirmVersion;
                                tbSerialNumber.Text = DeviceVersion;
                                if (bDatasValid[17] == 0)
                                {
                                    Program.iMaxDistance = 10000;

                                    Program.dLaserZone1Distance = 1000.0;

                                    Program.bHighResolution = false;

                                }
                                else
                                {

                                    Program.iMaxDistance = 100000;

                                    Program.dLaserZone1Distance = 10000.0;

                                    Program.bHighResolution = true;

                                }
                                InitTools();
                            };
                            this.BeginInvoke(myDelegateWithoutParameter);
                            // The request is written only after the mode and both byte counts have
                            // been updated, so the reply is parsed with the new size.
                            serialPort1.Write(bsnd, 0, iSendBytesCount);
                        }
                        else
                        {
                            // Without a scan range the link goes back to mode 1, and the queued UI
                            // update shows the versions, applies the same range choice from byte
                            // 17 and reports success.
                            iCommunictionMode = 1;
                            myDelegateWithoutParameter = () =>
                            {
                                tbFirmwareVersion.Text = FirmVersion;
                                tbSerialNumber.Text = DeviceVersion;
                                if (bDatasValid[17] == 0)
                                {
                                    Program.iMaxDistance = 10000;

                                    Program.dLaserZone1Distance = 1000.0;

                                    Program.bHighResolution = false;

                                }
                                else
                                {

                                    Program.iMaxDistance = 100000;

                                    Program.dLaserZone1Distance = 10000.0;

                                    Program.bHighResolution = true;

                                }
                                InitTools();
                                MessageBox.Show("读取设备信息成功！");
                            };
                            this.BeginInvoke(myDelegateWithoutParameter);
                        }
                    }
                    else
                    {
                        // A bad checksum clears both buffers and resends the same request with the
                        // current iSendBytesCount.
                        serialPort1.DiscardOutBuffer();
                        serialPort1.DiscardInBuffer();
                        serialPort1.Write(bsnd, 0, iSendBytesCount);
                    }

                }
                else
                {
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Write(bsnd, 0, iSendBytesCount);
                }
            }
            else
            {
                serialPort1.DiscardInBuffer();
                serialPort1.DiscardOutBuffer();
                serialPort1.Write(bsnd, 0, iSendBytesCount);
            }
            return bOperateSuccess;
        }
        //*************************修改雷达配置参数******************************//
        bool serialPortChangeLidarConfigPara(byte[] bDatasHaveRead, int iBytes)
        {

            // Uses the same start-byte search, length requirement and byte-sum check as the
            // information handler, but expects the chang_configure command code. On success it
            // returns the link to mode 1; any failure resends bsnd.
            bool bOperateSuccess = false;
            byte[] bDatasValid = new byte[iReceiveBytesCount];

            int iCopiedCount = 0;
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
            if (iCopiedCount >= iReceiveBytesCount)
            {
                if (bDatasValid[4] == (byte)CommandEnum.chang_configure)
                {
                    byte sum = 0;
                    for (int i = 4; i < iReceiveBytesCount; i++)
                    {
                        sum += bDatasValid[i];
                    }
                    if (sum == bDatasValid[3])
                    {
                        iCommunictionMode = 1;
                        iSendCount = 0;
                        iTimesToBreak = 0;
                        // Clearing bHaveRead means the next successful 0xa5 connection reply sets
                        // DisplaySwitch true, so the device information is read again after a
                        // configuration change.
                        bHaveRead = false;
                        myDelegateWithoutParameter = () =>
                        {
                            InitTools();
                            MessageBox.Show("配置成功！");
                        };
                        this.Invoke(myDelegateWithoutParameter);
                    }
                    else
                    {
                        // The output buffer is discarded before the input buffer here; both are
                        // empty before the resend either way.
                        serialPort1.DiscardOutBuffer();
                        serialPort1.DiscardInBuffer();
                        serialPort1.Write(bsnd, 0, iSendBytesCount);
                    }
                }
                else
                {
                    serialPort1.DiscardOutBuffer();
                    serialPort1.DiscardInBuffer();
                    serialPort1.Write(bsnd, 0, iSendBytesCount);
                }
            }
            else
            {
                serialPort1.DiscardOutBuffer();
                serialPort1.DiscardInBuffer();
                serialPort1.Write(bsnd, 0, iSendBytesCount);
            }
            return bOperateSuccess;
        }
        //*************************读取雷达配置参数******************************//
        bool serialPortReadLidarConfigPara(byte[] bDatasHaveRead, int iBytes)
        {

            // Parses the reply to read_configure with the same framing and checksum rules. On
            // success it sets the angle resolution and point arrays, updates the settings
            // controls, and, when a scan range is set, chains into the information read.
            bool bOperateSuccess = false;
            byte[] bDatasValid = new byte[iReceiveBytesCount];

            int iCopiedCount = 0;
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
            if (iCopiedCount >= iReceiveBytesCount)
            {
                if (bDatasValid[4] == (byte)CommandEnum.read_configure)
                {
                    byte sum = 0;
                    for (int i = 4; i < iReceiveBytesCount; i++)
                    {
                        sum += bDatasValid[i];
                    }
                    if (sum == bDatasValid[3])
                    {
                        iSendCount = 0;
                        iTimesToBreak = 0;
                        //* 雷达分辨率读取

                        if (bDatasValid[6] == 0x01)
                        {
                            // Byte 6 maps 1 to 0.5, 2 to 1.0 and any other value to 2.0.
                            Program.dAngleResolution = 0.5;
                        }
                        else if (bDatasValid[6] == 0x02)
                        {
                            Program.dAngleResolution = 1.0;
                        }
                        else
                        {
                            Program.dAngleResolution = 2.0;
                        }
                        // The points cover 270 degrees inclusive: 0.5 gives 541 points, 1.0 gives
                        // 271 and 2.0 gives 136.
                        Program.iPointCount = (int)(270 / Program.dAngleResolution + 1);
                        // All three arrays are reallocated to the new point count before any scan
                        // is requested, so scan data is never read into arrays sized for an older
                        // resolution.
                        ptsScanScreen = new PointF[Program.iPointCount];
                        ptsScan = new PointF[Program.iPointCount];
                        bEcho = new byte[Program.iPointCount];
                        if (bScanBoundary)
                        {
                            // The information request is 6 bytes: start 2, length 0x0003,
                            // checksum, command, end 3. The checksum is bytes 4 and 5 added
                            // together.
                            bsnd[0] = 0x2;
                            bsnd[1] = 0x0;
                            bsnd[2] = 0x3;
                            bsnd[4] = (byte)CommandEnum.read_information;
                            bsnd[5] = 0X3;
                            bsnd[3] = (byte)(bsnd[4] + bsnd[5]);
                            serialPort1.DiscardInBuffer();
                            serialPort1.DiscardOutBuffer();
       
                            iCommunictionMode = 4;
            
                            // Mode 4 and the 19-byte reply size are set before the write, so
                            // serialPortReadLidarInfor reads bytes up to index 17 and sums 4 to
                            // 18.
                            iSendBytesCount = 6;
                            iReceiveBytesCount = 19;
                            serialPort1.Write(bsnd, 0, iSendBytesCount);
                        }
                        else
                        {
                            iCommunictionMode = 1;
                        }
                        // One list row is built per point, labelled with its angle -45 + i ×
                        // resolution, and every odd row is tinted green.
                        myDelegateWithoutParameter = () =>
                        {
                            listView1.Items.Clear();
                            double dLineAngle = 0;
                            for (int i = 0; i < Program.iPointCount; i++)
                            {
                                dLineAngle = -45 + i * Program.dAngleResolution;
                                ListViewItem item = new ListViewItem(dLineAngle.ToString("0.0"));
                                if (i % 2 == 1)
                                {
                                    item.BackColor = Color.LightGreen;
                                }
                                item.SubItems.Add("");
                                item.SubItems.Add("");
                                listView1.Items.Add(item);
                            }
                            // The combo indexes come from the reply: byte 5 minus 1 for baud, byte
                            // 6 minus 1 for resolution, and byte 7 minus 15 for frequency, so a
                            // byte 7 of 15 selects the first entry.
                            cmbBaud.SelectedIndex = bDatasValid[5] - 1;
                            cmbResolution.SelectedIndex = bDatasValid[6] - 1;
                            cmbHZ.SelectedIndex = bDatasValid[7] - 15;
                            InitTools();
                            // The success message appears only when no information read was
                            // chained, that is, when the mode was left at 1.
                            if (iCommunictionMode == 1)
                            {
                                MessageBox.Show("读取配置成功！");
                            }
                        };
                        this.Invoke(myDelegateWithoutParameter);

                    }
                    else
                    {
                        // A bad checksum or a wrong command code resends bsnd; the last else also
                        // resends when the frame came up short.
                        serialPort1.DiscardOutBuffer();
                        serialPort1.DiscardInBuffer();
                        serialPort1.Write(bsnd, 0, iSendBytesCount);
                    }

                }
                else
                {
                    serialPort1.DiscardOutBuffer();
                    serialPort1.DiscardInBuffer();
                    serialPort1.Write(bsnd, 0, iSendBytesCount);
                }
            }
            else
            {
                serialPort1.DiscardOutBuffer();
                serialPort1.DiscardInBuffer();
                serialPort1.Write(bsnd, 0, iSendBytesCount);
            }
            return bOperateSuccess;
        }
    }
}
