using System.Collections;

namespace Core {
   /// <summary>
   /// Summary description for Cloud3D.
   /// Облако точек в 3-х размерном пространстве
   /// </summary>
   public class PointCloud3D {
      /// <summary>
      /// массив вершин
      /// </summary>
      public ArrayList points;

      public PointCloud3D() {
         // The list starts empty and keeps vertices in insertion order.
         points = new ArrayList();
      }

      /// <summary>
      /// Добавить новую вершину в модель
      /// </summary>
      /// <param name="v"></param>
      public void insertVertex(Vertex3D v) {
         // Null and duplicate vertices are stored as given.
         points.Add(v);
      }
   }
}
