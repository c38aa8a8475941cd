/*
 * Registry mapping each command code to its builder. Request.ReadThrough and Response.ReadThrough
 * use it to turn a command code read from the stream into the right request or response object.
 * LoadAvailableRequests must run before any parsing, because lookups throw for codes that are not
 * registered.
 */
using System;
using System.Collections.Generic;

namespace Sensor.IO
{
    public static class RequestFactory
    {
        /// <summary>
        /// Keyed by RequestBuilder.Command and shared by all callers as static state.
        /// </summary>
        private static Dictionary<short, RequestBuilder> roster = new Dictionary<short, RequestBuilder>();
        public static void LoadAvailableRequests()
        {
            // Clearing first lets repeated calls rebuild the roster; without it, builders added
            // earlier would keep their codes, because Add skips keys it already has.
            roster.Clear();

            Add(new ConnectRequestBuilder());
            Add(new DisconnectRequestBuilder());
            

            Add(new GetPropertiesRequestBuilder());
            Add(new SetPropertiesRequestBuilder());
            Add(new PerformTestRequestBuilder());
            Add(new CaptureRequestBuilder());
            Add(new AutoShutterRequestBuilder());

            Add(new SaveSettingsRequestBuilder());
            Add(new SaveIPSettingsRequestBuilder());
            Add(new RebootOnDisconnectRequestBuilder());

            Add(new NewFunctionRequestBuilder());
            Add(new RemoveFunctionRequestBuilder());
            Add(new TeachRequestBuilder());
            Add(new DetermineParametersRequestBuilder());
            Add(new DetermineHistogramRequestBuilder());
            Add(new DeterminePreviewRequestBuilder());

            Add(new NewProgramRequestBuilder());
            Add(new LoadProgramRequestBuilder());
            Add(new RemoveProgramRequestBuilder());            
            Add(new SaveProgramRequestBuilder());
            Add(new DownloadProgramRequestBuilder());
            Add(new UploadProgramRequestBuilder());
            
            Add(new GetAuthChallengeRequestBuilder());
            Add(new AuthenticateRequestBuilder());
            Add(new ChangePasswordRequestBuilder());
            Add(new SavePasswordFileRequestBuilder());
            Add(new ChangeUserNameRequestBuilder());

            Add(new UpdateDeviceRequestBuilder());
            Add(new ResetToFactorySettingsRequestBuilder());

            Add(new ChangePlcIdRequestBuilder());
        }


        public static Request CreateRequest(DomainID domain, short command)
        {
            // Dictionary indexer: a command that was never registered throws KeyNotFoundException.
            return roster[command].Build(domain);
        }

        public static Response CreateResponse(short status, short command)
        {
            // Same lookup as CreateRequest, so a response code must also be registered.
            return roster[command].BuildResponse(status);
        }

        public static void Add(RequestBuilder builder)
        {
            if (builder == null) { throw new ArgumentNullException("builder"); }
            // The first registration wins: a second builder with the same command is ignored
            // silently instead of replacing the first.
            if (!roster.ContainsKey(builder.Command))
            {
                roster[builder.Command] = builder;
            }
        }
    }
}
