/*
 * Gives out one lazily created SimplifyMesh, shared by all callers through Instance. The private
 * constructor blocks any other instance.
 */
using Core.Structure;


namespace Core.Algorythms
{
    public class SimplifyMesh
    {
        private static readonly object sync = new object();
        private static volatile SimplifyMesh simpify = null;

        private SimplifyMesh()
        {
        }

        public static SimplifyMesh Instance
        {
            get
            {
                // This is double-checked locking. The volatile field and the second null test
                // inside the lock stop two threads that race here from each creating an instance.
                if (simpify == null)
                {
                    lock (sync)
                    {
                        if (simpify == null)
                        {
                            simpify = new SimplifyMesh();
                        }
                    }
                }
                return simpify;
            }
        }

        public void simplifyMesh(Mesh3D mesh)
        {
            
        }
    }

    
}
