<%@ Page Title="Change password" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="ChangePassword.aspx.cs" Inherits="PresentationLayer.Admin.ChangePassword" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegistration" runat="server">
        <ContentTemplate>
            <h2>Change password</h2>
            <p>Current password<br />
                <asp:TextBox ID="txtCurrent" runat="server" TextMode="Password" />
                <asp:RequiredFieldValidator ID="rfvCurrent" runat="server" ControlToValidate="txtCurrent" ErrorMessage="Enter the current password" Display="Dynamic" /></p>
            <p>New password<br />
                <asp:TextBox ID="txtPass" runat="server" TextMode="Password" />
                <asp:RequiredFieldValidator ID="rfvPass" runat="server" ControlToValidate="txtPass" ErrorMessage="Enter the new password" Display="Dynamic" /></p>
            <p>Confirm new password<br />
                <asp:TextBox ID="txtConfirm" runat="server" TextMode="Password" />
                <asp:RequiredFieldValidator ID="rfvConfirm" runat="server" ControlToValidate="txtConfirm" ErrorMessage="Confirm the new password" Display="Dynamic" />
                <asp:CompareValidator ID="cvConfirm" runat="server" ControlToValidate="txtConfirm" ControlToCompare="txtPass" ErrorMessage="The passwords do not match" Display="Dynamic" /></p>
            <p><asp:Button ID="btnReg" runat="server" Text="Change password" OnClick="btnReg_Click" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
