<%@ WebHandler Language="C#" CodeBehind="GePGCallback.ashx.cs" Class="PresentationLayer.GePGCallback" %>
