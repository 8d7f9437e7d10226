/*
 * Exposes a lazily created, process-wide single Converter instance. The conversion methods take
 * source and target paths, a size, a limit, a base and two flags.
 */
using System;
using System.Windows.Forms;
using Core.Structure;

namespace Core.io {
    public class Converter {
        /// <summary>
        /// volatile keeps the unlocked first read from seeing a reference to an instance that is
        /// not fully constructed.
        /// </summary>
        private static volatile Converter converter;
        private static readonly object sync = new Object();

        private Converter() { }

        public static Converter Instance {
            get {
                // The outer check skips locking once the instance exists. The inner check stops
                // two threads that both passed the first check from creating two instances.
                if (converter == null) {
                    lock (sync) {
                        if (converter == null) {
                            converter = new Converter();
                        }
                    }
                }
                return converter;
            }
        }

        public void DSF_TO_STL(String DSFFile, String STLFile, float sizeX, float sizeY, int limit, float _base, bool singleStl, bool allStrings) {
           
        }

        public void FPF_TO_STL(String FPFFile, String STLFile, float sizeX, float sizeY, int limit, float _base, bool singleStl, bool allStrings) {

        }

    }
}
