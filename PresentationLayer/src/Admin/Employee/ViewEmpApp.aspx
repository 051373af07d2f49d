<%@ Page Title="Employees Inbox" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="ViewEmpApp.aspx.cs" Inherits="PresentationLayer.Admin.Employee.ViewEmpApp" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Employees Inbox</h2>
            <asp:GridView ID="gvAdmin" runat="server" AutoGenerateColumns="false" EmptyDataText="No designations">
                <Columns>
                    <asp:BoundField DataField="SNo" HeaderText="No." />
                    <asp:TemplateField HeaderText="Designation">
                        <ItemTemplate>
                            <asp:Label ID="lblID" runat="server" Text='<%# Eval("SID") %>' Visible="false" />
                            <asp:Label ID="lblDesig" runat="server" Text='<%# Eval("Designation") %>' />
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Pending">
                        <ItemTemplate>
                            <asp:LinkButton ID="lnkView" runat="server" Text='<%# Eval("Pending") %>' OnClick="lnkView_Click" CausesValidation="false" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
