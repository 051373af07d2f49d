<%@ Page Title="Escort vehicles" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="Vehicles.aspx.cs" Inherits="PresentationLayer.Admin.Employee.Vehicles" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Escort vehicles</h2>
            <p><a href="AddVehicle.aspx">Add</a></p>
            <asp:GridView ID="gvVeh" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" EmptyDataText="Nothing set up yet"
                OnPageIndexChanging="gvVeh_PageIndexChanging">
                <Columns>
                    <asp:TemplateField HeaderText="Code"><ItemTemplate><asp:LinkButton ID="lnkView" runat="server" Text='<%# Eval("SNO") %>' OnClick="lnkView_Click" /></ItemTemplate></asp:TemplateField>
                    <asp:BoundField DataField="Vehicle_Name" HeaderText="Vehicle" />
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
