<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GenerateCaptcha.aspx.cs" Inherits="PresentationLayer.Permit.GenerateCaptcha" %><form id="form1" runat="server"></form>
