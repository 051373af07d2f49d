<%@ Page Title="Dashboard" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="Dashboard_DSE.aspx.cs" Inherits="PresentationLayer.Admin.Employee.Dashboard_DSE" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2><asp:Label ID="lbldesi" runat="server" />Dashboard</h2>
    <p>Applications on your desk: <span id="trac"><%= TRAC %></span> <asp:Button ID="btnTrans" runat="server" Text="Transporters" OnClick="btnTrans_Click" /></p>
    <p>Waiting for control number: <span id="wcc"><%= WCC %></span> <asp:Button ID="btnControl" runat="server" Text="Resend" OnClick="btnControl_Click" /></p>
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
    <h3>Transactions</h3>
    <p><asp:Button ID="btnDay" runat="server" Text="Day" CssClass="btn btn-primary btn-sm px-xl-3 active" OnClick="btnDay_Click" />
        <asp:Button ID="btnWeek" runat="server" Text="Week" CssClass="btn btn-primary btn-sm px-xl-3" OnClick="btnWeek_Click" />
        <asp:Button ID="btnMonth" runat="server" Text="Month" CssClass="btn btn-primary btn-sm px-xl-3" OnClick="btnMonth_Click" />
        <asp:Button ID="btnYear" runat="server" Text="Year" CssClass="btn btn-primary btn-sm px-xl-3" OnClick="btnYear_Click" /></p>
    <table id="trans"></table>
    <script type="text/javascript">
        var n = [<%= Trans %>], c = [<%= TransC %>];
        var t = document.getElementById('trans');
        for (var i = 0; i < n.length; i++) { var r = t.insertRow(-1); r.insertCell(0).innerHTML = n[i]; r.insertCell(1).innerHTML = c[i] || ''; }
    </script>
</asp:Content>
