/*
 * Stores a radius R and a center point; both start at zero.
 */
namespace Core.Structure
{
    public  class Circle
    {
        public float R;
        public Point2D center;

        public Circle()
        {
            center = new Point2D(0.0f, 0.0f, 0.0f);
            R = 0.0f;
        }
    }
}
