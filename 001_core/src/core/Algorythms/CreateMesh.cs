/*
 * Builds a nearest-knot partition of a mesh's vertex positions and then links knots whose cells
 * come close to each other. createMesh copies each vertex into a three-float row and picks up to
 * 1000 knots. voronoyDiagramBuilding must run first: it assigns every point to its nearest knot
 * and fills the per-knot point lists and cell sizes. edgeBuilding then reads those arrays to join
 * knot pairs, filling an adjacency matrix, an edge list and neighbour lists. All results live in
 * arrays local to createMesh, passed by ref, and the class is used through a lazily created single
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Xml.Serialization;
using Core;
using Core.Structure;

namespace Core.Algorythms {
   public class CreateMesh {
      private CreateMesh() {
      }

      private static readonly Object sync = new Object();
      /// <summary>
      /// Volatile, so a thread that sees a non-null value in the unlocked check also sees a fully
      /// constructed object.
      /// </summary>
      private static volatile CreateMesh cm;
      /// <summary>
      /// Double-checked locking: the outer null test skips the lock once the instance exists, and
      /// the inner test keeps two racing threads from both constructing one.
      /// </summary>
      public static CreateMesh Instance {
         get {
            if(cm == null) {
               lock(sync) {
                  if(cm == null) {
                     cm = new CreateMesh();
                  }
               }
            }
            return cm;
         }
      }

      public void createMesh(Mesh3D mesh) {
         int nx = mesh.vertices.Count;
         float[][] x = new float[nx][];
         int index = 0;
         foreach (Vertex3D v in mesh.vertices ) {
            x[index] = new float[3] {v.X, v.Y, v.Z};
            index++;
         }
         // Knot count is capped at 1000: 250 vertices give 250 knots, 5000 vertices give 1000.
         int ny0 = Math.Min(1000, nx);
         const int mx = 3;
         const int ny1 = 1000;
         const int ny2 = 1000;
         float[][] y = new float[ny0][];
         int[] knotForPoint = new int[nx];
         // Rows are allocated inside voronoyDiagramBuilding with length nx, so a single cell can
         // hold every point.
         int[][] pointsForKnot = new int[ny1][];
         int[] powerOfVoronoyCellForKnot = new int[ny2];
         voronoyDiagramBuilding(x, nx, mx, ref y, ny0, ref knotForPoint, ref pointsForKnot, ref powerOfVoronoyCellForKnot);
         List<PairOfIntNumbers> edge = new List<PairOfIntNumbers>();
         int numberOfEdges = 0;
         bool[][] edgeForKnot = new bool[ny1][];
         int[][] adjasentKnotsForKnot = new int[ny1][];
         int[] numberOfAdjasentKnotsForKnot = new int[ny2];
         edgeBuilding(x, nx, mx, ref y, ny0, knotForPoint, pointsForKnot, powerOfVoronoyCellForKnot, ref edge, ref numberOfEdges, ref edgeForKnot, ref adjasentKnotsForKnot, ref numberOfAdjasentKnotsForKnot);
      }

      public  void voronoyDiagramBuilding(float[][] x, int nx, int mx, ref float[][] y, int ny, ref int[] knotForPoint, ref int[][] pointsForKnot, ref int[] powerOfVoronoyCellForKnot) {
         // Knots are evenly strided samples that share the point's row array: with nx=5000 and
         // ny=1000, knot i3 is point 5*i3.
         y = new float[ny][];
         for (int i3 = 0; i3 < ny; i3++) {
            y[i3] = x[i3 * nx / ny];
            pointsForKnot[i3] = new int[nx];
         }
         int i, j, s, k;
         for (int i8 = 0; i8 <= ny - 1; i8++)
            powerOfVoronoyCellForKnot[i8] = 0;
         // Linear search starting at knot 0 and switching only on a strictly smaller distance, so
         // ties go to the lowest knot index. The point is then appended to its knot's cell, which
         // leaves each cell listing its points in ascending index order, with the count as its
         // size.
         for (i = 0; i <= nx - 1; i++) {
            knotForPoint[i] = 0;
            double min = eDistance(x[i], y[0], mx);
            for (j = 0; j <= ny - 1; j++) {
               if (eDistance(x[i], y[j], mx) < min) {
                  knotForPoint[i] = j;
                  min = eDistance(x[i], y[j], mx);
               }
            }
            pointsForKnot[knotForPoint[i]][powerOfVoronoyCellForKnot[knotForPoint[i]]] = i;
            powerOfVoronoyCellForKnot[knotForPoint[i]]++;
         }
      }

      public void edgeBuilding(float[][] x, int nx, int mx, ref float[][] y, int ny, int[] knotForPoint, int[][] pointsForKnot, int[] powerOfVoronoyCellForKnot, ref List<PairOfIntNumbers> edge, ref int numberOfEdges, ref bool[][] edgeForKnot, ref int[][] adjacentKnotsForKnot, ref int[] numberOfAdjacentKnotsForKnot) {
         int i, j, k, l;
         for (i = 0; i <= ny - 1; i++) {
            numberOfAdjacentKnotsForKnot[i] = 0;
            edgeForKnot[i] = new bool[ny];
            adjacentKnotsForKnot[i] = new int[ny];
         }
         // Smallest distance between any two distinct knots. With a single knot it stays at
         // Single.MaxValue.
         float min = Single.MaxValue;
         for (i = 0; i <= ny - 2; i++) {
            for (j = i + 1; j <= ny - 1; j++) {
               if (eDistance(y[i], y[j], mx) < (double)min)
                  min = eDistance(y[i], y[j], mx);
            }
         }
         numberOfEdges = 0;
         // Every unordered knot pair i<j is joined when any point of cell i lies closer than min/2
         // to any point of cell j. For example, if the closest knots are 4 apart, the threshold is
         // 2. Once a pair is joined, the edgeForKnot check stops it from being added again.
         for (i = 0; i <= ny - 1; i++)
            for (j = i + 1; j <= ny - 1; j++)
               for (k = 0; k <= powerOfVoronoyCellForKnot[i] - 1; k++)
                  for (l = 0; l <= powerOfVoronoyCellForKnot[j] - 1; l++) {
                     if (!edgeForKnot[i][j] && eDistance(x[pointsForKnot[i][k]], x[pointsForKnot[j][l]], mx) < min / 2) {
                        edgeForKnot[i][j] = true;
                        edgeForKnot[j][i] = true;
                        // A placeholder pair is appended and then filled in by index, so
                        // numberOfEdges stays equal to edge.Count as long as the list starts
                        // empty.
                        edge.Add(new PairOfIntNumbers(0,0));
                        edge[numberOfEdges].i1 = i;
                        edge[numberOfEdges].i2 = j;
                        numberOfEdges++;
                        // Each neighbour list has ny slots, which is enough because a knot has at
                        // most ny-1 neighbours.
                        adjacentKnotsForKnot[i][numberOfAdjacentKnotsForKnot[i]] = j;
                        adjacentKnotsForKnot[j][numberOfAdjacentKnotsForKnot[j]] = i;
                        numberOfAdjacentKnotsForKnot[i]++;
                        numberOfAdjacentKnotsForKnot[j]++;
                     }
                     else if (!edgeForKnot[i][j]) {
                        edgeForKnot[i][j] = false;
                        edgeForKnot[j][i] = false;
                     }
                  }
      }

      /// <summary>
      /// Euclidean distance over the first n coordinates, the square root of the sum of squared
      /// differences: (0,0,0) and (3,4,0) with n=3 give 5.
      /// </summary>
      public float eDistance(float[] vector1, float[] vector2, int n) {
         int i, j;
         float t = 0;
         for (i = 0; i <= n-1; i++)
            t += (float) Math.Pow(vector1[i] - vector2[i], 2);
         
         return (float) Math.Pow(t, 0.5);
      }
   }

   public class PairOfIntNumbers {
      public int i1;
      public int i2;
      public PairOfIntNumbers(int ii1, int ii2) {
         i1 = ii1;
         i2 = ii2;
      }
   }
}
