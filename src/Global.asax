<%@ Application Codebehind="Global.asax.cs" Inherits="KsięgaGości.Global" Language="C#" %>
