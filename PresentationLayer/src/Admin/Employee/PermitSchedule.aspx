<%@ Page Title="Add schedule" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="PermitSchedule.aspx.cs" Inherits="PresentationLayer.Admin.Employee.PermitSchedule" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2><asp:Label ID="lbldesi" runat="server" />Add schedule</h2>
    <p><a class='navigationbar' href='Dashboard.aspx'>Dashboard</a><asp:Label ID="lblview" runat="server" /><asp:Label ID="lblasch" runat="server" /></p>
    <table>
            <tr><td>Travel date</td><td><asp:TextBox ID="txtFDate" runat="server" />
                <asp:ImageButton ID="iPopup" runat="server" CausesValidation="false" OnClientClick="return false;" AlternateText="Calendar" />
                <ajaxToolkit:CalendarExtender ID="Calendar1" runat="server" TargetControlID="txtFDate" />
                <asp:RequiredFieldValidator ID="rfvFDate" runat="server" ControlToValidate="txtFDate" ErrorMessage="Enter the travel date" Display="Dynamic" /></td></tr>
            <tr><td>From</td><td><asp:TextBox ID="txtFrom" runat="server" />
                <asp:RequiredFieldValidator ID="rfvFrom" runat="server" ControlToValidate="txtFrom" ErrorMessage="Enter where the journey starts" Display="Dynamic" /></td></tr>
            <tr><td>To</td><td><asp:TextBox ID="txtTo" runat="server" />
                <asp:RequiredFieldValidator ID="rfvTo" runat="server" ControlToValidate="txtTo" ErrorMessage="Enter where the journey ends" Display="Dynamic" /></td></tr>
            <tr><td>Time from (hh:mm)</td><td><asp:TextBox ID="txtTFrom" runat="server" />
                <asp:RequiredFieldValidator ID="rfvTFrom" runat="server" ControlToValidate="txtTFrom" ErrorMessage="Enter the start time" Display="Dynamic" />
                </td></tr>
            <tr><td>Time to (hh:mm)</td><td><asp:TextBox ID="txtTTo" runat="server" />
                <asp:RequiredFieldValidator ID="rfvTTo" runat="server" ControlToValidate="txtTTo" ErrorMessage="Enter the end time" Display="Dynamic" />
                </td></tr>
            <tr><td>Distance (km)</td><td><asp:TextBox ID="txtDistance" runat="server" />
                <asp:RequiredFieldValidator ID="rfvDistance" runat="server" ControlToValidate="txtDistance" ErrorMessage="Enter the distance" Display="Dynamic" />
                </td></tr>
            <tr><td>Parking place</td><td><asp:TextBox ID="txtPlace" runat="server" />
                <asp:RequiredFieldValidator ID="rfvPlace" runat="server" ControlToValidate="txtPlace" ErrorMessage="Enter the parking place" Display="Dynamic" /></td></tr>
    </table>
    <p><asp:Button ID="btnReg" runat="server" Text="Add schedule" OnClick="btnReg_Click" /></p>
</asp:Content>
