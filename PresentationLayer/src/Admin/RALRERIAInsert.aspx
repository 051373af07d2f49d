<%@ Page Title="Reports portal register" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="RALRERIAInsert.aspx.cs" Inherits="PresentationLayer.Admin.RALRERIAInsert" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2>Reports portal register</h2>
            <p>The issued permits not yet in the register are entered (up to 50 at a time).</p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
