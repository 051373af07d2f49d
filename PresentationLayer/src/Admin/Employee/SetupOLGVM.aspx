<%@ Page Title="Overload fee for GVM" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="SetupOLGVM.aspx.cs" Inherits="PresentationLayer.Admin.Employee.SetupOLGVM" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Overload fee for GVM</h2>
            <table>
                <tr><td>Overload from (kg)</td><td>
                    <asp:TextBox ID="txtFrom" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvFrom" runat="server" ControlToValidate="txtFrom" ErrorMessage="Enter the overload from" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="revFrom" runat="server" ControlToValidate="txtFrom" ValidationExpression="^\d{1,9}$" ErrorMessage="Enter a whole number" Display="Dynamic" /></td></tr>
                <tr><td>Overload to (kg)</td><td>
                    <asp:TextBox ID="txtTo" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvTo" runat="server" ControlToValidate="txtTo" ErrorMessage="Enter the overload to" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="revTo" runat="server" ControlToValidate="txtTo" ValidationExpression="^\d{1,9}$" ErrorMessage="Enter a whole number" Display="Dynamic" /></td></tr>
                <tr><td>Fee (USD)</td><td>
                    <asp:TextBox ID="txtOver" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvOver" runat="server" ControlToValidate="txtOver" ErrorMessage="Enter the fee" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="revOver" runat="server" ControlToValidate="txtOver" ValidationExpression="^\d{1,9}(\.\d{1,2})?$" ErrorMessage="Enter a number (up to 2 decimals)" Display="Dynamic" /></td></tr>
                <tr><td>Effective from</td><td>
                    <asp:TextBox ID="txtFDate" runat="server" />
                    <asp:ImageButton ID="iPopup" runat="server" ImageUrl="~/Images/new_blink.gif" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
                    <ajaxToolkit:CalendarExtender ID="Calendar1" runat="server" TargetControlID="txtFDate" />
                    <asp:RequiredFieldValidator ID="rfvFDate" runat="server" ControlToValidate="txtFDate" ErrorMessage="Enter the effective date" Display="Dynamic" />
                    <asp:CompareValidator ID="cmpFDate" runat="server" ControlToValidate="txtFDate" Type="Date" Operator="GreaterThanEqual" ValueToCompare='<%# DateTime.Today.ToShortDateString() %>' ErrorMessage="The date cannot be before today" Display="Dynamic" /></td></tr>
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
                    <asp:BoundField DataField="Over_Gvm_Charg_Sno" HeaderText="Code" />
                    <asp:BoundField DataField="Over_Weight_From" HeaderText="From (kg)" />
                    <asp:BoundField DataField="Over_Weight_To" HeaderText="To (kg)" />
                    <asp:BoundField DataField="Charge_Amount" HeaderText="Fee (USD)" />
                    <asp:BoundField DataField="Effective_Date" HeaderText="Effective from" DataFormatString="{0:d}" />
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
