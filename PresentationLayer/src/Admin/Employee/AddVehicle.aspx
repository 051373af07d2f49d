<%@ Page Title="Add escort vehicle" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="AddVehicle.aspx.cs" Inherits="PresentationLayer.Admin.Employee.AddVehicle" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Add escort vehicle</h2>
            <table>
                <tr><td>Vehicle</td><td>
                    <asp:TextBox ID="txtVeh" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvVeh" runat="server" ControlToValidate="txtVeh" ErrorMessage="Enter the vehicle" Display="Dynamic" /></td></tr>
            </table>
            <p><asp:Button ID="btnSubmit" runat="server" Text="Add" OnClick="btnSubmit_Click" />
                <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
