/*
 * Wraps a Request in an asynchronous operation whose result type is Response, handing the caller's
 * state object and completion callback to the Operation base class; ToString shows the wrapped
 * request.
 */
using System;

using Foundation;

namespace Sensor.IO {
    public class AsyncRequestOperation : Operation<Response> {
        public AsyncRequestOperation(Request requestToPerform, object asyncState, AsyncCallback callback) : base (asyncState, callback) {
            this.request = requestToPerform;
        }
        
        public Request Request {
            get {
                return this.request;
            }
        }

        public override string ToString() {
            return String.Format("[AsyncRequestOperation Request={0}]", this.Request);
        }

        private Request request;
    }
}
