<%@ Page Title="Dashboard" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="Dashboard.aspx.cs" Inherits="PresentationLayer.Admin.Dashboard" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Dashboard</h2>
    <p>Transporters: <span id="trac"><%= TRAC %></span> <asp:Button ID="btnTrans" runat="server" Text="View" OnClick="btnTrans_Click" /></p>
    <p>Waiting for control number: <span id="wcc"><%= WCC %></span> <asp:Button ID="btnControl" runat="server" Text="Resend" OnClick="btnControl_Click" /></p>
    <h3>Applications at each desk</h3>
    <table id="desig"></table>
    <h3>Transactions</h3>
    <p>Transporter: <asp:DropDownList ID="ddlTrans" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTrans_SelectedIndexChanged" />
        <asp:Button ID="btnDay" runat="server" Text="Day" CssClass="btn btn-primary btn-sm px-xl-3 active" OnClick="btnDay_Click" />
        <asp:Button ID="btnWeek" runat="server" Text="Week" CssClass="btn btn-primary btn-sm px-xl-3" OnClick="btnWeek_Click" />
        <asp:Button ID="btnMonth" runat="server" Text="Month" CssClass="btn btn-primary btn-sm px-xl-3" OnClick="btnMonth_Click" />
        <asp:Button ID="btnYear" runat="server" Text="Year" CssClass="btn btn-primary btn-sm px-xl-3" OnClick="btnYear_Click" /></p>
    <table id="trans"></table>
    <script type="text/javascript">
        function fill(id, names, counts) {
            var t = document.getElementById(id);
            for (var i = 0; i < names.length; i++) { var r = t.insertRow(-1); r.insertCell(0).innerHTML = names[i]; r.insertCell(1).innerHTML = counts[i] || ''; }
        }
        fill('desig', [<%= Desig %>], [<%= DesigC %>]);
        fill('trans', [<%= Trans %>], [<%= TransC %>]);
    </script>
</asp:Content>
