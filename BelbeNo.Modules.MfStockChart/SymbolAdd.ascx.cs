/*
 * Page that manages a list of stock symbols. Add looks the symbol up with an HTTP request to a
 * remote quote CSV service. If the second field of the reply is not "N/A", it stores the symbol
 * and the returned name through the controller. A grid shows the list, and its delete command
 * removes an entry by id. Administrators and superusers share one list stored under user id -50,
 * while every other user has their own list. GetData rebinds the grid after each add or delete.
 */
using System;
using System.Net;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Drawing;


namespace BelbeNo.Modules.MfStockChart
{
    public class SymbolAdd : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        protected System.Web.UI.WebControls.TextBox autocomplete;
        protected System.Web.UI.WebControls.Button btnAdd;
        protected System.Web.UI.WebControls.GridView grdSymbol;
        protected System.Web.UI.WebControls.Label lblMessage;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Cleared only on the first request, so a message set by a handler survives its
                // postback.
                lblMessage.Text = "";
                GetData();
            }
        }

        protected void btnAddClick(object sender, EventArgs e)
        {
            // Trimmed and upper-cased, so " abc " is both queried and stored as "ABC".
            string symbol = autocomplete.Text.Trim().ToUpper();
            string quoteLine = null;

            try
            {
                string url = "http://download.finance.yahoo.com/d/quotes.csv?s=" + symbol + "&f=nd1";
                HttpWebRequest wr = (HttpWebRequest)WebRequest.Create(url);
                using (HttpWebResponse hwrs = (HttpWebResponse)wr.GetResponse())
                using (System.IO.StreamReader srs = new System.IO.StreamReader(hwrs.GetResponseStream(), Encoding.ASCII))
                {
                    // Only the first line of the reply is used, with quote marks removed. An empty
                    // body makes ReadLine return null, which throws and lands in the catch below.
                    quoteLine = srs.ReadLine().Replace("\"", "");
                }
                string[] quoteFields = quoteLine.Split(',');

                // A reply with fewer than two fields throws IndexOutOfRangeException and is
                // reported by the catch as a failed add.
                if (quoteFields[1] == "N/A")
                {
                    lblMessage.ForeColor = Color.Red;
                    lblMessage.Text = "Invalid Symbol !!!!";
                }
                else
                {
                    UserPortfolio objUserPortfolio = new UserPortfolio();

                    // Admins write to the shared list id -50, which GetData reads for them as
                    // well.
                    if (IsAdmin() == true)
                    {
                        objUserPortfolio.UserID = -50;
                    }
                    else
                    {
                        objUserPortfolio.UserID = UserInfo.UserID;
                    }

                    objUserPortfolio.Symbol = symbol;
                    // The stored name is the first field of the service reply, not anything the
                    // user typed.
                    objUserPortfolio.Companyname = quoteFields[0];
                    objUserPortfolio.Flag = 0;
                    MfStockChartController objMfStockCharts = new MfStockChartController();

                    int retVal = objMfStockCharts.AddUserPortfolio(objUserPortfolio);
                    
                    // retVal is the affected-row count from the provider, and only exactly 1
                    // counts as success.
                    if (retVal == 1)
                    {
                        lblMessage.ForeColor = Color.Green;
                        lblMessage.Text = "Successfully Added";
                    }
                    else
                    {
                        lblMessage.ForeColor = Color.Red;
                        lblMessage.Text = "Symbol can't be added !!!";
                    }
                }
                
            }
            catch
            {
                lblMessage.ForeColor = Color.Red;
                lblMessage.Text = "Symbol can't be added !!!";
            }
            // Rebinds the grid whether or not the add succeeded.
            GetData();
        }


        protected void grdSymbol_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            try
            {
                
                    // Any other grid command is ignored.
                    if (e.CommandName == "symbolDelete")
                    {

                        // CommandArgument must hold the numeric UserPortfolioID; a non-numeric
                        // value throws and shows the delete-failed message.
                        int userPortfolioID = Convert.ToInt32(e.CommandArgument);

                        UserPortfolio objUserPortfolio = new UserPortfolio();
                        objUserPortfolio.UserPortfolioID = userPortfolioID;
                        MfStockChartController objMfStockCharts = new MfStockChartController();
                        objMfStockCharts.DeleteUserPortfolio(objUserPortfolio);
                        lblMessage.ForeColor = Color.Green;
                        lblMessage.Text = "Successfully Deleted";
                        GetData();
                    }
                }
            
            catch
            {
                lblMessage.ForeColor = Color.Red;
                lblMessage.Text = "Symbol can't be deleted !!!";
            }
        }

        private void GetData()
        {
            UserPortfolio objUserPortfolio = new UserPortfolio();

            // Uses the same id rule as btnAddClick, so the grid shows the list that add writes to.
            if (IsAdmin() == true)
            {
                objUserPortfolio.UserID = -50;
            }
            else
            {
                objUserPortfolio.UserID = UserInfo.UserID;
            }

            MfStockChartController objMfStockCharts = new MfStockChartController();

            grdSymbol.DataSource = objMfStockCharts.GetUserPortfolio(objUserPortfolio);
            grdSymbol.DataBind();
        }

        /// <summary>
        /// True for members of the portal's administrator role and for superusers.
        /// </summary>
        private bool IsAdmin()
        {
            return (UserInfo.IsInRole(PortalSettings.AdministratorRoleName) || UserInfo.IsSuperUser);
        }

    }
}
