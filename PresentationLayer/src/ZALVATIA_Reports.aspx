<%@ Page Title="Reports sign in" Language="C#" MasterPageFile="~/Default1_Plain.master" AutoEventWireup="true" CodeBehind="ZALVATIA_Reports.aspx.cs" Inherits="PresentationLayer.ZALVATIA_Reports" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upDefault" runat="server">
        <ContentTemplate>
            <h2>Reports sign in</h2>
            <p>User ID<br />
                <asp:TextBox ID="txtEmail" runat="server" />
                <asp:RequiredFieldValidator ID="rfvEmail" runat="server" ControlToValidate="txtEmail" ErrorMessage="Enter the user ID" Display="Dynamic" /></p>
            <p>Password<br />
                <asp:TextBox ID="txtPwd" runat="server" TextMode="Password" />
                <asp:RequiredFieldValidator ID="rfvPwd" runat="server" ControlToValidate="txtPwd" ErrorMessage="Enter the password" Display="Dynamic" /></p>
            <p><asp:Button ID="btnLogin" runat="server" Text="Sign in" OnClick="btnLogin_Click" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
