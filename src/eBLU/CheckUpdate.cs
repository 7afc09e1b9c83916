/*
 * Checks for a newer release by loading the product web page in a hidden WebBrowser and reading a
 * version out of its HTML. The constructor starts the load and the DocumentCompleted handler
 * finishes the check. If the user accepts, the site opens and the application exits.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Globalization;
using System.Diagnostics;

namespace eBLU
{
    class CheckUpdate
    {
        private WebBrowser web;
        private string _ver;
        /// <summary>
        /// The handler is attached after Navigate; Navigate is asynchronous and the event is raised
        /// later on the UI thread, once the page has loaded, so it is not missed.
        /// </summary>
        public CheckUpdate()
        {
            web = new WebBrowser();
            web.Navigate(AboutBox1.eBLUWebLink);
            web.DocumentCompleted += web_DocumentCompleted;
        }
        void web_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            string verStr = "<span class=\"style2\">eBLU"; //1.0.0.1</span>
            int x1 = web.DocumentText.IndexOf(verStr) ;
            if (x1 < 0)
            {
                return;
            }
            int x2 = web.DocumentText.IndexOf("</", x1);
            x1 += verStr.Length;
            if (x2 < x1)
            {
                return;
            }
            _ver = web.DocumentText.Substring(x1, x2 - x1);
            _ver = _ver.Trim();
            try
            {
                // Only a positive mystrcmp result against the running assembly's version leads to
                // a prompt. The empty catch swallows any exception here, so a failed check stays
                // silent.
                if (Form1.mystrcmp(_ver, AboutBox1.AssemblyVersion) > 0)
                {
                    ResourceManager rm = new ResourceManager("eBLU.Resource", typeof(Form1).Assembly);
                    CultureInfo culture = CultureInfo.CurrentCulture;
                    // Cultures other than zh-TW and zh-CN fall back to en-US for the message.
                    if ((culture.ToString() != "zh-TW") && (culture.ToString() != "zh-CN"))
                    {
                        culture = CultureInfo.GetCultureInfo("en-US");
                    }
                    if (MessageBox.Show(rm.GetString("MSG15", culture), "eBLU", System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        Process.Start("IExplore.exe", AboutBox1.eBLUWebLink);
                        Application.Exit();
                    }
                }
            }
            catch
            {
            }
        }
    }
}
