<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WebForm1.aspx.cs" Inherits="KsięgaGości.WebForm1" %>

<!DOCTYPE html>

<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>Księga gości</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <h1>Księga gości</h1>
        <p>
            Nazwa użytkownika:<br />
            <asp:TextBox ID="TextBox1" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TextBox1"
                ErrorMessage="Podaj nazwę użytkownika" Text="*" ForeColor="Red" />
            <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="TextBox1"
                ValidationExpression=".{1,30}" ErrorMessage="Nazwa użytkownika może mieć najwyżej 30 znaków" Text="*" ForeColor="Red" />
        </p>
        <p>
            Treść wpisu:<br />
            <asp:TextBox ID="TextBox2" runat="server" TextMode="MultiLine" Rows="5" Columns="50" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="TextBox2"
                ErrorMessage="Podaj treść wpisu" Text="*" ForeColor="Red" />
        </p>
        <asp:ValidationSummary ID="ValidationSummary1" runat="server" HeaderText="Popraw dane:" ForeColor="Red" />
        <asp:Button ID="Button1" runat="server" Text="Dodaj wpis" OnClick="Button1_Click" />
        <hr />
        <asp:Label ID="Label1" runat="server" EnableViewState="false" />
    </form>
</body>
</html>
