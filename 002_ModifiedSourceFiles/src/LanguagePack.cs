/*
 * Keeps one process-wide set of display strings for the sensor program's forms and menus, stored
 * as attributes of a single LanguagePack element in LangPack/lang.xml. The first read of
 * RFLanguage.Instance runs the private constructor, which calls loadSensorLang. That method
 * creates the folder if it is absent, writes a default English file through CreateXMLSensor if the
 * file is absent, and then parses the file back into sensor_lang with loadXmlLang. Both helpers
 * take the struct by ref, so they fill the singleton's field in place rather than a copy.
 * Attribute names must match exactly in three places: the struct fields, the reader and the
 * writer.
 */
using System;
using System.Xml;
using System.IO;
using System.Globalization;

namespace LanguagePack
{
    /// <summary>
    /// A plain value type holding one string per UI text. Assigning it to another variable copies
    /// every field, so edits to a copy never reach RFLanguage.Instance.sensor_lang. Each field is
    /// filled from the XML attribute with the same name, and a field stays null when its attribute
    /// is missing from the file.
    /// </summary>
    public struct LannoVel_lang
    {

        #region LannoVel_lang_Strings

        /// <summary>
        /// Window title text. CreateXMLSensor writes a default for it, which the file can override
        /// like every other entry.
        /// </summary>
        public string formName;

        /// <summary>
        /// Menu texts: the File menu plus its entries for discovery, reading and writing all
        /// parameters, writing to flash, and restoring defaults.
        /// </summary>
        public string MFile;
        public string MFileDiscover;
        public string MFileReadAll;
        public string MFileWriteAll;
        public string MFileWriteToFlash;
        public string MFileRestoreFromFlash;

        /// <summary>
        /// Generic on and off labels. A leading underscore is used because "on" and "off" alone
        /// would read oddly as field names. The XML attributes keep that underscore too.
        /// </summary>
        public string _on;
        public string _off;

        public string InterfacesConfigParameters;

        /// <summary>
        /// Texts for the RS232/RS485 section. The ICPRS prefix groups them, and ICPRSMODT* are the
        /// two transfer-mode choices. The default for ICPRSNetAddr carries the range "[1..127]"
        /// only as display text; nothing here checks an address against it.
        /// </summary>
        public string ICPRS;
        public string ICPRSInterface;
        public string ICPRSComPort;
        public string ICPRSBaudRate;
        public string ICPRSNetAddr;
        public string ICPRSModesOfDataTransfer;

        public string ICPRSMODTBySingle;
        public string ICPRSMODTByStream;

        /// <summary>
        /// Texts for the CAN section: interface switch, baud rate, standard and extended
        /// identifiers, interface identifier and remote interface switch.
        /// </summary>
        public string ICPCAN;
        public string ICPCANInterface;
        public string ICPCANBaudRate;
        public string ICPCANStandardId;
        public string ICPCANExtendedId;
        public string ICPCANInterfaceId;
        public string ICPCANRemoteInterface;

        /// <summary>
        /// Texts for the Ethernet section: destination, gateway and source IP addresses, subnet
        /// mask and interface switch.
        /// </summary>
        public string ICPEthernet;
        public string ICPEDestinationIP;
        public string ICPEGatewayIP;
        public string ICPESubnetIP;
        public string ICPESourceIP;
        public string ICPEInterface;

        /// <summary>
        /// Texts for the analog output section. The window begin and end defaults say the values
        /// are in percent, but nothing in this code enforces that.
        /// </summary>
        public string ICPAnalog;
        public string ICPAOutput;
        public string ICPAWindowControl;
        public string ICPAWindow;
        public string ICPAFull;
        public string ICPAWindowBegin;
        public string ICPAWindowEnd;

        public string DeviceIdentification;
        public string DeviceDisconnect;
        public string Request;
        public string MeasureStream;
        public string MeasureStreamStop;

        public string Capacity;
        public string SetCapacity;

        /// <summary>
        /// Unit labels (mm, ms, mks, [b/sec]) next to cycle and measurement texts. They are loaded
        /// like any other entry, so a language file can rename units as well.
        /// </summary>
        public string Cycle;
        public string CurrentMeasure;
        public string mm;
        public string ms;
        public string mks;
        public string bsec;
        public string MeasurementValue;
        public string MeasurementCnt;

        public string DevType;
        public string SerialNum;
        public string BaseDistance;
        public string MeasurementRange;
        public string FirmwareRelease;

        /// <summary>
        /// CurrentSensorStatusString and CurrentSensorStatus (below) are separate attributes,
        /// although both default to "Current sensor: ". Changing one in the file does not change
        /// the other.
        /// </summary>
        public string CurrentSensorStatusString;

        /// <summary>
        /// Texts for the sensor configuration section. Numbered fields such as CPALOM_1..4 and
        /// CPMA_1..2 are the options of the setting named just before them.
        /// </summary>
        public string ConfigurationParameters;
        public string CPTimeLimitForIntegration;
        public string CPSamplingMode;
        public string CPSMTime;
        public string CPSMTrigger;
        public string CPPointOfZero;
        public string CPPOZCurrentPoint;
        public string CPPOZDefaultPoint;
        public string CPALOperationMode;
        public string CPALOM_1;
        public string CPALOM_2;
        public string CPALOM_3;
        public string CPALOM_4;
        public string CPTimeLock;
        public string CPMethodAveraging;
        public string CPMA_1;
        public string CPMA_2;
        public string CPNumOfAveragedValues;

        /// <summary>
        /// stateLblST1 defaults to an empty string and stateLblST2 to a "not detected" message.
        /// Both are status label texts.
        /// </summary>
        public string CurrentSensorStatus;
        public string stateLblST1;
        public string stateLblST2;

        /// <summary>
        /// Texts for the device discovery form: its title, search range group, COM port, RS485
        /// address and baud rate captions, buttons, and two state texts.
        /// </summary>
        public string DFormName_;
        public string DDiscoverGroup;
        public string DComPorts;
        public string DNetAddr;
        public string DBaudRate;
        public string DDiscover;
        public string DClose;
        public string DState1;
        public string DState2;

        /// <summary>
        /// Texts for the warning dialog shown when no sensor is detected: title, question, and yes
        /// and no buttons.
        /// </summary>
        public string MFFormName;
        public string MFTXT;
        public string MFYes;
        public string MFNo;
        #endregion LannoVel_lang_Strings
    }

    /// <summary>
    /// Exposes the single shared language table. Construction is private, so the only way to get an
    /// instance is Instance, which builds it once and reads or creates the XML file at that moment.
    /// </summary>
    public class RFLanguage
    {
        #region LannoVel_lang

        public CultureInfo culture;

        /// <summary>
        /// The field initializer runs before the constructor body, so the struct already exists
        /// when loadSensorLang passes it by ref. Its strings are null until the XML is parsed.
        /// </summary>
        public LannoVel_lang sensor_lang = new LannoVel_lang();


        #endregion LannoVel_lang



        /// <summary>
        /// Marked volatile so a thread that sees a non-null reference outside the lock also sees it
        /// only after the constructor's writes. This is what makes the unlocked first check in
        /// Instance usable.
        /// </summary>
        private static volatile RFLanguage instance;

        /// <summary>
        /// A private lock object that no outside code can lock on, so only Instance contends for
        /// it.
        /// </summary>
        private static readonly object sync = new object();

        /// <summary>
        /// Lazily creates the singleton on first access, using double-checked locking. Later reads
        /// return the same object without taking the lock.
        /// </summary>
        public static RFLanguage Instance
        {
            get
            {
                // This fast path skips the lock once the instance exists, so most calls pay only a
                // volatile read.
                if (instance == null)
                {
                    lock (sync)
                    {
                        // NOTE: This double-check is necessary to handle another
                        // thread waiting on the lock, and sneaking in and initializing
                        // the instance, in between the check outside the lock and
                        // the acquisition of the lock itself
                        if (instance == null)
                        {
                            // Finally create the Singleton instance
                            instance = new RFLanguage();
                        }
                    }
                }

                // Return the instance
                return instance;
            }
        }

        /// <summary>
        /// Does file I/O inside the constructor. If creating the folder, writing or parsing throws,
        /// the exception leaves Instance, instance stays null, and the next access tries the whole
        /// load again.
        /// </summary>
        private RFLanguage()
        {
            // The culture name is passed through to loadSensorLang. The path that method opens is
            // fixed.
            loadSensorLang(CultureInfo.CurrentCulture.Name);

        }

        #region Load Lang Files from Folder

        /// <summary>
        /// Makes sure a language file exists, then loads it into sensor_lang. The relative
        /// "LangPack" path resolves against the process's current working directory, so a different
        /// working directory reads or creates a different file. The method is public and can be
        /// called again to reload the strings.
        /// </summary>
        public void loadSensorLang(string localeName)
        {
            // XmlWriter.Create does not create missing folders, so the folder has to exist before
            // CreateXMLSensor writes into it.
            if (!Directory.Exists("LangPack")) { Directory.CreateDirectory("LangPack"); }

            // A default file is written only when none exists, so an edited or translated file is
            // never overwritten. An older file that lacks newer attributes leaves those fields
            // null after loading.
            if (!File.Exists(Path.Combine("LangPack", "lang.xml"))) { CreateXMLSensor(ref sensor_lang); }

            // Runs even right after CreateXMLSensor has filled the struct. The values that end up
            // in memory are always those parsed from the file, not the writer's in-memory
            // assignments.
            loadXmlLang(Path.Combine("LangPack", "lang.xml"), ref sensor_lang);
        }
        #endregion


        #region Load XML Lang

        /// <summary>
        /// Streams through the whole document and copies attributes from every LanguagePack element
        /// into the struct passed by ref. The parameter shares its name with the field, so inside
        /// this method sensor_lang means the argument. If the file has no such element, the struct
        /// is left unchanged. If it has several, the last one wins, because each match overwrites
        /// all fields.
        /// </summary>
        public void loadXmlLang(string fileName, ref LannoVel_lang sensor_lang)
        {

            using (XmlTextReader reader = new XmlTextReader(fileName))
            {
                // With the resolver set to null, the reader does not fetch external resources such
                // as DTDs or entities that the file references.
                reader.XmlResolver = null;
                // Read advances one node at a time and returns false at the end of the document.
                // Malformed XML makes it throw, which ends the load part way through, with some
                // fields already assigned.
                while (reader.Read())
                {
                    XmlNodeType nType = reader.NodeType;

                    // reader.Name is the qualified name, compared case-sensitively. An element
                    // named "languagepack" or written with a namespace prefix would not match and
                    // would be skipped.
                    if (nType == XmlNodeType.Element && reader.Name == "LanguagePack")
                    {
                        #region LannoVel_Parsing_XML_Tags


                        // GetAttribute returns null for an absent attribute, so every missing
                        // entry becomes a null field rather than keeping its earlier value. Each
                        // assignment is independent, and their order does not matter.
                        sensor_lang._off = reader.GetAttribute("_off");
                        sensor_lang._on = reader.GetAttribute("_on");
                        sensor_lang.BaseDistance = reader.GetAttribute("BaseDistance");
                        sensor_lang.bsec = reader.GetAttribute("bsec");
                        sensor_lang.Capacity = reader.GetAttribute("Capacity");
                        sensor_lang.ConfigurationParameters = reader.GetAttribute("ConfigurationParameters");
                        sensor_lang.CPALOM_1 = reader.GetAttribute("CPALOM_1");
                        sensor_lang.CPALOM_2 = reader.GetAttribute("CPALOM_2");
                        sensor_lang.CPALOM_3 = reader.GetAttribute("CPALOM_3");
                        sensor_lang.CPALOM_4 = reader.GetAttribute("CPALOM_4");
                        sensor_lang.CPALOperationMode = reader.GetAttribute("CPALOperationMode");
                        sensor_lang.CPMA_1 = reader.GetAttribute("CPMA_1");
                        sensor_lang.CPMA_2 = reader.GetAttribute("CPMA_2");
                        sensor_lang.CPMethodAveraging = reader.GetAttribute("CPMethodAveraging");
                        sensor_lang.CPNumOfAveragedValues = reader.GetAttribute("CPNumOfAveragedValues");
                        // The default file writes stateLblST1 with an empty value. That value
                        // reads back as an empty string, not null, because the attribute is
                        // present.
                        sensor_lang.stateLblST1 = reader.GetAttribute("stateLblST1");
                        sensor_lang.stateLblST2 = reader.GetAttribute("stateLblST2");
                        sensor_lang.CPPointOfZero = reader.GetAttribute("CPPointOfZero");
                        sensor_lang.CPPOZCurrentPoint = reader.GetAttribute("CPPOZCurrentPoint");
                        sensor_lang.CPPOZDefaultPoint = reader.GetAttribute("CPPOZDefaultPoint");
                        sensor_lang.CPSamplingMode = reader.GetAttribute("CPSamplingMode");
                        sensor_lang.CPSMTime = reader.GetAttribute("CPSMTime");
                        sensor_lang.CPSMTrigger = reader.GetAttribute("CPSMTrigger");
                        sensor_lang.CPTimeLimitForIntegration = reader.GetAttribute("CPTimeLimitForIntegration");
                        sensor_lang.CPTimeLock = reader.GetAttribute("CPTimeLock");
                        sensor_lang.CurrentMeasure = reader.GetAttribute("CurrentMeasure");
                        sensor_lang.CurrentSensorStatusString = reader.GetAttribute("CurrentSensorStatusString");
                        sensor_lang.Cycle = reader.GetAttribute("Cycle");
                        sensor_lang.DeviceDisconnect = reader.GetAttribute("DeviceDisconnect");
                        sensor_lang.DeviceIdentification = reader.GetAttribute("DeviceIdentification");
                        sensor_lang.DevType = reader.GetAttribute("DevType");
                        sensor_lang.FirmwareRelease = reader.GetAttribute("FirmwareRelease");
                        sensor_lang.formName = reader.GetAttribute("formName");
                        sensor_lang.ICPAFull = reader.GetAttribute("ICPAFull");
                        sensor_lang.ICPAnalog = reader.GetAttribute("ICPAnalog");
                        sensor_lang.ICPAOutput = reader.GetAttribute("ICPAOutput");
                        sensor_lang.ICPAWindow = reader.GetAttribute("ICPAWindow");
                        sensor_lang.ICPAWindowBegin = reader.GetAttribute("ICPAWindowBegin");
                        sensor_lang.ICPAWindowControl = reader.GetAttribute("ICPAWindowControl");
                        sensor_lang.ICPAWindowEnd = reader.GetAttribute("ICPAWindowEnd");
                        sensor_lang.ICPCAN = reader.GetAttribute("ICPCAN");
                        sensor_lang.ICPCANBaudRate = reader.GetAttribute("ICPCANBaudRate");
                        sensor_lang.ICPCANExtendedId = reader.GetAttribute("ICPCANExtendedId");
                        sensor_lang.ICPCANInterface = reader.GetAttribute("ICPCANInterface");
                        sensor_lang.ICPCANInterfaceId = reader.GetAttribute("ICPCANInterfaceId");
                        sensor_lang.ICPCANRemoteInterface = reader.GetAttribute("ICPCANRemoteInterface");
                        sensor_lang.ICPCANStandardId = reader.GetAttribute("ICPCANStandardId");
                        sensor_lang.ICPEDestinationIP = reader.GetAttribute("ICPEDestinationIP");
                        sensor_lang.ICPEGatewayIP = reader.GetAttribute("ICPEGatewayIP");
                        sensor_lang.ICPEInterface = reader.GetAttribute("ICPEInterface");
                        sensor_lang.ICPESourceIP = reader.GetAttribute("ICPESourceIP");
                        sensor_lang.ICPESubnetIP = reader.GetAttribute("ICPESubnetIP");
                        sensor_lang.ICPEthernet = reader.GetAttribute("ICPEthernet");
                        sensor_lang.ICPRS = reader.GetAttribute("ICPRS");
                        sensor_lang.ICPRSBaudRate = reader.GetAttribute("ICPRSBaudRate");
                        sensor_lang.ICPRSComPort = reader.GetAttribute("ICPRSComPort");
                        sensor_lang.ICPRSInterface = reader.GetAttribute("ICPRSInterface");
                        sensor_lang.ICPRSModesOfDataTransfer = reader.GetAttribute("ICPRSModesOfDataTransfer");
                        sensor_lang.ICPRSMODTBySingle = reader.GetAttribute("ICPRSMODTBySingle");
                        sensor_lang.ICPRSMODTByStream = reader.GetAttribute("ICPRSMODTByStream");
                        sensor_lang.ICPRSNetAddr = reader.GetAttribute("ICPRSNetAddr");
                        sensor_lang.Request = reader.GetAttribute("Request");
                        // When adding a new string, add the field to the struct, one line here and
                        // one assign-and-write pair in CreateXMLSensor, all using the same
                        // attribute name. Otherwise the new field stays null.
                        sensor_lang.InterfacesConfigParameters = reader.GetAttribute("InterfacesConfigParameters");
                        sensor_lang.MeasurementCnt = reader.GetAttribute("MeasurementCnt");
                        sensor_lang.MeasurementRange = reader.GetAttribute("MeasurementRange");
                        sensor_lang.MeasurementValue = reader.GetAttribute("MeasurementValue");
                        sensor_lang.MeasureStream = reader.GetAttribute("MeasureStream");
                        sensor_lang.MeasureStreamStop = reader.GetAttribute("MeasureStreamStop");
                        sensor_lang.MFile = reader.GetAttribute("MFile");
                        sensor_lang.MFileDiscover = reader.GetAttribute("MFileDiscover");
                        sensor_lang.MFileReadAll = reader.GetAttribute("MFileReadAll");
                        sensor_lang.MFileRestoreFromFlash = reader.GetAttribute("MFileRestoreFromFlash");
                        sensor_lang.MFileWriteAll = reader.GetAttribute("MFileWriteAll");
                        sensor_lang.MFileWriteToFlash = reader.GetAttribute("MFileWriteToFlash");
                        sensor_lang.mks = reader.GetAttribute("mks");
                        sensor_lang.mm = reader.GetAttribute("mm");
                        sensor_lang.ms = reader.GetAttribute("ms");
                        sensor_lang.SerialNum = reader.GetAttribute("SerialNum");
                        sensor_lang.SetCapacity = reader.GetAttribute("SetCapacity");
                        sensor_lang.CurrentSensorStatus = reader.GetAttribute("CurrentSensorStatus");
                        sensor_lang.DFormName_ = reader.GetAttribute("DFormName_");
                        sensor_lang.DDiscoverGroup = reader.GetAttribute("DDiscoverGroup");
                        sensor_lang.DComPorts = reader.GetAttribute("DComPorts");
                        sensor_lang.DNetAddr = reader.GetAttribute("DNetAddr");
                        sensor_lang.DBaudRate = reader.GetAttribute("DBaudRate");
                        sensor_lang.DDiscover = reader.GetAttribute("DDiscover");
                        sensor_lang.DClose = reader.GetAttribute("DClose");
                        sensor_lang.DState1 = reader.GetAttribute("DState1");
                        sensor_lang.DState2 = reader.GetAttribute("DState2");
                        sensor_lang.MFFormName = reader.GetAttribute("MFFormName");
                        sensor_lang.MFTXT = reader.GetAttribute("MFTXT");
                        sensor_lang.MFYes = reader.GetAttribute("MFYes");
                        sensor_lang.MFNo = reader.GetAttribute("MFNo");


                        #endregion LannoVel_Parsing_XML_Tags
                    }
                }
            }
        }
        #endregion
        
        #region Create and Load XML for Sensor Forms

        /// <summary>
        /// Writes the default English file and fills the struct with the same values in a single
        /// pass. Each default is assigned to the field and then written from that field, so memory
        /// and file match. XmlWriter.Create replaces any file already at the path, but
        /// loadSensorLang calls this only when the file is missing.
        /// </summary>
        public void CreateXMLSensor(ref LannoVel_lang sensor_lang)
        {
            // Uses the same relative path as loadSensorLang, which depends on the folder having
            // been created first.
            String name = Path.Combine("LangPack", "lang.xml");
            // The using block disposes the writer, which flushes and closes the file before this
            // method returns. loadXmlLang, called right after, then reads a complete document
            // rather than a partly written one.
            using (XmlWriter writer = XmlWriter.Create(name))
            {
                // All strings become attributes of this one root element with no child elements.
                // That matches what loadXmlLang expects: it reads attributes only from the
                // LanguagePack element itself.
                writer.WriteStartElement("LanguagePack");


                #region LannoVel_Creating_XML_Tags
                // Each pair sets one default and writes it under the attribute name that
                // loadXmlLang looks up.
                sensor_lang._off = "Off";
                writer.WriteAttributeString("_off", sensor_lang._off);
                sensor_lang._on = "On";
                writer.WriteAttributeString("_on", sensor_lang._on);
                sensor_lang.BaseDistance = "Base distance";
                writer.WriteAttributeString("BaseDistance", sensor_lang.BaseDistance);
                sensor_lang.bsec = "[b/sec]";
                writer.WriteAttributeString("bsec", sensor_lang.bsec);
                sensor_lang.Capacity = "Capacity";
                writer.WriteAttributeString("Capacity", sensor_lang.Capacity);
                sensor_lang.ConfigurationParameters = "Sensor configuration parameters";
                writer.WriteAttributeString("ConfigurationParameters", sensor_lang.ConfigurationParameters);
                sensor_lang.CPALOM_1 = "Beyond the range";
                writer.WriteAttributeString("CPALOM_1", sensor_lang.CPALOM_1);
                sensor_lang.CPALOM_2 = "Mutual synchronization";
                writer.WriteAttributeString("CPALOM_2", sensor_lang.CPALOM_2);
                sensor_lang.CPALOM_3 = "Zero-set";
                writer.WriteAttributeString("CPALOM_3", sensor_lang.CPALOM_3);
                sensor_lang.CPALOM_4 = "Laser ON/OFF";
                writer.WriteAttributeString("CPALOM_4", sensor_lang.CPALOM_4);
                sensor_lang.CPALOperationMode = "AL Operation mode:";
                writer.WriteAttributeString("CPALOperationMode", sensor_lang.CPALOperationMode);
                sensor_lang.CPMA_1 = "Number of results";
                writer.WriteAttributeString("CPMA_1", sensor_lang.CPMA_1);
                sensor_lang.CPMA_2 = "Time averaging";
                writer.WriteAttributeString("CPMA_2", sensor_lang.CPMA_2);
                sensor_lang.CPMethodAveraging = "Method of results averaging:";
                writer.WriteAttributeString("CPMethodAveraging", sensor_lang.CPMethodAveraging);
                sensor_lang.CPNumOfAveragedValues = "Number of averaged values:";
                writer.WriteAttributeString("CPNumOfAveragedValues", sensor_lang.CPNumOfAveragedValues);
                // An empty default is still written as an attribute. When read back, stateLblST1
                // is "" rather than null.
                sensor_lang.stateLblST1 = "";
                writer.WriteAttributeString("stateLblST1", sensor_lang.stateLblST1);
                sensor_lang.stateLblST2 = "Current sensor: Sensor is not detected";
                writer.WriteAttributeString("stateLblST2", sensor_lang.stateLblST2);
                sensor_lang.CPPointOfZero = "Point of zero:";
                writer.WriteAttributeString("CPPointOfZero", sensor_lang.CPPointOfZero);
                sensor_lang.CPPOZCurrentPoint = "Current point as zero";
                writer.WriteAttributeString("CPPOZCurrentPoint", sensor_lang.CPPOZCurrentPoint);
                sensor_lang.CPPOZDefaultPoint = "Default zero value";
                writer.WriteAttributeString("CPPOZDefaultPoint", sensor_lang.CPPOZDefaultPoint);
                sensor_lang.CPSamplingMode = "Sampling mode:";
                writer.WriteAttributeString("CPSamplingMode", sensor_lang.CPSamplingMode);
                sensor_lang.CPSMTime = "Time";
                writer.WriteAttributeString("CPSMTime", sensor_lang.CPSMTime);
                sensor_lang.CPSMTrigger = "Trigger";
                writer.WriteAttributeString("CPSMTrigger", sensor_lang.CPSMTrigger);
                sensor_lang.CPTimeLimitForIntegration = "Time limit for integration:";
                writer.WriteAttributeString("CPTimeLimitForIntegration", sensor_lang.CPTimeLimitForIntegration);
                sensor_lang.CPTimeLock = "Time lock of the result:";
                writer.WriteAttributeString("CPTimeLock", sensor_lang.CPTimeLock);
                sensor_lang.CurrentMeasure = "Current measure: ";
                writer.WriteAttributeString("CurrentMeasure", sensor_lang.CurrentMeasure);
                sensor_lang.CurrentSensorStatusString = "Current sensor: ";
                writer.WriteAttributeString("CurrentSensorStatusString", sensor_lang.CurrentSensorStatusString);
                sensor_lang.Cycle = "Cycle";
                writer.WriteAttributeString("Cycle", sensor_lang.Cycle);
                sensor_lang.DeviceDisconnect = "Disconnect";
                writer.WriteAttributeString("DeviceDisconnect", sensor_lang.DeviceDisconnect);
                sensor_lang.DeviceIdentification = "Device identification";
                writer.WriteAttributeString("DeviceIdentification", sensor_lang.DeviceIdentification);
                sensor_lang.DevType = "Device type:";
                writer.WriteAttributeString("DevType", sensor_lang.DevType);
                sensor_lang.FirmwareRelease = "Firmware release:";
                writer.WriteAttributeString("FirmwareRelease", sensor_lang.FirmwareRelease);
                sensor_lang.formName = "RF60x-sp";
                writer.WriteAttributeString("formName", sensor_lang.formName);
                sensor_lang.ICPAFull = "Full";
                writer.WriteAttributeString("ICPAFull", sensor_lang.ICPAFull);
                sensor_lang.ICPAnalog = "Analog";
                writer.WriteAttributeString("ICPAnalog", sensor_lang.ICPAnalog);
                sensor_lang.ICPAOutput = "Output on/off";
                writer.WriteAttributeString("ICPAOutput", sensor_lang.ICPAOutput);
                sensor_lang.ICPAWindow = "Window";
                writer.WriteAttributeString("ICPAWindow", sensor_lang.ICPAWindow);
                sensor_lang.ICPAWindowBegin = "Window beginning [%]:";
                writer.WriteAttributeString("ICPAWindowBegin", sensor_lang.ICPAWindowBegin);
                sensor_lang.ICPAWindowControl = "Window control:";
                writer.WriteAttributeString("ICPAWindowControl", sensor_lang.ICPAWindowControl);
                sensor_lang.ICPAWindowEnd = "Window end [%]:";
                writer.WriteAttributeString("ICPAWindowEnd", sensor_lang.ICPAWindowEnd);
                sensor_lang.ICPCAN = "CAN";
                writer.WriteAttributeString("ICPCAN", sensor_lang.ICPCAN);
                sensor_lang.ICPCANBaudRate = "Baud rate:";
                writer.WriteAttributeString("ICPCANBaudRate", sensor_lang.ICPCANBaudRate);
                sensor_lang.ICPCANExtendedId = "Extended identifier:";
                writer.WriteAttributeString("ICPCANExtendedId", sensor_lang.ICPCANExtendedId);
                sensor_lang.ICPCANInterface = "Interface on/off:";
                writer.WriteAttributeString("ICPCANInterface", sensor_lang.ICPCANInterface);
                sensor_lang.ICPCANInterfaceId = "Interface identifier:";
                writer.WriteAttributeString("ICPCANInterfaceId", sensor_lang.ICPCANInterfaceId);
                sensor_lang.ICPCANRemoteInterface = "Remote interface on/off:";
                writer.WriteAttributeString("ICPCANRemoteInterface", sensor_lang.ICPCANRemoteInterface);
                sensor_lang.ICPCANStandardId = "Standard identifier:";
                writer.WriteAttributeString("ICPCANStandardId", sensor_lang.ICPCANStandardId);
                sensor_lang.ICPEDestinationIP = "Destination IP address:";
                writer.WriteAttributeString("ICPEDestinationIP", sensor_lang.ICPEDestinationIP);
                sensor_lang.ICPEGatewayIP = "Gateway IP address:";
                writer.WriteAttributeString("ICPEGatewayIP", sensor_lang.ICPEGatewayIP);
                sensor_lang.ICPEInterface = "Interface on/off:";
                writer.WriteAttributeString("ICPEInterface", sensor_lang.ICPEInterface);
                sensor_lang.ICPESourceIP = "Source IP address:";
                writer.WriteAttributeString("ICPESourceIP", sensor_lang.ICPESourceIP);
                sensor_lang.ICPESubnetIP = "Subnet mask:";
                writer.WriteAttributeString("ICPESubnetIP", sensor_lang.ICPESubnetIP);
                sensor_lang.ICPEthernet = "Ethernet";
                writer.WriteAttributeString("ICPEthernet", sensor_lang.ICPEthernet);
                sensor_lang.ICPRS = "RS232 / RS485";
                writer.WriteAttributeString("ICPRS", sensor_lang.ICPRS);
                sensor_lang.ICPRSBaudRate = "Baud rate:";
                writer.WriteAttributeString("ICPRSBaudRate", sensor_lang.ICPRSBaudRate);
                sensor_lang.ICPRSComPort = "COM port:";
                writer.WriteAttributeString("ICPRSComPort", sensor_lang.ICPRSComPort);
                sensor_lang.ICPRSInterface = "Interface";
                writer.WriteAttributeString("ICPRSInterface", sensor_lang.ICPRSInterface);
                sensor_lang.ICPRSModesOfDataTransfer = "Modes of data transfer:";
                writer.WriteAttributeString("ICPRSModesOfDataTransfer", sensor_lang.ICPRSModesOfDataTransfer);
                sensor_lang.ICPRSMODTBySingle = "Request";
                writer.WriteAttributeString("ICPRSMODTBySingle", sensor_lang.ICPRSMODTBySingle);
                sensor_lang.ICPRSMODTByStream = "Stream";
                writer.WriteAttributeString("ICPRSMODTByStream", sensor_lang.ICPRSMODTByStream);
                // The bracketed range is part of the label text only.
                sensor_lang.ICPRSNetAddr = "RS485 Network adress, [1..127]:";
                writer.WriteAttributeString("ICPRSNetAddr", sensor_lang.ICPRSNetAddr);
                sensor_lang.Request = "Request";
                writer.WriteAttributeString("Request", sensor_lang.Request);
                sensor_lang.InterfacesConfigParameters = "Interfaces configuration parameters";
                writer.WriteAttributeString("InterfacesConfigParameters", sensor_lang.InterfacesConfigParameters);
                sensor_lang.MeasurementCnt = "Measurement counter";
                writer.WriteAttributeString("MeasurementCnt", sensor_lang.MeasurementCnt);
                sensor_lang.MeasurementRange = "Measurement range:";
                writer.WriteAttributeString("MeasurementRange", sensor_lang.MeasurementRange);
                sensor_lang.MeasurementValue = "Measurement value";
                writer.WriteAttributeString("MeasurementValue", sensor_lang.MeasurementValue);
                sensor_lang.MeasureStream = "Stream";
                writer.WriteAttributeString("MeasureStream", sensor_lang.MeasureStream);
                sensor_lang.MeasureStreamStop = "Stop stream";
                writer.WriteAttributeString("MeasureStreamStop", sensor_lang.MeasureStreamStop);
                sensor_lang.MFile = "File";
                writer.WriteAttributeString("MFile", sensor_lang.MFile);
                sensor_lang.MFileDiscover = "Finding...";
                writer.WriteAttributeString("MFileDiscover", sensor_lang.MFileDiscover);
                sensor_lang.MFileReadAll = "Read parameters";
                writer.WriteAttributeString("MFileReadAll", sensor_lang.MFileReadAll);
                sensor_lang.MFileRestoreFromFlash = "Restore defaults";
                writer.WriteAttributeString("MFileRestoreFromFlash", sensor_lang.MFileRestoreFromFlash);
                sensor_lang.MFileWriteAll = "Write parameters";
                writer.WriteAttributeString("MFileWriteAll", sensor_lang.MFileWriteAll);
                sensor_lang.MFileWriteToFlash = "Write to flash";
                writer.WriteAttributeString("MFileWriteToFlash", sensor_lang.MFileWriteToFlash);
                sensor_lang.mks = "mks";
                writer.WriteAttributeString("mks", sensor_lang.mks);
                sensor_lang.mm = "mm";
                writer.WriteAttributeString("mm", sensor_lang.mm);
                sensor_lang.ms = "ms";
                writer.WriteAttributeString("ms", sensor_lang.ms);
                sensor_lang.SerialNum = "Serial number:";
                writer.WriteAttributeString("SerialNum", sensor_lang.SerialNum);
                sensor_lang.SetCapacity = "Set";
                writer.WriteAttributeString("SetCapacity", sensor_lang.SetCapacity);
                // This has the same default as CurrentSensorStatusString but is written as its own
                // attribute, so the two can diverge in an edited file.
                sensor_lang.CurrentSensorStatus = "Current sensor: ";
                writer.WriteAttributeString("CurrentSensorStatus", sensor_lang.CurrentSensorStatus);
                sensor_lang.DFormName_ = "Finding";
                writer.WriteAttributeString("DFormName_", sensor_lang.DFormName_);
                sensor_lang.DDiscoverGroup = "Retrieval range:";
                writer.WriteAttributeString("DDiscoverGroup", sensor_lang.DDiscoverGroup);
                sensor_lang.DComPorts = "COM ports:";
                writer.WriteAttributeString("DComPorts", sensor_lang.DComPorts);
                sensor_lang.DNetAddr = "RS485 address:";
                writer.WriteAttributeString("DNetAddr", sensor_lang.DNetAddr);
                sensor_lang.DBaudRate = "Baud rate:";
                writer.WriteAttributeString("DBaudRate", sensor_lang.DBaudRate);
                sensor_lang.DDiscover = "Search";
                writer.WriteAttributeString("DDiscover", sensor_lang.DDiscover);
                sensor_lang.DClose = "Close";
                writer.WriteAttributeString("DClose", sensor_lang.DClose);
                // An empty default, like stateLblST1. The attribute is still written so that
                // loading yields "" instead of null.
                sensor_lang.DState1 = "";
                writer.WriteAttributeString("DState1", sensor_lang.DState1);
                sensor_lang.DState2 = "Search results: ";
                writer.WriteAttributeString("DState2", sensor_lang.DState2);
                sensor_lang.MFFormName = "Warning";
                writer.WriteAttributeString("MFFormName", sensor_lang.MFFormName);
                sensor_lang.MFTXT = "Sensor is not detected. Try to search?";
                writer.WriteAttributeString("MFTXT", sensor_lang.MFTXT);
                sensor_lang.MFYes = "Yes";
                writer.WriteAttributeString("MFYes", sensor_lang.MFYes);
                sensor_lang.MFNo = "No";
                writer.WriteAttributeString("MFNo", sensor_lang.MFNo);
                #endregion LannoVel_Creating_XML_Tags



                // Closes the root element. Because no child content was written, it is emitted as
                // a self-closing element holding only the attributes.
                writer.WriteEndElement();

            }
        }
        #endregion
    }
}
