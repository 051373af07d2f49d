<%@ Page Title="Permit vehicles" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="PermitVehicles.aspx.cs" Inherits="PresentationLayer.Admin.Employee.PermitVehicles" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Permit vehicles</h2>
            <p><a href="AddPermitVehicle.aspx">Add</a></p>
            <asp:GridView ID="gvDept" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" EmptyDataText="Nothing set up yet"
                OnPageIndexChanging="gvDept_PageIndexChanging">
                <Columns>
                    <asp:TemplateField HeaderText="Code"><ItemTemplate><asp:LinkButton ID="lnkView" runat="server" Text='<%# Eval("Vehicle_SNO") %>' OnClick="lnkView_Click" /></ItemTemplate></asp:TemplateField>
                    <asp:BoundField DataField="Vehicle_Name" HeaderText="Vehicle" />
                    <asp:BoundField DataField="NO_Registrations" HeaderText="Registrations" />
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
