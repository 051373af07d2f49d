<%@ Page Title="Search permit" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="SearchPermit.aspx.cs" Inherits="PresentationLayer.Admin.Employee.SearchPermit" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2><asp:Label ID="lbldesi" runat="server" />Search permit</h2>
    <table>
        <tr id="trgalc" runat="server"><td>Permit number</td><td>
            <asp:TextBox ID="txtSearch" runat="server" OnTextChanged="txtSearch_TextChanged" />
            <asp:RequiredFieldValidator ID="rfvSearch" runat="server" ControlToValidate="txtSearch" ErrorMessage="Enter the permit number" Display="Dynamic" />
            <asp:RegularExpressionValidator ID="revSearch" runat="server" ControlToValidate="txtSearch" ValidationExpression="^[0-9]+$" ErrorMessage="The permit number is a number" Display="Dynamic" />
            <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" /></td></tr>
    </table>
</asp:Content>
