<%@ Page Title="Surcharges" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="Surcharges.aspx.cs" Inherits="PresentationLayer.Admin.Employee.Surcharges" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Surcharges</h2>
            <p><a href="AddSurcharge.aspx">Add</a></p>
            <asp:GridView ID="gvDept" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" EmptyDataText="Nothing set up yet"
                OnPageIndexChanging="gvDept_PageIndexChanging">
                <Columns>
                    <asp:TemplateField HeaderText="Code"><ItemTemplate><asp:LinkButton ID="lnkView" runat="server" Text='<%# Eval("Sno") %>' OnClick="lnkView_Click" /></ItemTemplate></asp:TemplateField>
                    <asp:BoundField DataField="S_Surcharge" HeaderText="Surcharge (%)" />
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
