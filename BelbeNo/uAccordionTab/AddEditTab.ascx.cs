/*
 * Renders an accordion or tab widget into litContentTab on the first request. A settings document
 * named by settingNodeId supplies a content node and a tab-type prevalue, and each child of that
 * content node becomes one panel from its name and tabContent property. For tab layouts,
 * createTabHeader and createTabContentBody accumulate markup in shared fields, which are then
 * wrapped in a div with a fresh tabSelector id.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using umbraco;
using umbraco.cms.businesslogic.web;


namespace BelbeNo.uAccordionTab
{
    public partial class AddEditTab : System.Web.UI.UserControl, umbraco.editorControls.userControlGrapper.IUsercontrolDataEditor
    {
        private string _dataValue;
        public string settingNodeId { get; set; }
        public object value
        {
            get
            {
                return _dataValue;
            }
            set
            {
                // Stores the string form, so assigning null throws NullReferenceException.
                _dataValue = value.ToString();
            }
        }

        public string height = string.Empty;
        public string width = string.Empty;
        public string selectedIndexText = string.Empty;
        public string tabSelector = string.Empty;
        public string tabHeader = string.Empty;
        public string tabContentBody = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {

            string contentNodeId = string.Empty;
            string dataTypeSelectedValue = string.Empty;
            this.tabHeader = string.Empty;
            this.tabContentBody = string.Empty;
            int i = 1;
            Document settingNode;

            // Markup is built only on the first request, and a postback rebuilds nothing here.
            if (!IsPostBack)
            {

                if (!string.IsNullOrEmpty(settingNodeId))
                {
                    settingNode = new Document(int.Parse(settingNodeId));
                    contentNodeId = Convert.ToString(settingNode.getProperty("contentNodeID").Value);
                    dataTypeSelectedValue = Convert.ToString(settingNode.getProperty("tabType").Value);
                    // tabType holds a prevalue id that is resolved to its display text; if it does
                    // not parse as an int, Parse throws.
                    selectedIndexText = library.GetPreValueAsString(int.Parse(dataTypeSelectedValue));
                }

                if (!string.IsNullOrEmpty(contentNodeId))
                {
                    umbraco.NodeFactory.Node contextNode = new umbraco.NodeFactory.Node(int.Parse(contentNodeId));
                    foreach (umbraco.NodeFactory.Node node in contextNode.Children)
                    {
                        settingNode = new Document(node.Id);
                        string tabContent = Convert.ToString(settingNode.getProperty("tabContent").Value);

                        // The comparisons are exact and case-sensitive, so any other text produces
                        // no markup.
                        if (selectedIndexText.Equals("Accordion"))
                        {
                            litContentTab.Text += "<h3>" + node.Name + " </h3><div>" + tabContent + "</div>";
                        }
                        if (selectedIndexText.Equals("Horizontal Tab") || selectedIndexText.Equals("Vertical Tab"))
                        {
                            // Ids run tabId-1, tabId-2 and so on, so each header link's href
                            // matches its content div.
                            createTabHeader("tabId-" + i, node.Name);
                            createTabContentBody("tabId-" + i, tabContent);
                            i++;
                        }
                    }
                    if (selectedIndexText.Equals("Accordion"))
                    {
                        // A new GUID per render keeps the id unique when several widgets share a
                        // page, giving "accordion" followed by a hyphenated 32-hex-digit GUID.
                        tabSelector = "accordion" + Guid.NewGuid();
                        litContentTab.Text = "<div id='" + tabSelector + "'>" + litContentTab.Text + "</div>";
                    }
                    if (selectedIndexText.Equals("Horizontal Tab") || selectedIndexText.Equals("Vertical Tab"))
                    {
                        tabSelector = "tabs" + Guid.NewGuid();
                        // The final shape is an outer div, then a ul of header links, then the
                        // content divs in the same order.
                        litContentTab.Text = "<div id='" + tabSelector + "'><ul>" + tabHeader + "</ul>" + tabContentBody + "</div>";
                    }
                }
            }
        }
        /// <summary>
        /// Appends to tabHeader, so calls must follow the reset in Page_Load and run in child
        /// order.
        /// </summary>
        public void createTabHeader(string tabID, string tabName)
        {
            tabHeader = tabHeader + string.Format("<li><a href='#{0}'>{1}</a></li>", tabID, tabName);
        }
        public void createTabContentBody(string tabID, string content)
        {
            tabContentBody = tabContentBody + string.Format(" <div id='{0}'>{1}</div>", tabID, content);
        }
    }
}
