using System.Threading;
using System.Windows.Forms;
using Scanner;

namespace LannoVel
{
    public partial class SensorForm3 : Form
    {
        private delegate void InvokeDelegate();

        private long time;
        private long time2;
        private double tRes2;

        private void measureCurrentThread(object state)
        {
            this.BeginInvoke(new InvokeDelegate(SensorCollection.Instance.measureCurrent));
        }
    }
}
