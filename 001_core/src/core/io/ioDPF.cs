/*
 * Declares an internal class ioDPF with no fields or behavior.
 */
using System.Windows.Forms;
using Core.Structure;

namespace Core.io {
    class ioDPF {
        public ioDPF() { }
    }
}
