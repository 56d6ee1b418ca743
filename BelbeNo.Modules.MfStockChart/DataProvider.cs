/*
 * Defines the abstract data-access contract for the module and keeps one shared instance of it.
 * The static constructor runs once, before the type is first used, and asks DotNetNuke's
 * reflection helper to build the concrete provider configured for the "data" provider type under
 * this module's namespace. Instance() only returns that stored object, so the controller reaches
 * storage solely through Instance() and these abstract methods.
 */
using System.Data;
using DotNetNuke;
using DotNetNuke.Framework;
using DotNetNuke.Framework.Providers;
using Microsoft.ApplicationBlocks.Data;
using DotNetNuke.Common.Utilities;
namespace BelbeNo.Modules.MfStockChart
{
    public abstract class DataProvider
    {
        #region Private Members
        /// <summary>
        /// Set once by CreateProvider from the static constructor and shared by every caller for
        /// the life of the application domain.
        /// </summary>
        private static DataProvider objProvider = null;
        #endregion
        #region Constructors
        static DataProvider()
        {
            CreateProvider();
        }
        #endregion
        #region Shared/Static Methods

        private static void CreateProvider()
        {
            // No retry happens later, so Instance() hands back whatever this call stored.
            objProvider = ((DataProvider)Reflection.CreateObject("data", "BelbeNo.Modules.MfStockChart", ""));
        }
        
        public static DataProvider Instance()
        {
            return objProvider;
        }
        #endregion
        #region Abstract Methods
        public abstract IDataReader GetMfStockCharts(int ModuleId);
        public abstract IDataReader GetMfStockChart(int ModuleId, int ItemId);
        public abstract void AddMfStockChart(int ModuleId, string Content, int UserId);
        public abstract void UpdateMfStockChart(int ModuleId, int ItemId, string Content, int UserId);
        public abstract void DeleteMfStockChart(int ModuleId, int ItemId);
        public abstract int AddUserPortfolio(int Flag, int UserID, string Symbol,string Companyname);
        public abstract DataTable GetUserPortfolio(int UserID);
        public abstract void DeleteUserPortfolio(int UserPortfolioID);
        public abstract DataTable GetSymbols(string strCompanyName);
        /// <summary>
        /// Stores three integer settings for a module; GetDivSettings reads them back as columns 0,
        /// 1 and 2 in this same parameter order.
        /// </summary>
        public abstract void mfs_StockSettings(int ModuleID, int iSearch, int idivService1, int idivService);
        public abstract DataTable GetDivSettings(int ModuleID);
        #endregion
    }
}
