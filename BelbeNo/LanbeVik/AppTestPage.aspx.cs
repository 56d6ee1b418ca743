/*
 * Fetches an XML result set listing all records of a remote layout over HTTP with network
 * credentials, on every page load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace LanbeVik
{
    public partial class AppTestPage : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string uri = "http://203.0.113.50/fmi/xml/fmresultset.xml?-db=UserManagement&-lay=Web_Users&-findall";
            using (var client = new System.Net.WebClient())
            {
                client.Credentials = new System.Net.NetworkCredential("YOUR_USER_NAME", "YOUR_PASSWORD");
                // The response text is discarded, and network or authentication failures surface
                // as WebException.
                client.DownloadString(uri);
            }
        }
    }
}
