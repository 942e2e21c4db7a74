/*
 * Exposes seven .NET events over one COM connection point, turning each subscription into its own
 * COM advise. The constructor only stores the source object as a connection point container. The
 * first add on any event runs Init, which looks up the connection point for the event interface
 * and creates the shared sink list. Each add creates a new sink helper, advises it, and stores the
 * returned cookie and the single delegate on it before keeping it in the list. Each remove finds
 * the first sink holding an equal delegate for that event and unadvises it by cookie; when that
 * was the last sink, it releases the connection point so a later add starts over through Init. All
 * adds and removes for every event lock this instance, because they share the list and the
 * connection point.
 */
#pragma warning disable 1591

namespace MultiNUtilityLib
{
    // Summary:
    //     Provides the 'event' members for the _IMultiNUtilityEvents_Event interface.
    internal sealed partial class _IMultiNUtilityEvents_EventProvider : MultiNUtilityLib._IMultiNUtilityEvents_Event, System.IDisposable
    {
        /// <summary>
        /// Set once in the constructor and never cleared, so Init can look the connection point up
        /// again after the last remove has released it.
        /// </summary>
        System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Sink helpers for all seven events together, one per successful add. It is null until the
        /// first add and again after the last remove; holding the sinks here keeps each advised
        /// sink reachable.
        /// </summary>
        System.Collections.ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Connection point for the event interface. Null also serves as the "not initialized"
        /// state that every add tests before advising.
        /// </summary>
        System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Called only from an add accessor, with the lock held, while m_ConnectionPoint is null.
        /// The remove path sets it null only after its last sink has left the list, so replacing
        /// the list with a new empty one here drops no live sink.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP;

            // Interface identifier of the event interface whose connection point is requested,
            // built with the System.Guid byte-array constructor.
            System.Guid IID__IMultiNUtilityEvents = new System.Guid(new byte[] { 206, 226, 50, 182, 41, 168, 131, 75, 167, 59, 217, 102, 195, 90, 176, 36 });
            // A failing result from FindConnectionPoint surfaces as an exception before the list
            // is created, leaving m_ConnectionPoint null so the next add tries Init again.
            m_ConnectionPointContainer.FindConnectionPoint(ref IID__IMultiNUtilityEvents, out pCP);
            m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)pCP;

            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// All seven events follow this add and remove scheme. They differ only in which delegate
        /// field of the sink helper they set and compare.
        /// </summary>
        public event _IMultiNUtilityEvents_OnPTZChangedEventHandler OnPTZChanged
        {
            add
            {
                // Locking the instance makes this accessor and every other one in the class run
                // one at a time against the shared list and connection point.
                lock (this)
                {
                    if (m_ConnectionPoint == null)
                    {
                        // Lazy setup: the first subscription to any event, or the first one after
                        // the last unsubscription, opens the connection point.
                        Init();
                    }

                    // A new sink is created for every delegate. Adding the same handler twice
                    // therefore gives two sinks, two cookies and two separate advises.
                    MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper sinkHelper = new MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper();

                    int cookie;
                    // Advise runs before anything is recorded. If it throws, the list is unchanged
                    // and the delegate is not subscribed.
                    m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    // The cookie is the only handle Unadvise accepts, so it must be stored on the
                    // very sink that remove will later find.
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_OnPTZChangedDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);        // so sink doesn't get garbage-collected
                }
            }
            // Removing a handler that was never added, or removing after everything has been
            // released, finds nothing and changes nothing.
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        // count is read only once. This holds because the loop stops at the first
                        // removal, before the shortened list could be indexed past its new end.
                        int count = m_aEventSinkHelpers.Count;

                        for (int i = 0; i < count; i++)
                        {
                            MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper sinkHelper = (MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper)m_aEventSinkHelpers[i];
                            // Sinks made for other events have this field null and are skipped.
                            // Delegate equality compares target and method, so an equal delegate
                            // built separately still matches. Example: list [PTZ sink A, joystick
                            // sink B] and remove A's handler: i=0 matches, A is removed and
                            // unadvised, count was 2, so the connection point stays open.
                            if (sinkHelper.m_OnPTZChangedDelegate != null && sinkHelper.m_OnPTZChangedDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);						// remove from the list
                                m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);	// detach the event listener
                                // count is the size before removal, so 1 means the list is now
                                // empty. Only then is the COM reference released and both fields
                                // cleared, which makes the next add call Init.
                                if (count == 1)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                // Only the first match is removed, so a handler added twice needs
                                // two removes.
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same scheme as OnPTZChanged, using the sink's m_OnJoystickReadyDelegate field.
        /// </summary>
        public event _IMultiNUtilityEvents_OnJoystickReadyEventHandler OnJoystickReady
        {
            add
            {
                lock (this)
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }

                    MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper sinkHelper = new MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper();

                    int cookie;
                    m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    // Each sink carries exactly one delegate; the other delegate fields stay null
                    // on this sink, which is what lets each remove tell its own sinks apart.
                    sinkHelper.m_OnJoystickReadyDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);        // so sink doesn't get garbage-collected
                }
            }
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int count = m_aEventSinkHelpers.Count;

                        for (int i = 0; i < count; i++)
                        {
                            MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper sinkHelper = (MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper)m_aEventSinkHelpers[i];
                            // The null check on this field keeps a joystick-ready removal from
                            // matching sinks that were advised for any of the other six events.
                            if (sinkHelper.m_OnJoystickReadyDelegate != null && sinkHelper.m_OnJoystickReadyDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);						// remove from the list
                                m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);	// detach the event listener
                                // The connection point is shared by all events, so it is released
                                // only when no sink of any kind is left in the list.
                                if (count == 1)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same scheme as OnPTZChanged, using the sink's m_OnJoystickButtonClickedDelegate field.
        /// </summary>
        public event _IMultiNUtilityEvents_OnJoystickButtonClickedEventHandler OnJoystickButtonClicked
        {
            add
            {
                lock (this)
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }

                    MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper sinkHelper = new MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper();

                    int cookie;
                    m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_OnJoystickButtonClickedDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);        // so sink doesn't get garbage-collected
                }
            }
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int count = m_aEventSinkHelpers.Count;

                        for (int i = 0; i < count; i++)
                        {
                            MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper sinkHelper = (MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper)m_aEventSinkHelpers[i];
                            // Example: handler H was added to this event and to OnPTZChanged.
                            // Here, only the sink whose button-click field equals H is removed,
                            // and the PTZ sink for H stays advised.
                            if (sinkHelper.m_OnJoystickButtonClickedDelegate != null && sinkHelper.m_OnJoystickButtonClickedDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);						// remove from the list
                                m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);	// detach the event listener
                                if (count == 1)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same scheme as OnPTZChanged, using the sink's m_OnServerEventReceiveDelegate field.
        /// </summary>
        public event _IMultiNUtilityEvents_OnServerEventReceiveEventHandler OnServerEventReceive
        {
            add
            {
                lock (this)
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }

                    MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper sinkHelper = new MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper();

                    int cookie;
                    // The connection point is for the whole event interface, so this sink is
                    // advised for all of its methods, even though only one delegate field is set
                    // on it.
                    m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_OnServerEventReceiveDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);        // so sink doesn't get garbage-collected
                }
            }
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int count = m_aEventSinkHelpers.Count;

                        for (int i = 0; i < count; i++)
                        {
                            MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper sinkHelper = (MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper)m_aEventSinkHelpers[i];
                            if (sinkHelper.m_OnServerEventReceiveDelegate != null && sinkHelper.m_OnServerEventReceiveDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);						// remove from the list
                                m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);	// detach the event listener
                                if (count == 1)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same scheme as OnPTZChanged, using the sink's m_OnAudioOutStatusDelegate field.
        /// </summary>
        public event _IMultiNUtilityEvents_OnAudioOutStatusEventHandler OnAudioOutStatus
        {
            add
            {
                lock (this)
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }

                    MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper sinkHelper = new MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper();

                    int cookie;
                    m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_OnAudioOutStatusDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);        // so sink doesn't get garbage-collected
                }
            }
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int count = m_aEventSinkHelpers.Count;

                        for (int i = 0; i < count; i++)
                        {
                            MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper sinkHelper = (MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper)m_aEventSinkHelpers[i];
                            if (sinkHelper.m_OnAudioOutStatusDelegate != null && sinkHelper.m_OnAudioOutStatusDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);						// remove from the list
                                m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);	// detach the event listener
                                // Example: the list holds only this audio sink, so count is 1.
                                // After RemoveAt and Unadvise, the connection point is released
                                // and both the list and the connection point become null.
                                if (count == 1)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same scheme as OnPTZChanged, using the sink's m_OnExportStatusDelegate field.
        /// </summary>
        public event _IMultiNUtilityEvents_OnExportStatusEventHandler OnExportStatus
        {
            add
            {
                lock (this)
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }

                    MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper sinkHelper = new MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper();

                    int cookie;
                    m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_OnExportStatusDelegate = value;
                    m_aEventSinkHelpers.Add(sinkHelper);        // so sink doesn't get garbage-collected
                }
            }
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        // Sinks from every event share this list, so count includes them too. A
                        // single export handler among three sinks removes without releasing.
                        int count = m_aEventSinkHelpers.Count;

                        for (int i = 0; i < count; i++)
                        {
                            MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper sinkHelper = (MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper)m_aEventSinkHelpers[i];
                            if (sinkHelper.m_OnExportStatusDelegate != null && sinkHelper.m_OnExportStatusDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);						// remove from the list
                                m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);	// detach the event listener
                                if (count == 1)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same scheme as OnPTZChanged, using the sink's m_OnUploadProgressDelegate field.
        /// </summary>
        public event _IMultiNUtilityEvents_OnUploadProgressEventHandler OnUploadProgress
        {
            add
            {
                lock (this)
                {
                    if (m_ConnectionPoint == null)
                    {
                        Init();
                    }

                    MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper sinkHelper = new MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper();

                    int cookie;
                    m_ConnectionPoint.Advise(sinkHelper, out cookie);
                    sinkHelper.m_dwCookie = cookie;
                    sinkHelper.m_OnUploadProgressDelegate = value;
                    // Once listed, the sink stays advised until a remove with an equal delegate
                    // unadvises it by its stored cookie.
                    m_aEventSinkHelpers.Add(sinkHelper);        // so sink doesn't get garbage-collected
                }
            }
            remove
            {
                lock (this)
                {
                    if (m_aEventSinkHelpers != null)
                    {
                        int count = m_aEventSinkHelpers.Count;

                        for (int i = 0; i < count; i++)
                        {
                            MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper sinkHelper = (MultiNUtilityLib._IMultiNUtilityEvents_SinkHelper)m_aEventSinkHelpers[i];
                            if (sinkHelper.m_OnUploadProgressDelegate != null && sinkHelper.m_OnUploadProgressDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);						// remove from the list
                                m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);	// detach the event listener
                                if (count == 1)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }

        // Summary:
        //     Basic construction; requires calling Init.
        public _IMultiNUtilityEvents_EventProvider(object pConnectionPointContainer)
        {
            // An argument that does not support IConnectionPointContainer fails this cast with
            // InvalidCastException. Nothing touches the connection point until the first add.
            m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)
                pConnectionPointContainer;
        }

        // Summary:
        //     Does any additional clean up.
        public void Dispose()
        {
            // Invokes Finalize on this instance through reflection. The call after it then
            // suppresses finalization, so the garbage collector does not run it again later.
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }
    }
}
