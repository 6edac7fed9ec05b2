// Stand-in for the console framework's LeakDetectorUserControl: the console's view of one leak
// detector (the plug-in lends none: W2475FormManager.LeakDetControls is null).
using System.Windows.Forms;

namespace Talrelor.ACQUITY
{
    public class LeakDetectorUserControl : UserControl
    {
    }
}
