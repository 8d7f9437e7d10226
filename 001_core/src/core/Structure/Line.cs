/*
 * Holds two float coefficients, k and b; both start at zero.
 */
using System.Windows.Forms;

namespace Core.Structure
{
    public class Line
    {
        public float k;
        public float b;

        public Line()
        {
            
        }
    }
}
