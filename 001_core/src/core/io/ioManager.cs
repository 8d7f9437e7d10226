/*
 * Routes mesh loading and saving through one eagerly created instance that owns an open dialog and
 * a save dialog. Each method picks a reader or writer by the file's extension, matched
 * case-insensitively. Errors are caught and shown in a message box rather than thrown, so callers
 * get no failure signal and the mesh may be left unchanged or partly filled.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Globalization;
using Core.Structure;

namespace Core.io {
    public sealed class ioManager {

        /// <summary>
        /// Reused across calls, so RestoreDirectory and the filter set in the constructor persist.
        /// </summary>
        private readonly OpenFileDialog openFileDlg = new OpenFileDialog();

        private readonly SaveFileDialog saveFileDlg = new SaveFileDialog();

        // This is the Singleton pattern!
        private ioManager() {
            // Filter entries come in description|pattern pairs, giving three choices.
            this.openFileDlg.Filter = "Stl meshes (*.stl)|*.stl|fpf structures (*.fpf)|*.fpf|rf620 scans (*.rf620)|*.rf620";
            this.openFileDlg.RestoreDirectory = true;

            this.saveFileDlg.Filter = "Stl meshes (*.stl)|*.stl";
            this.saveFileDlg.RestoreDirectory = true;
        }

        #region fields
        private Stream fileStream;
        #endregion fields

        // the field is initilized here calling the Singleton constructor...
        private static readonly ioManager instance = new ioManager();

        public static ioManager Instance {
            get {
                return instance;
            }
        }

        /// <summary>
        /// Loads from a given path without a dialog. Only .stl and .fpf are handled, and other
        /// extensions leave the mesh untouched. A null fName makes EndsWith throw, and that error
        /// reaches the catch block.
        /// </summary>
        public void loadMeshTmp(ref Mesh3D mesh, String fName, float range, float sx, float sy) {
            try {
                // The checks are independent ifs, and any name matches at most one extension.
                if (fName.EndsWith(".stl", true, CultureInfo.CurrentCulture)) {
                    ioSTL.OpenMesh(ref mesh, fName);
                    // Runs only on the STL path.
                    mesh.clearDublicated();
                }
                if (fName.EndsWith(".fpf", true, CultureInfo.CurrentCulture)) {
                    ioFPF.OpenMesh(ref mesh, fName, range, sx, sy);
                }
                
            } catch (Exception ex) {
                MessageBox.Show("Error: Could not read file from disk. Original error: " + ex.Message);
            }
        }

        public void loadMesh(ref Mesh3D mesh) {
            // Cancel or close skips all loading.
            if (this.openFileDlg.ShowDialog() == DialogResult.OK) {

                try {
                    if (this.openFileDlg.FileName.EndsWith(".stl", true, CultureInfo.CurrentCulture)) {
                        ioSTL.OpenMesh(ref mesh, this.openFileDlg.FileName);
                        mesh.clearDublicated();
                    }
                    if (this.openFileDlg.FileName.EndsWith(".fpf", true, CultureInfo.CurrentCulture)) {
                        ioFPF.OpenMesh(ref mesh, this.openFileDlg.FileName, 100, 0.1f, 0.1f);
                    }
                    if (this.openFileDlg.FileName.EndsWith(".rf620", true, CultureInfo.CurrentCulture)) {
                        iorf620.OpenMesh(ref mesh, this.openFileDlg.FileName, 100, 0.1f, 0.0255688f);
                    }
                } catch (Exception ex) {
                    MessageBox.Show("Error: Could not read file from disk. Original error: " + ex.Message);
                }

            }
        }

         public void saveMesh(Mesh3D mesh) {
             // Only the .stl branch exists, so any other name the user types writes nothing and
             // shows no error.
             if (this.saveFileDlg.ShowDialog() == DialogResult.OK) {

                 try {
                     if (this.saveFileDlg.FileName.EndsWith(".stl", true, CultureInfo.CurrentCulture)) {
                         ioSTL.SaveMesh(mesh, this.saveFileDlg.FileName);
                     }
                 } catch (Exception ex) {
                     MessageBox.Show("Error: Could not read file from disk. Original error: " + ex.Message);
                 }

             }
         }
     

    }
}
