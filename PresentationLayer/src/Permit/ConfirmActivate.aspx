<%@ Page Title="Activate your account" Language="C#" MasterPageFile="~/Default1_Plain.master" AutoEventWireup="true" CodeBehind="ConfirmActivate.aspx.cs" Inherits="PresentationLayer.Permit.ConfirmActivate" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegistration" runat="server">
        <ContentTemplate>
            <h2>Activate your account</h2>
            <p>An activation link has been sent to your e-mail address. Open it to activate your account, then
               <a href="../Default.aspx">sign in</a>.</p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
