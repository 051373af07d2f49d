<%@ Page Title="Applications" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="AppStatus1.aspx.cs" Inherits="PresentationLayer.Admin.Employee.AppStatus1" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Applications</h2>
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
                    <asp:BoundField DataField="Axel_Configuration" HeaderText="Axles" />
                    <asp:BoundField DataField="Total_Weight" HeaderText="Weight" />
                    <asp:BoundField DataField="Status" HeaderText="Status" />
                    <asp:TemplateField HeaderText="Cancel">
                        <ItemTemplate>
                            <asp:LinkButton ID="lnkView1" runat="server" Text="Cancel" OnClick="lnkView1_Click" CausesValidation="false"
                                OnClientClick="return confirm('Cancel this application?');" />
                        </ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
