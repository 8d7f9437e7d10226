/*
 * Extends the ZedGraph chart control and adds a layout method that sets its name and size.
 */
using ZedGraph;


namespace Core.Graphs
{
    class ZGraphArea : ZedGraphControl
    {
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ZGraphArea
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ZGraphArea";
            this.Size = new System.Drawing.Size(577, 500);
            this.ResumeLayout(false);

            

        }

        public ZGraphArea()
        {
        }

    }
}
