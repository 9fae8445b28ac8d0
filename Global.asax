<%@ Application Inherits="MaxicodeStreamCS.Global" %>
