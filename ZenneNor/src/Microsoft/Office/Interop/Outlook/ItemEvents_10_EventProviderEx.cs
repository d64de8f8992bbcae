/*
 * Bridges a COM connection point to .NET events for an item event interface. Each handler added to
 * one of the sixteen events gets its own ItemEvents_10_SinkHelperEx, which is advised on the
 * connection point and kept, with its cookie, in one shared list. Init looks the connection point
 * up lazily on the first add, using the container passed to the constructor. Removing a handler
 * unadvises the first sink whose matching delegate equals it; when the last sink goes, the
 * connection point is released and both fields are reset to null, so the next add looks it up
 * again. Finalize, also reached through Dispose, unadvises every sink still listed, and all of
 * these paths lock the provider instance.
 */
namespace Microsoft.Office.Interop.Outlook
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Threading;

    /// <summary>
    /// Implements ItemEvents_10_Event and IDisposable over the container passed in. All of its
    /// state is the three fields below, and every accessor and the teardown guard them by locking
    /// the instance itself.
    /// </summary>
    internal sealed class ItemEvents_10_EventProviderEx : ItemEvents_10_Event, IDisposable
    {
        /// <summary>
        /// Holds one entry per live subscription across all sixteen events, in the order they were
        /// added. It is null before the first add and again after the last remove, and only Init
        /// creates it.
        /// </summary>
        List<ItemEvents_10_SinkHelperEx> m_aEventSinkHelpers;
        /// <summary>
        /// The connection point for the event interface. Null means no subscription is live, and
        /// each add tests this to decide whether Init must run first.
        /// </summary>
        IConnectionPoint m_ConnectionPoint;
        /// <summary>
        /// Set by the constructor and afterwards only read by Init to find the connection point. It
        /// is not released anywhere in this class.
        /// </summary>
        IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// The argument must implement IConnectionPointContainer, or this cast throws
        /// InvalidCastException. No connection point is sought until a handler is first added, so
        /// construction does nothing beyond the cast.
        /// </summary>
        public ItemEvents_10_EventProviderEx(Object obj1)
        {
            this.m_ConnectionPointContainer = (IConnectionPointContainer)obj1;
        }

        /// <summary>
        /// Runs the same teardown as Finalize, then tells the garbage collector not to run a
        /// finalizer for this instance.
        /// </summary>
        public void Dispose()
        {
            Finalize();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Unadvises every listed sink by its stored cookie, then releases the connection point,
        /// all under the instance lock. It does nothing when no connection point is held, as before
        /// any add or after the last remove.
        /// </summary>
        public void Finalize()
        {
            // Takes the same lock as every add and remove accessor, so a subscription change
            // cannot interleave with the unadvise loop.
            Monitor.Enter(this);
            // Any exception from Unadvise or ReleaseComObject is caught and discarded by the empty
            // catch. A throwing Unadvise therefore ends the loop for the sinks after it, and the
            // caller still returns normally.
            try
            {
                // The list is read only when this is non-null. Init creates both fields together
                // and the last remove clears both together, so a non-null connection point implies
                // a non-null list.
                if (this.m_ConnectionPoint != null)
                {
                    // Count is read once. For example, with three sinks listed the loop makes
                    // three Unadvise calls, using their cookies in the order the sinks were added.
                    Int32 nCount = this.m_aEventSinkHelpers.Count;
                    for (Int32 i = 0; i < nCount; i++)
                    {
                        ItemEvents_10_SinkHelperEx pSink = this.m_aEventSinkHelpers[i];
                        this.m_ConnectionPoint.Unadvise(pSink.m_dwCookie);
                    }
                    // Released only after the loop, because every Unadvise call above needs the
                    // connection point.
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                }
            }
            catch
            {
            }
            finally
            {
                // Runs in finally, so the lock is freed even when the catch has swallowed an
                // exception.
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Looks up the connection point for the event interface on the container and starts a new
        /// empty sink list. Each add calls it only while m_ConnectionPoint is null, and always
        /// while holding the instance lock.
        /// </summary>
        void Init()
        {
            IConnectionPoint pCP = null;
            // The interface ID is built from its 16 raw bytes. It is a local because
            // FindConnectionPoint takes it by reference.
            Guid IID_IItemEvents_10 = new Guid(new Byte[] { 0x2B, 0x30, 0x06, 0x00, 0x00, 0x00, 0x00, 0x00, 0xC0, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x46 });
            // If the container offers no such connection point, this call throws and
            // m_ConnectionPoint stays null. The add that called Init then throws as well and lists
            // nothing.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref IID_IItemEvents_10, out pCP);
            this.m_ConnectionPoint = pCP;
            // The list is replaced only here, after the connection point is stored, so both fields
            // are set as a pair under the lock.
            this.m_aEventSinkHelpers = new List<ItemEvents_10_SinkHelperEx>();
        }

        /// <summary>
        /// Each added handler gets its own sink and its own Advise call. Adding the same delegate
        /// twice therefore creates two sinks with two cookies, and the handler is wired twice.
        /// </summary>
        public event ItemEvents_10_AttachmentAddEventHandler AttachmentAdd
        {
            add
            {
                // Locks the provider instance, as every other accessor and Finalize do, because
                // they all share the one list and connection point.
                Monitor.Enter(this);
                try
                {
                    // A null connection point means no subscription is live, either because none
                    // was ever added or because the last one was removed. Init then looks it up
                    // again and makes a fresh list.
                    if (this.m_ConnectionPoint == null) this.Init();
                    ItemEvents_10_SinkHelperEx pSink = new ItemEvents_10_SinkHelperEx();
                    Int32 nSinkHelper = 0;
                    // Advise registers the sink with the COM source and returns the cookie needed
                    // later to unadvise exactly this sink. If Advise throws, the sink is never
                    // listed and the finally still releases the lock.
                    this.m_ConnectionPoint.Advise(pSink, out nSinkHelper);
                    pSink.m_dwCookie = nSinkHelper;
                    // Only the AttachmentAdd delegate field of this sink is set here. The remove
                    // accessor finds the sink again by comparing that same field.
                    pSink.m_AttachmentAddDelegate = value;
                    // Listing the sink is what lets remove and Finalize find its cookie later.
                    this.m_aEventSinkHelpers.Add(pSink);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            // Removes at most one subscription: the first listed sink whose AttachmentAdd delegate
            // equals the value. A value that matches nothing, or a null list, leaves everything
            // unchanged.
            remove
            {
                Monitor.Enter(this);
                try
                {
                    // The list is null before the first add and after the last remove, so a remove
                    // in either state does nothing.
                    if (this.m_aEventSinkHelpers != null)
                    {
                        // nCount keeps the size before removal, and that is what decides below
                        // whether this sink was the last one.
                        Int32 nCount = this.m_aEventSinkHelpers.Count;
                        for (Int32 i = 0; i < nCount; i++)
                        {
                            ItemEvents_10_SinkHelperEx pSink = this.m_aEventSinkHelpers[i];
                            // The null check skips sinks whose AttachmentAdd field is unset.
                            // Equals is delegate equality, so a separately created delegate for
                            // the same method and target also matches.
                            if ((pSink.m_AttachmentAddDelegate != null) && (pSink.m_AttachmentAddDelegate.Equals(value)))
                            {
                                // The sink leaves the list first, then is unadvised with the
                                // cookie stored on it when it was added.
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(pSink.m_dwCookie);
                                // If nCount is above one, other sinks remain and the connection
                                // point is kept. For example, two listed sinks give nCount 2, and
                                // the loop simply breaks here.
                                if (nCount > 1) break;
                                // Reached only when the removed sink was the sole entry (nCount
                                // 1). The connection point is released and both fields are reset,
                                // so the next add on any event runs Init again.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                // Breaking at once matters: the list has shrunk and may now be
                                // null, so going on with the old nCount would index past its end.
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Uses the same add and remove scheme as AttachmentAdd, keyed on the sink's AttachmentRead
        /// delegate field. Subscriptions to different events share one list and one connection
        /// point.
        /// </summary>
        public event ItemEvents_10_AttachmentReadEventHandler AttachmentRead
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    // Init is skipped when any other event already holds a subscription. A handler
                    // added here after one on AttachmentAdd reuses that connection point.
                    if (this.m_ConnectionPoint == null) this.Init();
                    ItemEvents_10_SinkHelperEx pSink = new ItemEvents_10_SinkHelperEx();
                    Int32 nSinkHelper = 0;
                    // The cookie is stored on the sink before the sink is listed, so every listed
                    // sink carries the cookie that unadvises it.
                    this.m_ConnectionPoint.Advise(pSink, out nSinkHelper);
                    pSink.m_dwCookie = nSinkHelper;
                    pSink.m_AttachmentReadDelegate = value;
                    this.m_aEventSinkHelpers.Add(pSink);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    // Trace: with one AttachmentAdd sink and one AttachmentRead sink listed,
                    // removing the read handler gives nCount 2. Only that sink is unadvised, and
                    // the connection point stays for the other.
                    if (this.m_aEventSinkHelpers != null)
                    {
                        Int32 nCount = this.m_aEventSinkHelpers.Count;
                        for (Int32 i = 0; i < nCount; i++)
                        {
                            ItemEvents_10_SinkHelperEx pSink = this.m_aEventSinkHelpers[i];
                            // Only the AttachmentRead field is compared, so the same delegate
                            // added to another event is not removed by this accessor.
                            if ((pSink.m_AttachmentReadDelegate != null) && (pSink.m_AttachmentReadDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(pSink.m_dwCookie);
                                if (nCount > 1) break;
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Follows the shared scheme, storing and matching the handler on the sink's
        /// BeforeAttachmentSave delegate field.
        /// </summary>
        public event ItemEvents_10_BeforeAttachmentSaveEventHandler BeforeAttachmentSave
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null) this.Init();
                    ItemEvents_10_SinkHelperEx pSink = new ItemEvents_10_SinkHelperEx();
                    Int32 nSinkHelper = 0;
                    // The cookie local starts at zero and is overwritten by Advise when the call
                    // succeeds.
                    this.m_ConnectionPoint.Advise(pSink, out nSinkHelper);
                    pSink.m_dwCookie = nSinkHelper;
                    pSink.m_BeforeAttachmentSaveDelegate = value;
                    this.m_aEventSinkHelpers.Add(pSink);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        Int32 nCount = this.m_aEventSinkHelpers.Count;
                        for (Int32 i = 0; i < nCount; i++)
                        {
                            ItemEvents_10_SinkHelperEx pSink = this.m_aEventSinkHelpers[i];
                            // When two BeforeAttachmentSave sinks hold equal delegates, only the
                            // earlier-listed one is removed per call, so two removes undo two
                            // adds.
                            if ((pSink.m_BeforeAttachmentSaveDelegate != null) && (pSink.m_BeforeAttachmentSaveDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(pSink.m_dwCookie);
                                // nCount still holds the count from before RemoveAt, so a list
                                // that held exactly one sink falls through to the release below.
                                if (nCount > 1) break;
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Follows the shared scheme, with the handler kept in the sink's BeforeCheckNames delegate
        /// field.
        /// </summary>
        public event ItemEvents_10_BeforeCheckNamesEventHandler BeforeCheckNames
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    // After a full unsubscribe has nulled both fields, this check sends the next
                    // add back through Init for a fresh lookup.
                    if (this.m_ConnectionPoint == null) this.Init();
                    ItemEvents_10_SinkHelperEx pSink = new ItemEvents_10_SinkHelperEx();
                    Int32 nSinkHelper = 0;
                    this.m_ConnectionPoint.Advise(pSink, out nSinkHelper);
                    pSink.m_dwCookie = nSinkHelper;
                    // Assigned after Advise, under the same lock that remove takes, so remove
                    // never sees this sink half set up.
                    pSink.m_BeforeCheckNamesDelegate = value;
                    this.m_aEventSinkHelpers.Add(pSink);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        Int32 nCount = this.m_aEventSinkHelpers.Count;
                        for (Int32 i = 0; i < nCount; i++)
                        {
                            ItemEvents_10_SinkHelperEx pSink = this.m_aEventSinkHelpers[i];
                            // Sinks for other events leave this field unset, so they fail the null
                            // test and are passed over.
                            if ((pSink.m_BeforeCheckNamesDelegate != null) && (pSink.m_BeforeCheckNamesDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(pSink.m_dwCookie);
                                if (nCount > 1) break;
                                // Releasing here ends this provider's use of the connection point
                                // until Init runs again.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Follows the shared scheme, with the handler kept in the sink's BeforeDelete delegate
        /// field.
        /// </summary>
        public event ItemEvents_10_BeforeDeleteEventHandler BeforeDelete
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null) this.Init();
                    ItemEvents_10_SinkHelperEx pSink = new ItemEvents_10_SinkHelperEx();
                    Int32 nSinkHelper = 0;
                    // This sink is advised separately even when other sinks are already advised on
                    // the same connection point.
                    this.m_ConnectionPoint.Advise(pSink, out nSinkHelper);
                    pSink.m_dwCookie = nSinkHelper;
                    pSink.m_BeforeDeleteDelegate = value;
                    this.m_aEventSinkHelpers.Add(pSink);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        Int32 nCount = this.m_aEventSinkHelpers.Count;
                        for (Int32 i = 0; i < nCount; i++)
                        {
                            ItemEvents_10_SinkHelperEx pSink = this.m_aEventSinkHelpers[i];
                            // Trace: with sinks for Open, BeforeDelete and Send listed, removing
                            // the BeforeDelete handler finds it at index 1, removes and unadvises
                            // it, then breaks because nCount is 3.
                            if ((pSink.m_BeforeDeleteDelegate != null) && (pSink.m_BeforeDeleteDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(pSink.m_dwCookie);
                                if (nCount > 1) break;
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Follows the shared scheme, with the handler kept in the sink's Close delegate field.
        /// </summary>
        public event ItemEvents_10_CloseEventHandler Close
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null) this.Init();
                    ItemEvents_10_SinkHelperEx pSink = new ItemEvents_10_SinkHelperEx();
                    Int32 nSinkHelper = 0;
                    this.m_ConnectionPoint.Advise(pSink, out nSinkHelper);
                    pSink.m_dwCookie = nSinkHelper;
                    // Stores the delegate on its own sink, so each Close subscription is matched
                    // and unadvised separately.
                    pSink.m_CloseDelegate = value;
                    this.m_aEventSinkHelpers.Add(pSink);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        Int32 nCount = this.m_aEventSinkHelpers.Count;
                        for (Int32 i = 0; i < nCount; i++)
                        {
                            ItemEvents_10_SinkHelperEx pSink = this.m_aEventSinkHelpers[i];
                            // A value never added to Close matches no sink, and the loop ends
                            // without any COM call.
                            if ((pSink.m_CloseDelegate != null) && (pSink.m_CloseDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(pSink.m_dwCookie);
                                // With a single sink listed, nCount is 1, so removing this one
                                // handler also releases the connection point.
                                if (nCount > 1) break;
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Follows the shared scheme, with the handler kept in the sink's CustomAction delegate
        /// field.
        /// </summary>
        public event ItemEvents_10_CustomActionEventHandler CustomAction
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null) this.Init();
                    ItemEvents_10_SinkHelperEx pSink = new ItemEvents_10_SinkHelperEx();
                    Int32 nSinkHelper = 0;
                    // If this Advise fails right after Init, the connection point and an empty
                    // list remain set. The next add then skips Init and reuses them.
                    this.m_ConnectionPoint.Advise(pSink, out nSinkHelper);
                    pSink.m_dwCookie = nSinkHelper;
                    pSink.m_CustomActionDelegate = value;
                    this.m_aEventSinkHelpers.Add(pSink);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        Int32 nCount = this.m_aEventSinkHelpers.Count;
                        for (Int32 i = 0; i < nCount; i++)
                        {
                            ItemEvents_10_SinkHelperEx pSink = this.m_aEventSinkHelpers[i];
                            // Matching uses only the CustomAction field, so a delegate equal to
                            // one added on another event stays subscribed there.
                            if ((pSink.m_CustomActionDelegate != null) && (pSink.m_CustomActionDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(pSink.m_dwCookie);
                                if (nCount > 1) break;
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Follows the shared scheme, with the handler kept in the sink's CustomPropertyChange
        /// delegate field.
        /// </summary>
        public event ItemEvents_10_CustomPropertyChangeEventHandler CustomPropertyChange
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null) this.Init();
                    ItemEvents_10_SinkHelperEx pSink = new ItemEvents_10_SinkHelperEx();
                    Int32 nSinkHelper = 0;
                    this.m_ConnectionPoint.Advise(pSink, out nSinkHelper);
                    pSink.m_dwCookie = nSinkHelper;
                    // The sink is fully set before it is listed, so Finalize sees only listed
                    // sinks that carry their cookies.
                    pSink.m_CustomPropertyChangeDelegate = value;
                    this.m_aEventSinkHelpers.Add(pSink);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        Int32 nCount = this.m_aEventSinkHelpers.Count;
                        for (Int32 i = 0; i < nCount; i++)
                        {
                            ItemEvents_10_SinkHelperEx pSink = this.m_aEventSinkHelpers[i];
                            if ((pSink.m_CustomPropertyChangeDelegate != null) && (pSink.m_CustomPropertyChangeDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(pSink.m_dwCookie);
                                // Remaining sinks, of any event, keep the connection point alive;
                                // release waits until the list's last entry is removed.
                                if (nCount > 1) break;
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Follows the shared scheme, with the handler kept in the sink's Forward delegate field.
        /// </summary>
        public event ItemEvents_10_ForwardEventHandler Forward
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null) this.Init();
                    ItemEvents_10_SinkHelperEx pSink = new ItemEvents_10_SinkHelperEx();
                    Int32 nSinkHelper = 0;
                    this.m_ConnectionPoint.Advise(pSink, out nSinkHelper);
                    pSink.m_dwCookie = nSinkHelper;
                    // Keeps one delegate per sink; subscribing a combined multicast delegate
                    // stores it as a single value, and remove must pass an equal delegate.
                    pSink.m_ForwardDelegate = value;
                    this.m_aEventSinkHelpers.Add(pSink);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        Int32 nCount = this.m_aEventSinkHelpers.Count;
                        for (Int32 i = 0; i < nCount; i++)
                        {
                            ItemEvents_10_SinkHelperEx pSink = this.m_aEventSinkHelpers[i];
                            // The first equal Forward delegate in list order wins; later
                            // duplicates stay advised until further removes.
                            if ((pSink.m_ForwardDelegate != null) && (pSink.m_ForwardDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(pSink.m_dwCookie);
                                if (nCount > 1) break;
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Follows the shared scheme, with the handler kept in the sink's Open delegate field.
        /// </summary>
        public event ItemEvents_10_OpenEventHandler Open
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null) this.Init();
                    ItemEvents_10_SinkHelperEx pSink = new ItemEvents_10_SinkHelperEx();
                    Int32 nSinkHelper = 0;
                    // The sink object itself is what the connection point calls back, so it must
                    // stay referenced by the list while advised.
                    this.m_ConnectionPoint.Advise(pSink, out nSinkHelper);
                    pSink.m_dwCookie = nSinkHelper;
                    pSink.m_OpenDelegate = value;
                    this.m_aEventSinkHelpers.Add(pSink);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        Int32 nCount = this.m_aEventSinkHelpers.Count;
                        for (Int32 i = 0; i < nCount; i++)
                        {
                            ItemEvents_10_SinkHelperEx pSink = this.m_aEventSinkHelpers[i];
                            // A null value never matches, because the comparison is skipped for
                            // null fields and Equals with null is false.
                            if ((pSink.m_OpenDelegate != null) && (pSink.m_OpenDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(pSink.m_dwCookie);
                                if (nCount > 1) break;
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Follows the shared scheme, with the handler kept in the sink's PropertyChange delegate
        /// field.
        /// </summary>
        public event ItemEvents_10_PropertyChangeEventHandler PropertyChange
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null) this.Init();
                    ItemEvents_10_SinkHelperEx pSink = new ItemEvents_10_SinkHelperEx();
                    Int32 nSinkHelper = 0;
                    this.m_ConnectionPoint.Advise(pSink, out nSinkHelper);
                    pSink.m_dwCookie = nSinkHelper;
                    // Stored after the cookie, mirroring every other event's add accessor in this
                    // class.
                    pSink.m_PropertyChangeDelegate = value;
                    this.m_aEventSinkHelpers.Add(pSink);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        Int32 nCount = this.m_aEventSinkHelpers.Count;
                        for (Int32 i = 0; i < nCount; i++)
                        {
                            ItemEvents_10_SinkHelperEx pSink = this.m_aEventSinkHelpers[i];
                            if ((pSink.m_PropertyChangeDelegate != null) && (pSink.m_PropertyChangeDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(pSink.m_dwCookie);
                                // Trace: after adds on PropertyChange and Write, removing both
                                // leaves nCount 2 on the first remove and 1 on the second, and
                                // only the second releases.
                                if (nCount > 1) break;
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Follows the shared scheme, with the handler kept in the sink's Read delegate field.
        /// </summary>
        public event ItemEvents_10_ReadEventHandler Read
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null) this.Init();
                    ItemEvents_10_SinkHelperEx pSink = new ItemEvents_10_SinkHelperEx();
                    Int32 nSinkHelper = 0;
                    // Called under the instance lock, so concurrent adds from two threads advise
                    // one after the other and list in that order.
                    this.m_ConnectionPoint.Advise(pSink, out nSinkHelper);
                    pSink.m_dwCookie = nSinkHelper;
                    pSink.m_ReadDelegate = value;
                    this.m_aEventSinkHelpers.Add(pSink);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        Int32 nCount = this.m_aEventSinkHelpers.Count;
                        for (Int32 i = 0; i < nCount; i++)
                        {
                            ItemEvents_10_SinkHelperEx pSink = this.m_aEventSinkHelpers[i];
                            // Read and AttachmentRead are separate fields, so removing a Read
                            // handler never touches AttachmentRead sinks.
                            if ((pSink.m_ReadDelegate != null) && (pSink.m_ReadDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(pSink.m_dwCookie);
                                if (nCount > 1) break;
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Follows the shared scheme, with the handler kept in the sink's Reply delegate field.
        /// </summary>
        public event ItemEvents_10_ReplyEventHandler Reply
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null) this.Init();
                    ItemEvents_10_SinkHelperEx pSink = new ItemEvents_10_SinkHelperEx();
                    Int32 nSinkHelper = 0;
                    this.m_ConnectionPoint.Advise(pSink, out nSinkHelper);
                    pSink.m_dwCookie = nSinkHelper;
                    // A Reply handler and a ReplyAll handler are kept on separate sinks even when
                    // they are the same delegate.
                    pSink.m_ReplyDelegate = value;
                    this.m_aEventSinkHelpers.Add(pSink);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        Int32 nCount = this.m_aEventSinkHelpers.Count;
                        for (Int32 i = 0; i < nCount; i++)
                        {
                            ItemEvents_10_SinkHelperEx pSink = this.m_aEventSinkHelpers[i];
                            // Only the Reply field is tested here; ReplyAll sinks are matched by
                            // their own accessor.
                            if ((pSink.m_ReplyDelegate != null) && (pSink.m_ReplyDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(pSink.m_dwCookie);
                                if (nCount > 1) break;
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Follows the shared scheme, with the handler kept in the sink's ReplyAll delegate field.
        /// </summary>
        public event ItemEvents_10_ReplyAllEventHandler ReplyAll
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null) this.Init();
                    ItemEvents_10_SinkHelperEx pSink = new ItemEvents_10_SinkHelperEx();
                    Int32 nSinkHelper = 0;
                    this.m_ConnectionPoint.Advise(pSink, out nSinkHelper);
                    pSink.m_dwCookie = nSinkHelper;
                    pSink.m_ReplyAllDelegate = value;
                    this.m_aEventSinkHelpers.Add(pSink);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        Int32 nCount = this.m_aEventSinkHelpers.Count;
                        for (Int32 i = 0; i < nCount; i++)
                        {
                            ItemEvents_10_SinkHelperEx pSink = this.m_aEventSinkHelpers[i];
                            if ((pSink.m_ReplyAllDelegate != null) && (pSink.m_ReplyAllDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(pSink.m_dwCookie);
                                // If other sinks remain, the connection point and list stay as
                                // they are for those subscriptions.
                                if (nCount > 1) break;
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Follows the shared scheme, with the handler kept in the sink's Send delegate field.
        /// </summary>
        public event ItemEvents_10_SendEventHandler Send
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null) this.Init();
                    ItemEvents_10_SinkHelperEx pSink = new ItemEvents_10_SinkHelperEx();
                    Int32 nSinkHelper = 0;
                    this.m_ConnectionPoint.Advise(pSink, out nSinkHelper);
                    pSink.m_dwCookie = nSinkHelper;
                    // The handler is linked to its cookie only through this sink, which is why
                    // remove searches the list rather than the connection point.
                    pSink.m_SendDelegate = value;
                    this.m_aEventSinkHelpers.Add(pSink);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        Int32 nCount = this.m_aEventSinkHelpers.Count;
                        for (Int32 i = 0; i < nCount; i++)
                        {
                            ItemEvents_10_SinkHelperEx pSink = this.m_aEventSinkHelpers[i];
                            if ((pSink.m_SendDelegate != null) && (pSink.m_SendDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(pSink.m_dwCookie);
                                // For example, when Send holds the last two sinks, the first
                                // remove breaks here with nCount 2, and the second releases with
                                // nCount 1.
                                if (nCount > 1) break;
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Follows the shared scheme, with the handler kept in the sink's Write delegate field.
        /// </summary>
        public event ItemEvents_10_WriteEventHandler Write
        {
            add
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null) this.Init();
                    ItemEvents_10_SinkHelperEx pSink = new ItemEvents_10_SinkHelperEx();
                    Int32 nSinkHelper = 0;
                    this.m_ConnectionPoint.Advise(pSink, out nSinkHelper);
                    pSink.m_dwCookie = nSinkHelper;
                    // Like every add, this lists a new sink even when an equal Write delegate is
                    // already listed.
                    pSink.m_WriteDelegate = value;
                    this.m_aEventSinkHelpers.Add(pSink);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        Int32 nCount = this.m_aEventSinkHelpers.Count;
                        for (Int32 i = 0; i < nCount; i++)
                        {
                            ItemEvents_10_SinkHelperEx pSink = this.m_aEventSinkHelpers[i];
                            // Once the last subscription of any event has been removed, the list
                            // is null and this accessor returns without searching.
                            if ((pSink.m_WriteDelegate != null) && (pSink.m_WriteDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(pSink.m_dwCookie);
                                if (nCount > 1) break;
                                // Released only when this was the sole remaining subscription;
                                // afterwards Finalize finds a null connection point and does
                                // nothing.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                        }
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }
    }
}
