<%@ WebService Language="C#" CodeBehind="Test1.asmx.cs" Class="PresentationLayer.Admin.Test" %>
