/*
 * Checks that the RF60x form opens with values from the saved application settings, the localized
 * sampling-mode captions, the serial ports the system reports and an empty graph. The settings are
 * written, saved and reloaded before the form is built, so the values it shows come from the
 * stored settings. The helpers reach private controls through reflection, and the message loop is
 * pumped once after the form is shown.
 */
using System.Configuration;
using System.Linq;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Windows.Forms;
using Core.Profiles;
using LannoVel;
using LanguagePack;
using ZedGraph;
using Xunit;

public class SensorForm3Tests
{
    /// <summary>
    /// Reads a private instance field by name; a wrong name makes GetField return null, so the call
    /// fails on GetValue.
    /// </summary>
    internal static T Get<T>(object o, string field)
    {
        return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    }

    internal static ApplicationSettingsBase Settings()
    {
        // Gets the settings singleton of the form's assembly by reflection, naming the Settings
        // type only as a string.
        return (ApplicationSettingsBase)typeof(SensorForm3).Assembly.GetType("LannoVel.Properties.Settings").GetProperty("Default").GetValue(null);
    }

    internal static SensorForm3 Open()
    {
        // Replaces the static profile before the form is built, so points left by an earlier test
        // are not carried over.
        SensorForm3.profile = new Profile();
        SensorForm3 form = new SensorForm3();
        form.Show();
        // Lets queued window messages run before the controls are inspected.
        Application.DoEvents();
        return form;
    }

    [Fact]
    public void P1_OpensWithTitleCaptionsPortsSettingsAndEmptyGridGraph()
    {
        ApplicationSettingsBase s = Settings();
        s["conn_Port"] = "/dev/ttyS7";
        s["conn_BaudRate"] = "19200";
        s["conn_NetAddr"] = "3";
        s["capacity"] = 500u;
        // Save then Reload makes the asserted values come from the stored settings rather than
        // only the in-memory copy.
        s.Save();
        s.Reload();

        using (SensorForm3 form = Open())
        {
            Assert.Equal("RF60x-sp", form.Text);
            Assert.True(File.Exists(Path.Combine("LangPack", "lang.xml")));
            Assert.Equal(new object[] { RFLanguage.Instance.sensor_lang.CPSMTime, RFLanguage.Instance.sensor_lang.CPSMTrigger },
                Get<ComboBox>(form, "samplingMode").Items.Cast<object>().ToArray());
            Assert.Equal(SerialPort.GetPortNames(), Get<ComboBox>(form, "comPort").Items.Cast<string>().ToArray());
            Assert.Equal("/dev/ttyS7", Get<ComboBox>(form, "comPort").Text);
            Assert.Equal("19200", Get<ComboBox>(form, "br2").Text);
            Assert.Equal("3", Get<TextBox>(form, "ca2").Text);
            // The capacity is stored as the unsigned value 500u and is expected to appear as the
            // decimal text "500".
            Assert.Equal("500", Get<TextBox>(form, "capacityText").Text);
            Assert.False(Get<Button>(form, "startMeasureThreadBtn").Enabled);

            GraphPane pane = Get<ZedGraphControl>(form, "zedGraph").GraphPane;
            // The first curve already exists but holds no points before any measurement.
            Assert.Empty(pane.CurveList[0].Points.ToArray());
            Assert.True(pane.XAxis.MajorGrid.IsVisible && pane.YAxis.MajorGrid.IsVisible && pane.YAxis.MinorGrid.IsVisible);
            form.Close();
        }
    }
}
