<%@ Page Title="Terms and conditions" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="UpdateTerms.aspx.cs" Inherits="PresentationLayer.Admin.Employee.UpdateTerms" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p><a class='navigationbar' href='Dashboard.aspx'>Dashboard</a><asp:Label ID="lblview" runat="server" /><asp:Label ID="lblter" runat="server" /></p>
    <h2><asp:Label ID="lbldesi" runat="server" />Terms and conditions</h2>
    <table>
        <tr><td>Number of terms and conditions</td><td><asp:TextBox ID="txtAC" runat="server" AutoPostBack="true" OnTextChanged="txtAC_TextChanged" />
            <asp:RequiredFieldValidator ID="rfvAC" runat="server" ControlToValidate="txtAC" ErrorMessage="Please enter the number of terms and conditions" Display="Dynamic" />
            <asp:RegularExpressionValidator ID="revAC" runat="server" ControlToValidate="txtAC" ValidationExpression="[1-9][0-9]?" ErrorMessage="Enter a number from 1 to 99" Display="Dynamic" /></td></tr>
    </table>
    <table><asp:PlaceHolder ID="phAxel" runat="server" /></table>
    <p><asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" CausesValidation="false" /></p>
</asp:Content>
