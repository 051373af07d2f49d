<%@ Page Title="Invoice" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="Pay_ReportsI1.aspx.cs" Inherits="PresentationLayer.Admin.Employee.Pay_ReportsI1" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Invoice</h2>
    <asp:Label ID="lbldesi" runat="server" />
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
    <asp:CompareValidator ID="cmpVal" runat="server" ControlToValidate="invoicetxtDateTo" Operator="DataTypeCheck" Type="Date" ErrorMessage="Enter a date as MM/dd/yyyy" Display="Dynamic" />
    <asp:Label ID="Ladateto2" runat="server" Text="Transporter" />
    <asp:DropDownList ID="DropDownTranspoterInvoice" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0">All</asp:ListItem></asp:DropDownList>
    <asp:TextBox ID="SearchTransporterInvoice" runat="server" />
    <asp:Button ID="btnIPTsearch" runat="server" Text="Search" CausesValidation="false" OnClick="btnIPTsearch_Click" />
    <asp:Button ID="BtnRunInvoice" runat="server" Text="Run Report" OnClick="BtnRunInvoice_Click" />
    <asp:Button ID="btnDonloadinvoice" runat="server" Text="Download PDF" OnClick="btnDonloadinvoice_Click" />
    <asp:Button ID="btnIExcel" runat="server" Text="Excel" OnClick="btnIExcel_Click" />
    <asp:GridView ID="GridViewInvoice" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnPageIndexChanging="GridViewInvoice_PageIndexChanging" OnRowDataBound="GridViewInvoice_RowDataBound" ShowFooter="true">
        <Columns>
            <asp:TemplateField HeaderText="S.No"><ItemTemplate><%# Container.DataItemIndex + 1 %></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="Application_No" HeaderText="Application No" />
            <asp:BoundField DataField="Transporter_Name" HeaderText="Transporter Name" />
            <asp:BoundField DataField="Invoice_No" HeaderText="Invoice No" />
            <asp:BoundField DataField="Submit_Date" HeaderText="Invoice Date" DataFormatString="{0:dd/MM/yyyy}" />
            <asp:BoundField DataField="Permit_Fee" HeaderText="Permit Fee" DataFormatString="{0:N2}" />
            <asp:BoundField DataField="Surcharge_Fee" HeaderText="Surcharge Fee" DataFormatString="{0:N2}" />
            <asp:BoundField DataField="Amount" HeaderText="Amount Paid" DataFormatString="{0:N2}" />
            <asp:BoundField DataField="Receipt_No" HeaderText="Receipt No" />
            <asp:BoundField DataField="Payment_Date" HeaderText="Payment Date" DataFormatString="{0:dd/MM/yyyy}" />
            <asp:BoundField DataField="Control_Num" HeaderText="Control No" />
            <asp:BoundField DataField="Permit_No" HeaderText="Permit No" />
            <asp:BoundField DataField="Permit_Date" HeaderText="Permit Date" DataFormatString="{0:dd/MM/yyyy}" />
        </Columns>
    </asp:GridView>
</asp:Content>
