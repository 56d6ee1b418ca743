namespace LanbeVik
{
    public partial class AppTestPage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
