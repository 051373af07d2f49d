<%@ Page Title="Travel schedules" Language="C#" MasterPageFile="~/Default1.Master" AutoEventWireup="true" CodeBehind="Schedules.aspx.cs" Inherits="PresentationLayer.Permit.Schedules" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <p><a class="navigationbar" href="Dashboard.aspx">Dashboard</a><asp:Label ID="lblview" runat="server" /><asp:Label ID="lblsches" runat="server" /><asp:Label ID="lblsch" runat="server" /></p>
            <h2>Travel schedules</h2>
            <asp:GridView ID="gvDept" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" EmptyDataText="No schedules"
                OnRowDataBound="gvmRowDataBound" OnPageIndexChanging="gvDept_PageIndexChanging">
                <Columns>
                    <asp:TemplateField HeaderText="S.No"><ItemTemplate><asp:Label ID="lblSNo" runat="server" Text='<%# Eval("SNO") %>' /></ItemTemplate></asp:TemplateField>
                    <asp:BoundField DataField="Application_No" HeaderText="Application No." />
                    <asp:BoundField DataField="Travel_Date" HeaderText="Travel date" />
                    <asp:BoundField DataField="Travel_From" HeaderText="From" />
                    <asp:BoundField DataField="Travel_To" HeaderText="To" />
                    <asp:BoundField DataField="Travel_Time_From" HeaderText="Time from" />
                    <asp:BoundField DataField="Travel_Time_To" HeaderText="Time to" />
                    <asp:BoundField DataField="Distance" HeaderText="Distance (km)" />
                    <asp:BoundField DataField="Parking_Place" HeaderText="Parking place" />
                    <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnkView" runat="server" Text="Edit" OnClick="lnkView_Click" CausesValidation="false" /></ItemTemplate></asp:TemplateField>
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
