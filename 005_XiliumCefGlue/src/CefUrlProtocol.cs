/*
 * Serves URL loads for custom schemes by bridging the macOS URL loading system to CEF scheme
 * handlers. canInitWithRequest: claims a request whose lowercased scheme has a registered factory.
 * StartLoading creates a handler and gives it a callback whose Continue leads to
 * ProcessRequest_Continue. That method sends headers to the client and starts ReadResponse on the
 * thread pool, which pulls chunks from the handler into a memory stream and forwards each one to
 * the client. The stopped flag, the dataReady event and the cleanup flags are shared by the loader
 * thread, CEF callbacks and pool threads and guarded by cleanupLock, and disposal waits until no
 * read is active.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Threading;
using AppKit;
using Foundation;
using MailClient.Streams;
using ObjCRuntime;
using Xilium.CefGlue;

namespace Xilium.CefGlue
{
    /// <summary>
    /// Exposed to the Objective-C runtime under this name, so the URL loading system calls the
    /// exported static methods and the exported initializer below.
    /// </summary>
    [Register("CefUrlProtocol")]
    public class CefUrlProtocol
        : NSUrlProtocol
    {
        /// <summary>
        /// The scheme is lowercased before the lookup, so only lowercase factory keys can match; a
        /// request with no URL or no scheme is declined.
        /// </summary>
        [Export("canInitWithRequest:")]
        public static bool canInitWithRequest(NSUrlRequest request)
        {
            var schemeName = request.Url?.Scheme?.ToLowerInvariant();
            return (schemeName != null) && CefRuntime.factories.ContainsKey(schemeName);
        }

        /// <summary>
        /// Returns the request itself when it is already mutable, otherwise a mutable copy; the URL
        /// and headers are not normalized.
        /// </summary>
        [Export("canonicalRequestForRequest:")]
        public static NSUrlRequest GetCanonicalRequest(NSUrlRequest request)
        {
            return (request as NSMutableUrlRequest) ?? (NSUrlRequest)request.MutableCopy();
        }

        private const string InitWithRequestSignature = "initWithRequest:cachedResponse:client:";
        /// <summary>
        /// Resolved once and reused by every instance's native init.
        /// </summary>
        private static readonly IntPtr initWithRequestSelectorHandle = Selector.GetHandle(InitWithRequestSignature);

        /// <summary>
        /// base(NSObjectFlag.Empty) skips the default native init, so this constructor sends
        /// initWithRequest:cachedResponse:client: itself and adopts the handle that call returns.
        /// </summary>
        [Export(InitWithRequestSignature)]
        public CefUrlProtocol(NSUrlRequest request, NSCachedUrlResponse cachedResponse, NSObject client)
            : base(NSObjectFlag.Empty)
        {
            // State starts as not stopped and not cleaned up; dataReady starts unsignalled, so the
            // first wait in ReadResponse blocks until a Continue or a Stop.
            stopped = false;
            response = null;
            resp = null;
            internalStream = null;
            stream = null;
            dataReady = new ManualResetEvent(false);
            cleanupLock = new object();
            activeReadResponses = 0;
            cleanupRequested = false;
            cleanupDone = false;

            // A direct binding messages its own handle, while a managed subclass goes through
            // super so the NSUrlProtocol initializer runs; a null cached response is passed as a
            // nil pointer.
            if (IsDirectBinding)
                Handle = Messaging.IntPtr_objc_msgSend_IntPtr_IntPtr_IntPtr(Handle, initWithRequestSelectorHandle, request.Handle, cachedResponse?.Handle ?? IntPtr.Zero, client.Handle);
            else
                Handle = Messaging.IntPtr_objc_msgSendSuper_IntPtr_IntPtr_IntPtr(SuperHandle, initWithRequestSelectorHandle, request.Handle, cachedResponse?.Handle ?? IntPtr.Zero, client.Handle);
        }

        /// <summary>
        /// Stops first so a reader blocked on dataReady wakes, then requests cleanup, which runs at
        /// once or is left to the last active ReadResponse.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Stop();
                RequestCleanup();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Unlike canInitWithRequest, the factory is looked up with the scheme as given. When
        /// processRequest returns true the load stays open and is completed later from
        /// ReadResponse; every other path falls through to finish here.
        /// </summary>
        public override void StartLoading()
        {
            CefUtility.WriteLine("CefUrlProtocol.StartLoading(" + this.Request.Url.AbsoluteString + ")");

            string schemeName = this.Request.Url.Scheme;
            CefSchemeHandlerFactory factory;

            if ((schemeName != null) && CefRuntime.factories.TryGetValue(schemeName, out factory))
            {
                using (var cefRequest = CefRequest.FromNative(this.Request, null))
                {
                    this.handler = factory.create(null, null, this.Request.Url.Scheme, cefRequest);
                    if (this.handler != null)
                    {
                        this.callback = new CefCallback(new CefUrlProtocolCallback(ProcessRequest_Continue, ProcessRequest_Cancel));
                        CefUtility.WriteLine("ProcessRequest");
                        if (this.handler.processRequest(cefRequest, this.callback))
                            return;
                    }
                }
            }

            // response is only set by ProcessRequest_Continue, so if Continue already ran, headers
            // were sent and no 204 is added before FinishedLoading.
            if (this.response == null)
            {
                // Request scheme not supported nor handled, answer with no content result
                using (var resp = new NSHttpUrlResponse(this.Request.Url, 204, CefUrlProtocol.HTTP_1_1, new NSDictionary()))
                {
                    this.Client.ReceivedResponse(this, resp, NSUrlCacheStoragePolicy.NotAllowed);
                }
            }
            
            // Mark the loading as finished (or already finished in case we
            // processed the request already)
            Client.FinishedLoading(this);
        }

        /// <summary>
        /// Only the first call sets stopped and signals dataReady; the signal is skipped once
        /// cleanupDone is set because CleanupResources has disposed the event by then.
        /// </summary>
        protected virtual void Stop()
        {
            lock (cleanupLock)
            {
                if (!stopped)
                {
                    stopped = true;
                    // Wake up any blocked thread
                    if (!cleanupDone)
                    {
                        dataReady.Set();
                    }
                }
            }
        }

        /// <summary>
        /// Same shutdown sequence as Dispose.
        /// </summary>
        public override void StopLoading()
        {
            CefUtility.WriteLine("CefUrlProtocol.StopLoading(" + this.Request?.Url?.AbsoluteString + ")");
            Stop();
            RequestCleanup();
        }

        /// <summary>
        /// The response check makes this one-shot: a second Continue, or one arriving after Stop or
        /// cleanup, returns without effect.
        /// </summary>
        internal void ProcessRequest_Continue()
        {
            CefUtility.WriteLine("CefUrlProtocol.ProcessRequest_Continue");

            lock (cleanupLock)
            {
                if (stopped || cleanupRequested || cleanupDone || response != null)
                {
                    // It is cancelled, being cleaned up or the handler response was already processed.
                    return;
                }
            }

            response = CefResponse.Create();
            long responseLength;
            string redirectUrl;
            handler?.getResponseHeaders(response, out responseLength, out redirectUrl);
            
            NSMutableDictionary headers = new NSMutableDictionary();

            // NameValueCollection.Get joins all values of a name with commas, so each name maps to
            // one NSString; entries with a null name or value are skipped.
            NameValueCollection headerMap = response.GetHeaderMap();
            if (headerMap != null)
            {
                String value;
                foreach (String name in headerMap.AllKeys)
                {
                    if (name != null && (value = headerMap.Get(name)) != null)
                    {
                        headers[name] = (NSString)value;
                    }
                }
            }

            // Set after the header map, so a non-null MIME type replaces any Content-Type from the
            // handler, and Cache-Control is always no-cache.
            if (response.MimeType != null)
            {
                headers[CefUrlProtocol.ContentTypeHeader] = (NSString)response.MimeType;
            }

            headers[CefUrlProtocol.CacheControlHeader] = (NSString)CefUrlProtocol.NoCache;

            // The status code comes straight from the handler's response, and the URL system is
            // told not to cache it.
            this.resp = new NSHttpUrlResponse(this.Request.Url, response.Status, CefUrlProtocol.HTTP_1_1, headers);
            Client.ReceivedResponse(this, this.resp, NSUrlCacheStoragePolicy.NotAllowed);

            // The handler receives the wrapper; the inner stream is the one this class closes and
            // disposes.
            this.internalStream = new MemoryStream();
            this.stream = new UndisposableStream(this.internalStream);
            this.readCallback = new CefCallback(new CefUrlProtocolCallback(ReadResponse_Continue, ReadResponse_Cancel));

            // Reading runs on a pool thread because ReadResponse blocks on dataReady.
            ThreadPool.QueueUserWorkItem(ReadResponse);
        }

        /// <summary>
        /// Cancels the handler, then stops; stopped makes any later Continue a no-op.
        /// </summary>
        internal void ProcessRequest_Cancel()
        {
            CefUtility.WriteLine("CefUrlProtocol.ProcessRequest_Cancel");
            
            this.handler?.cancel();
            Stop();
        }
        
        /// <summary>
        /// Maximum number of bytes asked of the handler per readResponse call.
        /// </summary>
        private const int BufferSize = 65536;
        private const string HTTP_1_1 = "HTTP/1.1";

        private const string ContentTypeHeader = "Content-Type";
        private const string CacheControlHeader = "Cache-Control";
        private const string NoCache = "no-cache";

        /// <summary>
        /// Set once by Stop, or at the end of ReadResponse; the read loop ends when it is true.
        /// </summary>
        private bool stopped;
        private CefCallback callback;
        private CefCallback readCallback;
        private CefResourceHandler handler;
        private CefResponse response;
        private NSHttpUrlResponse resp;
        private Stream internalStream;
        private UndisposableStream stream;
        /// <summary>
        /// Signalled by ReadResponse_Continue or Stop; it is a manual-reset event and nothing in
        /// this class resets it, so after the first signal later waits return at once.
        /// </summary>
        private ManualResetEvent dataReady;
        private object cleanupLock;
        /// <summary>
        /// Count of ReadResponse calls between their increment and their finally; disposal waits
        /// until it drops to zero.
        /// </summary>
        private int activeReadResponses;
        /// <summary>
        /// Set once, by RequestCleanup or at the end of ReadResponse; cleanupDone is set once
        /// CleanupResources has disposed everything.
        /// </summary>
        private bool cleanupRequested;
        private bool cleanupDone;

        // Reads a stream from the handler response (blocking!)
        internal void ReadResponse(Object o)
        {
            // Registers as an active reader under the lock so CleanupResources cannot run while
            // this call uses the handler, stream or event; a call queued after cleanup was
            // requested returns without reading.
            lock (cleanupLock)
            {
                if (cleanupRequested || cleanupDone)
                {
                    return;
                }
                activeReadResponses++;
            }

            int bytes_read = default(int);

            try
            {
                // Each pass asks the handler for up to BufferSize bytes, written at the stream's
                // current position; a false return or a null handler ends the load.
                while (!stopped && (handler?.readResponse(stream, BufferSize, out bytes_read, readCallback) ?? false))
                {
                    // Example: 100 bytes written from position 0 leave the position at 100, and
                    // seeking back 100 lets FromStream return exactly those bytes.
                    if (bytes_read > 0 && stream != null)
                    {
                        stream.Seek(-bytes_read, SeekOrigin.Current); // NSData.FromStream reads from the current position to the end, so rewind to the start of the chunk just written
                        using (var data = NSData.FromStream(stream))
                        {
                            if (data != null)
                            {
                                Client.DataLoaded(this, data);
                            }
                        }
                    }

                    dataReady.WaitOne(); // Wait (blocking thread!) until the stream has data to provide
                    
                    // Each chunk gets a fresh work item; returning here runs the finally, which
                    // decrements the counter, and the new item increments it again on entry.
                    if (!stopped)
                    {
                        ThreadPool.QueueUserWorkItem(ReadResponse); // Reschedule the reading to not block this thread
                        return;
                    }
                }

                // Reached when the handler has no more data or stopped was set; a stop is reported
                // to the client as an error with code 0, otherwise the load finishes normally.
                NSError error = null;
                if (stopped)
                    error = ToError(0, "Request cancelled by the user");
                
                if (error != null)
                    Client.FailedWithError(this, error);
                else
                    Client.FinishedLoading(this);
                
                // Just in case the loop was terminated by setting 'stopped' flag and not by Cef itself.
                internalStream?.Close();
                // Requests cleanup directly, so the finally below disposes resources if this is
                // the last active reader, and a later RequestCleanup returns early.
                stopped = true;
                lock (cleanupLock)
                {
                    cleanupRequested = true;
                }
            }
            finally
            {
                lock (cleanupLock)
                {
                    // The last reader to leave performs any cleanup requested while it was
                    // running.
                    if (--activeReadResponses == 0 && cleanupRequested)
                        CleanupResources();
                }
            }
        }

        /// <summary>
        /// Only the first request counts; while a reader is active, disposal is deferred to that
        /// reader's finally.
        /// </summary>
        private void RequestCleanup()
        {
            lock (cleanupLock)
            {
                if (cleanupRequested)
                    return;

                cleanupRequested = true;

                // If ReadResponse() isn't running, dispose handler-owned resources now.
                if (activeReadResponses == 0)
                    CleanupResources();
            }
        }

        /// <summary>
        /// cleanupDone makes disposal happen at most once; Monitor locks are reentrant, so entering
        /// here while RequestCleanup or ReadResponse already holds cleanupLock is allowed.
        /// </summary>
        private void CleanupResources()
        {
            lock (cleanupLock)
            {
                if (cleanupDone)
                    return;

                cleanupDone = true;

                callback?.Dispose();
                readCallback?.Dispose();
                handler?.Dispose();
                resp?.Dispose();
                internalStream?.Dispose();
                dataReady.Dispose();
            }
        }

        private static NSError ToError(int code, string text)
        {
            // The error domain is the class name, and the text becomes the localized description.
            return NSError.FromDomain((NSString)nameof(CefUrlProtocol), code, new NSDictionary(NSError.LocalizedDescriptionKey, ((NSString)text)));
        }

        /// <summary>
        /// Wakes the reader waiting in ReadResponse unless cleanup has already disposed the event.
        /// </summary>
        internal void ReadResponse_Continue()
        {
            lock (cleanupLock)
            {
                if (!cleanupDone)
                    dataReady.Set();
            }
        }

        internal void ReadResponse_Cancel()
        {
            Stop();
        }

        /// <summary>
        /// Both arguments are ignored; the effect is that of Stop.
        /// </summary>
        internal void Cancel(CefRequest request, CefResourceHandler handler)
        {
            Stop();
        }
    }

    /// <summary>
    /// Adapts two delegates to ICefCallback so CEF's Continue and Cancel reach the owning
    /// CefUrlProtocol; a null delegate makes that call do nothing.
    /// </summary>
    internal class CefUrlProtocolCallback
        : ICefCallback
    {
        private Action continueDelegate;
        private Action cancelDelegate;

        public CefUrlProtocolCallback(Action continueDelegate, Action cancelDelegate)
        {
            this.continueDelegate = continueDelegate;
            this.cancelDelegate = cancelDelegate;
        }

        public void Continue()
        {
            if (continueDelegate != null)
                continueDelegate.Invoke();
        }

        public void Cancel()
        {
            if (cancelDelegate != null)
                cancelDelegate.Invoke();
        }
    }
}
