<%@ Control Language="C#" AutoEventWireup="true" Inherits="BelbeNo.uAccordionTab.AddEditTab" %>
<asp:Panel ID="pnlTab" runat="server">
  <asp:Literal ID="litContentTab" runat="server" />
</asp:Panel>
