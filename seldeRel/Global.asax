<%@ Application Codebehind="src/Global.asax.cs" Inherits="seldeRel.Global" Language="C#" %>
