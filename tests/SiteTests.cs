// The site's jobs over HTTP, against the site that start.sh brings up.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using BelbeNo.Modules.MfStockChart;
using Xunit;

public class SiteTests
{
    const string Site = "http://127.0.0.1:8080/";

    /// <summary>
    /// Proxy is set to null so no proxy from the environment is used, and redirects are not
    /// followed so a test can read the Location header itself.
    /// </summary>
    static HttpWebResponse Send(string url, string form = null)
    {
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Site + url);
        request.Proxy = null;
        request.AllowAutoRedirect = false;
        if (form != null)
        {
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            using (StreamWriter writer = new StreamWriter(request.GetRequestStream()))
            {
                writer.Write(form);
            }
        }
        return (HttpWebResponse)request.GetResponse();
    }

    static string Read(HttpWebResponse response)
    {
        using (response)
        {
            return new StreamReader(response.GetResponseStream()).ReadToEnd();
        }
    }

    // Posts the page back with its hidden fields and the given name, value pairs.
    static HttpWebResponse PostBack(string url, string page, params string[] fields)
    {
        // Only hidden inputs written with attributes in the order type, name, id, value are picked
        // up, which is how the page's hidden fields such as the view state must appear; a hidden
        // name seen twice makes ToDictionary throw.
        Dictionary<string, string> form = Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\"")
            .Cast<Match>().ToDictionary(match => match.Groups[1].Value, match => match.Groups[2].Value);
        // The pairs are name then value, and each one overrides a hidden field of that name, so a
        // call needs an even count of strings.
        for (int i = 0; i < fields.Length; i += 2)
        {
            form[fields[i]] = fields[i + 1];
        }
        // Only values are escaped; names such as module$btnAdd are sent as they are.
        return Send(url, string.Join("&", form.Select(field => field.Key + "=" + Uri.EscapeDataString(field.Value))));
    }

    static string[] Symbols(string page)
    {
        // Any cell made only of capital letters counts, so a company name written all in capitals
        // would be taken as a symbol too.
        return Regex.Matches(page, "<td>([A-Z]+)</td>").Cast<Match>().Select(match => match.Groups[1].Value).ToArray();
    }

    static string Message(string page)
    {
        // Gives the text after the first lblMessage element's opening tag, or an empty string when
        // there is none.
        return Regex.Match(page, "lblMessage\"[^>]*>([^<]*)<").Groups[1].Value;
    }

    [Fact]
    public void PortfolioListIsTheUsersOwnOrSharedForAdministrators()
    {
        int userId = DataTests.NewId();
        MfStockChartController controller = new MfStockChartController();
        controller.AddUserPortfolio(new UserPortfolio { UserID = userId, Symbol = "OWN", Companyname = "Own" });
        // The rows of user -50 show only for the Administrators role or a super user, as the three
        // requests below check against a plain registered user.
        controller.AddUserPortfolio(new UserPortfolio { UserID = -50, Symbol = "NHY", Companyname = "Norsk Hydro ASA" });

        Assert.Equal(new[] { "OWN" }, Symbols(Read(Send("stubs/Default.aspx?mid=1&uid=" + userId + "&roles=Registered Users"))));
        Assert.Contains("NHY", Symbols(Read(Send("stubs/Default.aspx?mid=1&uid=" + userId + "&roles=Registered Users,Administrators"))));
        Assert.Contains("NHY", Symbols(Read(Send("stubs/Default.aspx?mid=1&uid=" + userId + "&super=1"))));
    }

    [Fact]
    public void SymbolIsAddedOnceWhenTheQuoteServiceKnowsIt()
    {
        string url = "stubs/Default.aspx?mid=1&uid=" + DataTests.NewId();
        // " aapl" is stored as "AAPL", so the added symbol is trimmed and upper-cased before the
        // lookup.
        string page = Read(PostBack(url, Read(Send(url)), "module$autocomplete", " aapl", "module$btnAdd", "Add"));
        Assert.Contains("color:Green;\">Successfully Added", page);
        Assert.Contains("<td>AAPL</td><td>Apple Inc.</td>", page);

        // The '#' ends the quote URL before its fields, so the service answers a line without a comma.
        page = Read(PostBack(url, page, "module$autocomplete", "AAPL#", "module$btnAdd", "Add"));
        Assert.Contains("color:Red;\">Symbol can't be added !!!", page);

        // An unknown symbol gets its own message, and a symbol the user already holds is refused,
        // leaving one AAPL row.
        page = Read(PostBack(url, page, "module$autocomplete", "nosuch", "module$btnAdd", "Add"));
        Assert.Equal("Invalid Symbol !!!!", Message(page));
        page = Read(PostBack(url, page, "module$autocomplete", "AAPL", "module$btnAdd", "Add"));
        Assert.Equal("Symbol can't be added !!!", Message(page));
        Assert.Equal(new[] { "AAPL" }, Symbols(page));
    }

    [Fact]
    public void DeleteLinkRemovesThatSymbolOnly()
    {
        string url = "stubs/Default.aspx?mid=1&uid=" + DataTests.NewId();
        string page = Read(PostBack(url, Read(Send(url)), "module$autocomplete", "IBM", "module$btnAdd", "Add"));
        page = Read(PostBack(url, page, "module$autocomplete", "MSFT", "module$btnAdd", "Add"));
        Assert.Equal(new[] { "IBM", "MSFT" }, Symbols(page));

        // The delete link in the MSFT row is a __doPostBack call whose quotes are encoded as
        // &#39;, and its first argument is the control to post back to.
        string link = Regex.Match(page, "<td>MSFT</td>.*?__doPostBack\\(&#39;([^&]+)&#39;", RegexOptions.Singleline).Groups[1].Value;
        page = Read(PostBack(url, page, "__EVENTTARGET", link));
        Assert.Equal("Successfully Deleted", Message(page));
        Assert.Equal(new[] { "IBM" }, Symbols(page));
    }

    [Fact]
    public void SettingsAreShownUpdatedOrLeftOnCancel()
    {
        string page = "stubs/Default.aspx?mid=" + DataTests.NewId() + "&uid=2";
        string edit = page + "&ctl=Edit";
        // Reads the checked value of each radio list on a fresh edit page, in page order; no value
        // is checked before settings are saved.
        Func<string[]> selected = () => Regex.Matches(Read(Send(edit)), "value=\"(\\d)\" checked").Cast<Match>().Select(match => match.Groups[1].Value).ToArray();
        Assert.Empty(selected());

        using (HttpWebResponse response = PostBack(edit, Read(Send(edit)), "module$RadioButtonList", "1", "module$RadioButtonList1", "0", "module$RadioButtonList2", "1", "__EVENTTARGET", "module$cmdUpdate"))
        {
            // Update saves and redirects to the view page, which is the edit address without ctl
            // and so starts with a slash as a path.
            Assert.Equal("/" + page, response.Headers["Location"]);
        }
        Assert.Equal(new[] { "1", "0", "1" }, selected());

        // Cancel redirects the same way without saving, so the changed first list is not stored.
        using (HttpWebResponse response = PostBack(edit, Read(Send(edit)), "module$RadioButtonList", "0", "__EVENTTARGET", "module$cmdCancel"))
        {
            Assert.Equal("/" + page, response.Headers["Location"]);
        }
        Assert.Equal(new[] { "1", "0", "1" }, selected());
    }

    [Fact]
    public void AccordionHasAHeaderAndContentPerChild()
    {
        // Each child of node 1001 becomes an h3 header, with a trailing space, followed by a div
        // with its content.
        Assert.Matches("<div id='accordion[-0-9a-f]+'><h3>Opening hours </h3><div>Weekdays 9 to 17.</div><h3>Delivery </h3><div>Within three days.</div>"
            + "<h3>Returns </h3><div>Within thirty days.</div></div>", Read(Send("stubs/Macro.aspx?settingNodeId=1001")));
    }

    [Fact]
    public void TabsHaveALinkAndContentPerChild()
    {
        string tabs = "<div id='tabs[-0-9a-f]+'><ul><li><a href='#tabId-1'>Funds</a></li><li><a href='#tabId-2'>Shares</a></li></ul>"
            + " <div id='tabId-1'>Index funds.</div> <div id='tabId-2'>Listed shares.</div></div>";
        Assert.Matches(tabs, Read(Send("stubs/Macro.aspx?settingNodeId=1002")));
        // A second render of the same node gives the same ids, so tab numbering starts again from
        // 1 on each page.
        Assert.Matches(tabs, Read(Send("stubs/Macro.aspx?settingNodeId=1002")));
        Assert.Matches("<div id='tabs[-0-9a-f]+'><ul><li><a href='#tabId-1'>Opening hours</a></li><li><a href='#tabId-2'>Delivery</a></li>"
            + "<li><a href='#tabId-3'>Returns</a></li></ul> <div id='tabId-1'>", Read(Send("stubs/Macro.aspx?settingNodeId=1003")));
        Assert.DoesNotContain("tabs", Read(Send("stubs/Macro.aspx")));

        // Pages rendered at the same time each hold only their own tabs.
        ServicePointManager.DefaultConnectionLimit = 8;
        // Even i asks for node 1002 with two tabs and odd i for node 1003 with three, and
        // AsOrdered keeps each page at its index, so page 1 must hold 3 list items.
        string[] pages = Enumerable.Range(0, 160).AsParallel().AsOrdered().WithDegreeOfParallelism(8)
            .Select(i => Read(Send("stubs/Macro.aspx?settingNodeId=" + (1002 + i % 2)))).ToArray();
        Assert.All(Enumerable.Range(0, pages.Length), i => Assert.Equal(2 + i % 2, Regex.Matches(pages[i], "<li>").Count));
    }

    [Fact]
    public void AppTestPageLoadsTheUserRecords()
    {
        using (HttpWebResponse response = Send("BelbeNo/LanbeVik/AppTestPage.aspx"))
        {
            // GetResponse throws for an error status, so a failing page fails the test before this
            // check.
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        }
    }
}
