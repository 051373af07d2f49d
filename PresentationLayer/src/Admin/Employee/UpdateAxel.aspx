<%@ Page Title="Update axle configuration" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="UpdateAxel.aspx.cs" Inherits="PresentationLayer.Admin.Employee.UpdateAxel" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upAPermit" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Update axle configuration</h2>
            <p><asp:LinkButton ID="lnkecat" runat="server" OnClick="lnkeaxe_Click" CausesValidation="false">Reload</asp:LinkButton></p>
            <table>
                <tr><td><asp:Label ID="lblCargo1" runat="server" Text="Configuration type" /></td><td>
                    <asp:Label ID="lblCargo" runat="server" /><asp:Label ID="lblVID" runat="server" Visible="false" /></td></tr>
                <tr><td>Axle configuration</td><td>
                    <asp:Label ID="lblAC" runat="server" /></td></tr>
                <tr><td>Number of axles</td><td>
                    <asp:Label ID="lblNA" runat="server" /></td></tr>
                <asp:PlaceHolder ID="phAxel" runat="server" />
                <tr><td>Total GVM (kg)</td><td>
                    <asp:TextBox ID="txtGVM" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvGVM" runat="server" ControlToValidate="txtGVM" ErrorMessage="Enter the total GVM" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="revGVM" runat="server" ControlToValidate="txtGVM" ValidationExpression="^\d{1,9}$" ErrorMessage="Enter a whole number" Display="Dynamic" /></td></tr>
            </table>
            <p><asp:Button ID="btnSubmit" runat="server" Text="Update" OnClick="btnSubmit_Click" />
                <asp:Button ID="btnCancel" runat="server" Text="Delete" CausesValidation="false" OnClick="btnCancel_Click" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
