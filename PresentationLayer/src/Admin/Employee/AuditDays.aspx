<%@ Page Title="Permit Validity Period" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="AuditDays.aspx.cs" Inherits="PresentationLayer.Admin.Employee.AuditDays" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <Triggers><asp:PostBackTrigger ControlID="btnPdf" /><asp:PostBackTrigger ControlID="btnExcel" /></Triggers>
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Audit Trail - Permit Validity Period</h2>
            From date <asp:TextBox ID="txtFDate" runat="server" />
            <asp:ImageButton ID="iPopup" runat="server" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
            <ajaxToolkit:CalendarExtender ID="Calendar1" runat="server" TargetControlID="txtFDate" Format="MM/dd/yyyy" />
            <asp:RequiredFieldValidator ID="rfvFDate" runat="server" ControlToValidate="txtFDate" ErrorMessage="Select the from date" Display="Dynamic" />
            <asp:CompareValidator ID="cmpFDate" runat="server" ControlToValidate="txtFDate" Operator="DataTypeCheck" Type="Date" ErrorMessage="Enter a date as MM/dd/yyyy" Display="Dynamic" />
            To date <asp:TextBox ID="txtTDate" runat="server" />
            <asp:ImageButton ID="iPopup1" runat="server" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
            <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtTDate" Format="MM/dd/yyyy" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtTDate" ErrorMessage="Select the to date" Display="Dynamic" />
            <asp:CompareValidator ID="cmpVal" runat="server" ControlToValidate="txtTDate" Operator="DataTypeCheck" Type="Date" ErrorMessage="Enter a date as MM/dd/yyyy" Display="Dynamic" />
            <asp:CompareValidator ID="cmpval1" runat="server" ControlToValidate="txtTDate" ControlToCompare="txtFDate" Operator="GreaterThanEqual" Type="Date" ErrorMessage="The to date comes before the from date" Display="Dynamic" />
            <asp:Button ID="btnSubmit" runat="server" Text="Search" OnClick="btnSubmit_Click" />
            <asp:Button ID="btnPdf" runat="server" Text="PDF" OnClick="btnPdf_Click" />
            <asp:Button ID="btnExcel" runat="server" Text="Excel" OnClick="btnExcel_Click" />
            <asp:GridView ID="gvDept" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnPageIndexChanging="gvDept_PageIndexChanging" OnRowDataBound="gvRowDataBound">
                <Columns>
                    <asp:BoundField DataField="SNO" HeaderText="Code" />
                    <asp:BoundField DataField="Status_Flag" HeaderText="Action" />
                    <asp:BoundField DataField="Valid_Days" HeaderText="Valid days" />
                    <asp:BoundField DataField="History" HeaderText="History" />
                    <asp:BoundField DataField="Audit_Name" HeaderText="Changed by" />
                    <asp:BoundField DataField="Audit_Date" HeaderText="Changed on" DataFormatString="{0:dd/MM/yyyy HH:mm}" />
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
