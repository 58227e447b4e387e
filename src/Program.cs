/*
 * Entry point that runs ChildForm1 on an STA thread, with one AppInfo instance shared process-wide
 * through a static field.
 */
using System;
using System.Windows.Forms;

using TianMaoTaoBao_WholePage.common;

namespace TianMaoTaoBao_WholePage
{
    static class Program
    {
        public static AppInfo appInfo = new AppInfo();

        [STAThread]
        static void Main()
        {
            Application.Run(new ChildForm1());
        }
    }
}
