<%@ Page Title="Archive" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="Archive.aspx.cs" Inherits="PresentationLayer.Admin.Employee.Archive" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Archive</h2>
            <table>
                <tr><td>From date</td><td><asp:TextBox ID="txtFDate" runat="server" />
                    <asp:ImageButton ID="iPopup" runat="server" CausesValidation="false" OnClientClick="return false;" AlternateText="Calendar" />
                    <ajaxToolkit:CalendarExtender ID="Calendar1" runat="server" TargetControlID="txtFDate" />
                    <asp:CompareValidator ID="cmpFDate" runat="server" ControlToValidate="txtFDate" Operator="DataTypeCheck" Type="Date" ErrorMessage="Enter a date" Display="Dynamic" /></td>
                    <td>To date</td><td><asp:TextBox ID="txtTDate" runat="server" />
                    <asp:ImageButton ID="iPopup1" runat="server" CausesValidation="false" OnClientClick="return false;" AlternateText="Calendar" />
                    <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtTDate" />
                    <asp:CompareValidator ID="cmpVal" runat="server" ControlToValidate="txtTDate" ControlToCompare="txtFDate" Operator="GreaterThanEqual" Type="Date" ErrorMessage="To date must not be before From date" Display="Dynamic" /></td></tr>
                <tr><td>Application No.</td><td><asp:TextBox ID="txtApp" runat="server" /></td>
                    <td>Status</td><td><asp:DropDownList ID="ddlStatus" runat="server">
                        <asp:ListItem>Select Status</asp:ListItem>
                        <asp:ListItem>Process</asp:ListItem>
                        <asp:ListItem>Return to Applicant</asp:ListItem>
                        <asp:ListItem>Approved for Payment</asp:ListItem>
                        <asp:ListItem>Waiting for Control No</asp:ListItem>
                        <asp:ListItem>Fee Paid</asp:ListItem>
                        <asp:ListItem>Issued Permit</asp:ListItem>
                        <asp:ListItem>Invoice Expired</asp:ListItem>
                        <asp:ListItem>Cancelled</asp:ListItem>
                    </asp:DropDownList></td></tr>
                <tr><td>Cargo</td><td><asp:TextBox ID="txtCargo" runat="server" /></td>
                    <td>From</td><td><asp:TextBox ID="txtFrom" runat="server" /></td></tr>
                <tr><td>To</td><td><asp:TextBox ID="txtTo" runat="server" /></td><td></td><td></td></tr>
            </table>
            <p><asp:Button ID="btnSubmit" runat="server" Text="Search" OnClick="btnSubmit_Click" />
                <asp:Button ID="btnPdf" runat="server" Text="PDF" OnClick="btnPdf_Click" />
                <asp:Button ID="btnExcel" runat="server" Text="Excel" OnClick="btnExcel_Click" /></p>
            <asp:GridView ID="gvPermit" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" EmptyDataText="No applications"
                OnRowDataBound="InbRowDataBound" OnPageIndexChanging="gvPermit_PageIndexChanging">
                <Columns>
                    <asp:TemplateField HeaderText="Application No.">
                        <ItemTemplate>
                            <asp:Label ID="lblID" runat="server" Text='<%# Eval("Application_No") %>' Visible="false" />
                            <asp:LinkButton ID="lnkView" runat="server" Text='<%# Eval("Permit_Application_No") %>' OnClick="lnkView_Click" CausesValidation="false" />
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="Permit_Application_No" HeaderText="Application No." Visible="false" />
                    <asp:BoundField DataField="Posted_Date" HeaderText="Date" DataFormatString="{0:dd/MM/yyyy}" />
                    <asp:BoundField DataField="Transporter_Name" HeaderText="Transporter" />
                    <asp:BoundField DataField="Cargo" HeaderText="Cargo" />
                    <asp:BoundField DataField="Route_From" HeaderText="From" />
                    <asp:BoundField DataField="Route_To" HeaderText="To" />
                    <asp:BoundField DataField="Status" HeaderText="Status" />
                </Columns>
            </asp:GridView>
        </ContentTemplate>
        <Triggers>
            <asp:PostBackTrigger ControlID="btnPdf" />
            <asp:PostBackTrigger ControlID="btnExcel" />
        </Triggers>
    </asp:UpdatePanel>
</asp:Content>
