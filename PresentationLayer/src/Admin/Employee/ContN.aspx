<%@ Page Title="Control numbers" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="ContN.aspx.cs" Inherits="PresentationLayer.Admin.Employee.ContN" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Invoices waiting for a control number</h2>
            <asp:GridView ID="gvDept" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" EmptyDataText="No invoice waits for a control number"
                OnPageIndexChanging="gvDept_PageIndexChanging">
                <Columns>
                    <asp:TemplateField HeaderText="Application No"><ItemTemplate><asp:Label ID="lblID" runat="server" Text='<%# Eval("Permit_Application_No") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:BoundField DataField="SNO" HeaderText="Invoice No" />
                    <asp:BoundField DataField="Transporter_Name" HeaderText="Transporter" />
                    <asp:BoundField DataField="Total_Fee" HeaderText="Total fee (USD)" />
                    <asp:BoundField DataField="Total_Fee_Local" HeaderText="Total fee (TZS)" DataFormatString="{0:n0}" />
                    <asp:BoundField DataField="Submit_Date" HeaderText="Invoice date" DataFormatString="{0:dd/MM/yyyy}" />
                    <asp:TemplateField HeaderText="Control No"><ItemTemplate><asp:LinkButton ID="lnkView" runat="server" OnClick="lnkView_Click" CausesValidation="false">Request</asp:LinkButton></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
            <p><asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
