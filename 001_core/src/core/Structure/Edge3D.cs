/*
 * An edge holding two Vertex3D references. Edges are ordered by comparing the Vertex3D sums of
 * their ends, and are equal under == when both ends match in either orientation.
 */
using System;

namespace Core.Structure {
   /// <summary>
   /// Summary description for Edge.
   /// </summary>
   public class Edge3D : IComparable {
      public Vertex3D v1;
      public Vertex3D v2;

      public Edge3D(Vertex3D v1_, Vertex3D v2_) {
         v1 = v1_;
         v2 = v2_;
      }

      public Int32 CompareTo(Object obj) {
         if(obj is Edge3D) {
            Edge3D temp = (Edge3D) obj;
            return (v1 + v2).CompareTo(temp.v1 + temp.v2);
         }
         // Comparing against anything that is not an Edge3D throws.
         throw new ArgumentException("object is not a Temperature");
      }

      public void updateVertex(Vertex3D v) {
         if(v1 == v) {
            v1 = v;
         } else {
            if(v2 == v) {
               v2 = v;
            }
         }
      }

      /// <summary>
      /// Orientation does not matter here: (a,b)==(b,a).
      /// </summary>
      public static Boolean operator==(Edge3D w, Edge3D egde) {
         if(w.v1 == egde.v1 || w.v1 == egde.v2) {
            if(w.v2 == egde.v1 || w.v2 == egde.v2)
               return true;
         }
         return false;
      }

      public static Boolean operator!=(Edge3D w, Edge3D egde) {
         return !(w == egde);
      }
   }
}
