/*
 * Holds a named anchor's position, attach point, size and function code. Everything starts at
 * zero, and the function code starts at 1.
 */
using System.Drawing;

namespace Core.Profiles
{
    public class FAnchor
    {
        public string name = "";
        public PointF position = new PointF(0.0f, 0.0f);
        public PointF attach = new PointF(0.0f, 0.0f);
        public SizeF size = new SizeF(0.0f, 0.0f);
        public int functionCode = 1;
       
    }
}
