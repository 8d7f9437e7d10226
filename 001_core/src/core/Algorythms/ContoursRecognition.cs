/*
 * Keeps contour level settings and finds a point cloud's height range. recognize copies its size
 * and step arguments into static fields, which are shared by every instance. The min and max scans
 * each start from the first point's Z value.
 */
using Core;
using System.Windows.Forms;



namespace Core.Algorythms
{
    public class ContoursRecognition
    {
        

        public static float levelSize;
        public static float levelStep;
        public static void recognize(ref PointCloud3D cloud, float lSize,float lStep, string fileName)
        {
            levelSize = lSize;
            levelStep = lStep;
           }


        /// <summary>
        /// cloud.points must hold at least one element, since the seed reads index 0. Every element
        /// is cast to Vertex3D, so an element of any other type throws.
        /// </summary>
        public float getMinZOfCloud(ref PointCloud3D cloud)
        {
            float min=((Vertex3D)cloud.points[0]).Z;
            foreach (Vertex3D v in cloud.points)
                if(v.Z<min)
                    min=v.Z;
            return min;
        }

        public float getMaxZOfCloud(ref PointCloud3D cloud)
        {
            float max = ((Vertex3D)cloud.points[0]).Z;
            foreach (Vertex3D v in cloud.points)
                if (v.Z > max)
                    max = v.Z;
            return max;
        }
    }
}
