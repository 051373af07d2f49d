<%@ Page Title="Axle configurations" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="Axels.aspx.cs" Inherits="PresentationLayer.Admin.Employee.Axels" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Axle configurations</h2>
            <p><a href="AddAxel.aspx">Add</a></p>
            <asp:GridView ID="gvAxel" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" EmptyDataText="Nothing set up yet"
                OnPageIndexChanging="gvAxel_PageIndexChanging" OnRowDataBound="axelRowDataBound">
                <Columns>
                    <asp:TemplateField HeaderText="Code"><ItemTemplate><asp:Label ID="lblSNo" runat="server" Text='<%# Eval("Gvm_Cal_Sno") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:BoundField DataField="Vehicle_Type" HeaderText="Configuration type" />
                    <asp:BoundField DataField="Axel_Configuration" HeaderText="Axle configuration" />
                    <asp:BoundField DataField="No_Axels" HeaderText="Axles" />
                    <asp:BoundField DataField="Total_GVM" HeaderText="Total GVM (kg)" />
                    <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnkView" runat="server" Text="Edit" OnClick="lnkView_Click" /></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
