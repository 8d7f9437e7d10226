/*
 * Holds a 3D direction as three floats. The constructor does not normalize them.
 */
namespace Core.Structure
{
    public class Normal
    {
        public float X;
        public float Y;
        public float Z;

        public Normal(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }
}
