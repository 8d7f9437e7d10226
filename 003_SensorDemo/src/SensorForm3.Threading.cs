/*
 * Queues SensorCollection.Instance.measureCurrent onto the form's UI thread from a worker-thread
 * callback; BeginInvoke returns without waiting for it to run.
 */
using System.Threading;
using System.Windows.Forms;
using Scanner;

namespace LannoVel
{
    public partial class SensorForm3 : Form
    {
        private delegate void InvokeDelegate();

        private long refreshTime;
        private long currentTime;
        private double lastMeasure;

        private void measureCurrentThread(object state)
        {
            this.BeginInvoke(new InvokeDelegate(SensorCollection.Instance.measureCurrent));
        }
    }
}
