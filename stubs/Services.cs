// Stand-in for the outside HTTP services that the site asks, which can't be reached here; the
// site's requests come to it through http_proxy (see start.sh). It answers:
// - the quote service's /d/quotes.csv?s=SYMBOL&f=FIELDS from stubs/quotes.csv (n: company name,
//   d1: last trade date; N/A for an unknown symbol or field);
// - a FileMaker server's /fmi/xml/fmresultset.xml?-db=..&-lay=..&-findall from stubs/fmdata.xml,
//   behind HTTP basic authentication with the accounts that file holds.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

class Services
{
    static void Main(string[] args)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://*:" + args[0] + "/");
        listener.Start();
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            string path = context.Request.Url.AbsolutePath;
            string answer = path == "/d/quotes.csv" ? Quote(context.Request)
                : path == "/fmi/xml/fmresultset.xml" ? ResultSet(context) : null;
            if (answer == null && context.Response.StatusCode == 200)
            {
                context.Response.StatusCode = 404;
            }
            byte[] body = Encoding.UTF8.GetBytes(answer ?? "");
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    static string Quote(HttpListenerRequest request)
    {
        string[] quote = null;
        foreach (string line in File.ReadAllLines("stubs/quotes.csv"))
        {
            if (line.StartsWith(request.QueryString["s"] + ","))
            {
                quote = line.Split(',');
            }
        }
        StringBuilder csv = new StringBuilder();
        foreach (Match field in Regex.Matches(request.QueryString["f"] ?? "", "[a-z][0-9]?"))
        {
            int column = field.Value == "n" ? 1 : field.Value == "d1" ? 2 : 0;
            csv.Append(csv.Length == 0 ? "" : ",").Append(quote == null || column == 0 ? "N/A" : "\"" + quote[column] + "\"");
        }
        return csv + "\r\n";
    }

    static string ResultSet(HttpListenerContext context)
    {
        XmlDocument data = new XmlDocument();
        data.Load("stubs/fmdata.xml");
        string[] credentials = Encoding.UTF8.GetString(Convert.FromBase64String(
            Regex.Replace(context.Request.Headers["Authorization"] ?? "", "^Basic ", ""))).Split(':');
        if (credentials.Length != 2 || data.SelectSingleNode("//account[@name='" + credentials[0] + "' and @password='" + credentials[1] + "']") == null)
        {
            context.Response.StatusCode = 401;
            context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"FileMaker\"");
            return null;
        }
        XmlNode database = data.SelectSingleNode("//database[@name='" + context.Request.QueryString["-db"] + "']");
        XmlNode layout = database == null ? null : database.SelectSingleNode("layout[@name='" + context.Request.QueryString["-lay"] + "']");
        // Only the error and resultset elements are written, while FileMaker's fmresultset also
        // carries product, datasource and metadata elements.
        StringBuilder xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<fmresultset xmlns=\"http://www.filemaker.com/xml/fmresultset\" version=\"1.0\">");
        xml.AppendFormat("<error code=\"{0}\"/>", database == null ? 802 : layout == null ? 105 : 0);
        if (layout != null && context.Request.Url.Query.Contains("-findall"))
        {
            XmlNodeList records = layout.SelectNodes("record");
            xml.AppendFormat("<resultset count=\"{0}\" fetch-size=\"{0}\">", records.Count);
            for (int i = 0; i < records.Count; i++)
            {
                // record-id here is the record's position counted from 1, while FileMaker gives
                // each record its own stored ID.
                xml.AppendFormat("<record record-id=\"{0}\">", i + 1);
                foreach (XmlNode field in records[i].ChildNodes)
                {
                    xml.AppendFormat("<field name=\"{0}\"><data>{1}</data></field>", field.Name, field.InnerXml);
                }
                xml.Append("</record>");
            }
            xml.Append("</resultset>");
        }
        return xml.Append("</fmresultset>").ToString();
    }
}
