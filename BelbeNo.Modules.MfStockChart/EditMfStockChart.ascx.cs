/*
 * Settings editor for one module instance. On first load it reads the module's stored settings row
 * and preselects three radio button lists from its first three columns. On update it writes the
 * three selected values back through the controller and then redirects to the page's default view.
 * Cancel only redirects. Both button handlers pass errors to DotNetNuke's module exception
 * handler.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DotNetNuke.Common;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Services.Exceptions;
using DotNetNuke;
namespace BelbeNo.Modules.MfStockChart
{
    public class EditMfStockChart : DotNetNuke.Entities.Modules.PortalModuleBase
    {
        private int ItemId = Null.NullInteger;
        protected DotNetNuke.UI.UserControls.LabelControl lblContent;
        protected System.Web.UI.WebControls.RadioButtonList RadioButtonList;
        protected System.Web.UI.WebControls.RadioButtonList RadioButtonList1;
        protected System.Web.UI.WebControls.RadioButtonList RadioButtonList2;
        protected System.Web.UI.WebControls.LinkButton cmdUpdate;
        protected System.Web.UI.WebControls.LinkButton cmdCancel;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Loading only on the first request keeps a postback from resetting the user's choices
            // before cmdUpdate_Click reads them.
            if (!Page.IsPostBack)
            {

                try
                {
                    MfStockChartController objMfStockCharts = new MfStockChartController();
                    DataTable dt = objMfStockCharts.GetDivSettings(ModuleId);

                    // An empty table makes Rows[0] throw, and a stored value that matches no list
                    // item also throws; the empty catch then leaves the lists at their markup
                    // defaults.
                    RadioButtonList.SelectedValue = dt.Rows[0][0].ToString();
                    RadioButtonList1.SelectedValue = dt.Rows[0][1].ToString();
                    RadioButtonList2.SelectedValue = dt.Rows[0][2].ToString();
            
                }
                catch
                {
                }
            }
        }

        protected void cmdCancel_Click(object sender, EventArgs e)
        {
            try
            {
                Response.Redirect(Globals.NavigateURL(), true);
            }
            catch (Exception exc)
            {
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }
        protected void cmdUpdate_Click(object sender, EventArgs e)
        {
            try
            {

                MfStockChartController objMfStockCharts = new MfStockChartController();
                // If a list has no selection, SelectedValue is "" and Convert.ToInt32 throws, so
                // nothing is saved, no redirect happens and the error goes to the handler below.
                objMfStockCharts.mfs_StockSettings(ModuleId,Convert.ToInt32(RadioButtonList.SelectedValue),Convert.ToInt32(RadioButtonList1.SelectedValue),Convert.ToInt32(RadioButtonList2.SelectedValue));
                Response.Redirect(Globals.NavigateURL(), true);
            }
            catch (Exception exc)
            {
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }
    }
}
