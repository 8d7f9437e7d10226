/*
 * Describes a named window with position, size, function code and a list of available function
 * labels. The constructor adds six labels in a fixed order, from line angle to hole size. Each new
 * instance gets its own list.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Core.Profiles
{
    public class FWindow
    {
        public string name = "-";
        public PointF position = new PointF(0.0f, 0.0f);
        public List<string> functions = new List<string>();
        public SizeF size = new SizeF(100.0f, 100.0f);
        public int functionCode;

        public FWindow()
        {
            functions.Add("Line - angle");
            functions.Add("Circle - radius");
            functions.Add("Profile - min");
            functions.Add("Profile - max");
            functions.Add("Derivation size");
            functions.Add("Hole size");
        }
    }
}
