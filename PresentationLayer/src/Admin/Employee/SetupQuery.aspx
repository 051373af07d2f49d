<%@ Page Title="Dynamic reports" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="SetupQuery.aspx.cs" Inherits="PresentationLayer.Admin.Employee.SetupQuery" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <Triggers><asp:PostBackTrigger ControlID="btnSubmit" /></Triggers>
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Dynamic reports</h2>
            <table>
                <tr><td>From date</td><td>
                    <asp:TextBox ID="txtFDate" runat="server" />
                    <asp:ImageButton ID="iPopup" runat="server" ImageUrl="~/Images/new_blink.gif" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
                    <ajaxToolkit:CalendarExtender ID="Calendar1" runat="server" TargetControlID="txtFDate" />
                    <asp:RequiredFieldValidator ID="rfvFDate" runat="server" ControlToValidate="txtFDate" ErrorMessage="Enter the from date" Display="Dynamic" />
                    <asp:CompareValidator ID="cmpFDate" runat="server" ControlToValidate="txtFDate" Operator="LessThanEqual" Type="Date" ValueToCompare="<%# DateTime.Today.ToShortDateString() %>" ErrorMessage="The from date cannot be in the future" Display="Dynamic" /></td></tr>
                <tr><td>To date</td><td>
                    <asp:TextBox ID="txtTDate" runat="server" />
                    <asp:ImageButton ID="iPopup1" runat="server" ImageUrl="~/Images/new_blink.gif" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtTDate" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtTDate" ErrorMessage="Enter the to date" Display="Dynamic" />
                    <asp:CompareValidator ID="cmpVal" runat="server" ControlToValidate="txtTDate" ControlToCompare="txtFDate" Operator="GreaterThanEqual" Type="Date" ErrorMessage="The to date cannot be before the from date" Display="Dynamic" /></td></tr>
                <tr><td>Records</td><td>
                    <asp:RadioButtonList ID="rblTables" runat="server">
                        <asp:ListItem Value="1">Invoices</asp:ListItem>
                        <asp:ListItem Value="2">Permits</asp:ListItem>
                        <asp:ListItem Value="3">Payments</asp:ListItem>
                        <asp:ListItem Value="4">Applications</asp:ListItem>
                        <asp:ListItem Value="5">Weighbridge overloads</asp:ListItem>
                    </asp:RadioButtonList>
                    <asp:RequiredFieldValidator ID="rfvDept" runat="server" ControlToValidate="rblTables" ErrorMessage="Choose the records" Display="Dynamic" /></td></tr>
            </table>
            <p><asp:Button ID="btnSubmit" runat="server" Text="Excel" OnClick="btnSubmit_Click" />
                <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" /></p>
            <asp:GridView ID="gvDept" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvRowDataBound" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
