<%@ WebService Language="C#" CodeBehind="getOptAbnormal.cs" Class="PresentationLayer.getOptAbnormal" %>
