<%@ Page Title="Templates" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="Templates.aspx.cs" Inherits="PresentationLayer.Admin.Templates" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2>Templates</h2>
            <ul>
                <li><asp:LinkButton ID="lnkDPolice" runat="server" Text="Letter to the police" OnClick="lnkDPolice_Click" /></li>
                <li><asp:LinkButton ID="lnkDTanesco" runat="server" Text="Letter to TANESCO" OnClick="lnkDTanesco_Click" /></li>
                <li><asp:LinkButton ID="lnkAdvg" runat="server" Text="Sample advertisement (Swahili)" OnClick="lnkAdvg_Click" /></li>
                <li><asp:LinkButton ID="lnkEng" runat="server" Text="Sample advertisement (English)" OnClick="lnkEng_Click" /></li>
            </ul>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
