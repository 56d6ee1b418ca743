<%@ Page Language="C#" %>
<%-- Stand-in for a DotNetNuke page: loads the module control that the request names (ctl=Edit
     for EditMfStockChart, else SymbolAdd) with its ModuleId (mid), the current user (uid, roles,
     super; standing in for DotNetNuke's login) and the portal's settings. --%>
<script runat="server">
    protected void Page_Init(object sender, EventArgs e)
    {
        DotNetNuke.Entities.Modules.PortalModuleBase module = (DotNetNuke.Entities.Modules.PortalModuleBase)LoadControl(
            "~/BelbeNo.Modules.MfStockChart/" + (Request["ctl"] == "Edit" ? "EditMfStockChart" : "SymbolAdd") + ".ascx");
        module.ID = "module";
        module.ModuleId = int.Parse(Request["mid"] ?? "1");
        module.UserInfo = new DotNetNuke.Entities.Users.UserInfo();
        module.UserInfo.UserID = int.Parse(Request["uid"] ?? "1");
        module.UserInfo.Roles = (Request["roles"] ?? "").Split(',');
        module.UserInfo.IsSuperUser = Request["super"] == "1";
        module.PortalSettings = new DotNetNuke.Entities.Portals.PortalSettings();
        module.PortalSettings.AdministratorRoleName = "Administrators";
        form1.Controls.Add(module);
    }
</script>
<!DOCTYPE html>
<html>
<head><title>MfStockChart</title></head>
<body>
  <form id="form1" runat="server"></form>
</body>
</html>
