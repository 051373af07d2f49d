<%@ Page Title="Cancel invoice" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="CancelInvoice.aspx.cs" Inherits="PresentationLayer.Admin.Employee.CancelInvoice" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2><asp:Label ID="lbldesi" runat="server" />Cancel invoice</h2>
            <table>
                <tr><td>Application No.</td><td>
                    <asp:TextBox ID="txtSearch" runat="server" list="tickets" autocomplete="off" onkeyup="getTickets(this.value)" />
                    <datalist id="tickets"></datalist>
                    <asp:RequiredFieldValidator ID="rfvSearch" runat="server" ControlToValidate="txtSearch" ErrorMessage="Enter the application number" Display="Dynamic" /></td></tr>
                <tr><td>Reason</td><td>
                    <asp:TextBox ID="txtCMT" runat="server" TextMode="MultiLine" />
                    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtCMT" ErrorMessage="Enter the reason" Display="Dynamic" /></td></tr>
            </table>
            <p><asp:Button ID="btnSearch" runat="server" Text="Cancel invoice" OnClick="btnSearch_Click" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
    <script type="text/javascript">
        // the application numbers with an invoice, from the page method GetTickets
        function getTickets(text) {
            var r = new XMLHttpRequest();
            r.open('POST', 'CancelInvoice.aspx/GetTickets');
            r.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
            r.onload = function () {
                var list = document.getElementById('tickets'), d = JSON.parse(r.responseText).d || [];
                list.innerHTML = '';
                for (var i = 0; i < d.length; i++) { var o = document.createElement('option'); o.value = d[i]; list.appendChild(o); }
            };
            r.send(JSON.stringify({ Ticket: text }));
        }
    </script>
</asp:Content>
