namespace TelviRo.Business.Entities.ErrorReporting
{
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ErrorReporting.IErrorReportingService")]
    public interface IErrorReportingService
    {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IErrorReportingService/ReportError", ReplyAction="http://tempuri.org/IErrorReportingService/ReportErrorResponse")]
        bool ReportError(string program, string exceptionMessage, string stackTrace, string additionalInfo);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IErrorReportingService/ReportError", ReplyAction="http://tempuri.org/IErrorReportingService/ReportErrorResponse")]
        System.IAsyncResult BeginReportError(string program, string exceptionMessage, string stackTrace, string additionalInfo, System.AsyncCallback callback, object asyncState);
        
        bool EndReportError(System.IAsyncResult result);
    }
}
