<%@ Page Title="Invoice" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="Pay_ReportsI.aspx.cs" Inherits="PresentationLayer.Admin.Pay_ReportsI" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Invoice</h2>
    <asp:LinkButton ID="lnkViewTdetails" runat="server" CausesValidation="false" OnClick="lnkViewTdetails_Click">Transporter details</asp:LinkButton>
    <asp:Label ID="invoicelbldatefrom" runat="server" Text="Date From" />
    <asp:TextBox ID="invoicetxtDateFrom" runat="server" />
    <asp:ImageButton ID="invoiceImgBtnDateFrom" runat="server" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
    <ajaxToolkit:CalendarExtender ID="invoiceCalendarExtender1" runat="server" TargetControlID="invoicetxtDateFrom" Format="MM/dd/yyyy" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="invoicetxtDateFrom" ErrorMessage="Select the date" Display="Dynamic" />
    <asp:Label ID="invoicelbldateto" runat="server" Text="Date To" />
    <asp:TextBox ID="invoicetxtDateTo" runat="server" />
    <asp:ImageButton ID="invoiceImgBtnDateTo" runat="server" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
    <ajaxToolkit:CalendarExtender ID="invoiceCalendarExtender2" runat="server" TargetControlID="invoicetxtDateTo" Format="MM/dd/yyyy" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="invoicetxtDateTo" ErrorMessage="Select the date" Display="Dynamic" />
    <asp:Label ID="Ladateto2" runat="server" Text="Transporter" />
    <asp:DropDownList ID="DropDownTranspoterInvoice" runat="server" />
    <asp:TextBox ID="SearchTransporterInvoice" runat="server" />
    <asp:Button ID="btnIPTsearch" runat="server" Text="Search" CausesValidation="false" OnClick="btnIPTsearch_Click" />
    <asp:Label ID="lbldateValidation" runat="server" />
    <asp:GridView ID="GridViewInvoice" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnPageIndexChanging="GridViewInvoice_PageIndexChanging" OnRowDataBound="GridViewInvoice_RowDataBound" ShowFooter="true">
        <Columns>
            <asp:BoundField DataField="S.no" HeaderText="S.No" />
            <asp:BoundField DataField="application_no" HeaderText="Application No" />
            <asp:BoundField DataField="transporter_name" HeaderText="Transporter Name" />
            <asp:BoundField DataField="invoice_no" HeaderText="Invoice No" />
            <asp:BoundField DataField="submit_date" HeaderText="Invoice Date" />
            <asp:BoundField DataField="permit_fee" HeaderText="Permit Fee" DataFormatString="{0:N2}" />
            <asp:BoundField DataField="surcharge_fee" HeaderText="Surcharge Fee" DataFormatString="{0:N2}" />
            <asp:BoundField DataField="amount" HeaderText="Amount Paid" DataFormatString="{0:N2}" />
            <asp:BoundField DataField="receipt_no" HeaderText="Receipt No" />
            <asp:BoundField DataField="payment_date" HeaderText="Payment Date" />
            <asp:BoundField DataField="total_weight" HeaderText="Weight" />
            <asp:BoundField DataField="route_from" HeaderText="Route From" />
            <asp:BoundField DataField="route_to" HeaderText="Route To" />
            <asp:BoundField DataField="permit_no" HeaderText="Permit No" />
            <asp:BoundField DataField="permit_date" HeaderText="Permit Date" />
            <asp:BoundField DataField="control_num" HeaderText="Control No" />
        </Columns>
    </asp:GridView>
    <asp:Button ID="BtnRunInvoice" runat="server" Text="Run Report" OnClick="BtnRunInvoice_Click" />
    <asp:Button ID="btnDonloadinvoice" runat="server" Text="Download PDF" OnClick="btnDonloadinvoice_Click" />
    <asp:Button ID="btnIExcel" runat="server" Text="Excel" OnClick="btnIExcel_Click" />
</asp:Content>
