/*
 * Builds the response envelope for a request. The constructor reads the request's Guid and
 * benchmark timer from the session, which must already hold both. Each make call stops that timer,
 * stores the elapsed time with the status code and message, and can log the result.
 */
using System;
using System.Dynamic;
using wsApi.Libs;
using wsApi.Models.apiResponse;
using Utils;

namespace wsApi.Actions {

    public class apiResponseAction {

        private BenchMark globalBenchMark;
        private Guid requestUid;
        public apiResponseAction() {
            // Unboxing a missing session entry to Guid throws, so construction fails unless both
            // values were stored first.
            this.requestUid = (Guid)System.Web.HttpContext.Current.Session["requestUid"];
            this.globalBenchMark = (BenchMark)System.Web.HttpContext.Current.Session["benchMark"];
        }
        public rootResponseModel make( int statusCode, string message, bool registryLog = true ) {

            rootResponseModel oResponse = new rootResponseModel();

            // Status code 0 picks the error text, and any other code, such as 200, picks the
            // success text.
            if( string.IsNullOrEmpty( message )) message = statusCode == 0 ? "Ocurrió un error al generar la petición" : "Petición generada correctamente";

            // Stopping first means getElapsed below measures the request up to this point.
            this.globalBenchMark.stop( requestUid.ToString() );

            oResponse.Api = new apiResponseModel {
                Uid=requestUid, Status=new statusApiResponseModel {
                    Code=statusCode, Message=message
                }
                , ResponseTime=globalBenchMark.getElapsed( requestUid.ToString() )
            };

            if( registryLog ) new log().register( statusCode, message );


            return oResponse;
        }

        public rootResponseModel<T> make<T>( int statusCode, string message = null, T data = null, bool registryLog = true ) where T : class, new() {

            rootResponseModel<T> oResponse = new rootResponseModel<T>();

            if( string.IsNullOrEmpty( message ) ) message = statusCode == 0 ? "Ocurrió un error al generar la petición" : "Petición generada correctamente";

            this.globalBenchMark.stop( requestUid.ToString() );

            oResponse.Api = new apiResponseModel {
                Uid = requestUid,
                Status = new statusApiResponseModel {
                    Code = statusCode,
                    Message = message
                },
                ResponseTime=globalBenchMark.getElapsed(requestUid.ToString())
            };

            oResponse.Response = data;

            // Unlike the other overload, the log entry also carries the whole envelope, data
            // included, converted with ToExpando.
            if( registryLog ) new log().register( statusCode, message, oResponse.ToExpando() );

            return oResponse;
        }

    }
}
