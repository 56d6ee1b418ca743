<%@ Control Language="C#" AutoEventWireup="true" Inherits="BelbeNo.Modules.MfStockChart.SymbolAdd" %>
<asp:TextBox ID="autocomplete" runat="server" />
<asp:Button ID="btnAdd" runat="server" Text="Add" OnClick="btnAddClick" />
<asp:Label ID="lblMessage" runat="server" />
<asp:GridView ID="grdSymbol" runat="server" AutoGenerateColumns="false" OnRowCommand="grdSymbol_RowCommand">
  <Columns>
    <asp:BoundField DataField="Symbol" HeaderText="Symbol" />
    <asp:BoundField DataField="Companyname" HeaderText="Company" />
    <asp:TemplateField>
      <ItemTemplate>
        <asp:LinkButton ID="lnkDelete" runat="server" Text="Delete" CommandName="symbolDelete" CommandArgument='<%# Eval("UserPortfolioID") %>' />
      </ItemTemplate>
    </asp:TemplateField>
  </Columns>
</asp:GridView>
