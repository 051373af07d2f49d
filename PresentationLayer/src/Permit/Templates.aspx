<%@ Page Title="Templates" Language="C#" MasterPageFile="~/Default1.Master" AutoEventWireup="true" CodeBehind="Templates.aspx.cs" Inherits="PresentationLayer.Permit.Templates" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <p><asp:LinkButton ID="lnkEnglish" runat="server" OnClick="lnkEnglish_Click" CausesValidation="false">English</asp:LinkButton>
               <asp:LinkButton ID="lnkSwahili" runat="server" OnClick="lnkSwahili_Click" CausesValidation="false">Kiswahili</asp:LinkButton></p>
            <h2><asp:Label ID="lblTemp" runat="server" Text="Templates" /></h2>
            <ul>
                <li><asp:LinkButton ID="lnkDPolice" runat="server" OnClick="lnkDPolice_Click" CausesValidation="false">Police</asp:LinkButton></li>
                <li><asp:LinkButton ID="lnkDTanesco" runat="server" OnClick="lnkDTanesco_Click" CausesValidation="false">TANESCO</asp:LinkButton></li>
                <li><asp:LinkButton ID="lnkAdvg" runat="server" OnClick="lnkAdvg_Click" CausesValidation="false">Sample advertisement (Kiswahili)</asp:LinkButton></li>
                <li><asp:LinkButton ID="lnkEng" runat="server" OnClick="lnkEng_Click" CausesValidation="false">Sample advertisement (English)</asp:LinkButton></li>
            </ul>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
