using System.Net;
using System.Text;

namespace eBLU
{
    class GetDORDANORServerData
    {
        public string getBIOSConfigFile(string wwwpath)
        {
            byte[] pReadData = null;
            
            WebClient htmlclient = new WebClient();
            htmlclient.Encoding = Encoding.UTF8;

            pReadData = htmlclient.DownloadData(wwwpath + "//config.xml"); 
            return System.Text.Encoding.UTF8.GetString(pReadData);                      
        }
    }
}
