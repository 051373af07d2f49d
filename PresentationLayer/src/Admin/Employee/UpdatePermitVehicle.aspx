<%@ Page Title="Update permit vehicle" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="UpdatePermitVehicle.aspx.cs" Inherits="PresentationLayer.Admin.Employee.UpdatePermitVehicle" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Update permit vehicle</h2>
            <p><asp:LinkButton ID="lnkecat" runat="server" OnClick="lnkeupv_Click" CausesValidation="false">Reload</asp:LinkButton></p>
            <table>
                <tr><td>Vehicle</td><td>
                    <asp:TextBox ID="txtVehicle" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvVehicle" runat="server" ControlToValidate="txtVehicle" ErrorMessage="Enter the vehicle" Display="Dynamic" /></td></tr>
                <tr><td>Registration numbers it takes</td><td>
                    <asp:Label ID="lblNR" runat="server" /></td></tr>
            </table>
            <p><asp:Button ID="btnSubmit" runat="server" Text="Update" OnClick="btnSubmit_Click" />
                <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
