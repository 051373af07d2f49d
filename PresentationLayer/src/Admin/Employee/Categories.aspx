<%@ Page Title="Dimension categories" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="Categories.aspx.cs" Inherits="PresentationLayer.Admin.Employee.Categories" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Dimension categories</h2>
            <p><a href="AddCategories.aspx">Add</a></p>
            <asp:GridView ID="gvCat" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" EmptyDataText="Nothing set up yet"
                OnPageIndexChanging="gvCat_PageIndexChanging">
                <Columns>
                    <asp:TemplateField HeaderText="Code"><ItemTemplate><asp:Label ID="lblSNo" runat="server" Text='<%# Eval("Dim_Cat_Sno") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:BoundField DataField="Width_From" HeaderText="Width from (m)" />
                    <asp:BoundField DataField="Width_To" HeaderText="Width to (m)" />
                    <asp:BoundField DataField="Permit_Required" HeaderText="Permit" />
                    <asp:BoundField DataField="Escort_Veh_Required" HeaderText="Escort" />
                    <asp:BoundField DataField="No_Of_Escor_Veh" HeaderText="Escort vehicles" />
                    <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnkView" runat="server" Text="Edit" OnClick="lnkView_Click" /></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
