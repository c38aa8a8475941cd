/*
 * Base for builders that tie one command code to the request and response types RequestFactory
 * creates for it.
 */
namespace Sensor.IO
{
    public abstract class RequestBuilder
    {
        private short command;

        public RequestBuilder(short command)
        {
            this.command = command;
        }

        public short Command
        {
            get { return command; }
        }

        public abstract Request Build(DomainID domain);
        public abstract Response BuildResponse(short status);
    }
}
