/*
 * SQL Server implementation of DataProvider. Each override runs a stored procedure through
 * SqlHelper, passing arguments positionally against a connection string read once at construction.
 * The constructor reads the default "data" provider's settings from DotNetNuke configuration, and
 * GetFullyQualifiedName prefixes every procedure name with the database owner and object
 * qualifier. Reader methods hand an open IDataReader to the caller. Table methods return the first
 * table of a filled DataSet.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DotNetNuke.Framework.Providers; 
using Microsoft.ApplicationBlocks.Data;
using DotNetNuke.Common.Utilities;
namespace BelbeNo.Modules.MfStockChart
{
    public class SqlDataProvider : DataProvider
    {
        #region Private Members
        private const string ProviderType = "data";
        private const string ModuleQualifier = "";
        /// <summary>
        /// The field initializer runs before the constructor body, so the configuration is ready
        /// when the constructor looks up the default provider.
        /// </summary>
        private ProviderConfiguration _providerConfiguration = ProviderConfiguration.GetProviderConfiguration(ProviderType);
        private string _connectionString;
        private string _providerPath;
        private string _objectQualifier;
        private string _databaseOwner;

        #endregion

        #region Constructors
        public SqlDataProvider()
        {
            // Picks the provider entry whose name the configuration marks as default.
            Provider objProvider = ((Provider)(_providerConfiguration.Providers[_providerConfiguration.DefaultProvider]));

            // DotNetNuke's configured connection string wins; the provider's own connectionString
            // attribute is used only when that comes back empty.
            _connectionString = Config.GetConnectionString();
            if (_connectionString == "")
            {
                _connectionString = objProvider.Attributes["connectionString"];
            }
            _providerPath = objProvider.Attributes["providerPath"];
            _objectQualifier = objProvider.Attributes["objectQualifier"];
            // Normalises the qualifier so names join cleanly: "dnn" becomes "dnn_", "dnn_" stays
            // as is, and "" stays empty.
            if (_objectQualifier != "" & _objectQualifier.EndsWith("_") == false)
            {
                _objectQualifier += "_";
            }
            _databaseOwner = objProvider.Attributes["databaseOwner"];
            // Normalises the owner in the same way: "dbo" becomes "dbo.", while "" adds no prefix.
            if (_databaseOwner != "" & _databaseOwner.EndsWith(".") == false)
            {
                _databaseOwner += ".";
            }
        }
        #endregion
        #region Properties
        public string ConnectionString
        {
            get { return _connectionString; }
        }


        public string ProviderPath
        {
            get { return _providerPath; }
        }

        public string ObjectQualifier
        {
            get { return _objectQualifier; }
        }

        public string DatabaseOwner
        {
            get { return _databaseOwner; }
        }
        #endregion
        #region Private Methods
        
        /// <summary>
        /// For example, owner "dbo." and qualifier "dnn_" turn "GetMfStockCharts" into
        /// "dbo.dnn_GetMfStockCharts"; with both empty, the bare name is used.
        /// </summary>
        private string GetFullyQualifiedName(string name)
        {
            return DatabaseOwner + ObjectQualifier + name;
        }
        
        /// <summary>
        /// Converts DotNetNuke null sentinels, such as Null.NullInteger, into DBNull.Value for use
        /// as procedure parameters.
        /// </summary>
        private object GetNull(object Field)
        {
            return Null.GetNull(Field, DBNull.Value);
        }
        #endregion

        #region Public Methods
        
        public override IDataReader GetMfStockCharts(int ModuleId)
        {
            // SqlHelper matches these values to the procedure's parameters by position, so
            // argument order must follow the procedure's declaration. The open reader belongs to
            // the caller, who must close it.
            return SqlHelper.ExecuteReader(ConnectionString, GetFullyQualifiedName("GetMfStockCharts") , ModuleId);
        }
        
        public override IDataReader GetMfStockChart(int ModuleId, int ItemId)
        {
            return SqlHelper.ExecuteReader(ConnectionString, GetFullyQualifiedName("GetMfStockChart") , ModuleId, ItemId);
        }

        public override void AddMfStockChart(int ModuleId, string Content, int UserId)
        {
            SqlHelper.ExecuteNonQuery(ConnectionString, GetFullyQualifiedName("AddMfStockChart"), ModuleId, Content, UserId);
        }

        public override void UpdateMfStockChart(int ModuleId, int ItemId, string Content, int UserId)
        {
            SqlHelper.ExecuteNonQuery(ConnectionString, GetFullyQualifiedName("UpdateMfStockChart"), ModuleId, ItemId, Content, UserId);
        }
        
        public override void DeleteMfStockChart(int ModuleId, int ItemId)
        {
            SqlHelper.ExecuteNonQuery(ConnectionString, GetFullyQualifiedName("DeleteMfStockChart"), ModuleId, ItemId);
        }

        public override int AddUserPortfolio(int Flag, int UserID, string Symbol,string Companyname)
        {
            // ExecuteNonQuery returns the number of rows the procedure affected, or -1 if the
            // procedure turns off row counts, and that number is passed straight to the caller.
            return SqlHelper.ExecuteNonQuery(ConnectionString, GetFullyQualifiedName("mfs_InsertUserPortfolio"),Flag,UserID,Symbol,Companyname);

        }

        public override DataTable GetUserPortfolio(int UserID)
        {
            // Tables[0] throws if the procedure returns no result set.
            return SqlHelper.ExecuteDataset(ConnectionString, GetFullyQualifiedName("mfs_GetUserPortfolio"), UserID).Tables[0];

        }

        public override void DeleteUserPortfolio(int UserPortfolioID)
        {
            SqlHelper.ExecuteNonQuery(ConnectionString, GetFullyQualifiedName("mfs_DeleteUserPortfolio"), UserPortfolioID);
        }

        public override DataTable GetSymbols(string CompanyName)
        {
            return SqlHelper.ExecuteDataset(ConnectionString, GetFullyQualifiedName("mfs_SymbolLookUp"), CompanyName).Tables[0];
        }
        
        public override void mfs_StockSettings(int ModuleID, int iSearch, int idivService1, int idivService)
        {
            // Values go to the procedure in this order, which must match the order GetDivSettings
            // reads back as columns.
            SqlHelper.ExecuteNonQuery(ConnectionString, GetFullyQualifiedName("mfs_InsertStockSettings"), ModuleID, iSearch, idivService1, idivService);
        }

        public override DataTable GetDivSettings(int ModuleID)
        {
            return SqlHelper.ExecuteDataset(ConnectionString, GetFullyQualifiedName("mfs_GetDivSettings"), ModuleID).Tables[0];
        }
        #endregion

    }
}
