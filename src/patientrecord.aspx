<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="patientrecord.aspx.cs" Inherits="PR_PatientRecord" %>
<!DOCTYPE html>
<html>
<head>
    <title>Patient Record</title>
    <script src="/javascript/jquery/jquery.min.js"></script>
    <script>
        function chrnological()
        {
            $('#divprevnext').show();
        }
    </script>
</head>
<body>
    <form runat="server">
        <asp:DropDownList ID="drpMenuOrder" runat="server" AutoPostBack="true" OnSelectedIndexChanged="drpMenuOrder_OnSelectedIndexChanged">
            <asp:ListItem Value="C" Text="Consult type" Selected="True" />
            <asp:ListItem Value="O" Text="Chronological" />
        </asp:DropDownList>
        <div id="divCheck"></div>
        <div id="divprevnext" style="display:none"></div>
        <div id="menuContainer" class="menuContainer">
            <asp:Repeater ID="rptMenu" runat="server">
                <ItemTemplate><div><%# Eval("ConsultDate") %> <%# Eval("ConsultType") %> <%# Eval("DoCode") %></div></ItemTemplate>
            </asp:Repeater>
        </div>
    </form>
</body>
</html>
