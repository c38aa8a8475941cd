/*
 * Builds a tree of domains, each holding a map of declared properties, and carries requests
 * between that tree and a single handler at the root. Outgoing requests are stamped with the path
 * ID of the domain that made them. OnExecute then passes them up parent by parent to the root,
 * whose Execute handler must fill in the response. Commit sends dirty values and Update fetches
 * stale ones, and both apply the reply back onto the properties. HandleRemoteRequest works in the
 * other direction: it routes an incoming request down to the child whose ID matches and applies
 * set requests locally. Initialize must run before any of these, and disposing a domain disposes
 * its children first.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Foundation.Threading;
using Sensor.Geometry.Calculation;
using Sensor.IO;
using Sensor.IO.Properties;
using Sensor.Properties;

namespace Sensor.Core
{
   public abstract class Domain : IDisposable
   {
      /// <summary>
      /// Key that makes a domain the root; the constructor requires a domain with this key to have
      /// no parent and every other domain to have one.
      /// </summary>
      public static readonly Int16 RootKey = DomainID.NoDomain;
      /// <summary>
      /// Level of the root, so its direct children are at level 0 and ID arrays have Level + 1
      /// entries.
      /// </summary>
      protected static readonly Int32 RootLevel = -1;
      private Int16 key;
      private Domain parent;
      private Boolean isDisposed;
      private Boolean isInitialized;
      /// <summary>
      /// Filled by the constructor of each child, which adds itself to its parent's collection.
      /// </summary>
      readonly ChildDomainCollection children;
      readonly PropertyMap propertyMap;

      /// <summary>
      /// OnExecute raises this only on a domain whose key is RootKey, so handlers belong on the
      /// root.
      /// </summary>
      public event RequestEventHandler Execute;
      public event EventHandler Disposed;
      public event DomainModificationEventHandler ModificationStateChanged;

      protected Domain()
         : this(RootKey, null)
      { }

      /// <summary>
      /// Serializes Commit on this instance, so commits queued by CommitAsync run one at a time.
      /// </summary>
      private Object syncCommit = new Object();

      /// <summary>
      /// Validates the key/parent pairing, stores the state, and only then registers with the
      /// parent. This way the parent's collection receives a domain whose key and parent are
      /// already set.
      /// </summary>
      protected Domain(Int16 key, Domain parent)
      {
         if (key != Domain.RootKey)
         {
            if (parent == null)
            {
               throw new ArgumentNullException("parent");
            }

            PropertyTrace.Source.TraceEvent(TraceEventType.Information, (int)PropertyEvent.Domain_CreateWithParent,
                                            "Creating domain with key: {0} in parent: {1}", key, parent);
         }
         else
         {
            if (parent != null)
            {
               throw new ArgumentException(Resources.ErrorRootDomainMustNotHaveParent, "parent");
            }
            PropertyTrace.Source.TraceEvent(TraceEventType.Information, (int)PropertyEvent.Domain_CreateRoot,
                                            "Creating root domain.");
         }

         this.parent = parent;
         this.key = key;

         this.propertyMap = new PropertyMap();
         this.children = new ChildDomainCollection(this);
         this.isDisposed = false;
         this.isInitialized = false;

         if (parent != null)
         {
            parent.Children.Add(this);
         }
      }

      public Boolean IsRoot
      {
         get
         {
            return (key == RootKey);
         }
      }

      public Int16 Key
      {
         get { return key; }
         set { key = value; }
      }

      /// <summary>
      /// Walks up from this domain and writes each key at its own level, stopping before the root,
      /// so the root's key is never part of an ID. Example: root → A (key 5, level 0) → B (key 7,
      /// level 1) gives B the ID [5, 7]; the root itself gets an empty array.
      /// </summary>
      protected internal DomainID ID
      {
         get
         {
            CheckNotDisposed();

            Int16[] segments = new Int16[this.Level + 1];

            for (Domain walk = this; walk.Parent != null; walk = walk.Parent)
            {
               segments[walk.Level] = walk.Key;
            }

            return new DomainID(segments);
         }
      }

      /// <summary>
      /// Computed recursively on every call: the root is -1 and each step down adds one.
      /// </summary>
      protected internal Int32 Level
      {
         get
         {
            CheckNotDisposed();

            if (Parent == null)
            { return RootLevel; }
            else
            { return Parent.Level + 1; }
         }
      }

      /// <summary>
      /// With a MaximumDomainDepth of 3, levels 0 and 1 may have children and level 2 may not, so
      /// no ID grows beyond three segments.
      /// </summary>
      protected internal Boolean CanAddChildren
      {
         get
         {
            CheckNotDisposed();

            return this.Level < (DomainID.MaximumDomainDepth - 1);
         }
      }

      protected internal ChildDomainCollection Children
      {
         get
         {
            return this.children;
         }
      }

      public Domain Parent
      {
         get { return parent; }
      }

      public PropertyMap Properties
      {
         get
         {
            return this.propertyMap;
         }
      }

      /// <summary>
      /// Subclasses call this from DeclareProperties; a null property is rejected before anything
      /// is traced or added.
      /// </summary>
      protected virtual void DeclareProperty(Property newlyDeclared)
      {
         CheckNotDisposed();

         if (newlyDeclared == null)
         {
            throw new ArgumentNullException("newlyDeclared");
         }
         PropertyTrace.Source.TraceEvent(TraceEventType.Information, (int)PropertyEvent.Domain_DeclareProperty,
                                         "Declaring property in {0}: {1}", this, newlyDeclared);

         this.propertyMap.Add(newlyDeclared);
      }

      /// <summary>
      /// Collects the dirty properties into a set request tagged with this domain's ID and sends it
      /// up through OnExecute. It then applies the per-key results: error code 0 marks the property
      /// committed, while any other code is only logged, so that property stays dirty for the next
      /// commit. When nothing is dirty, a warning is logged and no request is sent.
      /// </summary>
      public virtual void Commit()
      {
         lock (syncCommit)
         {
            CheckNotDisposed();
            CheckInitialized();

            SetPropertiesRequest request = new SetPropertiesRequest(ID);

            foreach (Property property in this.Properties)
            {
               if (property.IsDirty)
               {
                  request.PropertyValues.Add(new KeyValuePair<Int16, IO.Properties.Value>(property.Key, property.Value));
               }
            }

            if (request.PropertyValues.Count == 0)
            {
               PropertyTrace.Source.TraceEvent(TraceEventType.Warning, (int)PropertyEvent.Domain_Commit,
                                               "Commit failed in {0}. Nothing to commit!", this);
               return;
            }

            RequestEventArgs executionArgs = new RequestEventArgs(request);
            OnExecute(executionArgs);

            // Reads the Response the root handler stored in the event args; the cast assumes that
            // a valid response to a set request is a SetPropertiesResponse.
            if (executionArgs.Response.IsDataValid)
            {
               SetPropertiesResponse response = (SetPropertiesResponse)executionArgs.Response;
               Boolean matchedResponse = response.Matches(executionArgs.Request as SetPropertiesRequest);

               foreach (KeyValuePair<Int16, Int16> result in response.Results)
               {
                  Int16 key = result.Key;
                  Int16 errorCode = result.Value;

                  // If the response matches the request, every key is indexed directly. Otherwise
                  // only keys this domain declares are applied, and the rest are logged as
                  // unknown.
                  if (matchedResponse || this.Properties.ContainsKey(key))
                  {
                     if (errorCode == 0)
                     {
                        this.Properties[key].MarkCommitted();
                     }
                     else
                     {
                        PropertyTrace.Source.TraceEvent(TraceEventType.Error, (int)PropertyEvent.Domain_Commit,
                                                        "Commit failed in {0}. Key: 0x{1:X}, Type: 0x{2:X}, Error: 0x{3:X}", this, key, this.Properties[key].Value.TypeCode, errorCode);
                     }
                  }
                  else
                  {
                     PropertyTrace.Source.TraceEvent(TraceEventType.Warning, (int)PropertyEvent.Domain_UnknownKeyInCommitResponse,
                                                     "Got commit response for unknown property in {0}. Key: 0x{1:X}, status: 0x{2:X}", this, key, errorCode);
                  }
               }
            }
         }
      }

      /// <summary>
      /// Unlike Commit, this takes no lock and sends the request even when no property needs an
      /// update. Each result carries a key, a status and a value. The status is stored on the
      /// property in every case, but the value is applied only when the status is 0.
      /// </summary>
      public virtual void Update()
      {
         CheckNotDisposed();
         CheckInitialized();

         GetPropertiesRequest request = new GetPropertiesRequest(ID);

         foreach (Property property in this.Properties)
         {
            if (property.NeedsUpdate)
            {
               request.Keys.Add(property.Key);
            }
         }

         RequestEventArgs executionArgs = new RequestEventArgs(request);
         OnExecute(executionArgs);

         if (executionArgs.Response.IsDataValid)
         {
            GetPropertiesResponse response = (GetPropertiesResponse)executionArgs.Response;
            Boolean matchedResponse = response.Matches(executionArgs.Request as GetPropertiesRequest);

            foreach (KeyValuePair<Int16, KeyValuePair<Int16, IO.Properties.Value>> result in response.PropertyResultValues)
            {
               Int16 key = result.Key;
               Int16 statusCode = result.Value.Key;
               IO.Properties.Value propertyValue = result.Value.Value;

               if (matchedResponse || this.Properties.ContainsKey(key))
               {
                  this.Properties[key].GetPropertyStatusCode = (GetPropertiesResponse.PropertyStatusCode)statusCode;
                  if (statusCode == 0)
                  {
                     this.Properties[key].Update(propertyValue);
                  }
                  else
                  {
                     PropertyTrace.Source.TraceEvent(TraceEventType.Error, (int)PropertyEvent.Domain_Update,
                                                     "Update failed in: {0}. Key: {1}[0x{2:X}], Declared Type: 0x{3:X}, Error: 0x{4:X}",
                                                     this, this.Properties.NameOf(key), key, this.Properties[key].DeclaredTypeCode, statusCode);
                  }
               }
               else
               {
                  PropertyTrace.Source.TraceEvent(TraceEventType.Warning, (int)PropertyEvent.Domain_UnknownKeyInUpdateResponse,
                                                  "Got update for unknown property in: {0}. Key: 0x{1:X}, status: 0x{2:X}", this, key, statusCode);
               }
            }
         }
      }

      /// <summary>
      /// The request's domain ID is overwritten with this domain's ID. The request then follows the
      /// same path up to the root, and whatever the handler or error path left in Response is
      /// returned.
      /// </summary>
      public virtual Response PerformRequest(Request toPerform)
      {
         CheckNotDisposed();
         CheckInitialized();

         if (toPerform == null)
         {
            throw new ArgumentNullException("toPerform");
         }

         toPerform.SetDomainID(this.ID);

         RequestEventArgs executionArgs = new RequestEventArgs(toPerform);
         OnExecute(executionArgs);

         return executionArgs.Response;
      }

      /// <summary>
      /// Each level on the way up checks that its domain is not disposed and is initialized, so an
      /// uninitialized ancestor throws before the root is reached.
      /// </summary>
      protected virtual void OnExecute(RequestEventArgs eventArgs)
      {
         CheckNotDisposed();
         CheckInitialized();

         if (!this.IsRoot)
         {
            this.Parent.OnExecute(eventArgs);
         }
         else
         {
            if (Execute != null)
            {
               // A handler exception is not rethrown. It is logged and stored in Error, and a
               // fatal response is filled in only if the handler had not already set one.
               try
               {
                  Execute(this, eventArgs);
               }
               catch (Exception fatal)
               {
                  PropertyTrace.Source.TraceEvent(TraceEventType.Critical, (int)PropertyEvent.Domain_ExecuteFatal,
                                                  "Unhandled exception in request execution handler: {0}", fatal);
                  if (eventArgs.Response == null)
                  { eventArgs.Response = new FatalErrorResponse((Int16)PropertyError.Domain_ExecuteFatal, eventArgs.Request); }
                  eventArgs.Error = fatal;
               }
            }
            else
            {
               // Without a handler the caller still gets a fatal response, and the
               // InvalidOperationException is placed in Error rather than thrown.
               PropertyTrace.Source.TraceEvent(TraceEventType.Critical, (int)PropertyEvent.Domain_NoLinkForExecute,
                                               "No handler for execution of: {0}", eventArgs.Request);
               eventArgs.Response = new FatalErrorResponse((Int16)PropertyError.Domain_ExecuteFatal, eventArgs.Request);
               eventArgs.Error = new InvalidOperationException(Resources.ErrorNoExecuteHandler);
            }
         }
      }

      /// <summary>
      /// Routes an incoming request by its target DomainID. If this domain's ID does not match the
      /// target, the request is refused. If the ID is a parent of the target and this level may
      /// have children, the request goes to the first child whose ID matches. Otherwise a
      /// SetPropertiesRequest is applied here and any other request type is refused. Each refusal
      /// is answered with a FatalErrorResponse rather than an exception.
      /// </summary>
      public virtual void HandleRemoteRequest(object sender, RequestEventArgs requestInfo)
      {
         CheckNotDisposed();
         CheckInitialized();

         if (requestInfo == null)
         {
            throw new ArgumentNullException("requestInfo");
         }

         Request execute = requestInfo.Request;

         if (execute == null)
         {
            throw new ArgumentException("requestInfo");
         }

         DomainID targetId = execute.DomainID;

         if (!this.ID.Matches(targetId))
         {
            PropertyTrace.Source.TraceEvent(TraceEventType.Warning, (int)PropertyEvent.Domain_HandleIgnoredWrongDomain,
                                            "Ignoring remote request targeted at: {0}", targetId);
            requestInfo.Response = new FatalErrorResponse((Int16)PropertyError.Domain_HandleIgnoredWrongDomain, execute.Command);
            return;
         }
         else if (this.CanAddChildren && this.ID.IsParentOf(targetId))
         {
            Domain child = null;

            // Only the first matching child is used; when none matches, a fatal HandleNoChild
            // response is returned.
            foreach (Domain childWalk in this.Children)
            {
               if (childWalk.ID.Matches(targetId))
               {
                  child = childWalk;
                  break;
               }
            }

            if (child == null)
            {
               PropertyTrace.Source.TraceEvent(TraceEventType.Warning, (int)PropertyEvent.Domain_HandleNoChild,
                                               "No child to handle request: {0}", execute);
               requestInfo.Response = new FatalErrorResponse((Int16)PropertyError.Domain_HandleNoChild, execute.Command);
               return;
            }

            child.HandleRemoteRequest(sender, requestInfo);
         }
         else if (execute is SetPropertiesRequest)
         {
            PropertyTrace.Source.TraceEvent(TraceEventType.Information, (int)PropertyEvent.Domain_HandleLocal,
                                            "Handling: {0}", execute);

            SetPropertiesRequest setRequest = (SetPropertiesRequest)execute;
            SetPropertiesResponse setResponse = new SetPropertiesResponse((Int16)PropertyError.Success);

            // Values are written straight through Update on the property, not through Commit.
            // Unknown keys are logged, but their result is still Success, so the reply has one
            // entry per requested key.
            foreach (KeyValuePair<Int16, IO.Properties.Value> toSet in setRequest.PropertyValues)
            {
               if (this.Properties.ContainsKey(toSet.Key))
               {
                  this.Properties[toSet.Key].Update(toSet.Value);
                  setResponse.Results.Add(new KeyValuePair<Int16, Int16>(toSet.Key, (Int16)PropertyError.Success));
               }
               else
               {
                  PropertyTrace.Source.TraceEvent(TraceEventType.Warning, (int)PropertyEvent.Domain_UnknownKeyInAutomaticUpdate,
                                                  "Got automatic update for unknown property key: {0}", toSet.Key);
                  setResponse.Results.Add(new KeyValuePair<Int16, Int16>(toSet.Key, (Int16)PropertyError.Success));
               }
            }

            requestInfo.Response = setResponse;
         }
         else
         {
            PropertyTrace.Source.TraceEvent(TraceEventType.Warning, (int)PropertyEvent.Domain_HandleUnknown,
                                            "Ignoring unknown remote request: {0}", execute);
            requestInfo.Response = new FatalErrorResponse((Int16)PropertyError.Request_Unknown, execute.Command);
         }
      }

      /// <summary>
      /// Also used as the object name in ObjectDisposedException and in every trace line that
      /// formats the domain.
      /// </summary>
      public override String ToString()
      {
         return string.Format("{{[{0}] Key = {1}, IsInitialized = {2}, IsDisposed = {3}}}",
                              this.GetType().Name, key, isInitialized, isDisposed);
      }

      /// <summary>
      /// Repeat calls return at once. The order matters: properties must be declared before the
      /// first Update can request them. isInitialized is set before Update because Update and
      /// OnExecute call CheckInitialized and would throw otherwise. UpdateProperties runs last,
      /// once the first values have arrived.
      /// </summary>
      public virtual void Initialize()
      {
         CheckNotDisposed();

         if (IsInitialized)
         { return; }

         PropertyTrace.Source.TraceEvent(TraceEventType.Verbose, (int)PropertyEvent.Domain_StartInitialize,
                                         "Initializing: {0}", this);

         DeclareProperties();

         isInitialized = true;

         Update();
         UpdateProperties();

         PropertyTrace.Source.TraceEvent(TraceEventType.Verbose, (int)PropertyEvent.Domain_EndInitialize,
                                         "Initialization complete: {0}", this);
      }

      /// <summary>
      /// Empty hook that runs after the first Update during Initialize.
      /// </summary>
      protected internal virtual void UpdateProperties()
      {
      }

      public Boolean IsDisposed
      {
         get { return isDisposed; }
      }

      public Boolean IsInitialized
      {
         get { return isInitialized; }
      }

      protected virtual void OnDisposed(EventArgs e)
      {
         if (Disposed != null)
         { this.Disposed(this, e); }
      }

      protected internal virtual void CheckNotDisposed()
      {
         if (IsDisposed)
         { throw new ObjectDisposedException(ToString()); }
      }

      protected internal virtual void CheckInitialized()
      {
         if (!IsInitialized)
         { throw new InvalidOperationException(Resources.ErrorNotInitialized); }
      }

      /// <summary>
      /// Explicit implementation, so callers must cast to IDisposable. Children are disposed before
      /// this domain is flagged and Disposed is raised, and a second call does nothing. The domain
      /// remains in its parent's Children collection.
      /// </summary>
      void IDisposable.Dispose()
      {
         if (IsDisposed)
         { return; }

         foreach (Domain child in this.Children)
         {
            ((IDisposable)child).Dispose();
         }

         this.isDisposed = true;
         OnDisposed(EventArgs.Empty);
      }

      public abstract String Name
      {
         get;
         set;
      }

      /// <summary>
      /// Called exactly once per successful Initialize, before the first Update; what it declares
      /// is what that Update fetches.
      /// </summary>
      protected abstract void DeclareProperties();

      /// <summary>
      /// Returns immediately and runs Commit on a thread-pool thread. That thread is first given
      /// the synchronization context and preferred cultures from CustomizedThread. The caller gets
      /// no result or exception back.
      /// </summary>
      public void CommitAsync()
      {
         System.Threading.ThreadPool.QueueUserWorkItem((state) =>
         {
            CustomizedThread.ApplySynchronizationContext();
            CustomizedThread.ApplyPreferredCultures(System.Threading.Thread.CurrentThread);
            Commit();
         });
      }

      /// <summary>
      /// Sends the event synchronously through SynchronizationContext.Current, passing e as the
      /// state. There must therefore be a current context on the calling thread, or the Send call
      /// throws NullReferenceException.
      /// </summary>
      protected virtual void OnModificationStateChanged(DomainModificationEventArgs e)
      {
         System.Threading.SynchronizationContext.Current.Send((state) =>
         {
            if (ModificationStateChanged != null)
               ModificationStateChanged(this, (DomainModificationEventArgs)state);
         }, e);
      }

      public abstract Boolean IsModified
      {
         get;
         set;
      }
   }
}
