using System;
using System.Windows.Forms;

namespace AmazonCheck
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new TaskForm());
        }

        /// <summary>
        /// ページをブラウザで開く(MonoのProcess.StartはURLを開けないので、Windows以外ではxdg-openに渡す)
        /// </summary>
        public static void OpenPage(string url)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                System.Diagnostics.Process.Start("xdg-open", url);
            }
            else
            {
                System.Diagnostics.Process.Start(url);
            }
        }
    }
}
