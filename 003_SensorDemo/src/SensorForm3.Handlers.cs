/*
 * Event handlers and helpers for the sensor window. They keep a menu of saved connection presets
 * read from addons.xml, apply saved parameter files to the connected sensor, and validate numeric
 * text boxes as the user types. They also send zero-point commands, redraw the graph, and keep
 * paired check boxes and menu items in step. Most handlers go through
 * SensorCollection.Instance.currentSensor, and many check first that it is non-null and connected.
 * Changes to presets always follow the same order: edit setList, call saveSetList, then call
 * openSetList so the menu is rebuilt from the file. Graph updates are posted with BeginInvoke so
 * they run on the UI thread after the current handler returns.
 */
using System;
using LanguagePack;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO.Ports;
using System.IO;
using ZedGraph;
using Scanner;

using System.Xml;

using System.Xml.Schema;

using System.Xml.Serialization;

using Core.Profiles;
using System.Globalization;

using Microsoft.Win32;

namespace LannoVel
{
    public partial class SensorForm3 : Form
    {
        /// <summary>
        /// Rebuilds the preset menu under loadFromCollectionToolStripMenuItem from every RF603Set
        /// element in addons.xml. Each preset gets a top item with Set and Delete children, and a
        /// separator and a Clear item follow all presets. Every item is wired to
        /// collectionItem_Click, which picks the action from the item's Text alone, so a top item
        /// whose preset name is none of Clear, Delete or Set does nothing when clicked. The Tag
        /// carries the RF603Set so that Set and Delete know which preset is meant.
        /// </summary>
        private void openSetList()
        {
            try
            {
                // Both the menu and setList are emptied first, so repeated calls replace the
                // contents instead of appending to them.
                this.loadFromCollectionToolStripMenuItem.DropDownItems.Clear();
                this.setList.Clear();
                // When the file is missing the method returns with an empty menu, which has
                // neither the separator nor the Clear item.
                if (!File.Exists("addons.xml")) return;
                using (XmlTextReader xmlTextReader = new XmlTextReader("addons.xml"))
                {
                    // With no resolver, the reader does not fetch external DTDs or entities named
                    // in the file.
                    xmlTextReader.XmlResolver = null;
                    while (xmlTextReader.Read())
                    {
                        XmlNodeType xmlNodeT = xmlTextReader.NodeType;
                        // Elements are matched by name at any depth, so the name of the root
                        // element does not matter here.
                        if ((xmlNodeT == XmlNodeType.Element) && (xmlTextReader.Name == "RF603Set"))
                        {
                            RF603Set rs = new RF603Set();
                            rs.name = xmlTextReader.GetAttribute("name");
                            // Both attributes must parse as integers, or the preset is skipped
                            // entirely. The || stops early, so address is not parsed once speed
                            // fails. For example, speed="9600" with address="x" gives no entry,
                            // and neither does a missing speed attribute.
                            if (!int.TryParse(xmlTextReader.GetAttribute("speed"), out rs.speed)
                                || !int.TryParse(xmlTextReader.GetAttribute("address"), out rs.address))
                                continue;
                            // A missing port attribute gives null here, and the preset is kept
                            // anyway.
                            rs.port = xmlTextReader.GetAttribute("port");
                            this.setList.Add(rs);
                        }

                    }
                }
                foreach (RF603Set rs in setList)
                {
                    ToolStripMenuItem m = new ToolStripMenuItem();
                    m.Text = rs.name;
                    m.Tag = rs;
                    m.Click += new EventHandler(this.collectionItem_Click);
                    ToolStripMenuItem subItem = new ToolStripMenuItem();
                    subItem.Text = "Set";
                    subItem.Tag = rs;
                    subItem.Click += new EventHandler(this.collectionItem_Click);

                    m.DropDownItems.Add(subItem);
                    subItem = new ToolStripMenuItem();
                    subItem.Text = "Delete";
                    subItem.Tag = rs;
                    subItem.Click += new EventHandler(this.collectionItem_Click);

                    m.DropDownItems.Add(subItem);

                    this.loadFromCollectionToolStripMenuItem.DropDownItems.Add(m);
                }
                // The separator and Clear are added after the loop, so Clear sits below all
                // presets, and it is present even when there are none.
                ToolStripSeparator sep = new ToolStripSeparator();
                this.loadFromCollectionToolStripMenuItem.DropDownItems.Add(sep);

                ToolStripMenuItem clearItem = new ToolStripMenuItem();
                clearItem.Text = "Clear";
                clearItem.Click += new EventHandler(this.collectionItem_Click);
                this.loadFromCollectionToolStripMenuItem.DropDownItems.Add(clearItem);
            }
            catch (Exception ex)
            {
                // The file is recreated with an empty LannoVels root only when it is absent at
                // this point. A file that exists but throws while being read is left untouched.
                if (!File.Exists("addons.xml"))
                {
                    // Create is closed at once so that its handle is released before XmlWriter
                    // opens the same path and writes to it.
                    File.Create("addons.xml").Close();
                    using (XmlWriter xmlTextWriter = XmlWriter.Create("addons.xml"))
                    {
                        xmlTextWriter.WriteStartElement("LannoVels");
                        xmlTextWriter.WriteEndElement();
                    }
                }
            }
            {
                // Runs after the first attempt, whether that attempt finished or threw. It clears
                // and rebuilds the same menu again, so its result replaces the first one, and any
                // exception here is dropped without a message.
                try
                {
                    this.loadFromCollectionToolStripMenuItem.DropDownItems.Clear();
                    this.setList.Clear();
                    // This return also leaves the method when the catch above did not create the
                    // file.
                    if (!File.Exists("addons.xml")) return;
                    using (XmlTextReader xmlTextReader = new XmlTextReader("addons.xml"))
                    {
                        xmlTextReader.XmlResolver = null;
                        while (xmlTextReader.Read())
                        {
                            XmlNodeType xmlNodeT = xmlTextReader.NodeType;
                            if ((xmlNodeT == XmlNodeType.Element) && (xmlTextReader.Name == "RF603Set"))
                            {
                                RF603Set rs = new RF603Set();
                                rs.name = xmlTextReader.GetAttribute("name");
                                if (!int.TryParse(xmlTextReader.GetAttribute("speed"), out rs.speed)
                                    || !int.TryParse(xmlTextReader.GetAttribute("address"), out rs.address))
                                    continue;
                                rs.port = xmlTextReader.GetAttribute("port");
                                this.setList.Add(rs);
                            }

                        }
                    }
                    foreach (RF603Set rs in setList)
                    {
                        ToolStripMenuItem m = new ToolStripMenuItem();
                        m.Text = rs.name;
                        m.Tag = rs;
                        m.Click += new EventHandler(this.collectionItem_Click);
                        ToolStripMenuItem subItem = new ToolStripMenuItem();
                        subItem.Text = "Set";
                        subItem.Tag = rs;
                        subItem.Click += new EventHandler(this.collectionItem_Click);

                        m.DropDownItems.Add(subItem);
                        subItem = new ToolStripMenuItem();
                        subItem.Text = "Delete";
                        subItem.Tag = rs;
                        subItem.Click += new EventHandler(this.collectionItem_Click);

                        m.DropDownItems.Add(subItem);

                        this.loadFromCollectionToolStripMenuItem.DropDownItems.Add(m);
                    }
                    ToolStripSeparator sep = new ToolStripSeparator();
                    this.loadFromCollectionToolStripMenuItem.DropDownItems.Add(sep);

                    ToolStripMenuItem clearItem = new ToolStripMenuItem();
                    clearItem.Text = "Clear";
                    clearItem.Click += new EventHandler(this.collectionItem_Click);
                    this.loadFromCollectionToolStripMenuItem.DropDownItems.Add(clearItem);
                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// Applies a saved parameter file to the connected sensor. The clicked item's Text is the
        /// key into dict that gives the file path. The file is deserialized into a Sensor, its
        /// settings are copied onto the current sensor and written with writeSensorParams, and only
        /// after that are speed and address changed through the form's own controls.
        /// </summary>
        private void writeSettingsItem_Click(object sender, EventArgs e)
        {
            // A null sensor and a disconnected one give the same warning, and nothing is read from
            // disk in either case.
            if (SensorCollection.Instance.currentSensor  == null)
            {
                MessageBox.Show("Please, connect to sensor to write parameters." , "Warning");
                return;
            }
             
           if (!SensorCollection.Instance.currentSensor.isConnected)
           {
               MessageBox.Show("Please, connect to sensor to write parameters." , "Warning");
               return;

           }
            
            ToolStripMenuItem m = (ToolStripMenuItem)sender;
            Sensor sensor;
            XmlSerializer xs = new XmlSerializer(typeof(Sensor));
            // FileMode.Open throws if the file is gone, and this handler does not catch that.
            FileStream fs = new FileStream(dict[m.Text], FileMode.Open);
            // finally closes the stream even when Deserialize throws. The exception still escapes
            // the handler, and no parameter has been copied at that point.
            try
            {
                sensor = (Sensor)xs.Deserialize(fs);
            }
            finally
            {
                fs.Close();
            }
            
            // speed and address are left out of this copy. They are compared and applied
            // separately below, after the other parameters have been written.
            SensorCollection.Instance.currentSensor.analogOut = sensor.analogOut;			
            SensorCollection.Instance.currentSensor.averagedMode = sensor.averagedMode;	
            SensorCollection.Instance.currentSensor.averagedValue = sensor.averagedValue;				
            SensorCollection.Instance.currentSensor.conALMode = sensor.conALMode;				
            SensorCollection.Instance.currentSensor.currentMeasure = sensor.currentMeasure;				
            SensorCollection.Instance.currentSensor.laserLevel = sensor.laserLevel;  				
            SensorCollection.Instance.currentSensor.lockTimeResult = sensor.lockTimeResult;				
            SensorCollection.Instance.currentSensor.maxIntegrationTime = sensor.maxIntegrationTime;				
            SensorCollection.Instance.currentSensor.pAnalog = sensor.pAnalog;				
            SensorCollection.Instance.currentSensor.pAnalog_Output_On_Off = sensor.pAnalog_Output_On_Off;				
            SensorCollection.Instance.currentSensor.pAnalog_Window_Beg = sensor.pAnalog_Window_Beg;				
            SensorCollection.Instance.currentSensor.pAnalog_Window_Con = sensor.pAnalog_Window_Con;				
            SensorCollection.Instance.currentSensor.pAnalog_Window_End = sensor.pAnalog_Window_End;				
            SensorCollection.Instance.currentSensor.pCANBR = sensor.pCANBR;				
            SensorCollection.Instance.currentSensor.pCANOnOff = sensor.pCANOnOff;				
            SensorCollection.Instance.currentSensor.pCAN_Extended_Ident = sensor.pCAN_Extended_Ident;				
            SensorCollection.Instance.currentSensor.pCAN_Ident = sensor.pCAN_Ident;				
            SensorCollection.Instance.currentSensor.pCAN_Mode = sensor.pCAN_Mode;
            SensorCollection.Instance.currentSensor.pCAN_Standard_Ident = sensor.pCAN_Standard_Ident;
            SensorCollection.Instance.currentSensor.pCan = sensor.pCan;				
            SensorCollection.Instance.currentSensor.pEthernet = sensor.pEthernet;				
            SensorCollection.Instance.currentSensor.pModeTransferData = sensor.pModeTransferData;				
            SensorCollection.Instance.currentSensor.pLAN_Destination_IP_Addr = sensor.pLAN_Destination_IP_Addr;				
            SensorCollection.Instance.currentSensor.pLAN_Gateway_IP_Addr = sensor.pLAN_Gateway_IP_Addr;				
            SensorCollection.Instance.currentSensor.pLAN_Mode = sensor.pLAN_Mode;				
            SensorCollection.Instance.currentSensor.pLAN_Source_IP_Addr = sensor.pLAN_Source_IP_Addr;				
            SensorCollection.Instance.currentSensor.pLAN_Subnet_Mask = sensor.pLAN_Subnet_Mask;  
            SensorCollection.Instance.currentSensor.sampleSync = sensor.sampleSync;				
            SensorCollection.Instance.currentSensor.samplingPeriod = sensor.samplingPeriod;				
            SensorCollection.Instance.currentSensor.sensorEnabled = sensor.sensorEnabled;
            SensorCollection.Instance.currentSensor.zero = sensor.zero;

            writeSensorParams();

            // The comparison uses the sensor's speed before the change. For example, a current
            // speed of 9600 and a file value of 115200 put "115200" into baudRate and call setBR.
            // Equal values cause no call.
            if (SensorCollection.Instance.currentSensor.speed != sensor.speed)
            {
                this.baudRate.Text = sensor.speed.ToString();
                this.setBR();
            }
            // Uses the same pattern for the address, through comAddress and setCA.
            if (SensorCollection.Instance.currentSensor.address != sensor.address)
            {
                this.comAddress.Text = sensor.address.ToString();
                this.setCA();
            }
        }

        /// <summary>
        /// Does the same as writeSettingsItem_Click and then calls flushCurrent at the end. The two
        /// field lists must be kept identical by hand when a parameter is added.
        /// </summary>
        private void flushSettingsItem_Click(object sender, EventArgs e)
        {
            if (SensorCollection.Instance.currentSensor == null)
            {
                MessageBox.Show("Please, connect to sensor to write parameters.", "Warning");
                return;
            }
            if (!SensorCollection.Instance.currentSensor.isConnected)
            {
                MessageBox.Show("Please, connect to sensor to write parameters.", "Warning");
                return;

            }

            ToolStripMenuItem m = (ToolStripMenuItem)sender;
            Sensor sensor;
            XmlSerializer xs = new XmlSerializer(typeof(Sensor));
            FileStream fs = new FileStream(dict[m.Text], FileMode.Open);
            try
            {
                sensor = (Sensor)xs.Deserialize(fs);
            }
            finally
            {
                fs.Close();
            }
            SensorCollection.Instance.currentSensor.analogOut = sensor.analogOut;
            SensorCollection.Instance.currentSensor.averagedMode = sensor.averagedMode;
            SensorCollection.Instance.currentSensor.averagedValue = sensor.averagedValue;
            SensorCollection.Instance.currentSensor.conALMode = sensor.conALMode;
            SensorCollection.Instance.currentSensor.currentMeasure = sensor.currentMeasure;
            SensorCollection.Instance.currentSensor.laserLevel = sensor.laserLevel;
            SensorCollection.Instance.currentSensor.lockTimeResult = sensor.lockTimeResult;
            SensorCollection.Instance.currentSensor.maxIntegrationTime = sensor.maxIntegrationTime;
            SensorCollection.Instance.currentSensor.pAnalog = sensor.pAnalog;
            SensorCollection.Instance.currentSensor.pAnalog_Output_On_Off = sensor.pAnalog_Output_On_Off;
            SensorCollection.Instance.currentSensor.pAnalog_Window_Beg = sensor.pAnalog_Window_Beg;
            SensorCollection.Instance.currentSensor.pAnalog_Window_Con = sensor.pAnalog_Window_Con;
            SensorCollection.Instance.currentSensor.pAnalog_Window_End = sensor.pAnalog_Window_End;
            SensorCollection.Instance.currentSensor.pCANBR = sensor.pCANBR;
            SensorCollection.Instance.currentSensor.pCANOnOff = sensor.pCANOnOff;
            SensorCollection.Instance.currentSensor.pCAN_Extended_Ident = sensor.pCAN_Extended_Ident;
            SensorCollection.Instance.currentSensor.pCAN_Ident = sensor.pCAN_Ident;
            SensorCollection.Instance.currentSensor.pCAN_Mode = sensor.pCAN_Mode;
            SensorCollection.Instance.currentSensor.pCAN_Standard_Ident = sensor.pCAN_Standard_Ident;
            SensorCollection.Instance.currentSensor.pCan = sensor.pCan;
            SensorCollection.Instance.currentSensor.pEthernet = sensor.pEthernet;
            SensorCollection.Instance.currentSensor.pModeTransferData = sensor.pModeTransferData;
            SensorCollection.Instance.currentSensor.pLAN_Destination_IP_Addr = sensor.pLAN_Destination_IP_Addr;
            SensorCollection.Instance.currentSensor.pLAN_Gateway_IP_Addr = sensor.pLAN_Gateway_IP_Addr;
            SensorCollection.Instance.currentSensor.pLAN_Mode = sensor.pLAN_Mode;
            SensorCollection.Instance.currentSensor.pLAN_Source_IP_Addr = sensor.pLAN_Source_IP_Addr;
            SensorCollection.Instance.currentSensor.pLAN_Subnet_Mask = sensor.pLAN_Subnet_Mask;
            SensorCollection.Instance.currentSensor.sampleSync = sensor.sampleSync;
            SensorCollection.Instance.currentSensor.samplingPeriod = sensor.samplingPeriod;
            SensorCollection.Instance.currentSensor.sensorEnabled = sensor.sensorEnabled;
            SensorCollection.Instance.currentSensor.zero = sensor.zero;

            writeSensorParams();

            if (SensorCollection.Instance.currentSensor.speed != sensor.speed)
            {
                this.baudRate.Text = sensor.speed.ToString();
                this.setBR();
            }
            if (SensorCollection.Instance.currentSensor.address != sensor.address)
            {
                this.comAddress.Text = sensor.address.ToString();
                this.setCA();
            }
            // Runs after any baud rate or address change, so it acts on the sensor with its new
            // settings.
            SensorCollection.Instance.flushCurrent();
        }

        /// <summary>
        /// Dispatches on the clicked item's Text. Clear and Delete change setList, save it and
        /// reload the menu from the file. Set fills the connection controls from the preset.
        /// </summary>
        private void collectionItem_Click(object sender, EventArgs e)
        {
            
            ToolStripMenuItem m = (ToolStripMenuItem)sender;
            if (m.Text == "Clear")
            {
                // The list is saved empty and then reread, so the menu shows whatever addons.xml
                // holds after the save.
                this.setList.Clear();
                saveSetList();
                openSetList();
                return;
            }
            if (m.Text == "Delete")
            {
                RF603Set rs = (RF603Set)m.Tag;
                // Removes every entry whose five fields all equal the tagged preset, not just that
                // one object, so duplicates go together. The i-- makes up for the shift after
                // RemoveAt. For example, with matches at indexes 2 and 3, removing index 2 moves
                // the second match to index 2, i returns to 1, and the loop checks index 2 again.
                for (int i = 0; i < setList.Count; i++)
                {
                    if ((setList[i].rs_ == rs.rs_)
                        && (setList[i].name == rs.name)
                        && (setList[i].port == rs.port)
                        && (setList[i].address == rs.address)
                        && (setList[i].speed == rs.speed))
                    {
                        setList.RemoveAt(i);
                        i--;
                    }
                }
                saveSetList();
                openSetList();
                return;
            }
            if (m.Text == "Set")
            {
                // detach runs before the controls change. The preset only fills comPort, br2 and
                // ca2, and no connection is opened here.
                this.detach();
                RF603Set rs = (RF603Set)m.Tag;
                comPort.Text = rs.port;
                br2.Text = rs.speed.ToString();
                ca2.Text = rs.address.ToString();
            }
        }
        
        private void gridOnOff_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            setGridGraph();
        }

        /// <summary>
        /// Strips '.' and ',' and then makes sure the rest is an int, putting "0" in its place
        /// otherwise. Each change to Text raises TextChanged again, and that re-entry stops once
        /// nothing more changes. For example, "1.500" becomes "1500", while "abc" and an empty box
        /// both become "0".
        /// </summary>
        private void integrationLimit_TextChanged(object sender, EventArgs e)
        {
            this.integrationLimit.Text = integrationLimit.Text.Replace(".", "");
            this.integrationLimit.Text = integrationLimit.Text.Replace(",", "");
            int val = 0;
            if (!int.TryParse(integrationLimit.Text, out val)) this.integrationLimit.Text = "0";
        }
        
        private void samplingPeriod_TextChanged(object sender, EventArgs e)
        {
            this.samplingPeriod.Text = samplingPeriod.Text.Replace(".", "");
            this.samplingPeriod.Text = samplingPeriod.Text.Replace(",", "");
            // When TryParse fails val stays 0, so the upper bound below is checked only for text
            // that parsed.
            int val = 0;
            if (!int.TryParse(samplingPeriod.Text, out val)) this.samplingPeriod.Text = "0";
            // Values above 65535 are replaced with 65530, not 65535. For example, "70000" becomes
            // "65530", and "65535" itself is kept.
            if (val > 65535) this.samplingPeriod.Text = "65530";
        }
        
        private void lockRes_TextChanged(object sender, EventArgs e)
        {
            this.lockRes.Text = lockRes.Text.Replace(".", "");
            this.lockRes.Text = lockRes.Text.Replace(",", "");
            int val = 0;
            if (!int.TryParse(lockRes.Text, out val)) this.lockRes.Text = "0";
        }

        private void averagedValNum_TextChanged(object sender, EventArgs e)
        {
            this.averagedValNum.Text = averagedValNum.Text.Replace(".", "");
            this.averagedValNum.Text = averagedValNum.Text.Replace(",","");
            int val = 0;
            if (!int.TryParse(averagedValNum.Text, out val)) this.averagedValNum.Text = "0";
        }
        
        private void capacityText_TextChanged(object sender, EventArgs e)
        {
            this.capacityText.Text = capacityText.Text.Replace(".", "");
            this.capacityText.Text = capacityText.Text.Replace(",", "");
            // Parsing as uint turns a negative entry such as "-5" into "0". This text box supplies
            // the uint.Parse in clearProfileSafe.
            uint val = 0;
            if (!uint.TryParse(capacityText.Text, out val)) this.capacityText.Text = "0";
        }

        private void wBegin_TextChanged(object sender, EventArgs e)
        {
            this.wBegin.Text = wBegin.Text.Replace(".", "");
            this.wBegin.Text = wBegin.Text.Replace(",", "");
            int val = 0;
            if (!int.TryParse(wBegin.Text, out val)) this.wBegin.Text = "0";
        }
     
        private void wEnd_TextChanged(object sender, EventArgs e)
        {
            this.wEnd.Text = wEnd.Text.Replace(".", "");
            this.wEnd.Text = wEnd.Text.Replace(",", "");
            int val = 0;
            if (!int.TryParse(wEnd.Text, out val)) this.wEnd.Text = "0";
        }
        
        /// <summary>
        /// Checks that the text is a hex Int32 and throws the parsed value away. Trim is applied
        /// only for the check, so the spaces stay in the box. "1F" and "FFFFFFFF" pass, while "G1",
        /// "0x1F" (the HexNumber style does not allow the 0x prefix) and nine hex digits (overflow)
        /// all reset the box to "0".
        /// </summary>
        private void sIndent_TextChanged(object sender, EventArgs e)
        {
            try
            {
                this.sIndent.Text = sIndent.Text.Replace(".", "");
                this.sIndent.Text = sIndent.Text.Replace(",", "");
                Int32.Parse(sIndent.Text.Trim(), NumberStyles.HexNumber);
            }
            catch (Exception ex1)
            {
                this.sIndent.Text = "0";
            }
        }
        
        /// <summary>
        /// Uses the same hex check as sIndent.
        /// </summary>
        private void eIdent_TextChanged(object sender, EventArgs e)
        {
            try
            {
                this.eIdent.Text = eIdent.Text.Replace(".", "");
                this.eIdent.Text = eIdent.Text.Replace(",", "");
                Int32.Parse(eIdent.Text.Trim(), NumberStyles.HexNumber);
            }
            catch (Exception ex1)
            {
                this.eIdent.Text = "0";
            }
        }
        
        /// <summary>
        /// Uses the same hex check as sIndent.
        /// </summary>
        private void iIdent_TextChanged(object sender, EventArgs e)
        {
            try
            {
                this.iIdent.Text = iIdent.Text.Replace(".", "");
                this.iIdent.Text = iIdent.Text.Replace(",", "");
                Int32.Parse(iIdent.Text.Trim(), NumberStyles.HexNumber);
            }
            catch (Exception ex1)
            {
                this.iIdent.Text = "0";
            }
        }

        /// <summary>
        /// Sets the zero point from the current reading. It first writes pZero_Point as a ushort 0,
        /// clears cpnt and measures, so the reading that follows is taken with the zero point at 0.
        /// If that reading is positive, it measures again, writes that value as the new zero point,
        /// keeps it in cpnt and starts measureCurrentThread on the thread pool. A reading of 0 or
        /// below leaves the zero point at 0.
        /// </summary>
        private void currentPointZero_Click(object sender, EventArgs e)
        {
            if (SensorCollection.Instance.currentSensor != null)
            {
                ushort tzero = 0;
                object ob = tzero;
                cpnt = 0;
                SensorCollection.Instance.currentSensor.writeParameter(SensorCollection.Instance.currentSensor.getParameter("pZero_Point"), ref ob);
                SensorCollection.Instance.measureCurrent();
            }
            if (SensorCollection.Instance.currentSensor != null)
            {
                if (SensorCollection.Instance.currentSensor.currentMeasure > 0)
                {
                    SensorCollection.Instance.measureCurrent();
                    object ob = SensorCollection.Instance.currentSensor.currentMeasure;
                    cpnt = SensorCollection.Instance.currentSensor.currentMeasure;
                    SensorCollection.Instance.currentSensor.writeParameter(SensorCollection.Instance.currentSensor.getParameter("pZero_Point"), ref ob);
                    ThreadPool.QueueUserWorkItem(new WaitCallback(measureCurrentThread));
                }
            }
        }

        /// <summary>
        /// Does the same as the first half of currentPointZero_Click: it writes 0 to pZero_Point,
        /// clears cpnt and takes one measurement.
        /// </summary>
        private void defaultZero_Click(object sender, EventArgs e)
        {
            if (SensorCollection.Instance.currentSensor != null)
            {
                ushort tzero = 0;
                object ob = tzero;
                cpnt = 0;
                SensorCollection.Instance.currentSensor.writeParameter(SensorCollection.Instance.currentSensor.getParameter("pZero_Point"), ref ob);
                SensorCollection.Instance.measureCurrent();
            }
        }

        /// <summary>
        /// The selected text is compared with the language pack string, so the combo items must
        /// come from the same RFLanguage strings for the "cnt" label to appear.
        /// </summary>
        private void samplingMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (samplingMode.Text == RFLanguage.Instance.sensor_lang.CPSMTrigger)
                sPeriodLbl.Text = "cnt";
            else
                sPeriodLbl.Text = "mks";
        }

        private void averageMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (averageMethod.Text == RFLanguage.Instance.sensor_lang.CPMA_1)
                averagedValLbl.Text = "cnt";
            else
                averagedValLbl.Text = RFLanguage.Instance.sensor_lang.ms;
        }

        /// <summary>
        /// Keeps digitCapacity equal to the selected number. If the text does not parse, the
        /// selection goes back to the previous value, which assumes that the item at index k holds
        /// k + 2. For example, with digitCapacity 4, Items[2] is selected again.
        /// </summary>
        private void dCapacity_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                digitCapacity = Int32.Parse(dCapacity.Text);
            }
            catch (Exception ex)
            {
                dCapacity.SelectedItem = dCapacity.Items[digitCapacity - 2];
            }
        }

        /// <summary>
        /// Empties the profile and sets its capacity from capacityText. The validation in
        /// capacityText_TextChanged is what keeps that uint.Parse from failing. The graph is
        /// redrawn only when there is no running measurement thread on a connected sensor, and
        /// otherwise nothing is drawn here.
        /// </summary>
        private void clearProfileSafe()
        {
            profile.Clear();
            profile.setCapacity(uint.Parse(capacityText.Text.Trim()));
            if (SensorCollection.Instance.currentSensor != null && SensorCollection.Instance.currentSensor.isConnected && SensorCollection.Instance.currentSensor.isInMeasureThreadNow())
            {

            } else
                DrawGraph();

        }

        private void clearBtn_Click(object sender, EventArgs e)
        {
            // BeginInvoke queues the clear on the UI thread, so it runs after this click handler
            // has returned.
            this.BeginInvoke(new InvokeDelegate(this.clearProfileSafe));
        }

        void updateAutomapping()
        {
            // automapping is the inverse of checkBox2. The graph is rebuilt with DrawGraph only
            // when no measurement thread is running, and otherwise the window is just repainted.
            this.automapping = !this.checkBox2.Checked;
                
                if (SensorCollection.Instance.currentSensor != null && SensorCollection.Instance.currentSensor.isConnected && SensorCollection.Instance.currentSensor.isInMeasureThreadNow())
                {
                    this.Refresh(); 
                }
                else
                {
                    DrawGraph();
                    this.Refresh(); 
                }
            
        }

        private void autoM_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The link does not toggle checkBox2, so this only reapplies its current state.
            this.BeginInvoke(new InvokeDelegate(this.updateAutomapping));
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void aboutRF60xspToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RAboutBox a = new RAboutBox();
            a.Show(this);
        }

        /// <summary>
        /// Opens the PDF manual through the shell. On Unix, when the file exists, StartInfo is
        /// replaced by an xdg-open call, and UseShellExecute is then set on that new StartInfo. Any
        /// failure at all shows "File not found...", whatever the real cause was.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                string url = "rf603_belveren.pdf";
                Process process = new Process();
                process.StartInfo.FileName = url;
                if (Environment.OSVersion.Platform == PlatformID.Unix && File.Exists(url))
                    process.StartInfo = new ProcessStartInfo("xdg-open", url);
                process.StartInfo.UseShellExecute = true;
                process.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show("File not found...");
            }
        }

        /// <summary>
        /// Needs a current sensor. updateSensorInfo must succeed before the naming dialog opens,
        /// and its error text is shown otherwise. After the modal dialog closes, the UI thread
        /// sleeps 100 ms and then calls loadSettingsSets to reload the settings sets.
        /// </summary>
        private void saveSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (SensorCollection.Instance.currentSensor == null)
            {
                MessageBox.Show("Current is sensor not set.", "Error");
                return;
            }
            try
            {
                updateSensorInfo();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error");
                return;
            }

            SetSettingsName form = new SetSettingsName();
            form.ShowDialog(this);
            form.Dispose();
            Thread.Sleep(100);
            loadSettingsSets();
        }

        private void witeThreadDataToFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Mirrors the menu check into checkBox3 and bExport. Setting checkBox3.Checked raises
            // its CheckedChanged, which sets the menu item's Checked, and that does not raise
            // Click, so the two handlers do not loop.
            this.isWriteThread = this.witeThreadDataToFileToolStripMenuItem.Checked;
            this.checkBox3.Checked = this.witeThreadDataToFileToolStripMenuItem.Checked;
            this.bExport.Enabled = this.checkBox3.Checked;
        }

        private void copyDataFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A missing file and a zero-length file give the same warning. The copy overwrites an
            // existing target because of the true argument.
            if (File.Exists("temporary.profile"))
            {
                FileInfo f = new FileInfo("temporary.profile");
                if (f.Length > 0)
                {
                    SaveFileDialog dlg = new SaveFileDialog();
                    dlg.Filter = "Profile binary file|*.profile";
                    DialogResult dr = dlg.ShowDialog();
                    if ((dr == DialogResult.OK) && (dlg.FileName != ""))
                    {
                        File.Copy("temporary.profile", dlg.FileName, true);
                    }
                }
                else MessageBox.Show("Profile data file is empty.", "Warning");
            }
            else MessageBox.Show("Profile data file is empty.", "Warning");
        }

        private void SensorForm3_Move(object sender, EventArgs e)
        {
            this.Refresh();
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            setGridGraph();
        }

        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            this.BeginInvoke(new InvokeDelegate(this.updateAutomapping));
            
        }

        /// <summary>
        /// Mirrors checkBox3 into isWriteThread, the menu item and bExport, and is the counterpart
        /// of witeThreadDataToFileToolStripMenuItem_Click.
        /// </summary>
        private void checkBox3_CheckedChanged(object sender, EventArgs e)
        {
            this.isWriteThread = this.checkBox3.Checked;
            this.witeThreadDataToFileToolStripMenuItem.Checked = this.checkBox3.Checked;
            this.bExport.Enabled = this.checkBox3.Checked;
        }

        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the selection here calls detachsafely.
            detachsafely();
        }

        private void ca2_TextChanged(object sender, EventArgs e)
        {
            // Any edit to ca2, including the one made by the Set preset action, calls
            // detachsafely.
            detachsafely();
        }

        /// <summary>
        /// Switches between serial and Ethernet streaming. A running serial stream is stopped
        /// first, followed by a 100 ms pause on the UI thread, and the controls are re-enabled if
        /// the sensor is still connected. A running Ethernet stream is also stopped before the
        /// mode-specific settings below are applied.
        /// </summary>
        private void checkEthernet_CheckedChanged(object sender, EventArgs e)
        {
            if ((SensorCollection.Instance.currentSensor != null) && (SensorCollection.Instance.currentSensor.isInMeasureThreadNow()))
            {
                SensorCollection.Instance.currentSensor.scanMeasureStop();
                Thread.Sleep(100);
                this.startMeasureThreadBtn.Text = RFLanguage.Instance.sensor_lang.MeasureStream;
                if (SensorCollection.Instance.currentSensor.isConnected)
                {
                    this.groupBox5.Enabled = true;
                    this.bInvert.Enabled = true;
                    this.groupBox.Enabled = true;
                    this.groupBox4.Enabled = true;
                    this.groupBox6.Enabled = true;
                    this.tlbCAN.Enabled = true;
                    this.tlbAnalog.Enabled = true;
                }
                
            }
            if (SensorCollection.Instance.isInEthernetMeasureThreadNow())
            {
                stopStreamEth();
            }
            // startMeasureThreadBtn follows the check box only while getSingleMeasureBtn is
            // disabled.
            if (!this.getSingleMeasureBtn.Enabled)
            {
                this.startMeasureThreadBtn.Enabled = checkEthernet.Checked;
            }
            if (checkEthernet.Checked)
            {
                if ((SensorCollection.Instance.currentSensor != null) && (SensorCollection.Instance.currentSensor.isConnected))
                {
                    textEthernet.Text = SensorCollection.Instance.currentSensor.ha.wDeviceSerial.ToString();
                    this.intOnOff.Text = "On";
                }
                // Unchecking checkBox2 turns automapping on and disables the box. If the box was
                // checked, its own CheckedChanged also posts updateAutomapping, so the update may
                // be queued twice.
                this.checkBox2.Checked = false;
                this.checkBox2.Enabled = false;
                this.BeginInvoke(new InvokeDelegate(this.updateAutomapping));
            }
            else
            {
                // Returning to serial mode re-enables checkBox2, but leaves it unchecked.
                this.checkBox2.Enabled = true;
                if ((SensorCollection.Instance.currentSensor != null) && (SensorCollection.Instance.currentSensor.isConnected))
                    statusLbl.Text = RFLanguage.Instance.sensor_lang.CurrentSensorStatusString + " " + SensorCollection.Instance.currentSensor.ha.wDeviceSerial.ToString() + " : " + SensorCollection.Instance.currentSensor.port + " : " + SensorCollection.Instance.currentSensor.speed.ToString();
            }
        }

        private void textEthernet_TextChanged(object sender, EventArgs e)
        {
            // Unlike the other numeric boxes, this one does not strip separators, so "1.5" becomes
            // "0" here.
            int val = 0;
            if (!int.TryParse(this.textEthernet.Text, out val)) this.textEthernet.Text = "0";
            
        }

        private void comPort_MouseDown(object sender, MouseEventArgs e)
        {
            // The list is rebuilt from SerialPort.GetPortNames on every mouse press, so ports
            // added since the last press appear.
            comPort.Items.Clear();
            String[] ports = SerialPort.GetPortNames();

            foreach (String port in ports)
                comPort.Items.Add(port);
        }

        /// <summary>
        /// Follows the usual Forms dispose pattern: components are disposed only on an explicit
        /// dispose, and the base class always runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
