/*
 * Sets the global user/factory flag from the command line, then runs FrmDinRail as the main
 * window; only an exact, case-sensitive "/factory" argument turns user mode off.
 */
using System;
using System.Windows.Forms;
using BaseData;

namespace DinRail
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。参数 /factory 以工厂模式启动。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            GlobalClass.blUserModel = Array.IndexOf(args, "/factory") < 0;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmDinRail());
        }
    }
}
