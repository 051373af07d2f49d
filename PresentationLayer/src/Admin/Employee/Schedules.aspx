<%@ Page Title="Schedules" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="Schedules.aspx.cs" Inherits="PresentationLayer.Admin.Employee.Schedules" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Schedules</h2>
            <p><a class='navigationbar' href='Dashboard.aspx'>Dashboard</a><asp:Label ID="lblview" runat="server" /><asp:Label ID="lblschs" runat="server" /></p>
            <asp:GridView ID="gvDept" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" EmptyDataText="No schedules"
                OnRowDataBound="gvmRowDataBound" OnPageIndexChanging="gvDept_PageIndexChanging">
                <Columns>
                    <asp:TemplateField HeaderText="No.">
                        <ItemTemplate><asp:Label ID="lblSNo" runat="server" Text='<%# Eval("SNO") %>' /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:BoundField DataField="Application_No" HeaderText="Application No." />
                    <asp:BoundField DataField="Travel_Date" HeaderText="Date" />
                    <asp:BoundField DataField="Travel_From" HeaderText="From" />
                    <asp:BoundField DataField="Travel_To" HeaderText="To" />
                    <asp:BoundField DataField="Travel_Time_From" HeaderText="Time from" />
                    <asp:BoundField DataField="Travel_Time_To" HeaderText="Time to" />
                    <asp:BoundField DataField="Distance" HeaderText="Distance (km)" />
                    <asp:BoundField DataField="Parking_Place" HeaderText="Parking place" />
                    <asp:TemplateField>
                        <ItemTemplate><asp:LinkButton ID="lnkView" runat="server" Text="Update" OnClick="lnkView_Click" CausesValidation="false" /></ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
