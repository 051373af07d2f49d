<%@ Page Title="Overload fee for axles" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="SetupOLA.aspx.cs" Inherits="PresentationLayer.Admin.Employee.SetupOLA" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Overload fee for axles</h2>
            <table>
                <tr><td>Overload from (kg)</td><td>
                    <asp:TextBox ID="txtFrom" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvFrom" runat="server" ControlToValidate="txtFrom" ErrorMessage="Enter the overload from" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="revFrom" runat="server" ControlToValidate="txtFrom" ValidationExpression="^\d{1,9}$" ErrorMessage="Enter a whole number" Display="Dynamic" /></td></tr>
                <tr><td>Overload to (kg)</td><td>
                    <asp:TextBox ID="txtTo" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvTo" runat="server" ControlToValidate="txtTo" ErrorMessage="Enter the overload to" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="revTo" runat="server" ControlToValidate="txtTo" ValidationExpression="^\d{1,9}$" ErrorMessage="Enter a whole number" Display="Dynamic" /></td></tr>
                <tr><td>Effective from</td><td>
                    <asp:TextBox ID="txtFDate" runat="server" />
                    <asp:ImageButton ID="iPopup" runat="server" ImageUrl="~/Images/new_blink.gif" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
                    <ajaxToolkit:CalendarExtender ID="Calendar1" runat="server" TargetControlID="txtFDate" />
                    <asp:RequiredFieldValidator ID="rfvFDate" runat="server" ControlToValidate="txtFDate" ErrorMessage="Enter the effective date" Display="Dynamic" />
                    <asp:CompareValidator ID="cmpFDate" runat="server" ControlToValidate="txtFDate" Type="Date" Operator="GreaterThanEqual" ValueToCompare='<%# DateTime.Today.ToShortDateString() %>' ErrorMessage="The date cannot be before today" Display="Dynamic" /></td></tr>
                <tr><td><asp:Label ID="lblG1" runat="server" Text="Fee for axle group 1 (USD)" /></td><td>
                    <asp:TextBox ID="txtG1" runat="server" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtG1" ErrorMessage="Enter the fee for group 1" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtG1" ValidationExpression="^\d{1,9}(\.\d{1,2})?$" ErrorMessage="Enter a number (up to 2 decimals)" Display="Dynamic" /></td></tr>
                <tr><td><asp:Label ID="Label1" runat="server" Text="Fee for axle group 2 (USD)" /></td><td>
                    <asp:TextBox ID="txtG2" runat="server" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtG2" ErrorMessage="Enter the fee for group 2" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtG2" ValidationExpression="^\d{1,9}(\.\d{1,2})?$" ErrorMessage="Enter a number (up to 2 decimals)" Display="Dynamic" /></td></tr>
                <tr><td><asp:Label ID="Label2" runat="server" Text="Fee for axle group 3 (USD)" /></td><td>
                    <asp:TextBox ID="txtG3" runat="server" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtG3" ErrorMessage="Enter the fee for group 3" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" ControlToValidate="txtG3" ValidationExpression="^\d{1,9}(\.\d{1,2})?$" ErrorMessage="Enter a number (up to 2 decimals)" Display="Dynamic" /></td></tr>
                <tr><td><asp:Label ID="Label3" runat="server" Text="Fee for axle group 4 (USD)" /></td><td>
                    <asp:TextBox ID="txtG4" runat="server" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txtG4" ErrorMessage="Enter the fee for group 4" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="RegularExpressionValidator4" runat="server" ControlToValidate="txtG4" ValidationExpression="^\d{1,9}(\.\d{1,2})?$" ErrorMessage="Enter a number (up to 2 decimals)" Display="Dynamic" /></td></tr>
            </table>
            <p><asp:Button ID="btnSubmit" runat="server" Text="Add" OnClick="btnSubmit_Click" />
                <asp:Button ID="btnUpdate" runat="server" Text="Update" OnClick="btnUpdate_Click" />
                <asp:Button ID="btnDelete" runat="server" Text="Delete" CausesValidation="false" OnClick="btnDelete_Click" />
                <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" /></p>
            <asp:GridView ID="gvDept" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" EmptyDataText="Nothing set up yet"
                OnPageIndexChanging="gvDept_PageIndexChanging">
                <Columns>
                    <asp:TemplateField HeaderText="Select">
                        <ItemTemplate><asp:RadioButton ID="rbDept" runat="server" AutoPostBack="true" OnCheckedChanged="rbDept_CheckedChanged" CausesValidation="false" /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="Over_Charg_Sno" HeaderText="Code" />
                    <asp:BoundField DataField="Over_Weight_From" HeaderText="From (kg)" />
                    <asp:BoundField DataField="Over_Weight_To" HeaderText="To (kg)" />
                    <asp:BoundField DataField="Group1" HeaderText="Group 1" />
                    <asp:BoundField DataField="Group2" HeaderText="Group 2" />
                    <asp:BoundField DataField="Group3" HeaderText="Group 3" />
                    <asp:BoundField DataField="Group4" HeaderText="Group 4" />
                    <asp:BoundField DataField="Effective_Date" HeaderText="Effective from" DataFormatString="{0:d}" />
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
