<%@ Page Title="Payment status" Language="C#" MasterPageFile="~/Default1.Master" AutoEventWireup="true" CodeBehind="PaymentStatus.aspx.cs" Inherits="PresentationLayer.Permit.PaymentStatus" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegistration" runat="server">
        <ContentTemplate>
            <p><a class="navigationbar" href="Dashboard.aspx">Dashboard</a><asp:Label ID="lblsta" runat="server" /></p>
            <h2>Payment status</h2>
            <p><asp:Label ID="lblResponse" runat="server" /></p>
            <p><asp:Label ID="lblReceipt" runat="server" /></p>
            <p><asp:Label ID="lblStatus" runat="server" /></p>
            <asp:LinkButton ID="lnkDB" runat="server" OnClick="lnkDB_Click" CausesValidation="false">Back to the dashboard</asp:LinkButton>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
