<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WebForm1.aspx.cs" Inherits="PresentationLayer.Permit.WebForm1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Test page</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="MyScriptManager" runat="server" />
        <asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged">
            <asp:ListItem>Choose</asp:ListItem>
            <asp:ListItem>Test 1</asp:ListItem>
            <asp:ListItem>Test 2</asp:ListItem>
        </asp:DropDownList>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <asp:DropDownList ID="DropDownList2" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList2_SelectedIndexChanged" />
            </ContentTemplate>
            <Triggers>
                <asp:AsyncPostBackTrigger ControlID="DropDownList1" EventName="SelectedIndexChanged" />
            </Triggers>
        </asp:UpdatePanel>
        <p><asp:FileUpload ID="fuDraw" runat="server" />
           <asp:RequiredFieldValidator ID="rfvDraw" runat="server" ControlToValidate="fuDraw" ErrorMessage="Choose a file" Display="Dynamic" /></p>
        <p><asp:TextBox ID="txtDate" runat="server" />
           <asp:ImageButton ID="imgPopup" runat="server" ImageUrl="~/Images/new_blink.gif" AlternateText="Calendar" CausesValidation="false" />
           <ajaxToolkit:CalendarExtender ID="Calendar1" runat="server" TargetControlID="txtDate" Format="dd/MM/yyyy" /></p>
    </form>
</body>
</html>
