<%@ Page Title="Employee Inbox" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="EmpInbox.aspx.cs" Inherits="PresentationLayer.Admin.Employee.EmpInbox" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <p><a class='navigationbar' href='ViewEmpApp.aspx'>Employees Inbox</a><asp:Label ID="lblview" runat="server" /></p>
            <h2><asp:Label ID="lbldesi" runat="server" />Inbox</h2>
            <asp:GridView ID="gvPermit" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" EmptyDataText="No applications"
                OnRowDataBound="InbRowDataBound" OnPageIndexChanging="gvPermit_PageIndexChanging">
                <Columns>
                    <asp:TemplateField HeaderText="Application No.">
                        <ItemTemplate>
                            <asp:Label ID="lblID" runat="server" Text='<%# Eval("Application_No") %>' Visible="false" />
                            <asp:LinkButton ID="lnkView" runat="server" Text='<%# Eval("Permit_Application_No") %>' OnClick="lnkView_Click" CausesValidation="false" />
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="Transporter_Name" HeaderText="Transporter" />
                    <asp:BoundField DataField="Cargo" HeaderText="Cargo" />
                    <asp:BoundField DataField="Posted_Date" HeaderText="Date" DataFormatString="{0:dd/MM/yyyy}" />
                    <asp:BoundField DataField="Route_From" HeaderText="From" />
                    <asp:BoundField DataField="Route_To" HeaderText="To" />
                    <asp:BoundField DataField="Status" HeaderText="Status" />
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
