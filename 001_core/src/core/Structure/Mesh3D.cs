/*
 * Holds a triangle mesh as lists of vertices, edges and faces plus a bounding box.
 * loadFromStructuredCloud turns a grid of rows into two triangles per cell, each with a unit
 * normal from a cross product, and adds them through addFace, which also appends the corners and
 * the face's three edges. createBox derives the axis-aligned bounds from the vertices.
 * clearDublicated merges vertices with equal coordinates and hands the kept vertex to the faces
 * and edges of the removed one. Dispose clears all three lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace Core.Structure {
   /// <summary>
   /// представление 3-х мерной сетки
   /// </summary>
   public class Mesh3D : IDisposable {
      public List<Vertex3D> vertices;
      public List<Edge3D> edges;
      public List<Face3D> faces;
      /// <summary>
      /// Filled by createBox; until it is called the box keeps its initial state.
      /// </summary>
      public Box box = new Box();

      public Mesh3D() {
         vertices = new List<Vertex3D>();
         edges = new List<Edge3D>();
         faces = new List<Face3D>();
      }

      #region IDisposable Members

      public void Dispose() {
         Dispose(true);
      }

      #endregion

      /// <summary>
      /// With no vertices the box is left unchanged. Vertices (0,0,0) and (2,3,1) give sizes 2, 3
      /// and 1, with the vf corners on the minX side, for example vf1=(0,3,0), and the vb corners
      /// on the maxX side.
      /// </summary>
      public void createBox() {
         if(vertices.Count < 1)
            return;
         float minX = vertices[0].X, minY = vertices[0].Y, minZ = vertices[0].Z;
         float maxX = vertices[0].X, maxY = vertices[0].Y, maxZ = vertices[0].Z;
         foreach(Vertex3D vv in vertices) {
            minX = Math.Min(minX, vv.X);
            minY = Math.Min(minY, vv.Y);
            minZ = Math.Min(minZ, vv.Z);
            maxX = Math.Max(maxX, vv.X);
            maxY = Math.Max(maxY, vv.Y);
            maxZ = Math.Max(maxZ, vv.Z);
         }
         box.xsize = maxX - minX;
         box.ysize = maxY - minY;
         box.zsize = maxZ - minZ;
         box.vf1.setXYZ(minX, maxY, minZ);
         box.vf2.setXYZ(minX, maxY, maxZ);
         box.vf3.setXYZ(minX, minY, maxZ);
         box.vf4.setXYZ(minX, minY, minZ);
         box.vb1.setXYZ(maxX, maxY, minZ);
         box.vb2.setXYZ(maxX, maxY, maxZ);
         box.vb3.setXYZ(maxX, minY, maxZ);
         box.vb4.setXYZ(maxX, minY, minZ);
      }

      public void clearDublicated() {
         // Sorting by X, then Y, then Z puts vertices with equal coordinates next to each other. j
         // stays at 1: each match at i+1 is removed so the next candidate slides into place, and
         // the first mismatch ends the run.
         vertices.Sort((a, b) => a.X != b.X ? a.X.CompareTo(b.X) : a.Y != b.Y ? a.Y.CompareTo(b.Y) : a.Z.CompareTo(b.Z));
         for(Int32 i = 0; i < vertices.Count - 1; i++)
            for(Int32 j = 1; j < vertices.Count-i; ) {
               if(!(vertices[i] == vertices[i + j])) {
                  break;
               } else {
                  // обновляем грани
                  foreach(Face3D face in vertices[i + j].faces) {
                     face.updateVertex(vertices[i]);
                  }
                  // обновляем ребра
                  foreach(Edge3D edge in vertices[i + j].edges) {
                     edge.updateVertex(vertices[i]);
                  }
                  vertices.RemoveAt(i + j);
               }
            }
      }

      /// <summary>
      /// cloud.r is a list of rows, each a list of Vertex3D, and the row length is taken from row
      /// 0, so every row needs at least that many entries. A single row is copied as bare vertices,
      /// with no faces or normals.
      /// </summary>
      public void loadFromStructuredCloud(StructuredCloud3D cloud) {
         vertices.Clear();
         faces.Clear();
         edges.Clear();
         Single x1, y1, z1, x2, y2, z2, x3, y3, z3, x4, y4, z4,
                      nx1, nx2, ny1, ny2, nz1, nz2, length;
         if(cloud.r.Count == 1) {
//            нет поверхности. Только границы для вывода. Сдесь не будет нормолей
            for(Int32 i = 0; i < ((ArrayList) cloud.r[0]).Count; i++) {
               Vertex3D rr = (Vertex3D) ((ArrayList) cloud.r[0])[i];
               vertices.Add(rr);
            }
            return;
         }
         // Cell corners are p1=r[z][y], p2=r[z+1][y], p3=r[z+1][y+1] and p4=r[z][y+1]. The
         // diagonal p2–p4 splits the cell into the triangles (p1,p2,p4) and (p4,p2,p3).
         for(Int32 countz = 0; countz < cloud.r.Count-1; countz++) {
            for(Int32 county = 0; county < ((ArrayList) cloud.r[0]).Count-1; county++) {
               // нормаль 1-ой грани
               x1 = ((Vertex3D) ((ArrayList) cloud.r[countz])[county]).X;
               x2 = ((Vertex3D) ((ArrayList) cloud.r[countz + 1])[county]).X;
               x3 = ((Vertex3D) ((ArrayList) cloud.r[countz + 1])[county + 1]).X;
               x4 = ((Vertex3D) ((ArrayList) cloud.r[countz ])[county + 1]).X;
               y1 = ((Vertex3D) ((ArrayList) cloud.r[countz])[county]).Y;
               y2 = ((Vertex3D) ((ArrayList) cloud.r[countz + 1])[county]).Y;
               y3 = ((Vertex3D) ((ArrayList) cloud.r[countz + 1])[county + 1]).Y;
               y4 = ((Vertex3D) ((ArrayList) cloud.r[countz])[county + 1]).Y;
               z1 = ((Vertex3D) ((ArrayList) cloud.r[countz])[county]).Z;
               z2 = ((Vertex3D) ((ArrayList) cloud.r[countz + 1])[county]).Z;
               z3 = ((Vertex3D) ((ArrayList) cloud.r[countz + 1])[county + 1]).Z;
               z4 = ((Vertex3D) ((ArrayList) cloud.r[countz])[county + 1]).Z;
               // (p4−p2)×(p1−p2), scaled to unit length: p2=(0,0,0), p4=(1,0,0) and p1=(0,1,0)
               // give (0,0,1). A degenerate triangle gives length 0 and NaN components.
               nx1 = (y4 - y2) * (z1 - z2) - (y1 - y2) * (z4 - z2);
               ny1 = (x1 - x2) * (z4 - z2) - (x4 - x2) * (z1 - z2);
               nz1 = (x4 - x2) * (y1 - y2) - (x1 - x2) * (y4 - y2);
               length = (Single) Math.Sqrt(Math.Pow(nx1, 2) + Math.Pow(ny1, 2) + Math.Pow(nz1, 2));
               nx1 /= length;
               ny1 /= length;
               nz1 /= length;
               // нормаль 2-ой грани
               nx2 = (y2 - y4) * (z3 - z4) - (y3 - y4) * (z2 - z4);
               ny2 = (x3 - x4) * (z2 - z4) - (x2 - x4) * (z3 - z4);
               nz2 = (x2 - x4) * (y3 - y4) - (x3 - x4) * (y2 - y4);
               length = (Single) Math.Sqrt(Math.Pow(nx2, 2) + Math.Pow(ny2, 2) + Math.Pow(nz2, 2));
               nx2 /= length;
               ny2 /= length;
               nz2 /= length;
               Normal nn1 = new Normal(nx1, ny1, nz1);
               Normal nn2 = new Normal(nx2, ny2, nz2);
               //////////////////////////////// создание точек //////////////////////////
               addFace((Vertex3D)((ArrayList) cloud.r[countz])[county],
                  (Vertex3D)((ArrayList) cloud.r[countz + 1])[county],
                  (Vertex3D)((ArrayList) cloud.r[countz])[county + 1],
                  nn1);
               addFace((Vertex3D)((ArrayList) cloud.r[countz])[county + 1],
                  (Vertex3D)((ArrayList) cloud.r[countz + 1])[county],
                  (Vertex3D)((ArrayList) cloud.r[countz + 1])[county + 1],
                  nn2);
            }
         } 
      }

      /// <summary>
      /// очищаем сожержимое массива
      /// </summary>
      protected void Dispose(bool isDisp) {
         vertices.Clear();
         edges.Clear();
         faces.Clear();
      }

      /// <summary>
      /// Создание поверхностей
      /// </summary>
      /// <param name="cloud"></param>
      public void fromPointCloud(PointCloud3D cloud) {
         // Appends the cloud's points without clearing first and creates no faces.
         foreach(Vertex3D v in cloud.points) {
            vertices.Add(v);
         }
      }

      public Vertex3D addVertex(Single x, Single y, Single z) {
         Vertex3D v = new Vertex3D(x, y, z);
         vertices.Add(v);
         return v;
      }

      /// <summary>
      /// All three corners are appended on every call, so a corner shared by adjacent cells is
      /// stored once per face that uses it; clearDublicated can collapse these afterwards.
      /// </summary>
      public Face3D addFace(Vertex3D v1_, Vertex3D v2_, Vertex3D v3_, Normal n) {
         vertices.Add(v1_);
         vertices.Add(v2_);
         vertices.Add(v3_);
         // создание новой грани
         Face3D face = new Face3D(v1_, v2_, v3_);
         face.normal = n;
         faces.Add(face);
         // создание рёбер
         edges.Add(face.e1);
         edges.Add(face.e2);
         edges.Add(face.e3);
         return face;
      }

      public void clearDuplicatedVertices() {
         vertices.Sort();
      }

      /// <summary>
      /// Unlike addFace, this neither appends the vertices nor sets a normal.
      /// </summary>
      public Face3D createFace(Vertex3D v1_, Vertex3D v2_, Vertex3D v3_) {
         Face3D face = new Face3D(v1_, v2_, v3_);
         // add to mesh
         faces.Add(face);
         edges.Add(face.e1);
         edges.Add(face.e2);
         edges.Add(face.e3);
         return face;
      }

      /// <summary>
      /// Only the face is recorded; the three given edges are not added to the edges list.
      /// </summary>
      public Face3D createFace(Edge3D e1_, Edge3D e2_, Edge3D e3_) {
         Face3D face = new Face3D(e1_, e2_, e3_);
         faces.Add(face);
         return face;
      }

      public Edge3D createEdge(Vertex3D v1_, Vertex3D v2_) {
         Edge3D edge = new Edge3D(v1_, v2_);
         edges.Add(edge);
         return edge;
      }
   }
}
