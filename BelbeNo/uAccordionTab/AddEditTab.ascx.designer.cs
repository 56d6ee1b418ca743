namespace BelbeNo.uAccordionTab
{
    public partial class AddEditTab
    {
        protected global::System.Web.UI.WebControls.Panel pnlTab;

        protected global::System.Web.UI.WebControls.Literal litContentTab;
    }
}
