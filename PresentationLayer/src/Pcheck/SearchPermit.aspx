<%@ Page Title="Search permit" Language="C#" MasterPageFile="~/Default1_ops.Master" AutoEventWireup="true" CodeBehind="SearchPermit.aspx.cs" Inherits="PresentationLayer.Pcheck.SearchPermit" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Search permit</h2>
    <p><asp:Label ID="lbldesi" runat="server" /></p>
    <table>
        <tr id="trgalc" runat="server"><td>Permit number</td><td>
            <asp:TextBox ID="txtSearch" runat="server" OnTextChanged="txtSearch_TextChanged" />
            <asp:RequiredFieldValidator ID="rfvSearch" runat="server" ControlToValidate="txtSearch" ErrorMessage="Enter the permit number" Display="Dynamic" />
            <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" /></td></tr>
    </table>
</asp:Content>
