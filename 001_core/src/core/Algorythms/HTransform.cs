/*
 * Hough-style voting for 2D lines. findLine2D fills a local accumulator of angle and distance
 * cells. It votes with fifteen vertices built inside the method rather than with the points in
 * list, and the accumulator is not returned. The class is reached through a lazily created single
 * instance.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Xml.Serialization;
using Core;
using Core.Structure;

namespace Core.Algorythms {
   public class HTransform {
      private HTransform() {
      }

      private static readonly Object sync = new Object();
      private static volatile HTransform instance;
      /// <summary>
      /// Same double-checked locking as CreateMesh: the unlocked test avoids the lock after
      /// creation, and the locked test creates exactly one instance.
      /// </summary>
      public static HTransform Instance {
         get {
            if (instance == null) {
               lock(sync) {
                  if (instance == null) {
                     instance = new HTransform();
                  }
               }
            }
            return instance;
         }
      } 
      
      public void findLine2D(ArrayList list){
//      поиск линии по методу Хафа
         int rhoMax = 100;
         double th = 0;
         // Rows are angle steps t from 0 to 178 degrees; columns are integer distances 0 to
         // rhoMax-1.
         int[,] a= new int[180-1, rhoMax];
         ArrayList arr = new ArrayList();
         Vertex3D v = new Vertex3D(0,0,0);
         arr.Add(v);
         v = new Vertex3D(1,11,0);
         arr.Add(v);
         v = new Vertex3D(2,12,0);
         arr.Add(v);
         v = new Vertex3D(3,13,0);
         arr.Add(v);
         v = new Vertex3D(4,14,0);
         arr.Add(v);
         v = new Vertex3D(5,15,0);
         arr.Add(v);
         v = new Vertex3D(6,16,0);
         arr.Add(v);
         v = new Vertex3D(7,17,0);
         arr.Add(v);
         v = new Vertex3D(8,18,0);
         arr.Add(v);
         v = new Vertex3D(9,19,0);
         arr.Add(v);
         v = new Vertex3D(10,20,0);
         arr.Add(v);
         v = new Vertex3D(11,21,0);
         arr.Add(v);
         v = new Vertex3D(12,22,0);
         arr.Add(v);
         v = new Vertex3D(13,23,0);
         arr.Add(v);
         v = new Vertex3D(14,24,0);
         arr.Add(v);
            foreach (Vertex3D vkk in arr) {
               // Each vertex's X is shifted by i from 0 to 99, and for each angle the value
               // (X-i)·sin θ + Y·cos θ votes for every r within 1 of it. For vertex (1,11) with
               // i=0 and t=0 the value is 11, so only cell r=11 gets a vote; a fractional value
               // votes for two neighbouring cells.
               for (int i = 0; i < 100; i++) {
                  for (int t = 0; t < 180-1; t++) {
                     for (int r = 0; r < rhoMax; r++) {
                        // Degrees to radians.
                        th = (double) t * Math.PI / 180;
                        if (Math.Abs(((vkk.X - i) * Math.Sin(th)
                           + (vkk.Y - 0) * Math.Cos(th)) - r) < 1) {
                           a[t,r]++;
                        }
                     }
                  }                    
               }
            }
      }
   }
}
