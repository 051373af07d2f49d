<%@ Page Title="Notifications" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="SetupNotify.aspx.cs" Inherits="PresentationLayer.Admin.Employee.SetupNotify" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <Triggers><asp:PostBackTrigger ControlID="btnSubmit" /><asp:PostBackTrigger ControlID="btnUpdate" /></Triggers>
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Notifications</h2>
            <table>
                <tr><td>Subject</td><td>
                    <asp:TextBox ID="txtTitle" runat="server" Columns="60" />
                    <asp:RequiredFieldValidator ID="rfvTitle" runat="server" ControlToValidate="txtTitle" ErrorMessage="Enter the subject" Display="Dynamic" /></td></tr>
                <tr><td>Description</td><td>
                    <asp:TextBox ID="txtDesc" runat="server" Columns="80" />
                    <asp:RequiredFieldValidator ID="rfvOver" runat="server" ControlToValidate="txtDesc" ErrorMessage="Enter the description" Display="Dynamic" /></td></tr>
                <tr><td>Days shown</td><td>
                    <asp:TextBox ID="txtDays" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvFrom" runat="server" ControlToValidate="txtDays" ErrorMessage="Enter the number of days" Display="Dynamic" />
                    <asp:RegularExpressionValidator ID="revFrom" runat="server" ControlToValidate="txtDays" ValidationExpression="\d+" ErrorMessage="Numbers only" Display="Dynamic" /></td></tr>
                <tr><td>Effective date</td><td>
                    <asp:TextBox ID="txtFDate" runat="server" />
                    <asp:ImageButton ID="iPopup" runat="server" ImageUrl="~/Images/new_blink.gif" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
                    <ajaxToolkit:CalendarExtender ID="Calendar1" runat="server" TargetControlID="txtFDate" />
                    <asp:RequiredFieldValidator ID="rfvFDate" runat="server" ControlToValidate="txtFDate" ErrorMessage="Enter the effective date" Display="Dynamic" />
                    <asp:CompareValidator ID="cmpFDate" runat="server" ControlToValidate="txtFDate" Operator="GreaterThanEqual" Type="Date" ValueToCompare="<%# DateTime.Today.ToShortDateString() %>" ErrorMessage="The effective date cannot be in the past" Display="Dynamic" /></td></tr>
                <tr><td>Document</td><td>
                    <asp:LinkButton ID="lnkEDoc1" runat="server" CausesValidation="false" OnClick="lnkEDoc1_Click" />
                    <asp:FileUpload ID="fuDoc1" runat="server" />
                    <asp:RegularExpressionValidator ID="RegularExpressionValidator9" runat="server" ControlToValidate="fuDoc1" ValidationExpression=".+\.([pP][dD][fF]|[jJ][pP][eE]?[gG]|[pP][nN][gG]|[dD][oO][cC][xX]?)" ErrorMessage="PDF, JPEG, PNG or Word files only" Display="Dynamic" />
                    <asp:CustomValidator ID="cuDoc1" runat="server" ControlToValidate="fuDoc1" OnServerValidate="cvDoc1_ServerValidate" ErrorMessage="The document may be 20 MB at most" Display="Dynamic" /></td></tr>
            </table>
            <p><asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
                <asp:Button ID="btnUpdate" runat="server" Text="Update" OnClick="btnUpdate_Click" />
                <asp:Button ID="btnDelete" runat="server" Text="Delete" CausesValidation="false" OnClick="btnDelete_Click" />
                <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" /></p>
            <asp:GridView ID="gvDept" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" EmptyDataText="No notifications"
                OnPageIndexChanging="gvDept_PageIndexChanging">
                <Columns>
                    <asp:TemplateField>
                        <ItemTemplate><asp:RadioButton ID="rbDept" runat="server" AutoPostBack="true" OnCheckedChanged="rbDept_CheckedChanged" /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="Sno" HeaderText="ID" />
                    <asp:BoundField DataField="Title" HeaderText="Subject" />
                    <asp:BoundField DataField="Descrip" HeaderText="Description" />
                    <asp:BoundField DataField="Days" HeaderText="Days" />
                    <asp:BoundField DataField="Effective_Date" HeaderText="Effective date" DataFormatString="{0:dd/MM/yyyy}" />
                    <asp:BoundField DataField="Expired_Date" HeaderText="Expiry date" DataFormatString="{0:dd/MM/yyyy}" />
                    <asp:BoundField DataField="Doc1_FileName" HeaderText="Document" />
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
