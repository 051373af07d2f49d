<%@ Page Title="Reconciliation" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="Reconci.aspx.cs" Inherits="PresentationLayer.Admin.Employee.Reconci" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Reconciliation</h2>
            <table>
                <tr><td>Transaction date</td><td>
                    <asp:TextBox ID="txtFDate" runat="server" />
                    <asp:ImageButton ID="iPopup" runat="server" AlternateText="Calendar" CausesValidation="false" OnClientClick="return false;" />
                    <ajaxToolkit:CalendarExtender ID="Calendar1" runat="server" TargetControlID="txtFDate" Format="MM/dd/yyyy" />
                    <asp:RequiredFieldValidator ID="rfvFDate" runat="server" ControlToValidate="txtFDate" ErrorMessage="Select the date" Display="Dynamic" />
                    <asp:CompareValidator ID="cmpFDate" runat="server" ControlToValidate="txtFDate" Operator="DataTypeCheck" Type="Date" ErrorMessage="Enter a date as MM/dd/yyyy" Display="Dynamic" /></td></tr>
                <tr><td>Transactions</td><td>
                    <asp:DropDownList ID="ddlOpt" runat="server">
                        <asp:ListItem Value="">Select</asp:ListItem>
                        <asp:ListItem Value="1">Successful</asp:ListItem>
                        <asp:ListItem Value="2">All</asp:ListItem>
                    </asp:DropDownList>
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddlOpt" ErrorMessage="Select the transactions" Display="Dynamic" /></td></tr>
            </table>
            <p><asp:Button ID="btnSearch" runat="server" Text="Reconcile" OnClick="btnSearch_Click" />
                <asp:Button ID="btnPdf" runat="server" Text="PDF" CausesValidation="false" OnClick="btnPdf_Click" />
                <asp:Button ID="btnExcel" runat="server" Text="Excel" CausesValidation="false" OnClick="btnExcel_Click" /></p>
            <asp:GridView ID="gvDept" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" ShowFooter="true" EmptyDataText="No reconciliation received"
                OnPageIndexChanging="gvPermit_PageIndexChanging" OnRowDataBound="gvRowDataBound">
                <Columns>
                    <asp:BoundField DataField="Bill_Id" HeaderText="Bill" />
                    <asp:BoundField DataField="Control_No" HeaderText="Control No" />
                    <asp:BoundField DataField="Receipt_No" HeaderText="Receipt No" />
                    <asp:BoundField DataField="Paid_Date" HeaderText="Paid on" DataFormatString="{0:dd/MM/yyyy}" />
                    <asp:BoundField DataField="Payer_Name" HeaderText="Payer" />
                    <asp:TemplateField HeaderText="Amount (TZS)">
                        <FooterTemplate><asp:Label ID="lblGAMT" runat="server" /><br /><asp:Label ID="lblGAMT1" runat="server" /></FooterTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
            <asp:GridView ID="gvCopy" runat="server" AutoGenerateColumns="false" ShowHeader="false" Style="display:none" OnRowDataBound="gvCopyRowDataBound">
                <Columns>
                    <asp:BoundField DataField="Amount" />
                </Columns>
            </asp:GridView>
        </ContentTemplate>
        <Triggers>
            <asp:PostBackTrigger ControlID="btnPdf" />
            <asp:PostBackTrigger ControlID="btnExcel" />
        </Triggers>
    </asp:UpdatePanel>
</asp:Content>
