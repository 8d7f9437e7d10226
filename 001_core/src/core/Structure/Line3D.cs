/*
 * Gives a name to a plain list of Vertex3D points; it adds no behavior of its own.
 */
using System.Collections.Generic;

namespace Core.Structure
{
    public class Line3D : System.Collections.Generic.List<Vertex3D>
    {
        public Line3D()
            : base()
        {

        }
    }
}
