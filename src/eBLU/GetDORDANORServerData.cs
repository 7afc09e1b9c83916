/*
 * Downloads config.xml under the given base path and returns its bytes decoded as UTF-8 text.
 */
using System.Net;
using System.Text;

namespace eBLU
{
    class GetDORDANORServerData
    {
        public string getBIOSConfigFile(string wwwpath)
        {
            WebClient htmlclient = new WebClient();
            htmlclient.Encoding = Encoding.UTF8;

            return Encoding.UTF8.GetString(htmlclient.DownloadData(wwwpath + "//config.xml"));
        }
    }
}
