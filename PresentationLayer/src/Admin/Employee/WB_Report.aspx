<%@ Page Title="Weighbridge Verification" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="WB_Report.aspx.cs" Inherits="PresentationLayer.Admin.Employee.WB_Report" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Weighbridge Verification</h2>
    <asp:UpdatePanel ID="upRegister" runat="server">
        <Triggers><asp:PostBackTrigger ControlID="btnPdf" /><asp:PostBackTrigger ControlID="btnExcel" /></Triggers>
        <ContentTemplate>
            <asp:TextBox ID="txtFDate" runat="server" />
            <asp:ImageButton ID="iPopup" runat="server" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
            <asp:RequiredFieldValidator ID="rfvFDate" runat="server" ControlToValidate="txtFDate" ErrorMessage="Select the date" Display="Dynamic" />
            <asp:CompareValidator ID="cmpFDate" runat="server" ControlToValidate="txtFDate" Operator="DataTypeCheck" Type="Date" ErrorMessage="Enter a date as MM/dd/yyyy" Display="Dynamic" />
            <ajaxToolkit:CalendarExtender ID="Calendar1" runat="server" TargetControlID="txtFDate" Format="MM/dd/yyyy" />
            <asp:TextBox ID="txtTDate" runat="server" />
            <asp:ImageButton ID="iPopup1" runat="server" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtTDate" ErrorMessage="Select the date" Display="Dynamic" />
            <asp:CompareValidator ID="cmpVal" runat="server" ControlToValidate="txtTDate" Operator="DataTypeCheck" Type="Date" ErrorMessage="Enter a date as MM/dd/yyyy" Display="Dynamic" />
            <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtTDate" Format="MM/dd/yyyy" />
            <asp:DropDownList ID="ddlRegion" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlRegion_SelectedIndexChanged" />
            <asp:RequiredFieldValidator ID="rfvRegion" runat="server" ControlToValidate="ddlRegion" ErrorMessage="Select a value" Display="Dynamic" />
            <asp:DropDownList ID="ddlWBS" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlWBS_SelectedIndexChanged" />
            <asp:RequiredFieldValidator ID="rfvWBS" runat="server" ControlToValidate="ddlWBS" ErrorMessage="Select a value" Display="Dynamic" />
            <asp:DropDownList ID="ddlWB" runat="server" />
            <asp:RequiredFieldValidator ID="rfvWB" runat="server" ControlToValidate="ddlWB" ErrorMessage="Select a value" Display="Dynamic" />
            <asp:Button ID="btnSubmit" runat="server" Text="Run Report" OnClick="btnSubmit_Click" />
            <asp:Button ID="btnPdf" runat="server" Text="Download PDF" OnClick="btnPdf_Click" />
            <asp:Button ID="btnExcel" runat="server" Text="Excel" OnClick="btnExcel_Click" />
            <asp:GridView ID="gvDept" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnPageIndexChanging="gvDept_PageIndexChanging" OnRowDataBound="gvRowDataBound" ShowFooter="true">
                <Columns>
                    <asp:BoundField DataField="SNO" HeaderText="S.No" />
                    <asp:BoundField DataField="Permit_App_No" HeaderText="Application No" />
                    <asp:BoundField DataField="Permit_No" HeaderText="Permit No" />
                    <asp:TemplateField HeaderText="Transporter Name" />
                    <asp:BoundField DataField="Verify_Name" HeaderText="Verified" />
                    <asp:BoundField DataField="Comminets" HeaderText="Comments" />
                    <asp:BoundField DataField="Posted_Date" HeaderText="Date" DataFormatString="{0:dd/MM/yyyy HH:mm}" />
                    <asp:BoundField DataField="Full_Name" HeaderText="Officer" />
                    <asp:BoundField DataField="Designation" HeaderText="Designation" />
                    <asp:BoundField DataField="Region_Name" HeaderText="Region" />
                    <asp:BoundField DataField="Wbs_Name" HeaderText="Station" />
                    <asp:BoundField DataField="Wb_Name" HeaderText="Weighbridge" />
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
