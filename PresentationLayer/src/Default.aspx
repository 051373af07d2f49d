<%@ Page Title="Sign in" Language="C#" MasterPageFile="~/Default1_Plain.master" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="PresentationLayer.Default" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Sign in</h2>
    <p>E-mail<br />
        <asp:TextBox ID="txtEmail" runat="server" MaxLength="100" />
        <asp:RequiredFieldValidator ID="rfvEmail" runat="server" ControlToValidate="txtEmail" ErrorMessage="Enter your e-mail" Display="Dynamic" />
        <asp:RegularExpressionValidator ID="revEmail" runat="server" ControlToValidate="txtEmail" ErrorMessage="Enter a valid e-mail" Display="Dynamic"
            ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" /></p>
    <p>Password<br />
        <asp:TextBox ID="txtPwd" runat="server" TextMode="Password" MaxLength="50" />
        <asp:RequiredFieldValidator ID="rfvPwd" runat="server" ControlToValidate="txtPwd" ErrorMessage="Enter your password" Display="Dynamic" /></p>
    <p><asp:Button ID="btnLogin" runat="server" Text="Sign in" OnClick="btnLogin_Click" /></p>
    <p><a href="Permit/ForgotPassword.aspx">Forgot password?</a> | <a href="Permit/Registration.aspx">Register as a transporter</a></p>
</asp:Content>
