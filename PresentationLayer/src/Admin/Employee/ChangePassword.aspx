<%@ Page Title="Change password" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="ChangePassword.aspx.cs" Inherits="PresentationLayer.Admin.Employee.ChangePassword" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegistration" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Change password</h2>
            <table>
                <tr id="trexpire" runat="server" visible="false"><td colspan="2"><asp:Label ID="Label1" runat="server" Text="Your password has expired, please change it." /></td></tr>
                <tr><td>Current password</td><td>
                    <asp:TextBox ID="txtCurrent" runat="server" TextMode="Password" />
                    <asp:RequiredFieldValidator ID="rfvCurrent" runat="server" ControlToValidate="txtCurrent" ErrorMessage="Enter the current password" Display="Dynamic" /></td></tr>
                <tr><td>New password</td><td>
                    <asp:TextBox ID="txtPass" runat="server" TextMode="Password" />
                    <asp:RequiredFieldValidator ID="rfvPass" runat="server" ControlToValidate="txtPass" ErrorMessage="Enter the new password" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="revPass" runat="server" ControlToValidate="txtPass" ValidationExpression=".{6,}" ErrorMessage="At least 6 characters" Display="Dynamic" /></td></tr>
                <tr><td>Confirm new password</td><td>
                    <asp:TextBox ID="txtConfirm" runat="server" TextMode="Password" />
                    <asp:RequiredFieldValidator ID="rfvConfirm" runat="server" ControlToValidate="txtConfirm" ErrorMessage="Confirm the new password" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="revConfirm" runat="server" ControlToValidate="txtConfirm" ValidationExpression=".{6,}" ErrorMessage="At least 6 characters" Display="Dynamic" />
                    <asp:CompareValidator ID="cvConfirm" runat="server" ControlToValidate="txtConfirm" ControlToCompare="txtPass" ErrorMessage="The passwords do not match" Display="Dynamic" /></td></tr>
            </table>
            <p><asp:Button ID="btnReg" runat="server" Text="Change password" OnClick="btnReg_Click" />
                <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClientClick="window.location='Dashboard.aspx';return false;" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
