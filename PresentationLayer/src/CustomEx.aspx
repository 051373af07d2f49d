<%@ Page Title="Error" Language="C#" MasterPageFile="~/Default1_Plain.master" AutoEventWireup="true" CodeBehind="CustomEx.aspx.cs" Inherits="PresentationLayer.CustomEx" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegistration" runat="server">
        <ContentTemplate>
            <p><asp:Label ID="lblCustomEx" runat="server" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
