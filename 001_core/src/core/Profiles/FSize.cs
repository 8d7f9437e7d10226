/*
 * Holds a named size with position, a type code that defaults to 2, a SizeF, and separate height
 * and width floats.
 */
using System.Drawing;


namespace Core.Profiles
{
    public class FSize
    {
        public string name = "";
        public PointF position = new PointF(0.0f,0.0f); 
       
        public int sType = 2;

     
        public SizeF size = new SizeF(0.0f, 0.0f);
        public float Height;
        public float Width;
    }
}
