<%@ Page Title="Activities" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="SetupActivity.aspx.cs" Inherits="PresentationLayer.Admin.SetupActivity" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRegister" runat="server">
        <ContentTemplate>
            <h2>Activities</h2>
            <p>Code<br />
                <asp:TextBox ID="txtCode" runat="server" ReadOnly="true" /></p>
            <p>Activity<br />
                <asp:TextBox ID="txtaname" runat="server" MaxLength="100" />
                <asp:RequiredFieldValidator ID="rfvname" runat="server" ControlToValidate="txtaname" ErrorMessage="Enter the activity" Display="Dynamic" /></p>
            <p>Module<br />
                <asp:DropDownList ID="ddlmodule" runat="server" />
                <asp:RequiredFieldValidator ID="rfvmodule" runat="server" ControlToValidate="ddlmodule" ErrorMessage="Select the module" Display="Dynamic" /></p>
            <p>Status<br />
                <asp:RadioButtonList ID="rbStatus" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="Active" Selected="True">Active</asp:ListItem><asp:ListItem Value="InActive">InActive</asp:ListItem></asp:RadioButtonList></p>
            <p><asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
                <asp:Button ID="btnUpdate" runat="server" Text="Update" OnClick="btnUpdate_Click" Visible="false" />
                <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" CausesValidation="false" />
                <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" CausesValidation="false" /></p>
            <asp:GridView ID="gvDept" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="50" OnPageIndexChanging="gvDept_PageIndexChanging" EmptyDataText="No activities">
                <Columns>
                    <asp:TemplateField><ItemTemplate><asp:RadioButton ID="rbDept" runat="server" AutoPostBack="true" OnCheckedChanged="rbDept_CheckedChanged" /></ItemTemplate></asp:TemplateField>
                    <asp:BoundField DataField="Sno" HeaderText="ID" />
                    <asp:BoundField DataField="Code" HeaderText="Code" />
                    <asp:BoundField DataField="Desc" HeaderText="Activity" />
                    <asp:BoundField DataField="MName" HeaderText="Module" />
                    <asp:BoundField DataField="Activity_Status" HeaderText="Status" />
                </Columns>
            </asp:GridView>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
