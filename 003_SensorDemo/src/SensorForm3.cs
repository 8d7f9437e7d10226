/*
 * Declares the form's controls and state and builds the form. The constructor loads localized
 * resources, creates the designer controls and lists saved settings sets. It then localizes
 * captions, fills the serial-port list, restores the saved connection values, subscribes to
 * SensorCollection and profile events, and binds the static profile to a red ZedGraph curve. Saved
 * settings sets are XML-serialized Sensor objects whose names become items in the write and flush
 * settings submenus. Statistics come from the profile extremes and reach the labels through a
 * queued call, formatted with digitCapacity decimals.
 */
using System;
using System.Net.Sockets;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Resources;
using System.Collections.Generic;

using Scanner;
using ZedGraph;
using LannoVel.Properties;
using LanguagePack;
using Core.Profiles;
using Label = System.Windows.Forms.Label;

namespace LannoVel
{
    public partial class SensorForm3 : System.Windows.Forms.Form
    {
        private StatusStrip statusStrip;
        private MenuStrip menuStrip;
        private ToolStripMenuItem lannoVelToolStripMenuItem;
        private TabControl tabControl;
        private TabPage tbRS;
        private TabPage tbCAN;
        private Label label2;
        private Label netAddrLbl;
        private Label label5;
        private ComboBox comPort;
        private ComboBox baudRate;
        private TextBox comAddress;
        private TabPage tbEthernet;
        private TabPage tbAnalog;
        private TableLayoutPanel tlbCAN;
        private TextBox iIdent;
        private TextBox eIdent;
        private ComboBox bRate;
        private Label label4;
        private Label label7;
        private Label label8;
        private Label label9;
        private Label label10;
        private Label label11;
        private ComboBox CANOnOff;
        private ComboBox remInterface;
        private TextBox sIndent;
        private TableLayoutPanel tlbEthernet;
        private IpBox.IpBox ipBoxIP;
        private IpBox.IpBox ipBoxS;
        private IpBox.IpBox ipBoxG;
        private Label label17;
        private Label label18;
        private Label label19;
        private Label label20;
        private Label label21;
        private ComboBox intOnOff;
        private IpBox.IpBox ipBoxD;
        private IpBox.IpBox ipBox4;
        private IpBox.IpBox ipBox3;
        private IpBox.IpBox ipBox2;
        private Label label12;
        private Label label13;
        private Label label14;
        private Label label15;
        private Label label16;
        private ComboBox interfaceOnOff;
        private IpBox.IpBox ipBox1;
        private TableLayoutPanel tlbAnalog;
        private TextBox wEnd;
        private ComboBox wControl;
        private Label label22;
        private Label label23;
        private Label label24;
        private Label label25;
        private ComboBox outOnOff;
        private TextBox wBegin;
        private GroupBox groupBox;
        private Label label26;
        private Label label27;
        private Label label28;
        private Label averagedValLbl;
        private TextBox averagedValNum;
        private ComboBox averageMethod;
        private Label label30;
        private TextBox lockRes;
        private Label label31;
        private ComboBox ALMode;
        private Label label32;
        private Label label33;
        private Label sPeriodLbl;
        private TextBox samplingPeriod;
        private ComboBox samplingMode;
        private Label label35;
        private TextBox integrationLimit;
        private Label label36;
        private TableLayoutPanel tableLayoutPanel7;
        private Label label37;
        private Label label38;
        private TableLayoutPanel tlbSensorData;
        private Label label39;
        private Label label40;
        private Label label41;
        private Label label42;
        private Label label43;
        private Label deviceType;
        private Label serialNum;
        private Label baseDistance;
        private Label measureRange;
        private Label firmwareRelease;
        private TableLayoutPanel tableLayoutPanel9;
        private TableLayoutPanel tableLayoutPanel10;
        private ToolStripMenuItem discoverToolStripMenuItem;
        private ToolStripStatusLabel statusLbl;
        private ToolStripProgressBar progressBar;
        private ToolStripStatusLabel currentMeasureLbl;
        private ToolStripMenuItem writeAllParametersToolStripMenuItem;
        private ToolStripMenuItem writeToFlashToolStripMenuItem;
        private ToolStripMenuItem restoreFromFlashToolStripMenuItem;
        private ToolStripMenuItem readAllParametersToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private TableLayoutPanel tableLayoutPanel4;
        private ZedGraphControl zedGraph;
        private Button setCapacity;
        private TextBox capacityText;
        private TableLayoutPanel tableLayoutPanel6;
        private TableLayoutPanel tableLayoutPanel8;
        private Button startMeasureThreadBtn;
        private Button getSingleMeasureBtn;
        private Button connectBtn;
        private Label label3;
        private Label label29;
        private ComboBox mainStreamCombo;
        private Button bImport;
        private Button bExport;
        private TableLayoutPanel tableLayoutPanel5;
        private GroupBox groupBox1;
        private TableLayoutPanel tableLayoutPanel11;
        private Label label34;
        private Label label44;
        private Label label45;
        private Label minValLbl;
        private Label MaxValLbl;
        private Label ppValLbl;
        private GroupBox groupBox2;
        private Button bInvert;
        private Label label47;
        private Label averageValLbl;
        private Button bStream;
        private TableLayoutPanel tableLayoutPanel12;
        private Label label46;
        private Label label6_;
        private ToolStripMenuItem addCurrentSensorSettingsToolStripMenuItem;
        private ToolStripMenuItem loadFromCollectionToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem deleteItem;
        private LinkLabel gridOnOff;
        private Button currentPointZero;
        private Button defaultZero;
        private Label label1;
        private ComboBox dCapacity;
        private Panel panel1;
        private Label measureLbl;
        private Label label6;
        private Button clearBtn;
        private LinkLabel autoM;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem closeToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripMenuItem aboutRF60xspToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem saveSettingsToolStripMenuItem;
        private ToolStripMenuItem writeSettingsToolStripMenuItem;
        private ToolStripMenuItem flushSettingsToolStripMenuItem;
        private ToolStripMenuItem witeThreadDataToFileToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem copyDataFileToolStripMenuItem;
        private ToolStripStatusLabel label48;
        private ToolStripStatusLabel measureCountLbl;
        private CheckBox checkBox3;
        private CheckBox checkBox2;
        private CheckBox checkBox1;
        private TableLayoutPanel tableLayoutPanel3;
        private Label label49;
        private Label label50;
        private Label label51;
        private ComboBox comboBox1;
        private TableLayoutPanel tableLayoutPanel13;
        private Button button1;
        private ComboBox comboBox2;
        private TableLayoutPanel tableLayoutPanel14;
        private Label label52;
        private Label label53;
        private GroupBox groupBox3;
        private GroupBox groupBox4;
        private ComboBox br2;
        private TextBox ca2;
        private Button setComAddress;
        private Button setBaudRate;
        private GroupBox groupBox5;
        private CheckBox checkEthernet;
        private TextBox textEthernet;
        private Label label54;
        private GroupBox groupBox6;

        /// <summary>
        /// Looks up the 'LannoVel.LangRes' resources in the executing assembly; renameAllFields
        /// reads the window title from it.
        /// </summary>
        private ResourceManager resourceManager;

        /// <summary>
        /// Maps each settings set's Sensor.Name to its file path. It is rebuilt by
        /// loadSettingsSets, where a later file with the same name replaces the earlier entry.
        /// </summary>
        private Dictionary<string, string> dict = new Dictionary<string, string>();

        /// <summary>
        /// When true, drawGraphSafety keeps the X axis to the last visualCapacity units once the
        /// profile holds that many points.
        /// </summary>
        private bool streamView;
        private DiscoverForm discoverForm;
        /// <summary>
        /// Read by reloadSafely: 1 closes the sensor after reloading, 2 enables the sensor
        /// controls. checkPortBtn_Click sets it to 1.
        /// </summary>
        private int connectMode = 0;


        private System.ComponentModel.IContainer components;



        /* изменения для того, чтобы один файл можно было обрабатывать в разных потоках*/

        private float currentSpeedInThread;
        private float currentSpeedRealInThread;
        private ushort range;
        private Core.Profiles.Profile.RF60x_STREAM_VALUE[] values;
        private uint ccnt; //число измерений
        /// <summary>
        /// drawGraphSafety also uses this as the Y zero offset, where values above 32000 count as
        /// negative. s_sensorConnected sets it from the sensor's zero.
        /// </summary>
        private ushort cpnt; //число прошедших точек
        private bool isWriteThread;
        /// <summary>
        /// Width of the X window, in X-axis units, used in stream view.
        /// </summary>
        private int visualCapacity = 300;
        /// <summary>
        /// Number of decimals, 2 to 5, for the measurement and statistics labels. The dCapacity
        /// item index is this value minus 2.
        /// </summary>
        private int digitCapacity = 2;

        private List<RF603Set> setList = new List<RF603Set>();
        private void measureLbl_TextChanged(object sender, EventArgs e)
        {
            
        }


        #region instant methods



        /// <summary>
        /// Rebuilds dict and both settings submenus from the SettingSets folder under the current
        /// directory, creating the folder if it is missing. Files whose names end in 'setting' are
        /// deserialized as Sensor, and files that fail to deserialize are skipped. Any other
        /// exception silently abandons the rest of the method.
        /// </summary>
        private void loadSettingsSets()
        {
            try
            {
                if (!Directory.Exists("SettingSets"))
                {
                    Directory.CreateDirectory("SettingSets");
                }
                dict.Clear();
                string[] paths = Directory.GetFiles("SettingSets");
                foreach (string s in paths)
                {
                    if (s.EndsWith("setting"))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(Sensor));
                        FileStream stream = new FileStream(s, FileMode.Open);
                        Sensor sensor;
                        try
                        {
                            sensor = (Sensor)serializer.Deserialize(stream);
                        }
                        catch (InvalidOperationException)
                        {
                            // The finally block still closes the stream when this continue runs.
                            continue;
                        }
                        finally
                        {
                            stream.Close();
                        }
                        // A null Name makes the indexer throw, and the outer catch absorbs it,
                        // ending the scan.
                        dict[sensor.Name] = s;
                    }
                }

                // Both submenus are cleared and get one item per name, in the dictionary's
                // enumeration order.
                writeSettingsToolStripMenuItem.DropDownItems.Clear();
                flushSettingsToolStripMenuItem.DropDownItems.Clear();
                foreach (KeyValuePair<string, string> s in dict)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem();
                    item.Text = s.Key;
                    item.Click += new EventHandler(writeSettingsItem_Click);
                    writeSettingsToolStripMenuItem.DropDownItems.Add(item);
                }
                foreach (KeyValuePair<string, string> s in dict)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem();
                    item.Text = s.Key;
                    item.Click += new EventHandler(flushSettingsItem_Click);
                    flushSettingsToolStripMenuItem.DropDownItems.Add(item);
                }
                // Creates addons.xml with an empty LannoVels root when it does not exist. The
                // stream from File.Create is closed at once so XmlWriter.Create can open and
                // overwrite the same file.
                if (!File.Exists("addons.xml"))
                {
                    File.Create("addons.xml").Close();
                    using (XmlWriter writer = XmlWriter.Create("addons.xml"))
                    {
                        writer.WriteStartElement("LannoVels");
                        writer.WriteEndElement();
                    }
                }
                
            }
            catch (Exception)
            { //в принципе ничего страшного, просто не удалось загрузить ни один файл. тем хуже для пользователя)
            }
        }


        

        /// <summary>
        /// Static, so every instance of the form shares one profile. It has to be assigned before
        /// the constructor runs, since the constructor calls its methods and subscribes to it.
        /// </summary>
        public static Core.Profiles.Profile profile;
        #endregion
        #region consructor
        /// <summary>
        /// Order matters here: resourceManager is needed by renameAllFields. The designer controls
        /// must also exist before the settings menus, captions and port list are filled.
        /// </summary>
        public SensorForm3()
        {
            resourceManager = new ResourceManager("LannoVel.LangRes", Assembly.GetExecutingAssembly());
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            loadSettingsSets(); //load setting sets

            // The write and flush settings menus stay disabled until s_sensorConnected enables
            // them.
            writeSettingsToolStripMenuItem.Enabled = false;
            flushSettingsToolStripMenuItem.Enabled = false; //disable

            openSetList();//open settings

            renameAllFields(); //init localize

            #region init comport

            // The port list holds the names SerialPort.GetPortNames reports at construction time;
            // ports added later do not appear.
            comPort.Items.Clear();
            string[] pNames = SerialPort.GetPortNames();
            foreach (string s in pNames)
            {
                comPort.Items.Add(s);
            }
            #endregion



            // The capacity text box and the form height are restored from user settings.
            capacityText.Text = Settings.Default.capacity.ToString();
            Height = Settings.Default.height;

            #region init events

            // renameAllFields has already set the bare status caption, so this appends 'None' to
            // it.
            statusLbl.Text += "None";
            currentMeasureLbl.Text = "";

            // Connects the form to the shared SensorCollection for new, default, updated and
            // measured sensors and for the end of discovery.
            SensorCollection.Instance.sensorNew += new SensorCollection.SensorNew(newSensorSet);
            SensorCollection.Instance.sensorDef += new SensorCollection.SensorDef(defSensorSet);
            SensorCollection.Instance.sensorUpdate += new SensorCollection.SensorUpdate(defSensorUpdate);
            SensorCollection.Instance.sensorMeasure += new SensorCollection.SensorMeasure(sensorMeasureScan);
            SensorCollection.Instance.discoverReady += new SensorCollection.DiscoverReady(Instance_discoverReady);


            #endregion


            #region eth conf


            comPort.Text = Settings.Default.conn_Port;

            // An empty stored baud rate defaults to 9600 and is saved back before being shown in
            // br2.
            if (Settings.Default.conn_BaudRate == "")
                Settings.Default.conn_BaudRate = "9600";
            Settings.Default.Save();
            br2.Text = Settings.Default.conn_BaudRate;
            ca2.Text = Settings.Default.conn_NetAddr;
            #endregion


            #region events

            zedGraph.ZoomEvent += new ZedGraphControl.ZoomEventHandler(zedGraph_ZoomEvent);
            #endregion
            #region init


            // setRS enables the RS address controls. The profile capacity is then restored from
            // settings before the curve is created.
            setRS();
            profile.setCapacity(Settings.Default.capacity);
            {
                GraphPane pane = zedGraph.GraphPane;
                pane.CurveList.Clear();
                // The curve keeps profile.list as its point source, so redraws pick up new points
                // without the curve being rebuilt.
                LineItem curve = pane.AddCurve("", profile.list, Color.Red, SymbolType.Circle);
                curve.Symbol.Fill.Color = Color.Pink;
                curve.Symbol.Fill.Type = FillType.Solid;
                curve.Line.IsVisible = true;
                curve.Symbol.Type = SymbolType.Circle;
                curve.Symbol.Size = 2.0f;
                pane.XAxis.MajorGrid.IsVisible = true;
                pane.XAxis.MajorGrid.DashOn = 10;
                pane.XAxis.MajorGrid.DashOff = 5;
                pane.YAxis.MajorGrid.IsVisible = true;
                pane.YAxis.MajorGrid.DashOn = 10;
                pane.YAxis.MajorGrid.DashOff = 5;
                pane.YAxis.MinorGrid.IsVisible = true;
                pane.YAxis.MinorGrid.DashOn = 1;
                pane.YAxis.MinorGrid.DashOff = 2;
                pane.XAxis.MinorGrid.IsVisible = true;
                pane.XAxis.MinorGrid.DashOn = 1;
                pane.XAxis.MinorGrid.DashOff = 2;
                
                // Every profile update queues a redraw through DrawGraph.
                profile.profileUpdated += new Core.Profiles.Profile.ProfileUpdated(profile_profileUpdated);
            }
            #endregion

        }

        
        
        /// <summary>
        /// Sets the tooltips and localized captions. Combo boxes are cleared and refilled, so the
        /// item order set here is the order users choose from. ALMode lists the four CPALOM
        /// captions in the same order setSettings maps codes 0–3.
        /// </summary>
        public void renameAllFields()
        {
            ToolTip b = new ToolTip();
            b.SetToolTip(setBaudRate,"Set baud rate");

            b = new ToolTip();
            b.SetToolTip(setComAddress, "Set RS address");

            // The window title comes from the resource manager; the other captions come from
            // RFLanguage.
            this.Text = resourceManager.GetString("title");
            lannoVelToolStripMenuItem.Text = RFLanguage.Instance.sensor_lang.MFile;
            discoverToolStripMenuItem.Text = RFLanguage.Instance.sensor_lang.MFileDiscover;
            readAllParametersToolStripMenuItem.Text = RFLanguage.Instance.sensor_lang.MFileReadAll;
            writeAllParametersToolStripMenuItem.Text = RFLanguage.Instance.sensor_lang.MFileWriteAll;
            writeToFlashToolStripMenuItem.Text = RFLanguage.Instance.sensor_lang.MFileWriteToFlash;
            restoreFromFlashToolStripMenuItem.Text = RFLanguage.Instance.sensor_lang.MFileRestoreFromFlash;

            label3.Text = RFLanguage.Instance.sensor_lang.InterfacesConfigParameters;
            tbRS.Text = RFLanguage.Instance.sensor_lang.ICPRS;
            label2.Text = RFLanguage.Instance.sensor_lang.ICPRSComPort;
            label29.Text = RFLanguage.Instance.sensor_lang.ICPRSModesOfDataTransfer;
            mainStreamCombo.Items.Clear();
            mainStreamCombo.Items.Add(RFLanguage.Instance.sensor_lang.ICPRSMODTBySingle);
            mainStreamCombo.Items.Add(RFLanguage.Instance.sensor_lang.ICPRSMODTByStream);
            tbCAN.Text = RFLanguage.Instance.sensor_lang.ICPCAN;
            label4.Text = RFLanguage.Instance.sensor_lang.ICPCANInterface;
            label7.Text = RFLanguage.Instance.sensor_lang.ICPCANBaudRate;
            label8.Text = RFLanguage.Instance.sensor_lang.ICPCANStandardId;
            label9.Text = RFLanguage.Instance.sensor_lang.ICPCANExtendedId;
            label10.Text = RFLanguage.Instance.sensor_lang.ICPCANInterfaceId;
            label11.Text = RFLanguage.Instance.sensor_lang.ICPRSModesOfDataTransfer;

            CANOnOff.Items.Clear();
            CANOnOff.Items.Add(RFLanguage.Instance.sensor_lang._on);
            CANOnOff.Items.Add(RFLanguage.Instance.sensor_lang._off);

            remInterface.Items.Clear();
            remInterface.Items.Add(RFLanguage.Instance.sensor_lang.ICPRSMODTBySingle);
            remInterface.Items.Add(RFLanguage.Instance.sensor_lang.ICPRSMODTByStream);
            tbEthernet.Text = RFLanguage.Instance.sensor_lang.ICPEthernet;
            label17.Text = RFLanguage.Instance.sensor_lang.ICPEDestinationIP;
            label18.Text = RFLanguage.Instance.sensor_lang.ICPEGatewayIP;
            label19.Text = RFLanguage.Instance.sensor_lang.ICPESubnetIP;
            label20.Text = RFLanguage.Instance.sensor_lang.ICPESourceIP;
            label21.Text = RFLanguage.Instance.sensor_lang.ICPEInterface;
            intOnOff.Items.Clear();
            intOnOff.Items.Add(RFLanguage.Instance.sensor_lang._on);
            intOnOff.Items.Add(RFLanguage.Instance.sensor_lang._off);
            tbAnalog.Text = RFLanguage.Instance.sensor_lang.ICPAnalog;
            label22.Text = RFLanguage.Instance.sensor_lang.ICPAOutput;
            label23.Text = RFLanguage.Instance.sensor_lang.ICPAWindowControl;
            label24.Text = RFLanguage.Instance.sensor_lang.ICPAWindowBegin;
            label25.Text = RFLanguage.Instance.sensor_lang.ICPAWindowEnd;

            outOnOff.Items.Clear();
            outOnOff.Items.Add(RFLanguage.Instance.sensor_lang._on);
            outOnOff.Items.Add(RFLanguage.Instance.sensor_lang._off);

            wControl.Items.Clear();
            wControl.Items.Add(RFLanguage.Instance.sensor_lang.ICPAFull);
            wControl.Items.Add(RFLanguage.Instance.sensor_lang.ICPAWindow);
            
            groupBox.Text = RFLanguage.Instance.sensor_lang.ConfigurationParameters;
            label39.Text = RFLanguage.Instance.sensor_lang.DevType;
            label40.Text = RFLanguage.Instance.sensor_lang.SerialNum;
            label41.Text = RFLanguage.Instance.sensor_lang.BaseDistance;
            label42.Text = RFLanguage.Instance.sensor_lang.MeasurementRange;
            label43.Text = RFLanguage.Instance.sensor_lang.FirmwareRelease;

            connectBtn.Text = RFLanguage.Instance.sensor_lang.DeviceIdentification;
            getSingleMeasureBtn.Text = RFLanguage.Instance.sensor_lang.Request;
            startMeasureThreadBtn.Text = RFLanguage.Instance.sensor_lang.MeasureStream;
            setCapacity.Text = RFLanguage.Instance.sensor_lang.SetCapacity;

            label36.Text = RFLanguage.Instance.sensor_lang.CPTimeLimitForIntegration;
            label35.Text = RFLanguage.Instance.sensor_lang.CPSamplingMode;
            samplingMode.Items.Clear();
            samplingMode.Items.Add(RFLanguage.Instance.sensor_lang.CPSMTime);
            samplingMode.Items.Add(RFLanguage.Instance.sensor_lang.CPSMTrigger);
            sPeriodLbl.Text = RFLanguage.Instance.sensor_lang.mks;
            label33.Text = RFLanguage.Instance.sensor_lang.CPPointOfZero;
            label32.Text = RFLanguage.Instance.sensor_lang.CPALOperationMode;
            ALMode.Items.Clear();
            ALMode.Items.Add(RFLanguage.Instance.sensor_lang.CPALOM_1);
            ALMode.Items.Add(RFLanguage.Instance.sensor_lang.CPALOM_2);
            ALMode.Items.Add(RFLanguage.Instance.sensor_lang.CPALOM_3);
            ALMode.Items.Add(RFLanguage.Instance.sensor_lang.CPALOM_4);
            label31.Text = RFLanguage.Instance.sensor_lang.CPTimeLock;
            label30.Text = RFLanguage.Instance.sensor_lang.CPMethodAveraging;
            averageMethod.Items.Clear();
            averageMethod.Items.Add(RFLanguage.Instance.sensor_lang.CPMA_1);
            averageMethod.Items.Add(RFLanguage.Instance.sensor_lang.CPMA_2);
            label28.Text = RFLanguage.Instance.sensor_lang.CPNumOfAveragedValues;
            // Default unit for the averaged value; setSettings switches it to 'cnt' for averaging
            // mode 0.
            averagedValLbl.Text = RFLanguage.Instance.sensor_lang.ms;
            
            zedGraph.GraphPane.Title.Text = "";
            zedGraph.GraphPane.YAxis.Title.Text = RFLanguage.Instance.sensor_lang.MeasurementValue;
            zedGraph.GraphPane.XAxis.Title.Text = RFLanguage.Instance.sensor_lang.MeasurementCnt;
            statusLbl.Text = RFLanguage.Instance.sensor_lang.CurrentSensorStatusString;
        }
        #endregion

        #region profiles
        /// <summary>
        /// Holds the last computed extremes, midpoint and peak-to-peak, written by the calculate
        /// methods and read by reloadStatsSafety.
        /// </summary>
        private RF603Stats stats = new RF603Stats();
        private void zedGraph_ZoomEvent(ZedGraphControl sender, ZoomState oldState, ZoomState newState)
        {
        }
        /// <summary>
        /// Handler for profile.profileUpdated; DrawGraph queues the redraw on the UI thread.
        /// </summary>
        public void profile_profileUpdated(EventArgs args)
        {
            DrawGraph();
        }


        /// <summary>
        /// True by default, so drawGraphSafety scales Y to the profile's extremes instead of the
        /// device range.
        /// </summary>
        private bool automapping = true;

        /// <summary>
        /// Uses getMaxY and getMinY. averageY is the midpoint of the extremes, not the mean: max 12
        /// and min 4 give an average of 8 and a peak-to-peak of 8. Fewer than two points clears the
        /// labels instead.
        /// </summary>
        private void calculateStats()
        {
            if (profile.points.Count < 2)
            {
                clearStats();
                return;
            }

            stats.maxY = profile.getMaxY();
            stats.minY = profile.getMinY();
            stats.averageY = (stats.maxY + stats.minY) / 2.0f;
            stats.peakPeak = stats.maxY - stats.minY;

            showStats();
        }

        /// <summary>
        /// Same statistics, taken from the profile's stored maxPoint and minPoint. drawGraphSafety
        /// calls this on every redraw of a profile with more than two points.
        /// </summary>
        private void calculateStatsBanch()
        {
            if (profile.points.Count < 2)
            {
                clearStats();
                return;
            }

            stats.maxY = profile.maxPoint.Y;
            stats.minY = profile.minPoint.Y;
            stats.averageY = (profile.maxPoint.Y + profile.minPoint.Y) / 2.0f;
            stats.peakPeak = profile.maxPoint.Y - profile.minPoint.Y;

            showStats();
        }


        /// <summary>
        /// Writes the statistics with digitCapacity decimals and a space on each side, so 12.3456
        /// with digitCapacity 3 becomes ' 12.346 '. A digitCapacity outside 2–5 leaves the labels
        /// unchanged.
        /// </summary>
        private void reloadStatsSafety()
        { 

            if (digitCapacity == 5)
            {
                minValLbl.Text = stats.minY.ToString(" 0.00000 ");
                MaxValLbl.Text = stats.maxY.ToString(" 0.00000 ");
                averageValLbl.Text = stats.averageY.ToString(" 0.00000 ");
                ppValLbl.Text = stats.peakPeak.ToString(" 0.00000 ");
            }
            else if (digitCapacity == 4)
            {
                minValLbl.Text = stats.minY.ToString(" 0.0000 ");
                MaxValLbl.Text = stats.maxY.ToString(" 0.0000 ");
                averageValLbl.Text = stats.averageY.ToString(" 0.0000 ");
                ppValLbl.Text = stats.peakPeak.ToString(" 0.0000 ");
            }
            else if (digitCapacity == 3)
            {
                minValLbl.Text = stats.minY.ToString(" 0.000 ");
                MaxValLbl.Text = stats.maxY.ToString(" 0.000 ");
                averageValLbl.Text = stats.averageY.ToString(" 0.000 ");
                ppValLbl.Text = stats.peakPeak.ToString(" 0.000 ");
            }
            else if (digitCapacity == 2)
            {
                minValLbl.Text = stats.minY.ToString(" 0.00 ");
                MaxValLbl.Text = stats.maxY.ToString(" 0.00 ");
                averageValLbl.Text = stats.averageY.ToString(" 0.00 ");
                ppValLbl.Text = stats.peakPeak.ToString(" 0.00 ");
            }
        }

        /// <summary>
        /// Queues reloadStatsSafety, so the labels change only after the caller returns to the
        /// message loop.
        /// </summary>
        private void showStats()
        {
            this.BeginInvoke(new InvokeDelegate(reloadStatsSafety));
        }

        /// <summary>
        /// Writes the labels directly, so it is meant to run on the UI thread.
        /// </summary>
        private void clearStats()
        {
            minValLbl.Text = "-";
            MaxValLbl.Text = "-";
            averageValLbl.Text = "-";
            ppValLbl.Text = "-";
        }
        #endregion

    }
}
