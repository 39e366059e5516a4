using System;
using System.Windows.Forms;

namespace Binder.ZALRONORProgramEditorTime.GUI
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new FormMain());
        }
    }
}
