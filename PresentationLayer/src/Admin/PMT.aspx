<%@ Page Title="Permit payments" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="PMT.aspx.cs" Inherits="PresentationLayer.Admin.PMT" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2>Permit payments</h2>
            <table>
                <tr><td>From</td><td>
                    <asp:TextBox ID="txtFDate" runat="server" />
                    <asp:ImageButton ID="iPopup" runat="server" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
                    <ajaxToolkit:CalendarExtender ID="Calendar1" runat="server" TargetControlID="txtFDate" Format="MM/dd/yyyy" />
                    <asp:RequiredFieldValidator ID="rfvFDate" runat="server" ControlToValidate="txtFDate" ErrorMessage="Select the date" Display="Dynamic" />
                    <asp:CompareValidator ID="cmpFDate" runat="server" ControlToValidate="txtFDate" Operator="DataTypeCheck" Type="Date" ErrorMessage="Enter a date as MM/dd/yyyy" Display="Dynamic" /></td></tr>
                <tr><td>To</td><td>
                    <asp:TextBox ID="txtTDate" runat="server" />
                    <asp:ImageButton ID="iPopup1" runat="server" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtTDate" Format="MM/dd/yyyy" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtTDate" ErrorMessage="Select the date" Display="Dynamic" />
                    <asp:CompareValidator ID="cmpVal" runat="server" ControlToValidate="txtTDate" ControlToCompare="txtFDate" Operator="GreaterThanEqual" Type="Date" ErrorMessage="The end date comes before the start date" Display="Dynamic" /></td></tr>
            </table>
            <p><asp:Button ID="btnSubmit" runat="server" Text="Search" OnClick="btnSubmit_Click" />
                <asp:Button ID="btnPdf" runat="server" Text="PDF" OnClick="btnPdf_Click" />
                <asp:Button ID="btnExcel" runat="server" Text="Excel" OnClick="btnExcel_Click" /></p>
            <asp:GridView ID="gvDept" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" EmptyDataText="No payments"
                OnPageIndexChanging="gvDept_PageIndexChanging" OnRowDataBound="gvRowDataBound">
                <Columns>
                    <asp:BoundField DataField="Payment_SNO" HeaderText="Code" />
                    <asp:BoundField DataField="Status_Flag" HeaderText="Action" />
                    <asp:BoundField DataField="Payment_Trans_No" HeaderText="Transaction No." />
                    <asp:BoundField DataField="Receipt_No" HeaderText="Receipt No." />
                    <asp:BoundField DataField="Control_Num" HeaderText="Control No." />
                    <asp:BoundField DataField="Application_No" HeaderText="Application No." />
                    <asp:BoundField DataField="Payment_Type" HeaderText="Paid by" />
                    <asp:BoundField DataField="Amount" HeaderText="Amount" />
                    <asp:BoundField DataField="Payment_Date" HeaderText="Payment date" DataFormatString="{0:dd/MM/yyyy HH:mm}" />
                    <asp:BoundField DataField="Status" HeaderText="Status" />
                    <asp:BoundField DataField="Pay_Name" HeaderText="Payer" />
                    <asp:TemplateField HeaderText="Contact person" />
                    <asp:BoundField DataField="Audit_Date" HeaderText="Changed on" DataFormatString="{0:dd/MM/yyyy HH:mm}" />
                </Columns>
            </asp:GridView>
        </ContentTemplate>
        <Triggers>
            <asp:PostBackTrigger ControlID="btnPdf" />
            <asp:PostBackTrigger ControlID="btnExcel" />
        </Triggers>
    </asp:UpdatePanel>
</asp:Content>
