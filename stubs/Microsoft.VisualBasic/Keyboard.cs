// Stand-in for Microsoft.VisualBasic.Devices.Keyboard (Debian's Mono has no Microsoft.VisualBasic.dll at run time).
using System.Windows.Forms;

namespace Microsoft.VisualBasic.Devices
{
    public class Keyboard
    {
        public bool CapsLock
        {
            get { return Control.IsKeyLocked(Keys.CapsLock); }
        }

        public bool NumLock
        {
            get { return Control.IsKeyLocked(Keys.NumLock); }
        }
    }
}
