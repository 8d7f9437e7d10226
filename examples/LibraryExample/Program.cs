/*
 * Opens a standalone window with a graph on the left and a sensor list and settings panel on the
 * right. The graph shows a profile loaded from the first argument, or from sample.txt beside the
 * executable. Sensor collection events are forwarded to the list. The list's windowView event
 * switches the graph between the loaded profile and the shared SensorForm3 profile.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Core.Profiles;
using CoreGraphs;

namespace LibraryExample
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Profile profile = new Profile();
            profile.Load(args.Length > 0 ? args[0] : Path.Combine(Application.StartupPath, "sample.txt"));

            CC_GraphArea graph = new CC_GraphArea();
            graph.Dock = DockStyle.Fill;
            // A wheel notch reports a Delta of 120, so zoom gets ±10 per notch.
            graph.MouseWheel += (s, e) => graph.zoom(e.Delta / 12);
            graph.setProfile(profile);

            FlowLayoutPanel controls = new FlowLayoutPanel();
            controls.Dock = DockStyle.Fill;
            controls.AutoScroll = true;
            controls.FlowDirection = FlowDirection.TopDown;

            // This is set before the sensor list is created, the same order the sensor demo's Main
            // keeps.
            LannoVel.SensorForm3.profile = new Profile();
            LannoVel.UC.UCSensorList sensorList = new LannoVel.UC.UCSensorList();
            Scanner.SensorCollection.Instance.sensorNew += (s, e) => sensorList.setParameters(s);
            Scanner.SensorCollection.Instance.sensorUpdate += (s, e) => sensorList.setParameters(s);
            Scanner.SensorCollection.Instance.sensorDef += e => sensorList.setParameters(null);
            Scanner.SensorCollection.Instance.sensorMeasure += (d, e) => sensorList.setMeasure(d);
            Scanner.SensorCollection.Instance.discoverReady += e => sensorList.loadSensorsList();
            // A positive v shows the shared profile; zero or negative shows the file's profile.
            sensorList.windowView += (v, e) => graph.setProfile(v > 0 ? LannoVel.SensorForm3.profile : profile);
            controls.Controls.Add(sensorList);
            controls.Controls.Add(new Scanner.UC620.UCSettings620() { AutoSize = false });

            Form form = new Form();
            form.Text = "LannoVel library example";
            form.ClientSize = new System.Drawing.Size(1200, 700);
            SplitContainer split = new SplitContainer();
            split.Dock = DockStyle.Fill;
            split.Panel1.Controls.Add(graph);
            split.Panel2.Controls.Add(controls);
            form.Controls.Add(split);
            split.SplitterDistance = 500;
            // This is deferred to Shown, so it runs after the graph has been docked and laid out.
            form.Shown += (s, e) => graph.setSize(profile.getSizeX(), profile.getSizeY(), profile.getMinX());
            Application.Run(form);
        }
    }
}
