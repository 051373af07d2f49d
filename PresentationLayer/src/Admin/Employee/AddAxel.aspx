<%@ Page Title="Add axle configuration" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="AddAxel.aspx.cs" Inherits="PresentationLayer.Admin.Employee.AddAxel" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2><asp:Label ID="lbldesi" runat="server" />Add axle configuration</h2>
    <table>
        <tr><td><asp:Label ID="lblCargo" runat="server" Text="Configuration type" /></td><td>
            <asp:DropDownList ID="ddlCargo" runat="server" />
            <asp:RequiredFieldValidator ID="rfvCargo" runat="server" ControlToValidate="ddlCargo" InitialValue="" ErrorMessage="Select the configuration type" Display="Dynamic" /></td></tr>
        <tr><td>Axle configuration (e.g. 1+2+3)</td><td>
            <asp:TextBox ID="txtAC" runat="server" AutoPostBack="true" OnTextChanged="txtAC_TextChanged" CausesValidation="false" />
            <asp:RequiredFieldValidator ID="rfvAC" runat="server" ControlToValidate="txtAC" ErrorMessage="Enter the axle configuration" Display="Dynamic" /></td></tr>
        <tr><td>Number of axles</td><td>
            <asp:TextBox ID="txtNA" runat="server" OnTextChanged="txtNA_TextChanged" />
            <asp:RequiredFieldValidator ID="rfvNA" runat="server" ControlToValidate="txtNA" ErrorMessage="Enter the number of axles" Display="Dynamic" />
            <asp:RegularExpressionValidator ID="revNA" runat="server" ControlToValidate="txtNA" ValidationExpression="^\d{1,2}$" ErrorMessage="Enter a whole number" Display="Dynamic" /></td></tr>
        <asp:PlaceHolder ID="phAxel" runat="server" />
        <tr><td>Total GVM (kg)</td><td>
            <asp:TextBox ID="txtGVM" runat="server" />
            <asp:RequiredFieldValidator ID="rfvGVM" runat="server" ControlToValidate="txtGVM" ErrorMessage="Enter the total GVM" Display="Dynamic" />
            <asp:RegularExpressionValidator ID="revGVM" runat="server" ControlToValidate="txtGVM" ValidationExpression="^\d{1,9}$" ErrorMessage="Enter a whole number" Display="Dynamic" /></td></tr>
    </table>
    <p><asp:Button ID="btnSubmit" runat="server" Text="Add" OnClick="btnSubmit_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" /></p>
</asp:Content>
