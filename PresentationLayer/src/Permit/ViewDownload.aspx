<%@ Page Title="Document" Language="C#" MasterPageFile="~/Default1.Master" AutoEventWireup="true" CodeBehind="ViewDownload.aspx.cs" Inherits="PresentationLayer.Permit.ViewDownload" %>
