<%@ Page Title="Add TANESCO height" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="AddHeight.aspx.cs" Inherits="PresentationLayer.Admin.AddHeight" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2>Add TANESCO height</h2>
            <table>
                <tr><td>Height (m)</td><td>
                    <asp:TextBox ID="txtHeight" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvHeight" runat="server" ControlToValidate="txtHeight" ErrorMessage="Enter the height" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="revHeight" runat="server" ControlToValidate="txtHeight" ValidationExpression="^\d{1,9}(\.\d{1,2})?$" ErrorMessage="Enter a number (up to 2 decimals)" Display="Dynamic" /></td></tr>
            </table>
            <p><asp:Button ID="btnSubmit" runat="server" Text="Add" OnClick="btnSubmit_Click" />
                <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
