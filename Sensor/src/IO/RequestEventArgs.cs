/*
 * Event data for one request: the request is fixed at construction, while the response or the
 * error is filled in afterwards and stays null until set.
 */
using System;

namespace Sensor.IO
{
    public class RequestEventArgs : EventArgs
    {
        private Request request;
        private Response response;
        private Exception error;

        public RequestEventArgs(Request toPerform)
        {
            request = toPerform;
        }

        public Request Request {
            get { return request; }
        }

        public Response Response {
            get { return response; }
            set { response = value; }
        }

        public Exception Error {
            get { return error; }
            set { error = value; }
        }
    }
}
