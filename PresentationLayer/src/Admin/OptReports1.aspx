<%@ Page Title="Daily Transaction" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="OptReports1.aspx.cs" Inherits="PresentationLayer.Admin.OptReports1" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Daily Transaction</h2>
    <asp:LinkButton ID="lnkViewOTdetails" runat="server" CausesValidation="false" OnClick="lnkViewOTdetails_Click">Transporter details</asp:LinkButton>
    <asp:Label ID="Label4" runat="server" Text="Category" />
    <asp:DropDownList ID="DropDailyTransactCategory" runat="server" />
    <asp:Label ID="lblDoprRpr" runat="server" Text="Date From" />
    <asp:TextBox ID="rpttxtdtDateFrom" runat="server" />
    <asp:ImageButton ID="rptImgBtndtDateFrom" runat="server" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
    <ajaxToolkit:CalendarExtender ID="rptdtCalendarExtender1" runat="server" TargetControlID="rpttxtdtDateFrom" Format="MM/dd/yyyy" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="rpttxtdtDateFrom" ErrorMessage="Select the date" Display="Dynamic" />
    <asp:CompareValidator ID="cmpFDate" runat="server" ControlToValidate="rpttxtdtDateFrom" Operator="DataTypeCheck" Type="Date" ErrorMessage="Enter a date as MM/dd/yyyy" Display="Dynamic" />
    <asp:Label ID="Ladateto" runat="server" Text="Date To" />
    <asp:TextBox ID="rpttxtdtDateTo" runat="server" />
    <asp:ImageButton ID="rptImgBtndtDateTo" runat="server" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
    <ajaxToolkit:CalendarExtender ID="rptdtCalendarExtender2" runat="server" TargetControlID="rpttxtdtDateTo" Format="MM/dd/yyyy" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="rpttxtdtDateTo" ErrorMessage="Select the date" Display="Dynamic" />
    <asp:CompareValidator ID="cmpVal" runat="server" ControlToValidate="rpttxtdtDateTo" Operator="DataTypeCheck" Type="Date" ErrorMessage="Enter a date as MM/dd/yyyy" Display="Dynamic" />
    <asp:CompareValidator ID="cmpval1" runat="server" ControlToValidate="rpttxtdtDateFrom" ControlToCompare="rpttxtdtDateTo" Operator="LessThanEqual" Type="Date" ErrorMessage="&quot;Date From&quot; should be less or equal to &quot;Date To&quot;" Display="Dynamic" />
    <asp:Label ID="Label5" runat="server" Text="Transporter" />
    <asp:DropDownList ID="DropDownDailyTransaction" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0">All</asp:ListItem></asp:DropDownList>
    <asp:TextBox ID="txtDailyTransaction" runat="server" />
    <asp:Button ID="btnDTTsearch" runat="server" Text="Search" CausesValidation="false" OnClick="btnDTTsearch_Click" />
    <asp:Button ID="btndtRunReport" runat="server" Text="Run Report" OnClick="btndtRunReport_Click" />
    <asp:Button ID="btndtDownloadPdf" runat="server" Text="Download PDF" OnClick="btndtDownloadPdf_Click" />
    <asp:Button ID="btnDExcel" runat="server" Text="Excel" OnClick="btnDExcel_Click" />
    <asp:Label ID="lbldalyt" runat="server" />
    <asp:GridView ID="GVDailyTransaction" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnPageIndexChanging="GVDailyTransaction_PageIndexChanging" OnRowDataBound="GVDailyTransaction_RowDataBound">
        <Columns>
            <asp:TemplateField HeaderText="S.No"><ItemTemplate><%# Container.DataItemIndex + 1 %></ItemTemplate></asp:TemplateField>
            <asp:BoundField DataField="Permit_App_No" HeaderText="Application No" />
            <asp:BoundField DataField="Posted_Date" HeaderText="Application Date" DataFormatString="{0:dd/MM/yyyy}" />
            <asp:BoundField DataField="Transporter_Name" HeaderText="Transporter Name" />
            <asp:BoundField DataField="Cargo" HeaderText="Cargo" />
            <asp:BoundField DataField="Cargo_Details" HeaderText="Cargo Details" />
            <asp:BoundField DataField="Registration_No" HeaderText="Registration No" />
            <asp:BoundField DataField="Axle_Configuration" HeaderText="Axle Configuration" />
            <asp:BoundField DataField="Total_Length" HeaderText="Length" />
            <asp:BoundField DataField="Total_Width" HeaderText="Width" />
            <asp:BoundField DataField="Total_Height" HeaderText="Height" />
            <asp:BoundField DataField="Total_Weight" HeaderText="Weight" />
            <asp:BoundField DataField="Route_From" HeaderText="Route From" />
            <asp:BoundField DataField="Route_To" HeaderText="Route To" />
            <asp:BoundField DataField="Route_Via" HeaderText="Route Via" />
            <asp:BoundField DataField="Status" HeaderText="Status" />
        </Columns>
    </asp:GridView>
</asp:Content>
