<%@ Page Title="Add travel schedule" Language="C#" MasterPageFile="~/Default1.Master" AutoEventWireup="true" CodeBehind="PermitSchedule.aspx.cs" Inherits="PresentationLayer.Permit.PermitSchedule" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upAssignUser" runat="server">
        <ContentTemplate>
            <p><a class="navigationbar" href="Dashboard.aspx">Dashboard</a><asp:Label ID="lblview" runat="server" /><asp:Label ID="lblsches" runat="server" /><asp:Label ID="lblsch" runat="server" /></p>
            <h2>Add travel schedule</h2>
            <table>
                <tr><td>Travel date</td>
                    <td><asp:TextBox ID="txtFDate" runat="server" />
                        <asp:ImageButton ID="iPopup" runat="server" ImageUrl="~/Images/new_blink.gif" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
                        <ajaxToolkit:CalendarExtender ID="Calendar1" runat="server" TargetControlID="txtFDate" />
                        <asp:RequiredFieldValidator ID="rfvFDate" runat="server" ControlToValidate="txtFDate" ErrorMessage="Please enter travel date" CssClass="red" Display="Dynamic" /></td></tr>
                <tr><td>From</td>
                    <td><asp:TextBox ID="txtFrom" runat="server" />
                        <asp:RequiredFieldValidator ID="rfvFrom" runat="server" ControlToValidate="txtFrom" ErrorMessage="Please enter from" CssClass="red" Display="Dynamic" /></td></tr>
                <tr><td>To</td>
                    <td><asp:TextBox ID="txtTo" runat="server" />
                        <asp:RequiredFieldValidator ID="rfvTo" runat="server" ControlToValidate="txtTo" ErrorMessage="Please enter to" CssClass="red" Display="Dynamic" /></td></tr>
                <tr><td>Travel time from (HH:MM)</td>
                    <td><asp:TextBox ID="txtTFrom" runat="server" />
                        <asp:RequiredFieldValidator ID="rfvTFrom" runat="server" ControlToValidate="txtTFrom" ErrorMessage="Please enter time" CssClass="red" Display="Dynamic" />
                        <asp:RegularExpressionValidator ID="revTFrom" runat="server" ControlToValidate="txtTFrom" ErrorMessage="Please enter time as HH:MM" CssClass="red" Display="Dynamic" ValidationExpression="^([01]?[0-9]|2[0-3]):[0-5][0-9]$" /></td></tr>
                <tr><td>Travel time to (HH:MM)</td>
                    <td><asp:TextBox ID="txtTTo" runat="server" />
                        <asp:RequiredFieldValidator ID="rfvTTo" runat="server" ControlToValidate="txtTTo" ErrorMessage="Please enter time" CssClass="red" Display="Dynamic" />
                        <asp:RegularExpressionValidator ID="revTTo" runat="server" ControlToValidate="txtTTo" ErrorMessage="Please enter time as HH:MM" CssClass="red" Display="Dynamic" ValidationExpression="^([01]?[0-9]|2[0-3]):[0-5][0-9]$" /></td></tr>
                <tr><td>Distance (km)</td>
                    <td><asp:TextBox ID="txtDistance" runat="server" />
                        <asp:RequiredFieldValidator ID="rfvDistance" runat="server" ControlToValidate="txtDistance" ErrorMessage="Please enter distance" CssClass="red" Display="Dynamic" /></td></tr>
                <tr><td>Parking place</td>
                    <td><asp:TextBox ID="txtPlace" runat="server" />
                        <asp:RequiredFieldValidator ID="rfvPlace" runat="server" ControlToValidate="txtPlace" ErrorMessage="Please enter parking place" CssClass="red" Display="Dynamic" /></td></tr>
            </table>
            <p><asp:Button ID="btnReg" runat="server" Text="Submit" OnClick="btnReg_Click" />
               <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClientClick="window.location='Dashboard.aspx'; return false;" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
