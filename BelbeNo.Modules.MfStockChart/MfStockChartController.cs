/*
 * Business layer between the module's pages and the configured DataProvider. Each public method
 * forwards to DataProvider.Instance(), turning data readers into MfStockChartInfo objects through
 * CBO and unpacking UserPortfolio objects into plain arguments. It also implements DotNetNuke's
 * search and import/export hooks. Indexing and export both read every item of a module through
 * GetMfStockCharts. Import parses the exported XML and saves each item through AddMfStockChart, so
 * blank content is dropped there too.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Xml;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Services.Search;
using System.Data;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke;
namespace BelbeNo.Modules.MfStockChart
{
    public class MfStockChartController : ISearchable, IPortable
    {
        #region Public Functions
        
        public List<MfStockChartInfo> GetMfStockCharts(int ModuleId)
        {
            // CBO maps each reader row onto a new MfStockChartInfo by matching column names to
            // property names.
            return CBO.FillCollection <MfStockChartInfo>(DataProvider.Instance().GetMfStockCharts(ModuleId));
        }

        public MfStockChartInfo GetMfStockChart(int ModuleId, int ItemId)
        {
            // Only the first row of the reader is mapped into the returned object.
            return (MfStockChartInfo)CBO.FillObject(DataProvider.Instance().GetMfStockChart(ModuleId, ItemId), typeof(MfStockChartInfo));
        }
        
        public void AddMfStockChart(MfStockChartInfo objMfStockChart)
        {
            // Whitespace-only content is skipped silently, with no error. A null Content makes
            // Trim throw.
            if (objMfStockChart.Content.Trim() != "")
            {
                DataProvider.Instance().AddMfStockChart(objMfStockChart.ModuleId, objMfStockChart.Content, objMfStockChart.CreatedByUser);
            }
        }
        
        public void UpdateMfStockChart(MfStockChartInfo objMfStockChart)
        {
            // The same blank-content rule as add applies here. CreatedByUser is passed as the
            // updating user's id.
            if (objMfStockChart.Content.Trim() != "")
            {
                DataProvider.Instance().UpdateMfStockChart(objMfStockChart.ModuleId, objMfStockChart.ItemId, objMfStockChart.Content, objMfStockChart.CreatedByUser);
            }
        }

        public int AddUserPortfolio(UserPortfolio objUserPortfolio)
        {
            // Returns the provider's result unchanged; with SqlDataProvider this is the
            // affected-row count, which SymbolAdd treats as success only when it is 1.
            return DataProvider.Instance().AddUserPortfolio(objUserPortfolio.Flag,objUserPortfolio.UserID,objUserPortfolio.Symbol,objUserPortfolio.Companyname);
            
        }

        public DataTable GetUserPortfolio(UserPortfolio objUserPortfolio)
        {
            // Only UserID is read from the object; the other members are ignored.
            return DataProvider.Instance().GetUserPortfolio(objUserPortfolio.UserID);    

        }

        public void DeleteUserPortfolio(UserPortfolio objUserPortfolio)
        {
            // Only UserPortfolioID is read, so the entry is removed by its id alone.
            DataProvider.Instance().DeleteUserPortfolio(objUserPortfolio.UserPortfolioID);
        }

        public DataTable GetSymbols(string CompanyName)
        {
            return DataProvider.Instance().GetSymbols(CompanyName);
        }
        
        public void DeleteMfStockChart(int ModuleId, int ItemId)
        {
            DataProvider.Instance().DeleteMfStockChart(ModuleId, ItemId);
        }

        public void mfs_StockSettings(int ModuleID, int iSearch, int idivService1, int idivService)
        {
            DataProvider.Instance().mfs_StockSettings(ModuleID,iSearch,idivService1,idivService);
        }

        public DataTable GetDivSettings(int ModuleID)
        {
            return DataProvider.Instance().GetDivSettings(ModuleID);
        }
        #endregion
        #region ISearchable Members
        
        public SearchItemInfoCollection GetSearchItems(ModuleInfo ModInfo)
        {
            SearchItemInfoCollection SearchItemCollection = new SearchItemInfoCollection();
            List<MfStockChartInfo> colMfStockCharts = GetMfStockCharts(ModInfo.ModuleID);
            foreach (MfStockChartInfo objMfStockChart in colMfStockCharts)
            {
                // The item's content serves as both description and body, the item id becomes the
                // search key, and a string such as "ItemId=7" links a result back to its item.
                SearchItemInfo SearchItem = new SearchItemInfo(ModInfo.ModuleTitle, objMfStockChart.Content, objMfStockChart.CreatedByUser, objMfStockChart.CreatedDate, ModInfo.ModuleID, objMfStockChart.ItemId.ToString(), objMfStockChart.Content, "ItemId=" + objMfStockChart.ItemId.ToString());
                SearchItemCollection.Add(SearchItem);
            }
            return SearchItemCollection;
        }
        #endregion
        #region IPortable Members
        
        public string ExportModule(int ModuleID)
        {
            string strXML = "";
            List<MfStockChartInfo> colMfStockCharts = GetMfStockCharts(ModuleID);
            // A module with no items exports "" rather than an empty MfStockCharts element.
            if (colMfStockCharts.Count != 0)
            {
                strXML += "<MfStockCharts>";
                foreach (MfStockChartInfo objMfStockChart in colMfStockCharts)
                {
                    strXML += "<MfStockChart>";
                    // Content is XML-encoded, so an item "a<b" is written as
                    // <content>a&lt;b</content> and import's InnerText restores "a<b".
                    strXML += "<content>" + XmlUtils.XMLEncode(objMfStockChart.Content) + "</content>";
                    strXML += "</MfStockChart>";
                }
                strXML += "</MfStockCharts>";
            }
            return strXML;
        }
        
        public void ImportModule(int ModuleID, string Content, string Version, int UserId)
        {
            XmlNode xmlMfStockCharts = Globals.GetContent(Content, "MfStockCharts");
            foreach (XmlNode xmlMfStockChart in xmlMfStockCharts.SelectNodes("MfStockChart"))
            {
                MfStockChartInfo objMfStockChart = new MfStockChartInfo();
                objMfStockChart.ModuleId = ModuleID;
                // A MfStockChart element without a content child makes SelectSingleNode return
                // null, and reading InnerText then throws.
                objMfStockChart.Content = xmlMfStockChart.SelectSingleNode("content").InnerText;
                // Imported items are credited to the importing user, not to whoever created them
                // originally.
                objMfStockChart.CreatedByUser = UserId;
                AddMfStockChart(objMfStockChart);
            }
        }
        #endregion
    }
}
