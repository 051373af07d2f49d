<%@ Page Title="Heights and widths of permit vehicles" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="PermitVehiclesHW.aspx.cs" Inherits="PresentationLayer.Admin.PermitVehiclesHW" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2>Heights and widths of permit vehicles</h2>
            <p><a href="AdddVehicleHW.aspx">Add</a></p>
            <asp:GridView ID="gvDept" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" EmptyDataText="Nothing set up yet"
                OnPageIndexChanging="gvDept_PageIndexChanging">
                <Columns>
                    <asp:TemplateField HeaderText="Code"><ItemTemplate><asp:LinkButton ID="lnkView" runat="server" Text='<%# Eval("SNO") %>' OnClick="lnkView_Click" /></ItemTemplate></asp:TemplateField>
                    <asp:BoundField DataField="Vehicle_Name" HeaderText="Vehicle" />
                    <asp:BoundField DataField="H_W_From" HeaderText="From (m)" />
                    <asp:BoundField DataField="H_W_To" HeaderText="To (m)" />
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
