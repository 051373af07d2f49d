<%@ Page Title="Assign User" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="AssignUser.aspx.cs" Inherits="PresentationLayer.Admin.AssignUser" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upAssignUser" runat="server">
        <ContentTemplate>
            <h2>Assign User</h2>
            <table>
                <tr><td>From user</td><td><asp:DropDownList ID="ddlFUser" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlFUser_SelectedIndexChanged" /> <asp:RequiredFieldValidator ID="rfvFUser" runat="server" ControlToValidate="ddlFUser" ErrorMessage="Select the user" Display="Dynamic" /></td></tr>
                <tr><td>To user</td><td><asp:DropDownList ID="ddlTUser" runat="server" /> <asp:RequiredFieldValidator ID="rfvTUser" runat="server" ControlToValidate="ddlTUser" ErrorMessage="Select the user" Display="Dynamic" /></td></tr>
                <tr><td>From date</td><td><asp:TextBox ID="txtFDate" runat="server" /> <asp:ImageButton ID="iPopup" runat="server" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" /> <ajaxToolkit:CalendarExtender ID="Calendar1" runat="server" TargetControlID="txtFDate" Format="yyyy-MM-dd" /> <asp:RequiredFieldValidator ID="rfvFDate" runat="server" ControlToValidate="txtFDate" ErrorMessage="Enter the from date" Display="Dynamic" /> <asp:CompareValidator ID="cmpFDate" runat="server" ControlToValidate="txtFDate" Type="Date" Operator="GreaterThanEqual" CultureInvariantValues="true" ValueToCompare='<%# DateTime.Today.ToString("yyyy-MM-dd") %>' ErrorMessage="The from date cannot be in the past" Display="Dynamic" /></td></tr>
                <tr><td>To date</td><td><asp:TextBox ID="txtTDate" runat="server" /> <asp:ImageButton ID="iPopup1" runat="server" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" /> <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtTDate" Format="yyyy-MM-dd" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtTDate" ErrorMessage="Enter the to date" Display="Dynamic" /> <asp:CompareValidator ID="cmpVal" runat="server" ControlToValidate="txtTDate" ControlToCompare="txtFDate" Type="Date" Operator="GreaterThanEqual" ErrorMessage="The to date cannot be before the from date" Display="Dynamic" /></td></tr>
            </table>
            <p><asp:Button ID="btnReg" runat="server" Text="Assign" OnClick="btnReg_Click" />
                <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClientClick="window.location='Dashboard.aspx';return false;" /></p>
            <asp:GridView ID="gvAssign" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="50" OnPageIndexChanging="gvAssign_PageIndexChanging" OnRowDataBound="assignRowDataBound" EmptyDataText="No users assigned">
                <Columns>
                    <asp:BoundField DataField="From_Name" HeaderText="From user" />
                    <asp:BoundField DataField="To_Name" HeaderText="To user" />
                    <asp:BoundField DataField="From_Date" HeaderText="From date" />
                    <asp:BoundField DataField="To_Date" HeaderText="To date" />
                    <asp:TemplateField><ItemTemplate><asp:Label ID="lblID" runat="server" Text='<%# Eval("SNO") %>' Visible="false" /><asp:LinkButton ID="lnkView" runat="server" Text="Delete" OnClick="lnkView_Click" CausesValidation="false" /></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
