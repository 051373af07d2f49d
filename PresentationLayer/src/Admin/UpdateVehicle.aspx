<%@ Page Title="Update escort vehicle" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="UpdateVehicle.aspx.cs" Inherits="PresentationLayer.Admin.UpdateVehicle" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2>Update escort vehicle</h2>
            <p><asp:LinkButton ID="lnkecat" runat="server" OnClick="lnkeuev_Click" CausesValidation="false">Reload</asp:LinkButton></p>
            <table>
                <tr><td>Vehicle</td><td>
                    <asp:TextBox ID="txtVeh" runat="server" /></td></tr>
            </table>
            <p><asp:Button ID="btnSubmit" runat="server" Text="Update" OnClick="btnSubmit_Click" />
                <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
