<%@ Page Title="Forgot password" Language="C#" MasterPageFile="~/Default1_Plain.master" AutoEventWireup="true" CodeBehind="ForgotPassword.aspx.cs" Inherits="PresentationLayer.Permit.ForgotPassword" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegistration" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" Text="Forgot password" /></h2>
            <p>E-mail<br />
                <asp:TextBox ID="txtEmail" runat="server" />
                <asp:RequiredFieldValidator ID="rfvEmail" runat="server" ControlToValidate="txtEmail" ErrorMessage="Enter your e-mail" Display="Dynamic" />
                <asp:RegularExpressionValidator ID="revEmail" runat="server" ControlToValidate="txtEmail" ErrorMessage="Enter a valid e-mail" Display="Dynamic"
                    ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" /></p>
            <p><asp:Button ID="btnReg" runat="server" Text="Send my password" OnClick="btnReg_Click" /></p>
            <p><a href="../Default.aspx">Back to sign in</a></p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
