<%@ Page language="c#" Codebehind="ValidateCode.aspx.cs" AutoEventWireup="false" Inherits="mirenix.ValidateCode" %>
