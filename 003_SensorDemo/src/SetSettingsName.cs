/*
 * Writes the current sensor, renamed to the typed name, as XML to SettingSets/<name>.setting, then
 * closes.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using Scanner;

namespace LannoVel
{
    public partial class SetSettingsName : Form
    {
        public SetSettingsName()
        {
            InitializeComponent();
        }

        private void okBtn_Click(object sender, EventArgs e)
        {
            string name = nameBox.Text.Trim();
            // Blank names, or names with characters not allowed in a file name, return with the
            // dialog still open, because the name becomes the file name.
            if (name == "" || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                return;
            SensorCollection.Instance.currentSensor.Name = name;
            XmlSerializer serializer = new XmlSerializer(typeof(Sensor));
            // FileMode.Create overwrites an existing set of that name.
            using (FileStream stream = new FileStream(Path.Combine("SettingSets", name + ".setting"), FileMode.Create))
                serializer.Serialize(stream, SensorCollection.Instance.currentSensor);
            this.Close();
        }
    }
}
