<%@ Page Title="Update schedule for employee" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="UpdateScheduleEmp.aspx.cs" Inherits="PresentationLayer.Admin.Employee.UpdateScheduleEmp" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2><asp:Label ID="lbldesi" runat="server" />Update schedule for employee</h2>
    <p><a class='navigationbar' href='Dashboard.aspx'>Dashboard</a><asp:Label ID="lblview" runat="server" /><asp:Label ID="lblusch" runat="server" /></p>
    <p>Application No. <asp:Label ID="lblApp" runat="server" /></p>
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
                <asp:RegularExpressionValidator ID="revTFrom" runat="server" ControlToValidate="txtTFrom" ValidationExpression="^([01]?[0-9]|2[0-3]):[0-5][0-9]$" ErrorMessage="Time as hh:mm" Display="Dynamic" />
                </td></tr>
            <tr><td>Time to (hh:mm)</td><td><asp:TextBox ID="txtTTo" runat="server" />
                <asp:RequiredFieldValidator ID="rfvTTo" runat="server" ControlToValidate="txtTTo" ErrorMessage="Enter the end time" Display="Dynamic" />
                <asp:RegularExpressionValidator ID="revTTo" runat="server" ControlToValidate="txtTTo" ValidationExpression="^([01]?[0-9]|2[0-3]):[0-5][0-9]$" ErrorMessage="Time as hh:mm" Display="Dynamic" />
                </td></tr>
            <tr><td>Distance (km)</td><td><asp:TextBox ID="txtDistance" runat="server" />
                <asp:RequiredFieldValidator ID="rfvDistance" runat="server" ControlToValidate="txtDistance" ErrorMessage="Enter the distance" Display="Dynamic" />
                <asp:RegularExpressionValidator ID="revDistance" runat="server" ControlToValidate="txtDistance" ValidationExpression="^[0-9]+$" ErrorMessage="Distance in whole kilometres" Display="Dynamic" />
                </td></tr>
            <tr><td>Parking place</td><td><asp:TextBox ID="txtPlace" runat="server" />
                <asp:RequiredFieldValidator ID="rfvPlace" runat="server" ControlToValidate="txtPlace" ErrorMessage="Enter the parking place" Display="Dynamic" /></td></tr>
    </table>
    <p><asp:Button ID="btnReg" runat="server" Text="Update" OnClick="btnReg_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClientClick="history.back(); return false;" /></p>
</asp:Content>
