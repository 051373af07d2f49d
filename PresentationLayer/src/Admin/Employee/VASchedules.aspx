<%@ Page Title="Travel schedule" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="VASchedules.aspx.cs" Inherits="PresentationLayer.Admin.Employee.VASchedules" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2>Travel schedule</h2>
            <p><a class='navigationbar' href='Dashboard.aspx'>Dashboard</a><asp:Label ID="lblview" runat="server" /><asp:Label ID="lblasch" runat="server" /></p>
            <table>
                <tr><td>Application No.</td><td><asp:TextBox ID="txtApp" runat="server" ReadOnly="true" />
                    <asp:RequiredFieldValidator ID="rfvApp" runat="server" ControlToValidate="txtApp" ErrorMessage="Select a schedule" Display="Dynamic" /></td></tr>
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
            <p><asp:Button ID="btnSubmit" runat="server" Text="Add" OnClick="btnSubmit_Click" />
                <asp:Button ID="btnUpdate" runat="server" Text="Update" OnClick="btnUpdate_Click" />
                <asp:Button ID="btnDelete" runat="server" Text="Delete" CausesValidation="false" OnClick="btnDelete_Click" OnClientClick="return confirm('Delete the selected schedule?');" />
                <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" /></p>
            <asp:GridView ID="gvDept" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" EmptyDataText="No schedules"
                OnRowDataBound="SchRowDataBound" OnPageIndexChanging="gvDept_PageIndexChanging">
                <Columns>
                    <asp:TemplateField>
                        <ItemTemplate><asp:RadioButton ID="rbDept" runat="server" AutoPostBack="true" OnCheckedChanged="rbDept_CheckedChanged" /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="SNO" HeaderText="No." />
                    <asp:BoundField DataField="Travel_Date" HeaderText="Date" />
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
