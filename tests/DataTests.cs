// The module's data jobs through MfStockChartController, as DotNetNuke calls it, against MariaDB.
using System;
using System.Data;
using System.Linq;
using BelbeNo.Modules.MfStockChart;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Services.Search;
using Xunit;

public class DataTests
{
    /// <summary>
    /// xUnit builds a new DataTests for each test, so each test gets its own controller and no
    /// state is shared through this field.
    /// </summary>
    MfStockChartController controller = new MfStockChartController();

    /// <summary>
    /// Masking with 0xFFFFFFF keeps the low 28 bits, so the id is never negative and at most
    /// 268435455 (a hash of -1 gives exactly that), and a fresh id per test keeps its rows apart
    /// from other runs in the shared database.
    /// </summary>
    internal static int NewId()
    {
        return Guid.NewGuid().GetHashCode() & 0xFFFFFFF;
    }

    /// <summary>
    /// Takes the last listed row as the one just added, so when the add is refused it returns the
    /// previous last row, or null when there is none.
    /// </summary>
    MfStockChartInfo Add(int moduleId, string content, int userId)
    {
        controller.AddMfStockChart(new MfStockChartInfo { ModuleId = moduleId, Content = content, CreatedByUser = userId });
        return controller.GetMfStockCharts(moduleId).LastOrDefault();
    }

    [Fact]
    public void ModuleContentIsAddedReadUpdatedAndDeleted()
    {
        int moduleId = NewId();
        MfStockChartInfo first = Add(moduleId, "first", 2);
        Add(moduleId, "second", 3);
        // Content of spaces only is not stored, as the next assertion shows with just two rows.
        Add(moduleId, "  ", 3);
        Assert.Equal(new[] { "first", "second" }, controller.GetMfStockCharts(moduleId).Select(item => item.Content));

        first.Content = "changed";
        controller.UpdateMfStockChart(first);
        // An update to blank content is ignored, so the row keeps "changed".
        first.Content = " ";
        controller.UpdateMfStockChart(first);
        Assert.Equal("changed", controller.GetMfStockChart(moduleId, first.ItemId).Content);

        controller.DeleteMfStockChart(moduleId, first.ItemId);
        Assert.Null(controller.GetMfStockChart(moduleId, first.ItemId));
        Assert.Equal("second", controller.GetMfStockCharts(moduleId).Single().Content);
    }

    [Fact]
    public void SearchGivesOneItemPerContent()
    {
        int moduleId = NewId();
        MfStockChartInfo first = Add(moduleId, "Oslo Bors", 4);
        MfStockChartInfo second = Add(moduleId, "Nasdaq", 5);

        SearchItemInfoCollection items = controller.GetSearchItems(new ModuleInfo { ModuleID = moduleId, ModuleTitle = "Stocks" });

        Assert.Equal(2, items.Count);
        // Each search item takes its Author from CreatedByUser, its PubDate from CreatedDate and
        // its GUID as "ItemId=" plus the item's id, in the order the rows were added.
        Assert.Equal(new object[] { "Oslo Bors", 4, first.CreatedDate, "ItemId=" + first.ItemId },
            new object[] { items[0].Content, items[0].Author, items[0].PubDate, items[0].GUID });
        Assert.Equal(new object[] { "Nasdaq", 5, "ItemId=" + second.ItemId },
            new object[] { items[1].Content, items[1].Author, items[1].GUID });
    }

    [Fact]
    public void ExportedContentImportsIntoAnotherModule()
    {
        int moduleId = NewId(), otherModuleId = NewId();
        Add(moduleId, "<b>AT&T</b>", 2);
        Add(moduleId, "plain", 2);

        // Each row becomes one MfStockChart element in order, with the markup in its content
        // escaped, so "<b>AT&T</b>" comes out as entities.
        string xml = controller.ExportModule(moduleId);
        Assert.Equal("<MfStockCharts><MfStockChart><content>&lt;b&gt;AT&amp;T&lt;/b&gt;</content></MfStockChart>"
            + "<MfStockChart><content>plain</content></MfStockChart></MfStockCharts>", xml);
        // The user id given to the import becomes CreatedByUser of each new row, as the last
        // assertion checks with 7.
        controller.ImportModule(otherModuleId, xml, "01.00.00", 7);

        Assert.Equal(new[] { "<b>AT&T</b>", "plain" }, controller.GetMfStockCharts(otherModuleId).Select(item => item.Content));
        Assert.All(controller.GetMfStockCharts(otherModuleId), item => Assert.Equal(7, item.CreatedByUser));
    }

    [Fact]
    public void PortfolioHoldsEachSymbolOncePerUser()
    {
        int userId = NewId(), otherUserId = NewId();
        UserPortfolio portfolio = new UserPortfolio { UserID = userId, Symbol = "AAPL", Companyname = "Apple Inc." };
        // AddUserPortfolio returns 1 when the row is stored and 0 when that user already holds the
        // symbol.
        Assert.Equal(1, controller.AddUserPortfolio(portfolio));
        Assert.Equal(0, controller.AddUserPortfolio(portfolio));
        controller.AddUserPortfolio(new UserPortfolio { UserID = userId, Symbol = "IBM", Companyname = "IBM" });
        controller.AddUserPortfolio(new UserPortfolio { UserID = otherUserId, Symbol = "MSFT", Companyname = "Microsoft" });

        DataTable rows = controller.GetUserPortfolio(new UserPortfolio { UserID = userId });
        Assert.Equal(new[] { "AAPL", "IBM" }, rows.Rows.Cast<DataRow>().Select(row => row["Symbol"]));

        // A row is deleted by its UserPortfolioID alone; the user's other symbol stays.
        controller.DeleteUserPortfolio(new UserPortfolio { UserPortfolioID = Convert.ToInt32(rows.Rows[0]["UserPortfolioID"]) });
        Assert.Equal(new[] { "IBM" }, controller.GetUserPortfolio(portfolio).Rows.Cast<DataRow>().Select(row => row["Symbol"]));
    }

    [Fact]
    public void SettingsAreStoredAndReplaced()
    {
        int moduleId = NewId();
        // The second call replaces the first, so one row with 0, 1, 1 in column order remains.
        controller.mfs_StockSettings(moduleId, 1, 0, 1);
        controller.mfs_StockSettings(moduleId, 0, 1, 1);

        DataTable settings = controller.GetDivSettings(moduleId);
        Assert.Equal(new object[] { 0, 1, 1 }, settings.Rows.Cast<DataRow>().Single().ItemArray);
    }

    [Fact]
    public void SymbolLookupMatchesPartOfTheCompanyName()
    {
        string company = "Fjord " + NewId() + " Shipping";
        controller.AddUserPortfolio(new UserPortfolio { UserID = NewId(), Symbol = "FJS", Companyname = company });

        // For "Fjord 123 Shipping" the slice from index 3, ten characters long, is "rd 123 Shi":
        // it holds the test's id, which narrows the match to this company.
        DataTable symbols = controller.GetSymbols(company.Substring(3, 10));
        Assert.Equal("FJS", symbols.Rows.Cast<DataRow>().Single()["Symbol"]);
    }
}
