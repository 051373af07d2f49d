<%@ Page Title="Travel schedule" Language="C#" MasterPageFile="~/Default1.Master" AutoEventWireup="true" CodeBehind="VASchedules.aspx.cs" Inherits="PresentationLayer.Permit.VASchedules" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <p><a class="navigationbar" href="Dashboard.aspx">Dashboard</a><asp:Label ID="lblview" runat="server" /><asp:Label ID="lblasch" runat="server" />
               <asp:LinkButton ID="lnkEnglish" runat="server" OnClick="lnkEnglish_Click" CausesValidation="false">English</asp:LinkButton>
               <asp:LinkButton ID="lnkSwahili" runat="server" OnClick="lnkSwahili_Click" CausesValidation="false">Kiswahili</asp:LinkButton></p>
            <h2><asp:Label ID="lblTS" runat="server" Text="Travel schedule" /></h2>
            <table>
                <tr><td><asp:Label ID="lblANo" runat="server" Text="Application No." /></td>
                    <td><asp:TextBox ID="txtApp" runat="server" ReadOnly="true" />
                        <asp:RequiredFieldValidator ID="rfvApp" runat="server" ControlToValidate="txtApp" ErrorMessage="Please enter application number" CssClass="red" Display="Dynamic" /></td></tr>
                <tr><td><asp:Label ID="lblTDate" runat="server" Text="Travel date" /></td>
                    <td><asp:TextBox ID="txtFDate" runat="server" />
                        <asp:ImageButton ID="iPopup" runat="server" ImageUrl="~/Images/new_blink.gif" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
                        <ajaxToolkit:CalendarExtender ID="Calendar1" runat="server" TargetControlID="txtFDate" />
                        <asp:RequiredFieldValidator ID="rfvFDate" runat="server" ControlToValidate="txtFDate" ErrorMessage="Please enter travel date" CssClass="red" Display="Dynamic" /></td></tr>
                <tr><td><asp:Label ID="lblTFrom" runat="server" Text="From" /></td>
                    <td><asp:TextBox ID="txtFrom" runat="server" />
                        <asp:RequiredFieldValidator ID="rfvFrom" runat="server" ControlToValidate="txtFrom" ErrorMessage="Please enter from" CssClass="red" Display="Dynamic" /></td></tr>
                <tr><td><asp:Label ID="lblTTo" runat="server" Text="To" /></td>
                    <td><asp:TextBox ID="txtTo" runat="server" />
                        <asp:RequiredFieldValidator ID="rfvTo" runat="server" ControlToValidate="txtTo" ErrorMessage="Please enter to" CssClass="red" Display="Dynamic" /></td></tr>
                <tr><td><asp:Label ID="lblTTFrom" runat="server" Text="Travel time from (HH:MM)" /></td>
                    <td><asp:TextBox ID="txtTFrom" runat="server" />
                        <asp:RequiredFieldValidator ID="rfvTFrom" runat="server" ControlToValidate="txtTFrom" ErrorMessage="Please enter time" CssClass="red" Display="Dynamic" />
                        <asp:RegularExpressionValidator ID="revTFrom" runat="server" ControlToValidate="txtTFrom" ErrorMessage="Please enter time as HH:MM" CssClass="red" Display="Dynamic" ValidationExpression="^([01]?[0-9]|2[0-3]):[0-5][0-9]$" /></td></tr>
                <tr><td><asp:Label ID="lblTTTo" runat="server" Text="Travel time to (HH:MM)" /></td>
                    <td><asp:TextBox ID="txtTTo" runat="server" />
                        <asp:RequiredFieldValidator ID="rfvTTo" runat="server" ControlToValidate="txtTTo" ErrorMessage="Please enter time" CssClass="red" Display="Dynamic" />
                        <asp:RegularExpressionValidator ID="revTTo" runat="server" ControlToValidate="txtTTo" ErrorMessage="Please enter time as HH:MM" CssClass="red" Display="Dynamic" ValidationExpression="^([01]?[0-9]|2[0-3]):[0-5][0-9]$" /></td></tr>
                <tr><td><asp:Label ID="lblDistance" runat="server" Text="Distance (km)" /></td>
                    <td><asp:TextBox ID="txtDistance" runat="server" />
                        <asp:RequiredFieldValidator ID="rfvDistance" runat="server" ControlToValidate="txtDistance" ErrorMessage="Please enter distance" CssClass="red" Display="Dynamic" /></td></tr>
                <tr><td><asp:Label ID="lblParking" runat="server" Text="Parking place" /></td>
                    <td><asp:TextBox ID="txtPlace" runat="server" />
                        <asp:RequiredFieldValidator ID="rfvPlace" runat="server" ControlToValidate="txtPlace" ErrorMessage="Please enter parking place" CssClass="red" Display="Dynamic" /></td></tr>
            </table>
            <p><asp:Button ID="btnSubmit" runat="server" Text="Create" OnClick="btnSubmit_Click" />
               <asp:Button ID="btnUpdate" runat="server" Text="Update" OnClick="btnUpdate_Click" />
               <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" CausesValidation="false" OnClientClick="return confirm('Delete the selected schedule?');" />
               <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" CausesValidation="false" /></p>
            <asp:GridView ID="gvDept" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" EmptyDataText="No schedules"
                OnRowDataBound="SchRowDataBound" OnPageIndexChanging="gvDept_PageIndexChanging">
                <Columns>
                    <asp:TemplateField>
                        <ItemTemplate><asp:RadioButton ID="rbDept" runat="server" AutoPostBack="true" OnCheckedChanged="rbDept_CheckedChanged" /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="SNO" HeaderText="S.No" />
                    <asp:BoundField DataField="Travel_Date" HeaderText="Travel date" />
                    <asp:BoundField DataField="Travel_From" HeaderText="From" />
                    <asp:BoundField DataField="Travel_To" HeaderText="To" />
                    <asp:BoundField DataField="Travel_Time_From" HeaderText="Time from" />
                    <asp:BoundField DataField="Travel_Time_To" HeaderText="Time to" />
                    <asp:BoundField DataField="Distance" HeaderText="Distance (km)" />
                    <asp:BoundField DataField="Parking_Place" HeaderText="Parking place" />
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
