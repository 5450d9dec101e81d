// Host stand-in for IIS behaviour under Mono: Global.asax.cs asks for session state with
// HttpContext.SetSessionStateBehavior(Required), which IIS honours and Mono's SessionStateModule
// ignores (Mono attaches a session only to handlers that implement IRequiresSessionState). This
// module, registered in Web.config, wraps each handler that lacks it in one that has it and hands
// every call on to the handler it wraps.
using System;
using System.Web;
using System.Web.SessionState;

namespace MonoHost
{
    public class RequireSessionModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            application.PostMapRequestHandler += (sender, e) =>
            {
                var context = ((HttpApplication)sender).Context;
                var handler = context.Handler;
                if (handler == null || handler is IRequiresSessionState) return;
                context.Handler = handler is IHttpAsyncHandler
                    ? new SessionAsyncHandler((IHttpAsyncHandler)handler)
                    : new SessionHandler(handler);
            };
        }

        public void Dispose() { }
    }

    class SessionHandler : IHttpHandler, IRequiresSessionState
    {
        protected readonly IHttpHandler inner;

        public SessionHandler(IHttpHandler inner)
        {
            this.inner = inner;
        }

        public bool IsReusable { get { return false; } }

        public void ProcessRequest(HttpContext context)
        {
            inner.ProcessRequest(context);
        }
    }

    class SessionAsyncHandler : SessionHandler, IHttpAsyncHandler
    {
        public SessionAsyncHandler(IHttpAsyncHandler inner) : base(inner) { }

        public IAsyncResult BeginProcessRequest(HttpContext context, AsyncCallback cb, object extraData)
        {
            return ((IHttpAsyncHandler)inner).BeginProcessRequest(context, cb, extraData);
        }

        public void EndProcessRequest(IAsyncResult result)
        {
            ((IHttpAsyncHandler)inner).EndProcessRequest(result);
        }
    }
}
