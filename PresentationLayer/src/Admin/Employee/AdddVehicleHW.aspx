<%@ Page Title="Add height and width of a permit vehicle" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="AdddVehicleHW.aspx.cs" Inherits="PresentationLayer.Admin.Employee.AdddVehicleHW" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Add height and width of a permit vehicle</h2>
            <table>
                <tr><td><asp:Label ID="lblCargo" runat="server" Text="Vehicle" /></td><td>
                    <asp:DropDownList ID="ddlCargo" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvCargo" runat="server" ControlToValidate="ddlCargo" InitialValue="" ErrorMessage="Select the vehicle" Display="Dynamic" /></td></tr>
                <tr><td>From (m)</td><td>
                    <asp:TextBox ID="txtVH" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvVH" runat="server" ControlToValidate="txtVH" ErrorMessage="Enter the height or width from" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="revVH" runat="server" ControlToValidate="txtVH" ValidationExpression="^\d{1,9}(\.\d{1,2})?$" ErrorMessage="Enter a number (up to 2 decimals)" Display="Dynamic" /></td></tr>
                <tr><td>To (m)</td><td>
                    <asp:TextBox ID="txtVW" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvVW" runat="server" ControlToValidate="txtVW" ErrorMessage="Enter the height or width to" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="revVW" runat="server" ControlToValidate="txtVW" ValidationExpression="^\d{1,9}(\.\d{1,2})?$" ErrorMessage="Enter a number (up to 2 decimals)" Display="Dynamic" /></td></tr>
            </table>
            <p><asp:Button ID="btnSubmit" runat="server" Text="Add" OnClick="btnSubmit_Click" />
                <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
