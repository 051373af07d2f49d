<%@ Page Title="Thank you" Language="C#" MasterPageFile="~/Default1.Master" AutoEventWireup="true" CodeBehind="Thankyou.aspx.cs" Inherits="PresentationLayer.Permit.Thankyou" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegistration" runat="server">
        <ContentTemplate>
            <h2>Thank you</h2>
            <p><a href="Dashboard.aspx">Back to the dashboard</a></p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
