<%@ Application Language="C#" Inherits="wsApi.WebApiApplication" %>
