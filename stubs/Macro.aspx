<%@ Page Language="C#" %>
<%-- Stand-in for an Umbraco page: loads AddEditTab with settingNodeId from the request, as a macro parameter would. --%>
<script runat="server">
    protected void Page_Init(object sender, EventArgs e)
    {
        BelbeNo.uAccordionTab.AddEditTab tab = (BelbeNo.uAccordionTab.AddEditTab)LoadControl("~/BelbeNo/uAccordionTab/AddEditTab.ascx");
        tab.settingNodeId = Request["settingNodeId"];
        form1.Controls.Add(tab);
    }
</script>
<!DOCTYPE html>
<html>
<head><title>uAccordionTab</title></head>
<body>
  <form id="form1" runat="server"></form>
</body>
</html>
