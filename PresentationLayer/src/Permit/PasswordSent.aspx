<%@ Page Title="Password sent" Language="C#" MasterPageFile="~/Default1_Plain.master" AutoEventWireup="true" CodeBehind="PasswordSent.aspx.cs" Inherits="PresentationLayer.Permit.PasswordSent" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegistration" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" Text="Password sent" /></h2>
            <p>Your password has been sent to your e-mail address. <a href="../Default.aspx">Sign in</a></p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
