/*
 * Turns an exception thrown by a Web API action into a logged error and a JSON response in the
 * service's envelope.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using wsApi.Actions;
using wsApi.Models.apiResponse;

namespace wsApi.Filters
{
    public class ApiExceptionHandlingFilter : System.Web.Http.Filters.ExceptionFilterAttribute
    {
        public override void OnException(System.Web.Http.Filters.HttpActionExecutedContext context)
        {
            // An HttpException keeps its own code, and anything else is answered with 400.
            var httpCode = 400;
            if (context.Exception is HttpException)
            {
                httpCode = (context.Exception as HttpException).GetHttpCode();
            }
            HttpStatusCode httpState;
            // Enum.TryParse accepts the numeric text, so 404 becomes HttpStatusCode.NotFound.
            Enum.TryParse(httpCode.ToString(), true, out httpState);

            new Libs.log().register(0, context.Exception.Message, context.Exception);
            // The message joins the exception's message and its inner exception's message with a
            // space, so with no inner exception it ends in a trailing space.
            context.Response = new HttpRequestMessage().CreateResponse(
                httpState,
                new apiResponseAction().make(
                    httpCode,
                    string.Format("{0} {1}", context.Exception.Message, context.Exception.InnerException != null ? context.Exception.InnerException.Message : ""),
                    false
                ),
                new HttpConfiguration()
            );
        }
    }
}
