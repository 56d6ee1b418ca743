<%@ Control Language="C#" AutoEventWireup="true" Inherits="BelbeNo.Modules.MfStockChart.EditMfStockChart" %>
<%@ Register TagPrefix="dnn" Namespace="DotNetNuke.UI.UserControls" Assembly="Stubs" %>
<dnn:LabelControl ID="lblContent" runat="server" Text="Stock chart settings" />
<asp:RadioButtonList ID="RadioButtonList" runat="server" RepeatDirection="Horizontal">
  <asp:ListItem Value="1">Show search</asp:ListItem>
  <asp:ListItem Value="0">Hide search</asp:ListItem>
</asp:RadioButtonList>
<asp:RadioButtonList ID="RadioButtonList1" runat="server" RepeatDirection="Horizontal">
  <asp:ListItem Value="1">Show service 1</asp:ListItem>
  <asp:ListItem Value="0">Hide service 1</asp:ListItem>
</asp:RadioButtonList>
<asp:RadioButtonList ID="RadioButtonList2" runat="server" RepeatDirection="Horizontal">
  <asp:ListItem Value="1">Show service</asp:ListItem>
  <asp:ListItem Value="0">Hide service</asp:ListItem>
</asp:RadioButtonList>
<asp:LinkButton ID="cmdUpdate" runat="server" Text="Update" OnClick="cmdUpdate_Click" />
<asp:LinkButton ID="cmdCancel" runat="server" Text="Cancel" OnClick="cmdCancel_Click" CausesValidation="false" />
