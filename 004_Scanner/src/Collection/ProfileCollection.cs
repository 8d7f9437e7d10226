/*
 * Keeps a named set of profiles, an optional master profile and a list of windows, saves it to XML
 * and loads it back through file dialogs, and fills it from scanning hardware. startScan and
 * startScanMovently run getData or getDataMovently on a lowest-priority thread that talks to the
 * sensor. startScanRFS3 drives a BackgroundWorker whose getScanData streams raw chunks from
 * Scanner.Instance into a temporary file, and scanWork_RunWorkerCompleted turns that file into
 * profiles when the worker ends. The public inscan flag is shared by callers and these loops:
 * continuous modes run until it is cleared. New profiles are announced through NewProfileAdd in
 * every mode except Group.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Threading;
using Core;
using Core.Profiles;
using Core.Structure;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.IO;
using Core.io;
using System.Collections;

namespace Scanner.Collection
{
    public class ProfileCollection
    {
        /// <summary>
        /// Handler type for both events; every invocation in this class passes a new, empty
        /// EventArgs, so handlers get their data only from the profile argument.
        /// </summary>
        public delegate void NewProfile(Profile profile, EventArgs e);

        public Profile currentProfile;
        public List<FAnchor> anchors = new List<FAnchor>();
        public EventArgs e;
        /// <summary>
        /// Set true by each start method; the continuous loops in getData and getDataMovently keep
        /// running while it stays true, so clearing it from another thread is how they are stopped.
        /// Single, Group and Time clear it themselves when they finish, and so does the worker
        /// completion handler.
        /// </summary>
        public bool inscan = false;
        public Profile masterProfile;
        /// <summary>
        /// Mode parameter. In Visualize mode it is a rate: the sleep between reads is 1000 /
        /// loadingParameter ms, e.g. 10 gives 100 ms and 3 gives 333 ms by integer division; zero
        /// would make that division throw. In Time mode it is the run length in seconds.
        /// </summary>
        public uint loadingParameter = 10;
        public string name = "Collection";
        public List<Profile> profiles = new List<Profile>();
        public List<FSize> sizes = new List<FSize>();
        /// <summary>
        /// getData and getDataMovently acquire only when this is exactly "RF620"; any other value
        /// makes them return without doing anything.
        /// </summary>
        public string sourceType = "RF620";
        /// <summary>
        /// Mode chosen by exact string match: getData and getDataMovently know "Visualize",
        /// "Single", "Group" and "Time", while startScanRFS3 sends a device scan command only for
        /// "Single" or "Group".
        /// </summary>
        public string typeLoading = "Visualize";
        public List<FWindow> windows = new List<FWindow>();

        readonly List<byte[]> myList = new List<byte[]>();
        readonly List<UInt32> myListU = new List<UInt32>();

        /// <summary>
        /// Backing delegates for the two events, changed only through the synchronized accessors
        /// below and invoked directly in the scan methods.
        /// </summary>
        NewProfile newProfileAdd, newProfileAdd3;
        /// <summary>
        /// Output path for Group mode, set by startScan and startScanMovently; an empty value makes
        /// Group mode write to test.pal, a relative path resolved against the current directory.
        /// </summary>
        string dFName = "";
        /// <summary>
        /// Device used by getData and getDataMovently, which both return at once when it is null;
        /// Save writes its serialNumber only when it is set.
        /// </summary>
        public RF620 sensor;

        /// <summary>
        /// Runs getScanData for startScanRFS3 off the calling thread; cancellation support is what
        /// lets a second startScanRFS3 call stop a running scan.
        /// </summary>
        readonly BackgroundWorker scanWorker = new BackgroundWorker();
        private Thread th3;
        /// <summary>
        /// Path of the temporary file that getScanData fills and scanWork_RunWorkerCompleted reads
        /// and then deletes; it is null again after completion.
        /// </summary>
        private string tmpFile;

        public ProfileCollection()
        {
            // Handlers are wired before the worker flags are set, and both happen before any
            // startScanRFS3 call can run the worker.
            InitializeBackgoundWorker();
            scanWorker.WorkerReportsProgress = true;
            scanWorker.WorkerSupportsCancellation = true;
        }

        /// <summary>
        /// MethodImplOptions.Synchronized on these accessors locks the instance, so handlers added
        /// or removed from different threads do not overwrite each other's change.
        /// </summary>
        public event NewProfile NewProfileAdd
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { newProfileAdd = (NewProfile)Delegate.Combine(newProfileAdd, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { newProfileAdd = (NewProfile)Delegate.Remove(newProfileAdd, value); }
        }

        /// <summary>
        /// Reads the backing delegate without taking the lock the accessors use, so a handler added
        /// or removed on another thread right after the check is not reflected in the answer.
        /// </summary>
        public bool haveListenerNewProfile()
        {
            if (newProfileAdd == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same synchronized add and remove pattern as NewProfileAdd, kept on its own delegate.
        /// </summary>
        public event NewProfile NewProfileAdd3
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { newProfileAdd3 = (NewProfile)Delegate.Combine(newProfileAdd3, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { newProfileAdd3 = (NewProfile)Delegate.Remove(newProfileAdd3, value); }
        }

        private void InitializeBackgoundWorker()
        {
            scanWorker.DoWork += scanWork_DoWork;
            scanWorker.RunWorkerCompleted += scanWork_RunWorkerCompleted;
            scanWorker.ProgressChanged += scanWork_ProgressChanged;
        }

        /// <summary>
        /// Asks for a .profiles path and writes the collection as XML: a root Collection element
        /// carrying the settings as attributes, then an optional MasterProfile, each Profile, and
        /// each Window. Numbers go through ToString with the current culture, which matches the
        /// culture-sensitive Parse calls in Load on the same machine.
        /// </summary>
        public void Save()
        {
            SaveFileDialog bf = new SaveFileDialog();
            bf.Filter = "Profile collection|*.profiles";
            DialogResult r = bf.ShowDialog();
            // A cancelled dialog or an empty file name writes nothing; the dialog is disposed
            // below on either path.
            if (r == DialogResult.OK && bf.FileName != "")
            {
                using (XmlWriter w = XmlWriter.Create(bf.FileName))
                {
                    w.WriteStartElement("Collection");
                    w.WriteAttributeString("name", name);
                    w.WriteAttributeString("sourceType", sourceType);
                    w.WriteAttributeString("typeLoading", typeLoading);
                    w.WriteAttributeString("loadingParameter", loadingParameter.ToString());
                    // The serial attribute is written only when a sensor is attached, so files
                    // saved without one lack it.
                    if (sensor != null)
                    {
                        w.WriteAttributeString("sensor", sensor.serialNumber.ToString());
                    }
                    if (masterProfile != null)
                    {
                        w.WriteStartElement("MasterProfile");
                        w.WriteAttributeString("name", masterProfile.name);
                        w.WriteAttributeString("interpolationType", masterProfile.interpolationType);
                        w.WriteAttributeString("profileType", masterProfile.profileType);
                        w.WriteAttributeString("error", masterProfile.error);
                        // Each point becomes a Point element with X and Y children holding the
                        // coordinate in a value attribute, the same nesting Load walks when it
                        // rebuilds points.
                        foreach (Point2D p in masterProfile.points)
                        {
                            w.WriteStartElement("Point");
                            w.WriteStartElement("X");
                            w.WriteAttributeString("value", p.X.ToString());
                            w.WriteEndElement();
                            w.WriteStartElement("Y");
                            w.WriteAttributeString("value", p.Y.ToString());
                            w.WriteEndElement();
                            w.WriteEndElement();
                        }
                        w.WriteEndElement();
                    }
                    foreach (Profile p in profiles)
                    {
                        w.WriteStartElement("Profile");
                        w.WriteAttributeString("name", p.name);
                        w.WriteAttributeString("interpolationType", p.interpolationType);
                        w.WriteAttributeString("profileType", p.profileType);
                        w.WriteAttributeString("error", p.error);
                        foreach (Point2D t in p.points)
                        {
                            w.WriteStartElement("Point");
                            w.WriteStartElement("X");
                            w.WriteAttributeString("value", t.X.ToString());
                            w.WriteEndElement();
                            w.WriteStartElement("Y");
                            w.WriteAttributeString("value", t.Y.ToString());
                            w.WriteEndElement();
                            w.WriteEndElement();
                        }
                        w.WriteEndElement();
                    }
                    // Window attributes store the function code, the size (sw, sh) and the
                    // position (px, py); Load reads the same attribute names back.
                    foreach (FWindow wind in windows)
                    {
                        w.WriteStartElement("Window");
                        w.WriteAttributeString("name", wind.name);
                        w.WriteAttributeString("fcode", wind.functionCode.ToString());
                        w.WriteAttributeString("sw", wind.size.Width.ToString());
                        w.WriteAttributeString("sh", wind.size.Height.ToString());
                        w.WriteAttributeString("px", wind.position.X.ToString());
                        w.WriteAttributeString("py", wind.position.Y.ToString());
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                }
            }
            bf.Dispose();
        }

        /// <summary>
        /// Reads a .profiles file in one forward pass with XmlTextReader, acting only on element
        /// starts. A Profile or MasterProfile element becomes the current target and clears the
        /// other, so any Point, X and Y elements that follow attach to whichever was opened last. A
        /// missing numeric attribute or a malformed number makes Parse throw out of Load, leaving
        /// the collection partly rebuilt.
        /// </summary>
        public void Load()
        {
            OpenFileDialog bf = new OpenFileDialog();
            bf.Filter = "Profile collection|*.profiles";
            DialogResult r = bf.ShowDialog();
            if (r == DialogResult.OK)
            {
                using (XmlTextReader xmlIn = new XmlTextReader(bf.FileName))
                {
                    // Existing contents are cleared only after the file has been opened, so a
                    // cancelled dialog leaves the collection untouched.
                    profiles.Clear();
                    windows.Clear();
                    this.masterProfile = null;
                    // These locals track the element being filled and hide the fields of the same
                    // names; only this.masterProfile is written back as the result.
                    Profile currentProfile = null;
                    Profile masterProfile = null;
                    Point2D currentPoint = null;
                    while (xmlIn.Read())
                    {
                        switch (xmlIn.NodeType)
                        {
                            case XmlNodeType.Element:
                                // Collection attributes overwrite the settings; a missing name,
                                // sourceType or typeLoading becomes null, while a missing
                                // loadingParameter makes UInt32.Parse throw.
                                if (xmlIn.Name == "Collection")
                                {
                                    name = xmlIn.GetAttribute("name");
                                    sourceType = xmlIn.GetAttribute("sourceType");
                                    typeLoading = xmlIn.GetAttribute("typeLoading");
                                    loadingParameter = UInt32.Parse(xmlIn.GetAttribute("loadingParameter"));
                                }
                                // Clearing the master target here means later points go only to
                                // this profile, which is already in profiles before any of its
                                // points are read.
                                if (xmlIn.Name == "Profile")
                                {
                                    masterProfile = null;
                                    currentProfile = new Profile();
                                    currentProfile.name = xmlIn.GetAttribute("name");
                                    currentProfile.interpolationType = xmlIn.GetAttribute("interpolationType");
                                    currentProfile.profileType = xmlIn.GetAttribute("profileType");
                                    currentProfile.error = xmlIn.GetAttribute("error");
                                    profiles.Add(currentProfile);
                                }
                                if (xmlIn.Name == "Window")
                                {
                                    FWindow wind = new FWindow();
                                    wind.name = xmlIn.GetAttribute("name");
                                    wind.functionCode = Int32.Parse(xmlIn.GetAttribute("fcode"));
                                    wind.size.Width = Single.Parse(xmlIn.GetAttribute("sw"));
                                    wind.size.Height = Single.Parse(xmlIn.GetAttribute("sh"));
                                    wind.position.X = Single.Parse(xmlIn.GetAttribute("px"));
                                    wind.position.Y = Single.Parse(xmlIn.GetAttribute("py"));
                                    windows.Add(wind);
                                }
                                // Clearing currentProfile here keeps points after a MasterProfile
                                // element from also being added to the previous Profile.
                                if (xmlIn.Name == "MasterProfile")
                                {
                                    currentProfile = null;
                                    masterProfile = new Profile();
                                    masterProfile.name = xmlIn.GetAttribute("name");
                                    masterProfile.interpolationType = xmlIn.GetAttribute("interpolationType");
                                    masterProfile.profileType = xmlIn.GetAttribute("profileType");
                                    masterProfile.error = xmlIn.GetAttribute("error");
                                    this.masterProfile = masterProfile;
                                }
                                // Since Profile and MasterProfile each null the other target, at
                                // most one branch here runs: a new point at (0, 0, 0) is appended
                                // to the open target and becomes currentPoint for the X and Y
                                // elements that follow. A Point before any Profile or
                                // MasterProfile adds nothing.
                                if (xmlIn.Name == "Point")
                                {
                                    if (currentProfile != null)
                                    {
                                        currentPoint = new Point2D(0, 0, 0);
                                        currentProfile.points.Add(currentPoint);
                                    }
                                    if (masterProfile != null)
                                    {
                                        currentPoint = new Point2D(0, 0, 0);
                                        masterProfile.points.Add(currentPoint);
                                    }
                                }
                                // X and Y overwrite the coordinates of the most recently added
                                // point; they are ignored until a target and a point exist.
                                if (xmlIn.Name == "X")
                                {
                                    if ((currentProfile != null) && (currentPoint != null))
                                    {
                                        currentPoint.X = Single.Parse(xmlIn.GetAttribute("value"));
                                    }
                                    if ((masterProfile != null) && (currentPoint != null))
                                        currentPoint.X = Single.Parse(xmlIn.GetAttribute("value"));
                                }
                                if (xmlIn.Name == "Y")
                                {
                                    if ((currentProfile != null) && (currentPoint != null))
                                    {
                                        currentPoint.Y = Single.Parse(xmlIn.GetAttribute("value"));
                                    }
                                    if ((masterProfile != null) && (currentPoint != null))
                                        currentPoint.Y = Single.Parse(xmlIn.GetAttribute("value"));
                                }
                                break;
                            // Attributes are read through GetAttribute on the element itself, so
                            // attribute, text and end-tag nodes need no handling.
                            case XmlNodeType.Attribute:
                                break;
                            case XmlNodeType.Text:
                                break;
                            case XmlNodeType.EndElement:
                                break;
                        }
                    }
                }
            }
            bf.Dispose();
        }

        /// <summary>
        /// Runs on the worker thread; the mesh returned by getScanData becomes e.Result. Only
        /// TargetInvocationException is caught here, so any other exception reaches
        /// scanWork_RunWorkerCompleted as e.Error.
        /// </summary>
        private void scanWork_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                BackgroundWorker worker = sender as BackgroundWorker;
                e.Result = getScanData(worker, e);
            }
            catch (TargetInvocationException ex)
            {
                MessageBox.Show(ex.Data.ToString());
            }
        }

        /// <summary>
        /// Polls the scanner in a loop: each pass reads a chunk into the buffer, appends it to the
        /// temporary file, sleeps 1 ms and then reads the device status. Cancellation of the worker
        /// and a Cancelled or MasterError status return early with e.Cancel set. The mesh returned
        /// is not filled here; scan data reach the completion handler only through tmpFile.
        /// </summary>
        private Mesh3D getScanData(BackgroundWorker worker, DoWorkEventArgs e)
        {
            myList.Clear();
            myListU.Clear();
            Mesh3D cloud = new Mesh3D();
            uint k12 = 0;
            uint currentReceivedData = 0;
            try
            {
                // Every scan gets a new temporary path from ioDSF.Instance.createTmpFile,
                // replacing whatever path was left from before.
                if (tmpFile != null)
                {
                    lock (tmpFile)
                    {
                        tmpFile = ioDSF.Instance.createTmpFile();
                    }
                }
                else
                {
                    tmpFile = ioDSF.Instance.createTmpFile();
                }
                // Chunk size for each read; filled reports how many bytes of the buffer the read
                // produced.
                uint length = 32000;
                var buffer = new byte[length];

                uint filled;

                uint total = 0;
                var flag = false;

                while (!flag)
                {
                    // Checked at the start of each pass, so a CancelAsync call is honoured within
                    // one read-and-sleep cycle.
                    if (scanWorker.CancellationPending)
                    {
                        e.Cancel = true;
                        e.Result = null;
                        return cloud;
                    }

                    if (k12 > 1000)
                    {
                        flag = true;
                    }

                    // A failed read sets flag, and only successful reads are counted and appended;
                    // filled is passed along with the buffer as the byte count.
                    bool read = Scanner.Instance.readScanData(buffer, length, out filled);
                    if (!read)
                    {
                        flag = true;
                    }
                    if (read)
                    {
                        currentReceivedData += filled;
                    }

                    if (read && tmpFile != null)
                    {
                        lock (tmpFile)
                        {
                            ioDSF.Instance.appendDataToFile(tmpFile, filled, buffer);
                            total += filled;
                        }
                    }

                    Thread.Sleep(1);

                    // The status read after each chunk has the last word on flag: Waiting sets it
                    // false again even after a failed read, so the loop keeps polling; Measurement
                    // ends the loop; any status not listed leaves flag as the read set it.
                    byte status = Scanner.Instance.getStatus();
                    switch (status)
                    {
                        case (byte)Status.Waiting:
                            flag = false;
                            break;
                        case (byte)Status.Measurement:
                            flag = true;
                            break;
                        // Cancelled and MasterError both end the work as cancelled, so the
                        // completion handler takes its e.Cancelled branch for them as well.
                        case (byte)Status.Cancelled:
                            flag = true;
                            e.Cancel = true;
                            e.Result = null;
                            return cloud;
                        case (byte)Status.MasterError:
                            flag = true;
                            e.Cancel = true;
                            e.Result = null;
                            return cloud;
                    }
                }
            }
            catch (TargetInvocationException ex)
            {
                MessageBox.Show(ex.Data.ToString());
            }
            return cloud;
        }

        /// <summary>
        /// Runs when the worker ends, on the thread that started it when that thread has a
        /// synchronization context. After an error it only shows the message; after a cancel or a
        /// normal finish it loads the temporary file into a structured cloud, turns each row into a
        /// profile and announces the last one. The temporary file is deleted and inscan cleared at
        /// the end in every case.
        /// </summary>
        private void scanWork_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (e.Error != null)
                {
                    MessageBox.Show(e.Error.Message);
                }
                if (e.Error != null)
                {
                    MessageBox.Show(e.Error.Message);
                }
                else if (e.Cancelled)
                {
                    lock (tmpFile)
                    {
                        if (tmpFile != null)
                        {
                            // shrink and then createXY, with the X and Y step settings, run on the
                            // cloud before its rows in cloud.r are read.
                            var cloud = ioDSF.Instance.loadFromDSF(tmpFile, Scanner.Instance.settings.fSensorRange);
                            cloud.shrink();
                            cloud.createXY(Scanner.Instance.settings.dxStep, Scanner.Instance.settings.dyStep);

                            Profile profile = null;
                            foreach (ArrayList alist in cloud.r)
                            {
                                profile = new Profile();
                                profile.name = "RFS3 Profile - " + DateTime.Now;
                                foreach (Vertex3D item in alist)
                                {
                                    // Inserting at index 0 reverses each row, and each point takes
                                    // the vertex X and Z as its X and Y: a row of vertices A, B, C
                                    // gives the point order C, B, A.
                                    profile.points.Insert(0, new Point2D(item.X, item.Z, 0));
                                }
                                lock (profiles)
                                {
                                    profiles.Add(profile);
                                }
                            }
                        }
                    }
                    // Raised once, after all rows are added, with the last entry in profiles; the
                    // Count check keeps the index valid when the list is empty.
                    if (newProfileAdd != null && profiles.Count > 0)
                    {
                        newProfileAdd(profiles[profiles.Count - 1], new EventArgs());
                    }
                }
                else
                {
                    // The normal-finish branch builds profiles the same way as the cancelled
                    // branch but without the lock on tmpFile.
                    StructuredCloud3D cloud = ioDSF.Instance.loadFromDSF(tmpFile, Scanner.Instance.settings.fSensorRange);
                    cloud.shrink();
                    cloud.createXY(Scanner.Instance.settings.dxStep, Scanner.Instance.settings.dyStep);

                    Profile profile = null;
                    foreach (ArrayList alist in cloud.r)
                    {
                        profile = new Profile();
                        profile.name = "RFS3 Profile - " + DateTime.Now;
                        foreach (Vertex3D item in alist)
                        {
                            profile.points.Insert(0, new Point2D(item.X, item.Z, 0));
                        }
                        lock (profiles)
                        {
                            profiles.Add(profile);
                        }
                    }

                    if (newProfileAdd != null && profiles.Count > 0)
                    {
                        newProfileAdd(profiles[profiles.Count - 1], new EventArgs());
                    }
                }
                inscan = false;
            }
            catch (TargetInvocationException ex)
            {
                MessageBox.Show(ex.Data.ToString());
            }

            // Runs whatever branch was taken above. A failed delete is ignored and the path is
            // cleared in both cases, so tmpFile is null after every completed scan.
            if (tmpFile != null)
            {
                try
                {
                    File.Delete(tmpFile);
                    tmpFile = null;
                }
                catch (Exception)
                {
                    tmpFile = null;
                }
            }

            inscan = false;
        }

        private void scanWork_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Appends a profile built elsewhere and announces it; a null argument is ignored and no
        /// event is raised.
        /// </summary>
        public void AddProfile(Profile p)
        {
            if (p == null)
            {
                return;
            }
            profiles.Add(p);
            if (newProfileAdd != null)
            {
                newProfileAdd(profiles[profiles.Count - 1], new EventArgs());
            }
        }

        /// <summary>
        /// Starts getData on a new lowest-priority thread and returns at once. The thread object is
        /// not kept, so the only way to stop a continuous mode is to clear inscan.
        /// </summary>
        public void startScan(string dFName_)
        {
            dFName = dFName_;
            inscan = true;
            Thread th = new Thread(getData);
            th.Priority = ThreadPriority.Lowest;
            th.Start();
        }

        /// <summary>
        /// Same as startScan but runs getDataMovently.
        /// </summary>
        public void startScanMovently(string dFName_)
        {
            dFName = dFName_;
            inscan = true;
            Thread th = new Thread(getDataMovently);
            th.Priority = ThreadPriority.Lowest;
            th.Start();
        }

        /// <summary>
        /// Works as a toggle. If the worker is already running, it requests cancellation, waits 100
        /// ms, tells the scanner to stop and clears inscan. Otherwise it starts the worker first,
        /// pauses 10 ms, updates the divider count and only then sends the scan command, so polling
        /// is already under way when the device begins.
        /// </summary>
        public void startScanRFS3()
        {
            if (scanWorker.IsBusy)
            {
                scanWorker.CancelAsync();
                Thread.Sleep(100);
                Scanner.Instance.stopScan();
                inscan = false;
                return;
            }
            inscan = true;

            scanWorker.RunWorkerAsync();
            Thread.Sleep(10);
            ScannerUC.UCSettingsRFS3.deviderCount();
            // Single passes dyStep where Group passes yDistance as the second argument; every
            // other argument is the same. For any other typeLoading the worker still runs but no
            // scan command is sent.
            if (typeLoading == "Single")
            {
                if (Scanner.Instance.startScan(
                     Scanner.Instance.settings.xDistance,
                     Scanner.Instance.settings.dyStep,
                     Scanner.Instance.settings.dxStep,
                     Scanner.Instance.settings.dyStep,
                     Scanner.Instance.settings.XSpeed,
                     Scanner.Instance.settings.YSpeed,
                     (ushort)Scanner.Instance.settings.Divider))
                {
                    return;
                }
            }
            else if (typeLoading == "Group")
            {
                Scanner.Instance.startScan(
                    Scanner.Instance.settings.xDistance,
                     Scanner.Instance.settings.yDistance,
                     Scanner.Instance.settings.dxStep,
                     Scanner.Instance.settings.dyStep,
                     Scanner.Instance.settings.XSpeed,
                     Scanner.Instance.settings.YSpeed,
                     (ushort)Scanner.Instance.settings.Divider);
            }
        }

        /// <summary>
        /// Same mode dispatch as getData, run by startScanMovently. It differs in Group mode, which
        /// resets the sensor links to a plain Connect, moves the Y axis before each reading and
        /// stores an average of eleven readings per step.
        /// </summary>
        public void getDataMovently()
        {
            if (sensor == null)
            {
                return;
            }
            if (sourceType == "RF620")
            {
                // Every mode below expects the sensor to be connected first.
                if (!sensor.connected)
                {
                    sensor.Connect();
                }
                // Streams profiles to NewProfileAdd without storing them, pausing between reads as
                // set by loadingParameter. When sensor.socket is 0 the UDP link is dropped and a
                // Connect made for the run, and the links are swapped back once inscan is cleared.
                // A null profile returns at once, skipping that swap back and leaving inscan true.
                if (typeLoading == "Visualize")
                {
                    bool switchedToTcp = false;
                    if (sensor.socket == 0)
                    {
                        switchedToTcp = true;
                        sensor.DisconnectUDP();
                        sensor.Connect();
                    }
                    while (inscan)
                    {
                        Profile p = sensor.GetProfile();
                        if (p == null)
                        {
                            return;
                        }
                        if (newProfileAdd != null)
                        {
                            newProfileAdd(p, new EventArgs());
                        }
                        Thread.Sleep((int)(1000 / loadingParameter));
                    }
                    if (switchedToTcp)
                    {
                        sensor.Disconnect();
                        sensor.ConnectUDP();
                    }
                }
                else if (typeLoading == "Single")
                {
                    Profile p = sensor.GetProfile();
                    if (p == null)
                    {
                        return;
                    }
                    p.name = DateTime.Now.ToString();
                    profiles.Add(p);
                    if (newProfileAdd != null)
                    {
                        newProfileAdd(profiles[profiles.Count - 1], new EventArgs());
                    }
                    inscan = false;
                }
                else if (typeLoading == "Group")
                {
                    // flag records sensor.connected before the links are reset, and only when it
                    // was true is the sensor disconnected at the end. k counts stored profiles.
                    int k = 0;
                    bool flag = false;
                    if (sensor.socket_UDP == 0)
                    {
                        flag = sensor.connected;
                        sensor.DisconnectUDP();
                        sensor.Disconnect();
                        sensor.Connect();
                    }
                    // Falls back to test.pal when no path was given. The empty using block creates
                    // or truncates the file, so the appends after the loop start from an empty
                    // file.
                    string sFileName = "";
                    sFileName = dFName;
                    if (sFileName == "")
                    {
                        sFileName = "test.pal";
                    }
                    using (var outFile = new BinaryWriter(File.Open(sFileName, FileMode.Create)))
                    {
                        
                    }
                    // Only this run's profiles are left in the collection; they are written to the
                    // file after the loop ends.
                    profiles.Clear();
                    while (inscan)
                    {
                            List<Profile> arr = new List<Profile>();
                            // Eleven readings are taken only when the Y move reports success. Null
                            // readings are then dropped and the rest passed to LoadAverage, and a
                            // result with no points, such as after a failed move, is not stored.
                            if (Scanner.Instance.moveAxisY(false, 0.1f, false, 1f))
                            {
                                arr.Add(sensor.GetProfile());
                                arr.Add(sensor.GetProfile());
                                arr.Add(sensor.GetProfile());
                                arr.Add(sensor.GetProfile());
                                arr.Add(sensor.GetProfile());
                                arr.Add(sensor.GetProfile());
                                arr.Add(sensor.GetProfile());
                                arr.Add(sensor.GetProfile());
                                arr.Add(sensor.GetProfile());
                                arr.Add(sensor.GetProfile());
                                arr.Add(sensor.GetProfile());
                            }
                            arr.RemoveAll(x => x == null);
                            Profile p = new Profile();
                            p.LoadAverage(arr);
                            if (p.points.Count > 0)
                            {
                                p.name = DateTime.Now.ToString();
                                profiles.Add(p);
                                k++;
                            }
                            else
                            {
                                Thread.Sleep(0);
                            }
                    }

                    // Each stored profile is appended as its points in order, X then Y, in
                    // BinaryWriter's binary form with no header or point count, so profile
                    // boundaries are not recorded: profiles of 3 and 2 points give 5 X,Y pairs, 10
                    // values in a row.
                    for (int i = 0; i < profiles.Count; i++)
                    {
                        using (var outFile = new BinaryWriter(File.Open(sFileName, FileMode.Append)))
                        {
                            for (int ii = 0; ii < profiles[i].points.Count; ii++)
                            {
                                outFile.Write(profiles[i].points[ii].X);
                                outFile.Write(profiles[i].points[ii].Y);
                            }
                        }
                    }
                    if (flag)
                    {
                        sensor.Disconnect();
                    }
                    inscan = false;
                }
                else if (typeLoading == "Time")
                {
                    DateTime dt = DateTime.Now;
                    // The start is kept as a UTC file time and turned back into a UTC DateTime, so
                    // the end time and DateTime.Now are both compared as UTC file times.
                    long startFiletime = dt.ToFileTimeUtc();
                    while (inscan)
                    {
                        Profile p = sensor.GetProfile();
                        DateTime dt1 = DateTime.FromFileTimeUtc(startFiletime);
                        if (p == null)
                        {
                            return;
                        }
                        p.name = DateTime.Now.ToString();
                        profiles.Add(p);
                        if (newProfileAdd != null)
                        {
                            newProfileAdd(profiles[profiles.Count - 1], new EventArgs());
                        }
                        DateTime dt2 = dt1.AddSeconds(loadingParameter);
                        long timeEnd = dt2.ToFileTimeUtc();
                        if (timeEnd < DateTime.Now.ToFileTimeUtc())
                        {
                            inscan = false;
                        }
                    }
                    inscan = false;
                }
            }
        }

        /// <summary>
        /// Acquisition loop run by startScan on its own thread. Visualize, Single and Time work as
        /// in getDataMovently; Group mode collects profiles from the sensor's UDP link through
        /// GetProfileUDP without moving any axis.
        /// </summary>
        public void getData()
        {
            if (sensor == null)
            {
                return;
            }
            if (sourceType == "RF620")
            {
                if (!sensor.connected)
                {
                    sensor.Connect();
                }
                if (typeLoading == "Visualize")
                {
                    bool switchedToTcp = false;
                    if(sensor.socket == 0)
                    {
                        switchedToTcp = true;
                        sensor.DisconnectUDP();
                        sensor.Connect();
                    }
                    while (inscan)
                    {
                        Profile p = sensor.GetProfile();
                        if (p == null)
                        {
                            return;
                        }
                        if (newProfileAdd != null)
                        {
                            newProfileAdd(p, new EventArgs());
                        }
                        Thread.Sleep((int)(1000 / loadingParameter));
                    }
                    if (switchedToTcp)
                    {
                        sensor.Disconnect();
                        sensor.ConnectUDP();
                    }
                }
                else if (typeLoading == "Single")
                {
                    Profile p = sensor.GetProfile();
                    if (p == null)
                    {
                        return;
                    }
                    p.name = DateTime.Now.ToString();
                    profiles.Add(p);
                    if (newProfileAdd != null)
                    {
                        newProfileAdd(profiles[profiles.Count - 1], new EventArgs());
                    }
                    inscan = false;
                }
                else if (typeLoading == "Group")
                {
                    int k = 0;
                    bool switchedToUdp=false,wasConnected=false;
                    
                    // When socket_UDP is 0 the plain connection is closed and UDP opened for the
                    // run; wasConnected is read before that disconnect so the plain connection can
                    // be restored afterwards only if it existed.
                    if (sensor.socket_UDP == 0)
                    {
                        switchedToUdp = true;
                        wasConnected = sensor.connected;
                        sensor.Disconnect();
                        sensor.ConnectUDP();
                    }

                    string sFileName = "";
                    sFileName = dFName;
                    if (sFileName == "")
                    {
                        sFileName = "test.pal";
                    }
                    // As in getDataMovently, this creates or truncates the output file before any
                    // profile is appended.
                    using (var outFile = new BinaryWriter(File.Open(sFileName, FileMode.Create)))
                    {
                        
                    }
                    profiles.Clear();
                    while (inscan)
                    {
                            // GetProfileUDP is also given the output path. Each non-null profile
                            // is stored with a time-based name; a null reading yields the thread
                            // with Sleep(0) and the loop keeps polling until inscan is cleared.
                            Profile p = sensor.GetProfileUDP(sFileName);
                            if (p != null)
                            {
                                p.name = DateTime.Now.ToString();
                                profiles.Add(p);
                                k++;
                            }
                            else
                            {
                                Thread.Sleep(0);
                            }
                    }

                    // Same layout as the movently Group output: X then Y for every point of every
                    // profile, with no separators, one append per profile.
                    for (int i = 0; i < profiles.Count; i++)
                    {
                        using (var outFile = new BinaryWriter(File.Open(sFileName, FileMode.Append)))
                        {
                            for (int ii = 0; ii < profiles[i].points.Count; ii++)
                            {
                                outFile.Write(profiles[i].points[ii].X);
                                outFile.Write(profiles[i].points[ii].Y);
                            }
                        }
                    }
                    // Undoes the switch made above: UDP is closed and the plain connection
                    // restored only when it had been open before.
                    if (switchedToUdp)
                    {
                        sensor.DisconnectUDP();
                        if (wasConnected)
                        {
                            sensor.Connect();
                        }
                    }
                    
                    inscan = false;

                }
                else if (typeLoading == "Time")
                {
                    DateTime dt = DateTime.Now;
                    long startFiletime = dt.ToFileTimeUtc();
                    while (inscan)
                    {
                        Profile p = sensor.GetProfile();
                        DateTime dt1 = DateTime.FromFileTimeUtc(startFiletime);
                        if (p == null)
                        {
                            return;
                        }
                        p.name = DateTime.Now.ToString();
                        profiles.Add(p);
                        if (newProfileAdd != null)
                        {
                            newProfileAdd(profiles[profiles.Count - 1], new EventArgs());
                        }
                        DateTime dt2 = dt1.AddSeconds(loadingParameter);
                        long timeEnd = dt2.ToFileTimeUtc();
                        if (timeEnd < DateTime.Now.ToFileTimeUtc())
                        {
                            inscan = false;
                        }
                    }
                    inscan = false;
                }
            }
        }
    }
}
