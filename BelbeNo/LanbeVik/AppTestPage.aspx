<%@ Page Language="C#" AutoEventWireup="true" Inherits="LanbeVik.AppTestPage" %>
<!DOCTYPE html>
<html>
<head><title>AppTestPage</title></head>
<body>
  <form id="form1" runat="server"></form>
</body>
</html>
