/*
 * Connects and disconnects the serial sensor from the form. It also writes the baud rate and
 * network address to the device, sets the zero point, and moves parameters between the form, the
 * device and its flash. It ends an Ethernet stream when asked or when the form closes. All device
 * state is reached through the SensorCollection.Instance singleton and its currentSensor. Each
 * form handler reads or replaces that sensor and then enables or disables the same group of panels
 * and menu items together. Link settings follow one order: the parameter is written over the link
 * opened with the old settings, the link is closed, the local speed or address is updated, and
 * connect() reopens with the new values.
 */
namespace LannoVel
{
    using LanguagePack;
    using LannoVel.Properties;
    using Scanner;
    using System;
    using System.Drawing.Drawing2D;
    using System.Globalization;
    using System.IO;
    using System.Threading;
    using System.Windows.Forms;
    using ZedGraph;

    public partial class SensorForm3 : Form
    {
        /// <summary>
        /// Toggles the link for the whole form and takes one of three paths. If the current sensor
        /// is connected, it is closed. If a current sensor exists but is not connected, connect()
        /// is retried, and on failure the user may run discovery. If there is no current sensor, a
        /// new Sensor is built from the connection fields. Every successful connect enables the
        /// data panels, and every disconnect disables them.
        /// </summary>
        private void connectBtn_Click(object sender, EventArgs e)
        {
            this.currentMeasureLbl.Visible = false;
            this.connectMode = 2;
            // Any serial stream on the current sensor is stopped, and its button relabelled,
            // before the branches below close or open the connection.
            if (((SensorCollection.Instance.currentSensor != null) && SensorCollection.Instance.currentSensor.isConnected) && SensorCollection.Instance.currentSensor.isInMeasureThreadNow())
            {
                SensorCollection.Instance.currentSensor.scanMeasureStop();
                this.startMeasureThreadBtn.Text = RFLanguage.Instance.sensor_lang.MeasureStream;
            }
            // An Ethernet stream is ended through stopStreamEth. That call also detaches this
            // form's stream handlers, recalculates the statistics and redraws the graph.
            if (SensorCollection.Instance.isInEthernetMeasureThreadNow())
            {
                this.stopStreamEth();
            }
            // A short pause follows the stream stops, before the connection is closed or opened.
            Thread.Sleep(100);
            this.measureCountLbl.Text = " - ";
            if (SensorCollection.Instance.currentSensor != null)
            {
                // A connected sensor means this click is a disconnect: the port is closed and
                // every panel that needs the device is disabled.
                if (SensorCollection.Instance.currentSensor.isConnected)
                {
                    SensorCollection.Instance.currentSensor.close();
                    this.connectBtn.Text = RFLanguage.Instance.sensor_lang.DeviceIdentification;
                    this.tlbSensorData.Enabled = false;
                    this.groupBox.Enabled = false;
                    this.groupBox4.Enabled = false;
                    this.groupBox6.Enabled = false;
                    this.tlbCAN.Enabled = false;
                    this.tlbAnalog.Enabled = false;
                    this.getSingleMeasureBtn.Enabled = false;
                    // When the Ethernet box is checked, the stream button stays enabled after the
                    // serial link closes, so an Ethernet stream can still be started.
                    if (!this.checkEthernet.Checked)
                    {
                        this.startMeasureThreadBtn.Enabled = false;
                    }
                    this.writeSettingsToolStripMenuItem.Enabled = false;
                    this.flushSettingsToolStripMenuItem.Enabled = false;
                }
                else
                {
                    // A known sensor that is not connected gets one more connect() attempt with
                    // its stored port, speed and address.
                    if (SensorCollection.Instance.currentSensor.connect())
                    {
                        this.connectBtn.Text = RFLanguage.Instance.sensor_lang.DeviceDisconnect;
                        this.tlbSensorData.Enabled = true;
                        this.groupBox.Enabled = true;
                        this.groupBox4.Enabled = true;
                        this.groupBox6.Enabled = true;
                        this.tlbCAN.Enabled = true;
                        this.tlbAnalog.Enabled = true;
                        this.getSingleMeasureBtn.Enabled = true;
                        this.startMeasureThreadBtn.Enabled = true;
                        this.writeSettingsToolStripMenuItem.Enabled = true;
                        this.flushSettingsToolStripMenuItem.Enabled = true;
                        // A digit count is picked only when the capacity combo has no choice yet,
                        // so a value the user already selected is kept.
                        if ((this.dCapacity.Text == "") || (this.dCapacity.SelectedItem == null))
                        {
                            // The fewer whole units the device range has, the more digits are
                            // shown. Under 1 gives 5 digits, 1 to under 10 gives 4, 10 to under
                            // 100 gives 3, and 100 or more gives 2. For example, a range of 25
                            // gives 3.
                            if (SensorCollection.Instance.currentSensor.ha.wDeviceRange < 1)
                            {
                                this.digitCapacity = 5;
                            }
                            else if ((SensorCollection.Instance.currentSensor.ha.wDeviceRange < 10) && (SensorCollection.Instance.currentSensor.ha.wDeviceRange >= 1))
                            {
                                this.digitCapacity = 4;
                            }
                            else if ((SensorCollection.Instance.currentSensor.ha.wDeviceRange < 100) && (SensorCollection.Instance.currentSensor.ha.wDeviceRange >= 10))
                            {
                                this.digitCapacity = 3;
                            }
                            else if (SensorCollection.Instance.currentSensor.ha.wDeviceRange >= 100)
                            {
                                this.digitCapacity = 2;
                            }
                            // Digit counts 2 to 5 map to combo items 0 to 3, so a count of 3
                            // selects Items[1]. The combo therefore needs at least four entries.
                            this.dCapacity.SelectedItem = this.dCapacity.Items[this.digitCapacity - 2];
                        }
                        // The status line reads "<status text> <serial> : <port> : <speed>".
                        this.statusLbl.Text = RFLanguage.Instance.sensor_lang.CurrentSensorStatusString + " " + SensorCollection.Instance.currentSensor.ha.wDeviceSerial.ToString() + " : " + SensorCollection.Instance.currentSensor.port + " : " + SensorCollection.Instance.currentSensor.speed.ToString();
                    }
                    else
                    {
                        MessageForm messageForm;
                        // A failed connect while the button still reads Disconnect is treated as a
                        // lost link. The sensor is closed and the form returns to its disconnected
                        // state without asking the user anything.
                        if (this.connectBtn.Text == RFLanguage.Instance.sensor_lang.DeviceDisconnect)
                        {
                            SensorCollection.Instance.currentSensor.close();
                            this.connectBtn.Text = RFLanguage.Instance.sensor_lang.DeviceIdentification;
                            this.tlbSensorData.Enabled = false;
                            this.groupBox.Enabled = false;
                            this.groupBox4.Enabled = false;
                            this.groupBox6.Enabled = false;
                            this.tlbCAN.Enabled = false;
                            this.tlbAnalog.Enabled = false;
                            this.getSingleMeasureBtn.Enabled = false;
                            this.startMeasureThreadBtn.Enabled = false;
                            this.writeSettingsToolStripMenuItem.Enabled = false;
                            this.flushSettingsToolStripMenuItem.Enabled = false;
                        }
                        else
                        {
                            // Otherwise the user is asked through a MessageForm placed at the
                            // form's location, and only a Yes answer leads to discovery.
                            this.statusLbl.Text = RFLanguage.Instance.sensor_lang.stateLblST2;
                            messageForm = new MessageForm(base.Location.X, base.Location.Y);
                            messageForm.ShowDialog(this);
                            if (messageForm.result == DialogResult.Yes)
                            {
                                // Discovery runs as a modal dialog and is disposed right away.
                                // When it closes, currentSensor may be a different sensor that
                                // discovery selected, or null.
                                this.discoverForm = new DiscoverForm(true, base.Location.X, base.Location.Y);
                                this.discoverForm.ShowDialog(this);
                                this.discoverForm.Dispose();
                                // When discovery left a sensor with a nonzero range and serial
                                // that is not yet connected, there is a short pause before the
                                // connect below.
                                if (((SensorCollection.Instance.currentSensor != null) && (SensorCollection.Instance.currentSensor.ha.wDeviceRange > 0)) && ((SensorCollection.Instance.currentSensor.ha.wDeviceSerial > 0) && !SensorCollection.Instance.currentSensor.isConnected))
                                {
                                    Thread.Sleep(100);
                                }
                                // The reconnect uses whatever sensor discovery left as current.
                                // The null check covers a discovery that found nothing.
                                if ((SensorCollection.Instance.currentSensor != null) && SensorCollection.Instance.currentSensor.connect())
                                {
                                    this.connectBtn.Text = RFLanguage.Instance.sensor_lang.DeviceDisconnect;
                                    this.tlbSensorData.Enabled = true;
                                    this.groupBox.Enabled = true;
                                    this.groupBox4.Enabled = true;
                                    this.groupBox6.Enabled = true;
                                    this.tlbCAN.Enabled = true;
                                    this.tlbAnalog.Enabled = true;
                                    this.getSingleMeasureBtn.Enabled = true;
                                    this.startMeasureThreadBtn.Enabled = true;
                                    this.writeSettingsToolStripMenuItem.Enabled = true;
                                    this.flushSettingsToolStripMenuItem.Enabled = true;
                                    if ((this.dCapacity.Text == "") || (this.dCapacity.SelectedItem == null))
                                    {
                                        if (SensorCollection.Instance.currentSensor.ha.wDeviceRange < 1)
                                        {
                                            this.digitCapacity = 5;
                                        }
                                        else if ((SensorCollection.Instance.currentSensor.ha.wDeviceRange < 10) && (SensorCollection.Instance.currentSensor.ha.wDeviceRange >= 1))
                                        {
                                            this.digitCapacity = 4;
                                        }
                                        else if ((SensorCollection.Instance.currentSensor.ha.wDeviceRange < 100) && (SensorCollection.Instance.currentSensor.ha.wDeviceRange >= 10))
                                        {
                                            this.digitCapacity = 3;
                                        }
                                        else if (SensorCollection.Instance.currentSensor.ha.wDeviceRange >= 100)
                                        {
                                            this.digitCapacity = 2;
                                        }
                                        this.dCapacity.SelectedItem = this.dCapacity.Items[this.digitCapacity - 2];
                                    }
                                    this.statusLbl.Text = RFLanguage.Instance.sensor_lang.CurrentSensorStatusString + " " + SensorCollection.Instance.currentSensor.ha.wDeviceSerial.ToString() + " : " + SensorCollection.Instance.currentSensor.port + " : " + SensorCollection.Instance.currentSensor.speed.ToString();
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // With no current sensor, the collection is reset and a fresh Sensor is registered
                // as its only entry before any field is parsed.
                SensorCollection.Instance.setDefault();
                Sensor sensor = new Sensor();
                // The connection handlers are attached before connect() so that events raised
                // while connecting reach this form.
                sensor.sensorConnected += new Sensor.SensorConnected(this.s_sensorConnected);
                sensor.sensorNotTested += new Sensor.SensorNotTested(this.s_sensorNotTested);
                SensorCollection.Instance.sensorsList.Clear();
                SensorCollection.Instance.currentSensor = null;
                SensorCollection.Instance.addSensor(sensor);
                // The baud rate field must parse as an int. If it does not, the click ends
                // silently with the new sensor still in the collection and unconnected.
                try
                {
                    sensor.speed = int.Parse(this.br2.Text);
                }
                catch (Exception)
                {
                    return;
                }
                sensor.port = this.comPort.Text;
                // The network address must parse as a byte from 0 to 255, otherwise the click ends
                // silently in the same way.
                if (!byte.TryParse(this.ca2.Text, out sensor.address))
                {
                    return;
                }
                if (sensor.connect())
                {
                    this.connectBtn.Text = RFLanguage.Instance.sensor_lang.DeviceDisconnect;
                    this.tlbSensorData.Enabled = true;
                    this.groupBox.Enabled = true;
                    this.groupBox4.Enabled = true;
                    this.groupBox6.Enabled = true;
                    this.tlbCAN.Enabled = true;
                    this.tlbAnalog.Enabled = true;
                    this.getSingleMeasureBtn.Enabled = true;
                    this.startMeasureThreadBtn.Enabled = true;
                    this.writeSettingsToolStripMenuItem.Enabled = true;
                    this.flushSettingsToolStripMenuItem.Enabled = true;
                    if ((this.dCapacity.Text == "") || (this.dCapacity.SelectedItem == null))
                    {
                        if (SensorCollection.Instance.currentSensor.ha.wDeviceRange < 1)
                        {
                            this.digitCapacity = 5;
                        }
                        else if ((SensorCollection.Instance.currentSensor.ha.wDeviceRange < 10) && (SensorCollection.Instance.currentSensor.ha.wDeviceRange >= 1))
                        {
                            this.digitCapacity = 4;
                        }
                        else if ((SensorCollection.Instance.currentSensor.ha.wDeviceRange < 100) && (SensorCollection.Instance.currentSensor.ha.wDeviceRange >= 10))
                        {
                            this.digitCapacity = 3;
                        }
                        else if (SensorCollection.Instance.currentSensor.ha.wDeviceRange >= 100)
                        {
                            this.digitCapacity = 2;
                        }
                        this.dCapacity.SelectedItem = this.dCapacity.Items[this.digitCapacity - 2];
                    }
                    SensorCollection.Instance.addSensor(sensor);
                }
                else
                {
                    // A failed first connect detaches the handlers and empties the collection, so
                    // the failed sensor does not stay current.
                    sensor.sensorConnected -= new Sensor.SensorConnected(this.s_sensorConnected);
                    sensor.sensorNotTested -= new Sensor.SensorNotTested(this.s_sensorNotTested);
                    SensorCollection.Instance.sensorsList.Clear();
                    SensorCollection.Instance.currentSensor = null;
                    this.statusLbl.Text = RFLanguage.Instance.sensor_lang.stateLblST2;
                    MessageForm form = new MessageForm(base.Location.X, base.Location.Y);
                    form.ShowDialog(this);
                    if (form.result == DialogResult.Yes)
                    {
                        // Any exception raised by the discovery dialog is swallowed, and the code
                        // goes on to check what discovery left behind.
                        try
                        {
                            this.discoverForm = new DiscoverForm(true, base.Location.X, base.Location.Y);
                            this.discoverForm.ShowDialog(this);
                            this.discoverForm.Dispose();
                        }
                        catch (Exception)
                        {
                        }
                        // A connect is attempted only for a sensor that discovery identified
                        // (nonzero range and serial) and that is not yet connected.
                        if (((SensorCollection.Instance.currentSensor != null) && (SensorCollection.Instance.currentSensor.ha.wDeviceRange > 0)) && ((SensorCollection.Instance.currentSensor.ha.wDeviceSerial > 0) && !SensorCollection.Instance.currentSensor.isConnected))
                        {
                            if (SensorCollection.Instance.currentSensor.connect())
                            {
                                this.connectBtn.Text = RFLanguage.Instance.sensor_lang.DeviceDisconnect;
                                this.tlbSensorData.Enabled = true;
                                this.groupBox.Enabled = true;
                                this.groupBox4.Enabled = true;
                                this.groupBox6.Enabled = true;
                                this.tlbCAN.Enabled = true;
                                this.tlbAnalog.Enabled = true;
                                this.getSingleMeasureBtn.Enabled = true;
                                this.startMeasureThreadBtn.Enabled = true;
                                this.writeSettingsToolStripMenuItem.Enabled = true;
                                this.flushSettingsToolStripMenuItem.Enabled = true;
                                if ((this.dCapacity.Text == "") || (this.dCapacity.SelectedItem == null))
                                {
                                    if (SensorCollection.Instance.currentSensor.ha.wDeviceRange < 1)
                                    {
                                        this.digitCapacity = 5;
                                    }
                                    else if ((SensorCollection.Instance.currentSensor.ha.wDeviceRange < 10) && (SensorCollection.Instance.currentSensor.ha.wDeviceRange >= 1))
                                    {
                                        this.digitCapacity = 4;
                                    }
                                    else if ((SensorCollection.Instance.currentSensor.ha.wDeviceRange < 100) && (SensorCollection.Instance.currentSensor.ha.wDeviceRange >= 10))
                                    {
                                        this.digitCapacity = 3;
                                    }
                                    else if (SensorCollection.Instance.currentSensor.ha.wDeviceRange >= 100)
                                    {
                                        this.digitCapacity = 2;
                                    }
                                    this.dCapacity.SelectedItem = this.dCapacity.Items[this.digitCapacity - 2];
                                }
                            }
                        }
                    }
                    else if (form.result == DialogResult.No)
                    {
                        SensorCollection.Instance.sensorsList.Clear();
                        SensorCollection.Instance.currentSensor = null;
                    }
                }
            }
        }
        /// <summary>
        /// Button handler for the baud rate. All the work is in setBR.
        /// </summary>
        private void setBaudRate_Click(object sender, EventArgs e)
        {
            this.setBR();
        }

        /// <summary>
        /// Sends the rate typed in baudRate to the device as a code in parameter slot 4, then
        /// reopens the port at the matching speed. Nothing happens without a connected current
        /// sensor or when the text is not an unsigned number.
        /// </summary>
        private void setBR()
        {
            if (SensorCollection.Instance.currentSensor != null)
            {
                // Removing the handlers before adding them again keeps repeated calls from
                // stacking another subscription for this form each time.
                SensorCollection.Instance.currentSensor.sensorConnected -= new Sensor.SensorConnected(this.s_sensorConnected);
                SensorCollection.Instance.currentSensor.sensorNotTested -= new Sensor.SensorNotTested(this.s_sensorNotTested);
                SensorCollection.Instance.currentSensor.sensorConnected += new Sensor.SensorConnected(this.s_sensorConnected);
                SensorCollection.Instance.currentSensor.sensorNotTested += new Sensor.SensorNotTested(this.s_sensorNotTested);
                uint baud;
                if (SensorCollection.Instance.currentSensor.isConnected && uint.TryParse(this.baudRate.Text.Trim(), out baud))
                {
                    Sensor.Parameter60x px = new Sensor.Parameter60x();
                    px.address = 4;
                    px.length = 1;
                    ushort baudCode = 0;
                    // 921600 uses code 128. Any other rate becomes baud / 2400 with integer
                    // division, so 115200 gives 48 and 9600 gives 4.
                    if (baud == 921600)
                    {
                        baudCode = 128;
                    }
                    else
                    {
                        baudCode = (ushort)(baud / 2400);
                    }
                    object value = baudCode;
                    // The write goes out over the link that is still open at the old speed.
                    SensorCollection.Instance.currentSensor.writeParameterUshort(px, ref value);
                    // After closing, the local speed is rebuilt from the code rather than copied
                    // from the text, so it is always a multiple of 2400 or 921600. For example,
                    // 10000 gives code 4 and a speed of 9600.
                    SensorCollection.Instance.currentSensor.close();
                    if (baudCode == 128)
                    {
                        SensorCollection.Instance.currentSensor.speed = 921600;
                    }
                    else
                    {
                        SensorCollection.Instance.currentSensor.speed = baudCode * 2400;
                    }
                    SensorCollection.Instance.currentSensor.connect();
                }
            }
        }

        /// <summary>
        /// Writes the speed already stored on the sensor object back to the device in slot 4, then
        /// closes and reconnects. It uses the same 921600-to-128 and speed / 2400 mapping as setBR.
        /// </summary>
        private void setBRFromSensor()
        {
            if ((SensorCollection.Instance.currentSensor != null) && SensorCollection.Instance.currentSensor.isConnected)
            {
                Sensor.Parameter60x px = new Sensor.Parameter60x();
                px.address = 4;
                px.length = 1;
                ushort baudCode = 0;
                if (SensorCollection.Instance.currentSensor.speed == 921600)
                {
                    baudCode = 128;
                }
                else
                {
                    baudCode = (ushort)(SensorCollection.Instance.currentSensor.speed / 2400);
                }
                object value = baudCode;
                SensorCollection.Instance.currentSensor.writeParameterUshort(px, ref value);
                SensorCollection.Instance.currentSensor.close();
                if (baudCode == 128)
                {
                    SensorCollection.Instance.currentSensor.speed = 921600;
                }
                else
                {
                    SensorCollection.Instance.currentSensor.speed = baudCode * 2400;
                }
                SensorCollection.Instance.currentSensor.connect();
            }
        }
        /// <summary>
        /// Button handler for the network address. All the work is in setCA.
        /// </summary>
        private void setComAddress_Click(object sender, EventArgs e)
        {
            this.setCA();
        }

        /// <summary>
        /// Writes the address typed in comAddress to parameter slot 3, then reconnects using the
        /// new address. It has the same preconditions and handler refresh as setBR.
        /// </summary>
        private void setCA()
        {
            if (SensorCollection.Instance.currentSensor != null)
            {
                SensorCollection.Instance.currentSensor.sensorConnected -= new Sensor.SensorConnected(this.s_sensorConnected);
                SensorCollection.Instance.currentSensor.sensorNotTested -= new Sensor.SensorNotTested(this.s_sensorNotTested);
                SensorCollection.Instance.currentSensor.sensorConnected += new Sensor.SensorConnected(this.s_sensorConnected);
                SensorCollection.Instance.currentSensor.sensorNotTested += new Sensor.SensorNotTested(this.s_sensorNotTested);
                ushort address;
                if (SensorCollection.Instance.currentSensor.isConnected && ushort.TryParse(this.comAddress.Text.Trim(), out address))
                {
                    Sensor.Parameter60x px = new Sensor.Parameter60x();
                    px.address = 3;
                    px.length = 1;
                    object value = address;
                    // The new address is written while the sensor is still reached at its old one.
                    // The local address changes only after close, so connect() uses the new value.
                    SensorCollection.Instance.currentSensor.writeParameterUshort(px, ref value);
                    SensorCollection.Instance.currentSensor.close();
                    // The sensor object holds the address as a byte, so only the low 8 bits of the
                    // parsed ushort are kept locally.
                    SensorCollection.Instance.currentSensor.address = (byte)address;
                    SensorCollection.Instance.currentSensor.connect();
                }
            }
        }
        /// <summary>
        /// Writes the sensor's own stored address back to slot 3 and reconnects. No form field is
        /// read here.
        /// </summary>
        private void setCAFromSensor()
        {
            if ((SensorCollection.Instance.currentSensor != null) && SensorCollection.Instance.currentSensor.isConnected)
            {
                Sensor.Parameter60x px = new Sensor.Parameter60x();
                px.address = 3;
                px.length = 1;
                ushort address = SensorCollection.Instance.currentSensor.address;
                object value = address;
                SensorCollection.Instance.currentSensor.writeParameterUshort(px, ref value);
                SensorCollection.Instance.currentSensor.close();
                SensorCollection.Instance.currentSensor.address = (byte)address;
                SensorCollection.Instance.currentSensor.connect();
            }
        }
        /// <summary>
        /// Writes both the address (slot 3) and the baud code (slot 4) over one open link, then
        /// closes and reconnects once with both new values. Parse is used rather than TryParse, so
        /// text that is not a number throws from here to the caller.
        /// </summary>
        private void setBRAndCA()
        {
            if ((SensorCollection.Instance.currentSensor != null) && SensorCollection.Instance.currentSensor.isConnected)
            {
                Sensor.Parameter60x addressPx = new Sensor.Parameter60x {
                    address = 3,
                    length = 1
                };
                ushort address = ushort.Parse(this.comAddress.Text.Trim());
                object addressValue = address;
                SensorCollection.Instance.currentSensor.writeParameterUshort(addressPx, ref addressValue);
                SensorCollection.Instance.currentSensor.address = (byte)address;
                Sensor.Parameter60x baudPx = new Sensor.Parameter60x();
                baudPx.address = 4;
                baudPx.length = 1;
                ushort baudCode = 0;
                // The baud text is parsed twice but mapped the same way as in setBR: 921600
                // becomes code 128, anything else becomes rate / 2400.
                if (uint.Parse(this.baudRate.Text.Trim()) == 921600)
                {
                    baudCode = 128;
                }
                else
                {
                    baudCode = (ushort)(uint.Parse(this.baudRate.Text.Trim()) / 2400);
                }
                object baudValue = baudCode;
                SensorCollection.Instance.currentSensor.writeParameterUshort(baudPx, ref baudValue);
                if (baudCode == 128)
                {
                    SensorCollection.Instance.currentSensor.speed = 921600;
                }
                else
                {
                    SensorCollection.Instance.currentSensor.speed = baudCode * 2400;
                }
                SensorCollection.Instance.currentSensor.close();
                SensorCollection.Instance.currentSensor.connect();
            }
        }
        /// <summary>
        /// Takes the last measured value as the new zero point and writes it to the pZero_Point
        /// parameter. This happens only when a current sensor exists and its last measure is above
        /// zero. A fresh measure then follows so the display shows the effect.
        /// </summary>
        private void currentZerolLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if ((SensorCollection.Instance.currentSensor != null) && (SensorCollection.Instance.currentSensor.currentMeasure > 0f))
            {
                object value = SensorCollection.Instance.currentSensor.currentMeasure;
                SensorCollection.Instance.currentSensor.writeParameter(SensorCollection.Instance.currentSensor.getParameter("pZero_Point"), ref value);
                SensorCollection.Instance.measureCurrent();
            }
        }
        /// <summary>
        /// Resets pZero_Point to 0 and takes a fresh measure. Unlike the link above, it does not
        /// depend on the last reading.
        /// </summary>
        private void defaultZeroLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (SensorCollection.Instance.currentSensor != null)
            {
                ushort zero = 0;
                object value = zero;
                SensorCollection.Instance.currentSensor.writeParameter(SensorCollection.Instance.currentSensor.getParameter("pZero_Point"), ref value);
                SensorCollection.Instance.measureCurrent();
            }
        }
        /// <summary>
        /// Sends the form's parameters to the device, flushes them through the collection, waits
        /// one second, and then reads every parameter back so the form shows what the device holds.
        /// </summary>
        private void writeToFlashToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (SensorCollection.Instance.currentSensor != null)
            {
                this.writeAllParams();
                SensorCollection.Instance.flushCurrent();
                Thread.Sleep(1000);
                SensorCollection.Instance.readCurrentParameters();
            }
        }

        /// <summary>
        /// Reads every parameter of the current sensor back into the form.
        /// </summary>
        private void readAllParametersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (SensorCollection.Instance.currentSensor != null)
            {
                SensorCollection.Instance.readCurrentParameters();
            }
        }

        /// <summary>
        /// Sends the form's parameters to the device without flushing them.
        /// </summary>
        private void writeAllParametersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (SensorCollection.Instance.currentSensor != null)
            {
                this.writeAllParams();
            }
        }

        /// <summary>
        /// Writes the current sensor's stored parameters and reads them back. If the write throws,
        /// the read-back still runs, so the form reflects the device either way.
        /// </summary>
        public void writeSensorParams()
        {
            try
            {
                SensorCollection.Instance.writeCurrentParameters();
                SensorCollection.Instance.readCurrentParameters();
            }
            catch (Exception)
            {
                SensorCollection.Instance.readCurrentParameters();
            }
        }

        /// <summary>
        /// Applies the form to the device in a fixed order. A changed address or speed is sent
        /// first with its reconnect, then the form values are copied onto the sensor object, and
        /// then everything is written and read back.
        /// </summary>
        public void writeAllParams()
        {
            try
            {
                // The comparison is between text forms, so the typed value must match the stored
                // one exactly after trimming to count as unchanged.
                if (SensorCollection.Instance.currentSensor.address.ToString() != this.comAddress.Text.Trim())
                {
                    this.setCA();
                }
                if (SensorCollection.Instance.currentSensor.speed.ToString() != this.baudRate.Text.Trim())
                {
                    this.setBR();
                }
                // updateSensorInfo comes after both checks because it overwrites the sensor's
                // speed and address with the form values, which would make the comparisons above
                // always equal.
                this.updateSensorInfo();
                SensorCollection.Instance.writeCurrentParameters();
                SensorCollection.Instance.readCurrentParameters();
            }
            catch (Exception ex)
            {
                // Any failure, including a parse error in updateSensorInfo, is followed by a
                // read-back and a status message that carries the exception text.
                SensorCollection.Instance.readCurrentParameters();
                this.statusLbl.Text = "Parameters are not written: " + ex.Message;
            }
        }

        /// <summary>
        /// Copies every settings control into the current sensor's properties, mostly by matching
        /// combo text against the language pack's labels. Nothing is sent to the device here. A
        /// field that fails to parse throws partway through, leaving the earlier properties already
        /// changed.
        /// </summary>
        private void updateSensorInfo()
        {
            if (SensorCollection.Instance.currentSensor != null)
            {
                // The transfer mode is 1 only when the combo shows the by-stream label, and 0 for
                // any other text.
                if (this.mainStreamCombo.Text == RFLanguage.Instance.sensor_lang.ICPRSMODTByStream)
                {
                    SensorCollection.Instance.currentSensor.pModeTransferData = 1;
                }
                else
                {
                    SensorCollection.Instance.currentSensor.pModeTransferData = 0;
                }
                SensorCollection.Instance.currentSensor.speed = int.Parse(this.baudRate.Text);
                SensorCollection.Instance.currentSensor.address = byte.Parse(this.comAddress.Text);
                // Sampling is synchronous only when the sampling mode shows the trigger label.
                if (this.samplingMode.Text == RFLanguage.Instance.sensor_lang.CPSMTrigger)
                {
                    SensorCollection.Instance.currentSensor.sampleSync = true;
                }
                else
                {
                    SensorCollection.Instance.currentSensor.sampleSync = false;
                }
                SensorCollection.Instance.currentSensor.averagedValue = ushort.Parse(this.averagedValNum.Text);
                // Averaging mode is 1 for the second averaging label and 0 for every other choice.
                if (this.averageMethod.Text == RFLanguage.Instance.sensor_lang.CPMA_2)
                {
                    SensorCollection.Instance.currentSensor.averagedMode = 1;
                }
                else
                {
                    SensorCollection.Instance.currentSensor.averagedMode = 0;
                }
                SensorCollection.Instance.currentSensor.lockTimeResult = ushort.Parse(this.lockRes.Text);
                SensorCollection.Instance.currentSensor.maxIntegrationTime = ushort.Parse(this.integrationLimit.Text);
                SensorCollection.Instance.currentSensor.samplingPeriod = ushort.Parse(this.samplingPeriod.Text);
                // Outside trigger mode the sampling period is raised to at least 100, so a typed
                // 50 is stored as 100. In trigger mode any parsed value is kept.
                if ((this.samplingMode.Text != RFLanguage.Instance.sensor_lang.CPSMTrigger) && (SensorCollection.Instance.currentSensor.samplingPeriod < 100))
                {
                    SensorCollection.Instance.currentSensor.samplingPeriod = 100;
                }
                // The four analog-output labels map to modes 0 to 3. Text that matches none of
                // them leaves conALMode at its previous value.
                if (this.ALMode.Text == RFLanguage.Instance.sensor_lang.CPALOM_1)
                {
                    SensorCollection.Instance.currentSensor.conALMode = 0;
                }
                else if (this.ALMode.Text == RFLanguage.Instance.sensor_lang.CPALOM_2)
                {
                    SensorCollection.Instance.currentSensor.conALMode = 1;
                }
                else if (this.ALMode.Text == RFLanguage.Instance.sensor_lang.CPALOM_3)
                {
                    SensorCollection.Instance.currentSensor.conALMode = 2;
                }
                else if (this.ALMode.Text == RFLanguage.Instance.sensor_lang.CPALOM_4)
                {
                    SensorCollection.Instance.currentSensor.conALMode = 3;
                }
                SensorCollection.Instance.currentSensor.pAnalog_Window_Beg = ushort.Parse(this.wBegin.Text);
                SensorCollection.Instance.currentSensor.pAnalog_Window_End = ushort.Parse(this.wEnd.Text);
                // The analog output is on (1) only when its combo shows the language pack's "on"
                // label.
                if (this.outOnOff.Text == RFLanguage.Instance.sensor_lang._on)
                {
                    SensorCollection.Instance.currentSensor.pAnalog_Output_On_Off = 1;
                }
                else
                {
                    SensorCollection.Instance.currentSensor.pAnalog_Output_On_Off = 0;
                }
                // The window control is 0 for the window label and 1 for anything else.
                if (this.wControl.Text == RFLanguage.Instance.sensor_lang.ICPAWindow)
                {
                    SensorCollection.Instance.currentSensor.pAnalog_Window_Con = 0;
                }
                else
                {
                    SensorCollection.Instance.currentSensor.pAnalog_Window_Con = 1;
                }
                // The four IP boxes are stored as their address strings.
                SensorCollection.Instance.currentSensor.pLAN_Destination_IP_Addr = this.ipBoxD.GetIPAddress.ToString();
                SensorCollection.Instance.currentSensor.pLAN_Gateway_IP_Addr = this.ipBoxG.GetIPAddress.ToString();
                SensorCollection.Instance.currentSensor.pLAN_Subnet_Mask = this.ipBoxS.GetIPAddress.ToString();
                SensorCollection.Instance.currentSensor.pLAN_Source_IP_Addr = this.ipBoxIP.GetIPAddress.ToString();
                if (this.intOnOff.Text == RFLanguage.Instance.sensor_lang._on)
                {
                    SensorCollection.Instance.currentSensor.pLAN_Mode = 1;
                }
                else
                {
                    SensorCollection.Instance.currentSensor.pLAN_Mode = 0;
                }
                if (this.CANOnOff.Text == RFLanguage.Instance.sensor_lang._on)
                {
                    SensorCollection.Instance.currentSensor.pCANOnOff = true;
                }
                else
                {
                    SensorCollection.Instance.currentSensor.pCANOnOff = false;
                }
                // The CAN rate and the CAN index are decimal. Both identifiers are parsed as
                // hexadecimal digits without a prefix, so "1A" becomes 26 and "0x1A" throws.
                SensorCollection.Instance.currentSensor.pCANBR = uint.Parse(this.bRate.Text);
                SensorCollection.Instance.currentSensor.pCAN_Standard_Ident = ushort.Parse(this.sIndent.Text, NumberStyles.HexNumber);
                SensorCollection.Instance.currentSensor.pCAN_Extended_Ident = uint.Parse(this.eIdent.Text, NumberStyles.HexNumber);
                SensorCollection.Instance.currentSensor.pCAN_Ident = ushort.Parse(this.iIdent.Text);
                // The CAN mode uses the same by-stream label as the main transfer mode: it is 1
                // when remInterface shows that label and 0 otherwise.
                if (this.remInterface.Text == RFLanguage.Instance.sensor_lang.ICPRSMODTByStream)
                {
                    SensorCollection.Instance.currentSensor.pCAN_Mode = 1;
                }
                else
                {
                    SensorCollection.Instance.currentSensor.pCAN_Mode = 0;
                }
            }
        }

        /// <summary>
        /// Restores the device's stored parameters through the collection, then reads them into the
        /// form.
        /// </summary>
        private void restoreFromFlashToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (SensorCollection.Instance.currentSensor != null)
            {
                SensorCollection.Instance.restoreCurrent();
                SensorCollection.Instance.readCurrentParameters();
            }
        }

        /// <summary>
        /// A single measure is taken only while no stream is running on the current sensor.
        /// </summary>
        private void getSingleMeasureBtn_Click(object sender, EventArgs e)
        {
            if (SensorCollection.Instance.currentSensor != null)
            {
                if (!SensorCollection.Instance.currentSensor.isInMeasureThreadNow())
                {
                    SensorCollection.Instance.measureCurrent();
                }
            }
        }

        /// <summary>
        /// Saves the connection fields, capacity and window height to the user settings, then stops
        /// background work. The discovery thread is aborted and cleared, a serial stream is stopped
        /// with a short pause, and an Ethernet stream is ended.
        /// </summary>
        private void SensorForm3_FormClosed(object sender, FormClosedEventArgs e)
        {
            Settings.Default.conn_Port = this.comPort.Text.Trim();
            Settings.Default.conn_BaudRate = this.br2.Text.Trim();
            Settings.Default.conn_NetAddr = this.ca2.Text.Trim();
            Settings.Default.capacity = uint.Parse(this.capacityText.Text.Trim());
            Settings.Default.Save();
            Settings.Default.height = base.Height;
            Settings.Default.Save();
            if (SensorCollection.Instance.dicoverThread != null)
            {
                SensorCollection.Instance.dicoverThread.Abort();
                SensorCollection.Instance.dicoverThread = null;
            }
            if (SensorCollection.Instance.currentSensor != null)
            {
                if (SensorCollection.Instance.currentSensor.isInMeasureThreadNow())
                {
                    SensorCollection.Instance.currentSensor.scanMeasureStop();
                    Thread.Sleep(100);
                }
            }
            if (SensorCollection.Instance.isInEthernetMeasureThreadNow())
            {
                this.stopStreamEth();
            }
        }

        private void ALMode_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Ends an Ethernet stream and restores the form. The settings panels are re-enabled only
        /// while a serial sensor is connected. This form's five stream handlers are detached from
        /// the collection, and then the profile is tidied and redrawn.
        /// </summary>
        private void stopStreamEth()
        {
            if (((SensorCollection.Instance.currentSensor != null) && SensorCollection.Instance.currentSensor.isConnected))
            {
                this.groupBox5.Enabled = true;
                this.bInvert.Enabled = true;
                this.checkBox3.Enabled = true;
                this.groupBox.Enabled = true;
                this.groupBox4.Enabled = true;
                this.groupBox6.Enabled = true;
                this.tlbCAN.Enabled = true;
                this.tlbAnalog.Enabled = true;
            }
            SensorCollection.Instance.scanEthernetMeasureStop();
            SensorCollection.Instance.sensorMeasureThread -= new SensorCollection.SensorMeasureThread(this.SensorCollection_sensorMeasureThread);
            SensorCollection.Instance.sensorMeasureThreadTime -= new SensorCollection.SensorMeasureThreadTime(this.SensorCollection_sensorMeasureThreadTime);
            SensorCollection.Instance.sensorMeasureThreadTimeR -= new SensorCollection.SensorMeasureThreadTimeR(this.SensorCollection_sensorMeasureThreadTimeR);
            SensorCollection.Instance.sensorMeasureThreadStop -= new SensorCollection.SensorMeasureThreadStop(this.SensorCollection_sensorMeasureThreadStop);
            SensorCollection.Instance.sensorMeasureThreadSN -= new SensorCollection.SensorMeasureThreadSN(this.SensorCollection_sensorMeasureThreadSN);
            this.startMeasureThreadBtn.Text = RFLanguage.Instance.sensor_lang.MeasureStream;
            // A profile with two points or fewer is cleared before statistics are computed.
            if (profile.points.Count <= 2)
            {
                profile.Clear();
            }
            // While isWriteThread is set, LoadSpecial is called on each of two passes. An
            // IOException in a pass is caught and followed by a one-second pause.
            if (this.isWriteThread)
            {
                for (int i = 0; i < 2; i++)
                {
                    try
                    {
                        profile.LoadSpecial();
                    }
                    catch (IOException)
                    {
                        Thread.Sleep(1000);
                        continue;
                    }
                }
            }
            // Statistics and the graph are recomputed from the profile as it stands after the
            // steps above.
            this.calculateStats();
            this.DrawGraph();
        }
    }
}
