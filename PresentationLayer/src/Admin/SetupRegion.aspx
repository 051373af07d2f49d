<%@ Page Title="Regions" Language="C#" MasterPageFile="~/Default1_admin.master" AutoEventWireup="true" CodeBehind="SetupRegion.aspx.cs" Inherits="PresentationLayer.Admin.SetupRegion" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Regions</h2>
    <p>Region<br />
        <asp:TextBox ID="txtRegion" runat="server" MaxLength="100" />
        <asp:HiddenField ID="txthID" runat="server" />
        <asp:RequiredFieldValidator ID="rfvDept" runat="server" ControlToValidate="txtRegion" ErrorMessage="Enter the region" Display="Dynamic" />
        <asp:RegularExpressionValidator ID="revnum" runat="server" ControlToValidate="txtRegion" ValidationExpression="[A-Za-z0-9 .,()/-]+" ErrorMessage="Letters, digits and spaces only" Display="Dynamic" /></p>
    <p>Status<br />
        <asp:RadioButtonList ID="rblStatus" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="Active">Active</asp:ListItem><asp:ListItem Value="InActive">InActive</asp:ListItem></asp:RadioButtonList>
        <asp:RequiredFieldValidator ID="rfvRegion" runat="server" ControlToValidate="rblStatus" ErrorMessage="Select the status" Display="Dynamic" /></p>
    <p><asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
        <asp:Button ID="btnUpdate" runat="server" Text="Update" OnClick="btnUpdate_Click" />
        <asp:Button ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" CausesValidation="false" />
        <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" CausesValidation="false" /></p>
    <obout:Grid ID="obGridUsrDet" runat="server" AutoGenerateColumns="false" OnRowDataBound="OnGridRowDataBound" EmptyDataText="No regions">
        <Columns>
            <asp:BoundField DataField="RegionID" HeaderText="ID" />
            <asp:BoundField DataField="Region_Name" HeaderText="Region" />
            <asp:BoundField DataField="Region_Status" HeaderText="Status" />
        </Columns>
    </obout:Grid>
</asp:Content>
