<%@ Page Title="Outbox" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="Outbox.aspx.cs" Inherits="PresentationLayer.Admin.Employee.Outbox" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Outbox</h2>
            <table>
                <tr id="trndse" runat="server"><td>
                    <asp:GridView ID="gvPermit" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" EmptyDataText="No applications"
                        OnRowDataBound="InbRowDataBound" OnPageIndexChanging="gvPermit_PageIndexChanging">
                        <Columns>
                            <asp:TemplateField HeaderText="Application No.">
                                <ItemTemplate>
                                    <asp:Label ID="lblID" runat="server" Text='<%# Eval("Application_No") %>' Visible="false" />
                                    <asp:LinkButton ID="lnkView" runat="server" Text='<%# Eval("Permit_Application_No") %>' OnClick="lnkView_Click" CausesValidation="false" />
                                </ItemTemplate>
                            </asp:TemplateField>
                            <asp:BoundField DataField="Posted_Date" HeaderText="Date" DataFormatString="{0:dd/MM/yyyy}" />
                            <asp:BoundField DataField="Cargo_Type" HeaderText="Cargo" />
                            <asp:BoundField DataField="Route_From" HeaderText="From" />
                            <asp:BoundField DataField="Route_To" HeaderText="To" />
                            <asp:BoundField DataField="Status" HeaderText="Status" />
                        </Columns>
                    </asp:GridView></td></tr>
                <tr id="trrndse" runat="server"><td></td></tr>
                <tr id="trdse" runat="server"><td>
                    <asp:GridView ID="gvDSE" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" EmptyDataText="No applications"
                        OnRowDataBound="InbRowDataBound1" OnPageIndexChanging="gvDSE_PageIndexChanging">
                        <Columns>
                            <asp:TemplateField HeaderText="Application No.">
                                <ItemTemplate>
                                    <asp:Label ID="lblID1" runat="server" Text='<%# Eval("Application_No") %>' Visible="false" />
                                    <asp:LinkButton ID="lnkView1" runat="server" Text='<%# Eval("Permit_Application_No") %>' OnClick="lnkView1_Click" CausesValidation="false" />
                                </ItemTemplate>
                            </asp:TemplateField>
                            <asp:BoundField DataField="Posted_Date" HeaderText="Date" DataFormatString="{0:dd/MM/yyyy}" />
                            <asp:BoundField DataField="Cargo_Type" HeaderText="Cargo" />
                            <asp:BoundField DataField="Route_From" HeaderText="From" />
                            <asp:BoundField DataField="Route_To" HeaderText="To" />
                            <asp:BoundField DataField="Status" HeaderText="Status" />
                            <asp:TemplateField HeaderText="Read">
                                <ItemTemplate>
                                    <asp:LinkButton ID="lnkDelete" runat="server" Text="Mark read" OnClick="lnkDelete_Click" CausesValidation="false" />
                                </ItemTemplate>
                            </asp:TemplateField>
                        </Columns>
                    </asp:GridView></td></tr>
                <tr id="trrdse" runat="server"><td></td></tr>
            </table>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
