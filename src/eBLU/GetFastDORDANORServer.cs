/*
 * Picks the mirror that answers fastest and downloads files from it. The constructor fills the
 * fixed mirror list and then times one probe request per mirror, so building an instance blocks
 * until every probe has ended. ServerPath then holds the winning base URL, or the text "NULL" when
 * no probe qualified, and downloadFile builds its URL from that value.
 */
using System;
using System.IO;
using System.Net;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows.Forms;

namespace eBLU
{
    class GetFastDORDANORServer
    {
        private WebClient webclient;
        private string fastServer;
        private List<string> ServerList = new List<string>();

        public GetFastDORDANORServer()
        {
            initServerList();
            findFastServer();
        }

        private void initServerList()
        {
            ServerList.Add("http://download-tw.vendor.example//dlfiles//BIOSROM//");
            ServerList.Add("http://download-cn.vendor.example//dlfiles//BIOSROM//");
            ServerList.Add("http://download-us.vendor.example//dlfiles//BIOSROM//");
            ServerList.Add("http://download-eu.vendor.example//dlfiles//BIOSROM//");
        }

        private void findFastServer()
        {
            string _fastserver = "";
            // Sentinel of 10,000,000 ms that stays unchanged only if no mirror qualified, which
            // the check after the loop relies on.
            long _ping = 10000000;
            for (int i = 0; i < ServerList.Count; i++)
            {
                Stopwatch swPingTime = new Stopwatch();
                webclient = new WebClient();
                swPingTime.Start();
                try
                {
                    webclient.DownloadDataAsync(new Uri(ServerList[i] + "P55H-A//config.xml"));
                    // Pumps the Windows Forms message queue until the asynchronous download ends,
                    // keeping the window responsive while this call waits.
                    while (webclient.IsBusy)
                    {
                        Application.DoEvents();
                    }
                    swPingTime.Stop();
                    // A probe counts only if it beat the best time so far and returned response
                    // headers; an exception skips the mirror.
                    if (_ping > swPingTime.ElapsedMilliseconds && webclient.ResponseHeaders != null)
                    {
                        _ping = swPingTime.ElapsedMilliseconds;
                        _fastserver = ServerList[i];
                    }
                    webclient.Dispose();
                }
                catch
                {
                    swPingTime.Stop();
                    continue;
                }
            }

            if (_ping != 10000000)
                fastServer = _fastserver;                      
            else
                fastServer = "NULL";
        }

        public string ServerPath
        {
            get { return fastServer; }
        }

        /// <summary>
        /// Saves ServerPath + model + "//" + romname into the program's folder under romname.
        /// </summary>
        public void downloadFile(string model, string romname)
        {
            webclient = new WebClient();
            webclient.DownloadFile(ServerPath + model + "//" + romname, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, romname));
            webclient.Dispose();
        }
    }
}
