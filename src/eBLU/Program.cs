/*
 * Starts the main window only when no other copy is running and BIOSLockWrapper.IsSupporteBLU is
 * true; otherwise it shows a localized stop message, or exits silently for a second instance. The
 * first command-line argument selects the mode passed to Form1.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Resources;
using System.Globalization;

namespace eBLU
{
    static class Program
    {
        /// <summary>
        /// Held in a static field so the named mutex stays referenced for the whole run.
        /// </summary>
        static Mutex appMutex;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(String[] arg)
        {      
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Block multiple instances from running concurrently
            bool createdNew;
            // Requests initial ownership of the named mutex; createdNew is false when another
            // process already created it.
            appMutex = new Mutex(true, "eBLU", out createdNew);
            if (!createdNew)
            {
              appMutex.Close();
              appMutex = null;
              return;            
            }        

            int run_flag = 0;
            String filepath = "";

            CultureInfo culture = CultureInfo.CurrentCulture;
            // Only zh-TW and zh-CN keep their own culture; any other falls back to en-US, so MSG11
            // is looked up for one of those three cultures.
            if(culture.ToString() != "zh-TW" && culture.ToString() != "zh-CN")
                culture = CultureInfo.GetCultureInfo("en-US");
                      
            ResourceManager myManager = new
                ResourceManager("eBLU.Resource", typeof(Form1).Assembly);
            string message = myManager.GetString("MSG11", culture);

                if (BIOSLockWrapper.IsSupporteBLU)
                {
                    // No argument gives run_flag 0, the word DebugServer gives 2, anything else
                    // gives 1 with that value as the file path; extra arguments are ignored.
                    if (arg.Length == 0)
                    {
                        run_flag = 0;
                    }
                    else
                    {
                        if (arg[0] == "DebugServer")
                        {
                            run_flag = 2;
                        }
                        else
                        {
                            run_flag = 1;
                            filepath = arg[0];
                        }
                    }
                    Application.Run(new Form1(run_flag, filepath));
                }
                else
                {
                    MessageBox.Show(message, "eBLU", MessageBoxButtons.OK, MessageBoxIcon.Stop);                   
                }                    
        }
    }
}
