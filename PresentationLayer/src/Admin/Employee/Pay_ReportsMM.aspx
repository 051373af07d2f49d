<%@ Page Title="Payment Report (month)" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="Pay_ReportsMM.aspx.cs" Inherits="PresentationLayer.Admin.Employee.Pay_ReportsMM" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Payment Report (month)</h2>
    <asp:Label ID="lbldesi" runat="server" />
    <asp:LinkButton ID="lnkViewTdetails" runat="server" CausesValidation="false" OnClick="lnkViewTdetails_Click">Transporter details</asp:LinkButton>
    <asp:Label ID="lbldatefrom" runat="server" Text="Month" />
    <asp:TextBox ID="rpttxtDateFrom" runat="server" />
    <asp:ImageButton ID="rptImgBtnDateFrom" runat="server" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
    <ajaxToolkit:CalendarExtender ID="rptCalendarExtender1" runat="server" TargetControlID="rpttxtDateFrom" Format="MM/yyyy" />
    <asp:RequiredFieldValidator ID="RequiredPaymentDateFrom" runat="server" ControlToValidate="rpttxtDateFrom" ErrorMessage="Select the date" Display="Dynamic" />
    <asp:Label ID="Ladateto0" runat="server" Text="Transporter" />
    <asp:DropDownList ID="DropDownTranspoter" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0">All</asp:ListItem></asp:DropDownList>
    <asp:TextBox ID="SearchTransporter" runat="server" />
    <asp:Button ID="btnDPTsearch" runat="server" Text="Search" CausesValidation="false" OnClick="btnDPTsearch_Click" />
    <asp:Button ID="btnRunReport" runat="server" Text="Run Report" OnClick="btnRunReport_Click" />
    <asp:Button ID="btnDownloadPdf" runat="server" Text="Download PDF" OnClick="btnDownloadPdf_Click" />
    <asp:Button ID="btnDExcel" runat="server" Text="Excel" OnClick="btnDExcel_Click" />
    <asp:GridView ID="GridPaymentReport" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnPageIndexChanging="GridPaymentReport_PageIndexChanging" OnRowDataBound="GridPaymentReport_RowDataBound">
        <Columns>
            <asp:TemplateField HeaderText="S.No"><ItemTemplate><%# Container.DataItemIndex + 1 %></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="Application_No" HeaderText="Application No" />
            <asp:BoundField DataField="Posted_Date" HeaderText="Application Date" DataFormatString="{0:dd/MM/yyyy}" />
            <asp:BoundField DataField="Transporter_Name" HeaderText="Transporter Name" />
            <asp:BoundField DataField="Submit_Date" HeaderText="Invoice Date" DataFormatString="{0:dd/MM/yyyy}" />
            <asp:BoundField DataField="Permit_Fee" HeaderText="Permit Fee" DataFormatString="{0:N2}" />
            <asp:BoundField DataField="Surcharge_Fee" HeaderText="Surcharge Fee" DataFormatString="{0:N2}" />
            <asp:BoundField DataField="Total_Fee" HeaderText="Total Fee" DataFormatString="{0:N2}" />
            <asp:BoundField DataField="Amount" HeaderText="Amount Paid" DataFormatString="{0:N2}" />
            <asp:BoundField DataField="Payment_Date" HeaderText="Payment Date" DataFormatString="{0:dd/MM/yyyy}" />
            <asp:BoundField DataField="Receipt_No" HeaderText="Receipt No" />
            <asp:BoundField DataField="Control_Num" HeaderText="Control No" />
        </Columns>
    </asp:GridView>
    <asp:Label ID="lbldt" runat="server" />
</asp:Content>
