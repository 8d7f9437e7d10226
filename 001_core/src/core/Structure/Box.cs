/*
 * Holds eight corner vertices, four named vb and four named vf, together with sizes along each
 * axis. Each corner is its own Vertex3D and starts at the origin.
 */
namespace Core.Structure
{
    public class Box
    {
        public Vertex3D vb1 = new Vertex3D();
        public Vertex3D vb2 = new Vertex3D();
        public Vertex3D vb3 = new Vertex3D();
        public Vertex3D vb4 = new Vertex3D();

        public Vertex3D vf1 = new Vertex3D();
        public Vertex3D vf2 = new Vertex3D();
        public Vertex3D vf3 = new Vertex3D();
        public Vertex3D vf4 = new Vertex3D();

        public float xsize, ysize ,zsize;

        public Box()
        {
        }
    }
}
