<%@ Page Title="Route survey" Language="C#" MasterPageFile="~/Default1_custom.Master" AutoEventWireup="true" CodeBehind="RouteSurvey.aspx.cs" Inherits="PresentationLayer.Admin.Employee.RouteSurvey" %>
<asp:Content ID="Content2" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="upRouteSurvey" runat="server">
        <ContentTemplate>
            <h2>Route survey</h2>
            <table>
                <tr><td>Route details</td><td><asp:TextBox ID="txtRDetails" runat="server" TextMode="MultiLine" Rows="3" />
                    <asp:RequiredFieldValidator ID="rfvRDetails" runat="server" ControlToValidate="txtRDetails" ErrorMessage="Please enter the route details" Display="Dynamic" /></td></tr>
                <tr><td>Survey date</td><td><asp:TextBox ID="txtRDate" runat="server" />
                    <asp:ImageButton ID="iPopup" runat="server" CausesValidation="false" OnClientClick="return false;" AlternateText="Calendar" />
                    <ajaxToolkit:CalendarExtender ID="Calendar1" runat="server" TargetControlID="txtRDate" />
                    <asp:RequiredFieldValidator ID="rfvRDate" runat="server" ControlToValidate="txtRDate" ErrorMessage="Please choose the survey date" Display="Dynamic" /></td></tr>
                <tr><td>Route survey report</td><td><asp:FileUpload ID="fuRSR" runat="server" />
                    <asp:RequiredFieldValidator ID="rfvRSR" runat="server" ControlToValidate="fuRSR" ErrorMessage="Please attach the route survey report" Display="Dynamic" /></td></tr>
            </table>
            <p><asp:Button ID="btnReg" runat="server" Text="Submit" OnClick="btnReg_Click" />
                <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" /></p>
        </ContentTemplate>
        <Triggers>
            <asp:PostBackTrigger ControlID="btnReg" />
        </Triggers>
    </asp:UpdatePanel>
</asp:Content>
