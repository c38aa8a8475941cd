namespace Sensor.Core
{
    /// <summary>
    /// Trace event ids of the domains; the numbers are those of <see cref="PropertyTrace.SourceEvent"/>.
    /// </summary>
    public enum PropertyEvent
    {
        Domain_CreateWithParent = (int)PropertyTrace.SourceEvent.CreateChildDomain,
        Domain_CreateRoot = (int)PropertyTrace.SourceEvent.CreateRootDomain,
        Domain_DeclareProperty = (int)PropertyTrace.SourceEvent.DeclareProperty,
        Domain_Commit = (int)PropertyTrace.SourceEvent.DomainCommit,
        Domain_Update = (int)PropertyTrace.SourceEvent.DomainUpdate,
        Domain_ExecuteFatal = (int)PropertyTrace.SourceEvent.UnhandledException,
        Domain_NoLinkForExecute = (int)PropertyTrace.SourceEvent.ExecuteWithoutHandler,
        Domain_HandleIgnoredWrongDomain = (int)PropertyTrace.SourceEvent.RemoteRequestRoutingError,
        Domain_HandleNoChild = (int)PropertyTrace.SourceEvent.RemoteRequestUnknownChild,
        Domain_HandleLocal = (int)PropertyTrace.SourceEvent.HandleRemoteRequest,
        Domain_HandleUnknown = (int)PropertyTrace.SourceEvent.UnknownRemoteRequest,
        Domain_UnknownKeyInAutomaticUpdate = (int)PropertyTrace.SourceEvent.UnknownProperty,
        Domain_UnknownKeyInCommitResponse = (int)PropertyTrace.SourceEvent.CommitFailed,
        Domain_UnknownKeyInUpdateResponse = (int)PropertyTrace.SourceEvent.UpdateFailed,
        Domain_StartInitialize = (int)PropertyTrace.SourceEvent.BeginDomainInit,
        Domain_EndInitialize = (int)PropertyTrace.SourceEvent.EndDomainInit
    }

    /// <summary>
    /// Status codes that the domains send back for requests of the device, and trace ids of their
    /// failures. Success is 0; the errors are fatal statuses (0x100 and above, see
    /// <see cref="Sensor.IO.Response.IsFatalStatus"/>) so that the response carries nothing more.
    /// </summary>
    public enum PropertyError : short
    {
        Success = (short)Sensor.IO.Response.CommonStatus.NoError,
        Domain_HandleIgnoredWrongDomain = (short)Sensor.IO.Response.CommonStatus.InvalidDomain,
        Domain_HandleNoChild = (short)Sensor.IO.Response.CommonStatus.InvalidDomain,
        Request_Unknown = (short)Sensor.IO.Response.CommonStatus.InternalError,
        Domain_ExecuteFatal = (short)Sensor.IO.Response.CommonStatus.InternalError,
        GeometryElement_UnknownType = (short)Sensor.IO.Response.CommonStatus.InternalError
    }

    /// <summary>
    /// Trace event ids of the collections and values; the numbers are those of
    /// <see cref="PropertyTrace.SourceEvent"/>.
    /// </summary>
    public enum PropertyTraceCode
    {
        AddingDomainChild = (int)PropertyTrace.SourceEvent.AddChildDomain,
        RemovingDomainChild = (int)PropertyTrace.SourceEvent.RemoveChildDomain,
        DomainChildNotFound = (int)PropertyTrace.SourceEvent.RemoveNotExistingChild,
        UnknownPictureFormat = (int)PropertyTrace.SourceEvent.UnknownPropertyValueType,
        UnknownValueTypeCode = (int)PropertyTrace.SourceEvent.UnknownPropertyValueType
    }

    /// <summary>
    /// Trace event id for a part of a value whose format is not known.
    /// </summary>
    public enum PropertyTraceId
    {
        UnknownSubProperty = (int)PropertyTrace.SourceEvent.UnknownPropertyValueType
    }
}
