/*
 * Tags a document with a short type code and keeps private lists of meshes and point clouds. The
 * three static constants give the codes 1 for mesh, 2 for profile and 3 for cloud. Dispose passes
 * true on to the protected overload.
 */
using System;
using System.Collections;
using Core.Graphs;

namespace Core.Structure
{
    public class Document : System.IDisposable
    {
        #region Contants

        #region Types

        public static short TYPE_MESH = 1;
        public static short TYPE_PROFILE = 2;
        public static short TYPE_CLOUD = 3;

        #endregion

        #endregion

        public short type;

        ArrayList meshes = new ArrayList();
        ArrayList pointclouds = new ArrayList();


        public void Dispose()
        {
            Dispose(true);
        }
        protected void Dispose(bool isDisp)
        {
        }
    }
}
