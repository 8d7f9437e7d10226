/*
 * Extends the ZedGraph chart control with a components container, which is disposed together with
 * the control. The second constructor registers the control in the given container first, so
 * disposing that container also disposes the control.
 */
using ZedGraph;


namespace Core.Graphs
{
    public class ZGArea : ZedGraphControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // Components are released only when disposing is true; base.Dispose runs in both
            // cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        public ZGArea()
        {
            InitializeComponent();
        }

        public ZGArea(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

      }
}
