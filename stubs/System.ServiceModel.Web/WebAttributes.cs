// Stand-in for .NET Framework's System.ServiceModel.Web (WebInvoke, WebGet and their enums),
// which no package serves on .NET. The service contracts carry these attributes; the SOAP client
// and the replacement server ignore them, so they only hold what the contracts set.
using System;

namespace System.ServiceModel.Web
{
    public enum WebMessageBodyStyle
    {
        Bare,
        Wrapped,
        WrappedRequest
    }

    public enum WebMessageFormat
    {
        Xml,
        Json
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class WebInvokeAttribute : Attribute
    {
        public string Method { get; set; }
        public string UriTemplate { get; set; }
        public WebMessageBodyStyle BodyStyle { get; set; }
        public WebMessageFormat RequestFormat { get; set; }
        public WebMessageFormat ResponseFormat { get; set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class WebGetAttribute : Attribute
    {
        public string UriTemplate { get; set; }
        public WebMessageBodyStyle BodyStyle { get; set; }
        public WebMessageFormat RequestFormat { get; set; }
        public WebMessageFormat ResponseFormat { get; set; }
    }
}
