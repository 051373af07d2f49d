<%@ Page Title="Travel schedule" Language="C#" MasterPageFile="~/Default1.Master" AutoEventWireup="true" CodeBehind="ViewSchedule.aspx.cs" Inherits="PresentationLayer.Permit.ViewSchedule" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upAssignUser" runat="server">
        <ContentTemplate>
            <p><a class="navigationbar" href="Dashboard.aspx">Dashboard</a><asp:Label ID="lblview" runat="server" /><asp:Label ID="lblsches" runat="server" /><asp:Label ID="lblsch" runat="server" /></p>
            <h2>Travel schedule <asp:Label ID="lblApp" runat="server" /></h2>
            <table>
                <tr><td>Travel date</td><td><asp:Label ID="lblFDate" runat="server" /></td></tr>
                <tr><td>From</td><td><asp:Label ID="lblFrom" runat="server" /></td></tr>
                <tr><td>To</td><td><asp:Label ID="lblTo" runat="server" /></td></tr>
                <tr><td>Travel time from</td><td><asp:Label ID="lblTFrom" runat="server" /></td></tr>
                <tr><td>Travel time to</td><td><asp:Label ID="lblTTo" runat="server" /></td></tr>
                <tr><td>Distance (km)</td><td><asp:Label ID="lblDistance" runat="server" /></td></tr>
                <tr><td>Parking place</td><td><asp:Label ID="lblPlace" runat="server" /></td></tr>
            </table>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
