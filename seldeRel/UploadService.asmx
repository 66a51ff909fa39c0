<%@ WebService Language="C#" CodeBehind="src/UploadService.asmx.cs" Class="seldeRel.UploadService" %>
