/*
 * Maps .NET-style event subscription onto COM connection points for the viewer's event interface.
 * Each add_ method wraps one delegate in a new sink helper, registers that helper with the COM
 * object through Advise, and keeps it, along with the returned cookie, in a shared list. Each
 * remove_ method looks for the first helper whose field for that event equals the given delegate,
 * ends its connection with Unadvise and drops it. The connection point is looked up lazily from
 * the container given to the constructor, and released when the last helper goes, so the next
 * subscription looks it up again. Every method locks the instance because all event kinds share
 * one connection point and one list.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Collections;
using System.Diagnostics.CodeAnalysis;

namespace MultiNViewerLib
{
	//	This class implements the Event Provider for interface _IMultiNViewerEvents
	[SuppressMessage("Microsoft.Design", "CA1003:UseGenericEventHandlerInstances", Justification="Generated code")]
	[SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1313:ParameterNamesMustBeginWithLowerCaseLetter", Justification="Generated code")]
	[SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification="Generated code")]
	[SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1309:FieldNamesMustNotBeginWithUnderscore", Justification="Generated code")]
	internal sealed partial class _IMultiNViewerEvents_EventProvider 
	  : _IMultiNViewerEvents_Event, IDisposable
  {
	  
	  //	Local variables for event connection maintenance
	  private IConnectionPointContainer m_ConnectionPointContainer;
	  /// <summary>
	  /// One sink helper per subscription, for every event kind together. It is null before the
	  /// first subscription and again after the last removal, which is how the remove_ methods tell
	  /// there is nothing to undo.
	  /// </summary>
	  private ArrayList m_aEventSinkHelpers;
	  /// <summary>
	  /// The one connection point that every helper is advised on. Null here is the signal that
	  /// Init must run before the next Advise.
	  /// </summary>
	  private IConnectionPoint m_ConnectionPoint;

	  
	  //	Initializes event connection maintenance objects
	  private void Init()
    {
      // Init is only reached from an add_ method, already under the lock and with
      // m_ConnectionPoint null. It relies on the constructor having set the container field.
      IConnectionPoint       pCP = null; 
      // These 16 bytes form the interface identifier the container is asked for. Guid's byte-array
      // constructor accepts exactly 16 bytes.
      Guid tmp_guid = new Guid(new byte[] { 38, 19, 45, 55, 195, 150, 93, 71, 162, 69, 16, 173, 232, 207, 135, 235 });
      // FindConnectionPoint takes the identifier by ref and returns, through the out parameter,
      // the connection point that accepts sinks for that interface.
      m_ConnectionPointContainer.FindConnectionPoint(ref tmp_guid, out pCP);      

      m_ConnectionPoint = (IConnectionPoint) pCP;
      // A fresh list is made on each Init, so re-subscribing after the last removal starts empty
      // rather than from old helpers.
      m_aEventSinkHelpers = new ArrayList();
    }

	  //	OnMouseKeyDoubleClick
	  public void add_OnMouseKeyDoubleClick(_IMultiNViewerEvents_OnMouseKeyDoubleClickEventHandler eventSink)
    {
       // The lock makes adds and removes of every event kind run one at a time, since they all
       // read and replace the same two fields.
       lock (this)
       {
          // True on the very first subscription of any event, and again on the first one after the
          // previous last subscriber was removed.
          if(m_ConnectionPoint == null)
          {
            Init();
          }
	        
          // A new helper is made per call, even for a delegate that is already subscribed. Adding
          // the same handler twice therefore creates two separate connections.
          _IMultiNViewerEvents_SinkHelper sinkHelper = new _IMultiNViewerEvents_SinkHelper();
          int cookie = 0;
          
          // Advise registers the helper with the COM object as a sink and returns a cookie that
          // identifies this one connection.
          m_ConnectionPoint.Advise(sinkHelper, out cookie);
          // The cookie is kept on the helper because Unadvise needs it later to end exactly this
          // connection.
          sinkHelper.m_dwCookie = cookie;
	        
          // Only this event's field is assigned here. The remove_ methods match on that field
          // alone, so a helper made for another event is never taken for this one.
          sinkHelper.m_OnMouseKeyDoubleClickDelegate = eventSink;
          // The helper is listed only after Advise returns. If Advise throws, the list is left
          // unchanged.
          m_aEventSinkHelpers.Add(sinkHelper);
	      }
    }

    /// <summary>
    /// Removing a delegate that was never added, or removing when nothing is subscribed, changes
    /// nothing.
    /// </summary>
    public void remove_OnMouseKeyDoubleClick(_IMultiNViewerEvents_OnMouseKeyDoubleClickEventHandler eventSink)
    {
      lock (this)
      {       
        // A null list means there is no subscription of any kind and no connection point to talk
        // to.
        if(m_aEventSinkHelpers != null)
        {
          // The count is taken before anything is removed. It is used below to tell whether the
          // matched helper is the last one.
          int numSinks = m_aEventSinkHelpers.Count;
          
          for(int pos = 0; pos < numSinks; ++pos)
          {
            _IMultiNViewerEvents_SinkHelper sinkHelper = (_IMultiNViewerEvents_SinkHelper) m_aEventSinkHelpers[pos];
            // The null check skips helpers that were made for other events. Delegate Equals
            // compares target and method, so a new delegate over the same method and object still
            // matches.
            if (sinkHelper.m_OnMouseKeyDoubleClickDelegate != null && sinkHelper.m_OnMouseKeyDoubleClickDelegate.Equals(eventSink) == true)
            {
              // RemoveAt shifts the later entries down. This does no harm because the loop breaks
              // right after.
              m_aEventSinkHelpers.RemoveAt(pos);
              // Only this helper's connection ends. Other subscriptions keep their own cookies and
              // stay advised.
              m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

              // numSinks was counted before the removal. Example: with one subscriber, numSinks is
              // 1, the list is now empty, and the connection point is released.
              if(numSinks <= 1)
              {
                // This drops the runtime wrapper's reference to the connection point. The
                // container reference is kept, so a later add can call Init again.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                m_ConnectionPoint = null;
                // Nulling the list as well makes the remove_ methods return early until a new
                // subscription runs Init again.
                m_aEventSinkHelpers = null;
              }
              
              // Only the first matching helper is removed. A handler added twice needs two remove
              // calls.
              break;
            }
          }
        }
	      	      
      }
    }
	  //	OnMouseKeyDown
	  public void add_OnMouseKeyDown(_IMultiNViewerEvents_OnMouseKeyDownEventHandler eventSink)
    {
       // Same locking as the other add_ methods, because Init and the list are shared with every
       // event kind.
       lock (this)
       {
          if(m_ConnectionPoint == null)
          {
            Init();
          }
	        
          // The sink helper is the object the COM side holds a reference to. The delegate below is
          // attached to it after it is advised.
          _IMultiNViewerEvents_SinkHelper sinkHelper = new _IMultiNViewerEvents_SinkHelper();
          int cookie = 0;
          
          // If the connection point refuses the sink, the exception leaves the method before
          // anything is recorded.
          m_ConnectionPoint.Advise(sinkHelper, out cookie);
          sinkHelper.m_dwCookie = cookie;
	        
          // The key-down handler goes into its own field. Later removals of key-down handlers
          // match on that field alone.
          sinkHelper.m_OnMouseKeyDownDelegate = eventSink;
          m_aEventSinkHelpers.Add(sinkHelper);
	      }
    }

    public void remove_OnMouseKeyDown(_IMultiNViewerEvents_OnMouseKeyDownEventHandler eventSink)
    {
      lock (this)
      {       
        // Calling this after every handler of every kind was removed finds a null list and
        // returns.
        if(m_aEventSinkHelpers != null)
        {
          int numSinks = m_aEventSinkHelpers.Count;
          
          for(int pos = 0; pos < numSinks; ++pos)
          {
            _IMultiNViewerEvents_SinkHelper sinkHelper = (_IMultiNViewerEvents_SinkHelper) m_aEventSinkHelpers[pos];
            // Helpers for double-click, move or any other event have a null key-down field and are
            // passed over.
            if (sinkHelper.m_OnMouseKeyDownDelegate != null && sinkHelper.m_OnMouseKeyDownDelegate.Equals(eventSink) == true)
            {
              m_aEventSinkHelpers.RemoveAt(pos);
              m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

              // Subscriptions of other kinds count toward numSinks too. Example: with one key-down
              // and one key-up subscriber, numSinks is 2, so removing the key-down one keeps the
              // connection point alive.
              if(numSinks <= 1)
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
	  //	OnMouseKeyUp
	  public void add_OnMouseKeyUp(_IMultiNViewerEvents_OnMouseKeyUpEventHandler eventSink)
    {
       lock (this)
       {
          // The first subscriber of this event may also be the first subscriber overall. In that
          // case this call opens the connection point.
          if(m_ConnectionPoint == null)
          {
            Init();
          }
	        
          _IMultiNViewerEvents_SinkHelper sinkHelper = new _IMultiNViewerEvents_SinkHelper();
          int cookie = 0;
          
          // Each advised helper receives events for the whole interface. Which delegate it
          // forwards to depends on the field set below.
          m_ConnectionPoint.Advise(sinkHelper, out cookie);
          sinkHelper.m_dwCookie = cookie;
	        
          sinkHelper.m_OnMouseKeyUpDelegate = eventSink;
          m_aEventSinkHelpers.Add(sinkHelper);
	      }
    }

    public void remove_OnMouseKeyUp(_IMultiNViewerEvents_OnMouseKeyUpEventHandler eventSink)
    {
      lock (this)
      {       
        if(m_aEventSinkHelpers != null)
        {
          // The loop runs over helpers of every kind in insertion order. The earliest matching
          // key-up helper is the one removed.
          int numSinks = m_aEventSinkHelpers.Count;
          
          for(int pos = 0; pos < numSinks; ++pos)
          {
            _IMultiNViewerEvents_SinkHelper sinkHelper = (_IMultiNViewerEvents_SinkHelper) m_aEventSinkHelpers[pos];
            if (sinkHelper.m_OnMouseKeyUpDelegate != null && sinkHelper.m_OnMouseKeyUpDelegate.Equals(eventSink) == true)
            {
              m_aEventSinkHelpers.RemoveAt(pos);
              // The cookie identifies the connection to end, so the helper must already hold the
              // value Advise returned.
              m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

              // numSinks is at least 1 once a match is found, so this branch is taken exactly when
              // the removed helper was the only one.
              if(numSinks <= 1)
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
	  //	OnMouseMoveNotify
	  public void add_OnMouseMoveNotify(_IMultiNViewerEvents_OnMouseMoveNotifyEventHandler eventSink)
    {
       lock (this)
       {
          if(m_ConnectionPoint == null)
          {
            Init();
          }
	        
          _IMultiNViewerEvents_SinkHelper sinkHelper = new _IMultiNViewerEvents_SinkHelper();
          int cookie = 0;
          
          // As with the other events, one Advise is made per handler, not one per event kind.
          m_ConnectionPoint.Advise(sinkHelper, out cookie);
          sinkHelper.m_dwCookie = cookie;
	        
          // Only the move-notify field is set, so this helper is found only by
          // remove_OnMouseMoveNotify.
          sinkHelper.m_OnMouseMoveNotifyDelegate = eventSink;
          m_aEventSinkHelpers.Add(sinkHelper);
	      }
    }

    public void remove_OnMouseMoveNotify(_IMultiNViewerEvents_OnMouseMoveNotifyEventHandler eventSink)
    {
      lock (this)
      {       
        // Unsubscribing this handler does nothing once the list was cleared by an earlier final
        // removal.
        if(m_aEventSinkHelpers != null)
        {
          int numSinks = m_aEventSinkHelpers.Count;
          
          for(int pos = 0; pos < numSinks; ++pos)
          {
            _IMultiNViewerEvents_SinkHelper sinkHelper = (_IMultiNViewerEvents_SinkHelper) m_aEventSinkHelpers[pos];
            if (sinkHelper.m_OnMouseMoveNotifyDelegate != null && sinkHelper.m_OnMouseMoveNotifyDelegate.Equals(eventSink) == true)
            {
              m_aEventSinkHelpers.RemoveAt(pos);
              m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

              if(numSinks <= 1)
              {
                // Releasing here means the next add_ call of any kind must look the connection
                // point up again through Init.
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
	  //	MouseMove
	  public void add_MouseMove(_IMultiNViewerEvents_MouseMoveEventHandler eventSink)
    {
       lock (this)
       {
          if(m_ConnectionPoint == null)
          {
            Init();
          }
	        
          _IMultiNViewerEvents_SinkHelper sinkHelper = new _IMultiNViewerEvents_SinkHelper();
          int cookie = 0;
          
          // Separate from OnMouseMoveNotify: each has its own handler type and its own delegate
          // field on the helper.
          m_ConnectionPoint.Advise(sinkHelper, out cookie);
          sinkHelper.m_dwCookie = cookie;
	        
          sinkHelper.m_MouseMoveDelegate = eventSink;
          m_aEventSinkHelpers.Add(sinkHelper);
	      }
    }

    public void remove_MouseMove(_IMultiNViewerEvents_MouseMoveEventHandler eventSink)
    {
      lock (this)
      {       
        if(m_aEventSinkHelpers != null)
        {
          int numSinks = m_aEventSinkHelpers.Count;
          
          for(int pos = 0; pos < numSinks; ++pos)
          {
            _IMultiNViewerEvents_SinkHelper sinkHelper = (_IMultiNViewerEvents_SinkHelper) m_aEventSinkHelpers[pos];
            // Matching is by delegate equality. A lambda written again at the removal site is a
            // new delegate and may not compare equal.
            if (sinkHelper.m_MouseMoveDelegate != null && sinkHelper.m_MouseMoveDelegate.Equals(eventSink) == true)
            {
              m_aEventSinkHelpers.RemoveAt(pos);
              m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

              if(numSinks <= 1)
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
	  //	OnConnect
	  public void add_OnConnect(_IMultiNViewerEvents_OnConnectEventHandler eventSink)
    {
       lock (this)
       {
          if(m_ConnectionPoint == null)
          {
            Init();
          }
	        
          _IMultiNViewerEvents_SinkHelper sinkHelper = new _IMultiNViewerEvents_SinkHelper();
          int cookie = 0;
          
          // Connection events use the same connection point as the mouse events, because they come
          // from the same outgoing interface.
          m_ConnectionPoint.Advise(sinkHelper, out cookie);
          sinkHelper.m_dwCookie = cookie;
	        
          sinkHelper.m_OnConnectDelegate = eventSink;
          m_aEventSinkHelpers.Add(sinkHelper);
	      }
    }

    public void remove_OnConnect(_IMultiNViewerEvents_OnConnectEventHandler eventSink)
    {
      lock (this)
      {       
        if(m_aEventSinkHelpers != null)
        {
          int numSinks = m_aEventSinkHelpers.Count;
          
          for(int pos = 0; pos < numSinks; ++pos)
          {
            _IMultiNViewerEvents_SinkHelper sinkHelper = (_IMultiNViewerEvents_SinkHelper) m_aEventSinkHelpers[pos];
            if (sinkHelper.m_OnConnectDelegate != null && sinkHelper.m_OnConnectDelegate.Equals(eventSink) == true)
            {
              m_aEventSinkHelpers.RemoveAt(pos);
              // Unadvise runs after the helper has left the list. If it throws, the helper is
              // already gone from the list.
              m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

              if(numSinks <= 1)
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
	  //	OnPlay
	  public void add_OnPlay(_IMultiNViewerEvents_OnPlayEventHandler eventSink)
    {
       lock (this)
       {
          if(m_ConnectionPoint == null)
          {
            Init();
          }
	        
          _IMultiNViewerEvents_SinkHelper sinkHelper = new _IMultiNViewerEvents_SinkHelper();
          int cookie = 0;
          
          // Each playback subscriber adds another connection on the shared connection point.
          m_ConnectionPoint.Advise(sinkHelper, out cookie);
          sinkHelper.m_dwCookie = cookie;
	        
          sinkHelper.m_OnPlayDelegate = eventSink;
          m_aEventSinkHelpers.Add(sinkHelper);
	      }
    }

    public void remove_OnPlay(_IMultiNViewerEvents_OnPlayEventHandler eventSink)
    {
      lock (this)
      {       
        if(m_aEventSinkHelpers != null)
        {
          int numSinks = m_aEventSinkHelpers.Count;
          
          for(int pos = 0; pos < numSinks; ++pos)
          {
            _IMultiNViewerEvents_SinkHelper sinkHelper = (_IMultiNViewerEvents_SinkHelper) m_aEventSinkHelpers[pos];
            if (sinkHelper.m_OnPlayDelegate != null && sinkHelper.m_OnPlayDelegate.Equals(eventSink) == true)
            {
              m_aEventSinkHelpers.RemoveAt(pos);
              m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

              // Example: with three subscribers, numSinks is 3, so removing one leaves two and the
              // connection point stays open.
              if(numSinks <= 1)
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
	  //	OnDisconnect
	  public void add_OnDisconnect(_IMultiNViewerEvents_OnDisconnectEventHandler eventSink)
    {
       lock (this)
       {
          if(m_ConnectionPoint == null)
          {
            Init();
          }
	        
          _IMultiNViewerEvents_SinkHelper sinkHelper = new _IMultiNViewerEvents_SinkHelper();
          int cookie = 0;
          
          m_ConnectionPoint.Advise(sinkHelper, out cookie);
          sinkHelper.m_dwCookie = cookie;
	        
          // Stored in the disconnect field, which remove_OnDisconnect alone inspects.
          sinkHelper.m_OnDisconnectDelegate = eventSink;
          m_aEventSinkHelpers.Add(sinkHelper);
	      }
    }

    public void remove_OnDisconnect(_IMultiNViewerEvents_OnDisconnectEventHandler eventSink)
    {
      lock (this)
      {       
        if(m_aEventSinkHelpers != null)
        {
          int numSinks = m_aEventSinkHelpers.Count;
          
          for(int pos = 0; pos < numSinks; ++pos)
          {
            _IMultiNViewerEvents_SinkHelper sinkHelper = (_IMultiNViewerEvents_SinkHelper) m_aEventSinkHelpers[pos];
            if (sinkHelper.m_OnDisconnectDelegate != null && sinkHelper.m_OnDisconnectDelegate.Equals(eventSink) == true)
            {
              m_aEventSinkHelpers.RemoveAt(pos);
              m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

              // After this final removal both fields are null, which is the same state as right
              // after construction.
              if(numSinks <= 1)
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
	  //	OnNetworkLoss
	  public void add_OnNetworkLoss(_IMultiNViewerEvents_OnNetworkLossEventHandler eventSink)
    {
       lock (this)
       {
          if(m_ConnectionPoint == null)
          {
            Init();
          }
	        
          _IMultiNViewerEvents_SinkHelper sinkHelper = new _IMultiNViewerEvents_SinkHelper();
          int cookie = 0;
          
          m_ConnectionPoint.Advise(sinkHelper, out cookie);
          sinkHelper.m_dwCookie = cookie;
	        
          // Only the network-loss field is assigned here, as each add_ method sets only its own
          // event's field.
          sinkHelper.m_OnNetworkLossDelegate = eventSink;
          m_aEventSinkHelpers.Add(sinkHelper);
	      }
    }

    public void remove_OnNetworkLoss(_IMultiNViewerEvents_OnNetworkLossEventHandler eventSink)
    {
      lock (this)
      {       
        if(m_aEventSinkHelpers != null)
        {
          int numSinks = m_aEventSinkHelpers.Count;
          
          for(int pos = 0; pos < numSinks; ++pos)
          {
            _IMultiNViewerEvents_SinkHelper sinkHelper = (_IMultiNViewerEvents_SinkHelper) m_aEventSinkHelpers[pos];
            // A null eventSink never matches, since the check needs a non-null stored field and
            // Equals with null returns false.
            if (sinkHelper.m_OnNetworkLossDelegate != null && sinkHelper.m_OnNetworkLossDelegate.Equals(eventSink) == true)
            {
              m_aEventSinkHelpers.RemoveAt(pos);
              m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

              if(numSinks <= 1)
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
	  //	OnConnectionRecovery
	  public void add_OnConnectionRecovery(_IMultiNViewerEvents_OnConnectionRecoveryEventHandler eventSink)
    {
       lock (this)
       {
          if(m_ConnectionPoint == null)
          {
            Init();
          }
	        
          _IMultiNViewerEvents_SinkHelper sinkHelper = new _IMultiNViewerEvents_SinkHelper();
          int cookie = 0;
          
          m_ConnectionPoint.Advise(sinkHelper, out cookie);
          sinkHelper.m_dwCookie = cookie;
	        
          // Subscribing after the connection point was released runs Init again and creates a new
          // list before this Add.
          sinkHelper.m_OnConnectionRecoveryDelegate = eventSink;
          m_aEventSinkHelpers.Add(sinkHelper);
	      }
    }

    public void remove_OnConnectionRecovery(_IMultiNViewerEvents_OnConnectionRecoveryEventHandler eventSink)
    {
      lock (this)
      {       
        if(m_aEventSinkHelpers != null)
        {
          int numSinks = m_aEventSinkHelpers.Count;
          
          for(int pos = 0; pos < numSinks; ++pos)
          {
            _IMultiNViewerEvents_SinkHelper sinkHelper = (_IMultiNViewerEvents_SinkHelper) m_aEventSinkHelpers[pos];
            if (sinkHelper.m_OnConnectionRecoveryDelegate != null && sinkHelper.m_OnConnectionRecoveryDelegate.Equals(eventSink) == true)
            {
              m_aEventSinkHelpers.RemoveAt(pos);
              // The cookie kept on the helper ties this Unadvise to the Advise done in
              // add_OnConnectionRecovery.
              m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

              if(numSinks <= 1)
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
	  //	OnTimeCode
	  public void add_OnTimeCode(_IMultiNViewerEvents_OnTimeCodeEventHandler eventSink)
    {
       lock (this)
       {
          if(m_ConnectionPoint == null)
          {
            Init();
          }
	        
          _IMultiNViewerEvents_SinkHelper sinkHelper = new _IMultiNViewerEvents_SinkHelper();
          int cookie = 0;
          
          // Time-code handlers each get their own connection, so a handler added twice is called
          // once per connection.
          m_ConnectionPoint.Advise(sinkHelper, out cookie);
          sinkHelper.m_dwCookie = cookie;
	        
          sinkHelper.m_OnTimeCodeDelegate = eventSink;
          m_aEventSinkHelpers.Add(sinkHelper);
	      }
    }

    public void remove_OnTimeCode(_IMultiNViewerEvents_OnTimeCodeEventHandler eventSink)
    {
      lock (this)
      {       
        if(m_aEventSinkHelpers != null)
        {
          int numSinks = m_aEventSinkHelpers.Count;
          
          for(int pos = 0; pos < numSinks; ++pos)
          {
            _IMultiNViewerEvents_SinkHelper sinkHelper = (_IMultiNViewerEvents_SinkHelper) m_aEventSinkHelpers[pos];
            if (sinkHelper.m_OnTimeCodeDelegate != null && sinkHelper.m_OnTimeCodeDelegate.Equals(eventSink) == true)
            {
              // Removing shifts later entries down, but the loop stops here, so no index is
              // skipped or read past the end.
              m_aEventSinkHelpers.RemoveAt(pos);
              m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

              if(numSinks <= 1)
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
	  //	OnCloseFullScreen
	  public void add_OnCloseFullScreen(_IMultiNViewerEvents_OnCloseFullScreenEventHandler eventSink)
    {
       lock (this)
       {
          if(m_ConnectionPoint == null)
          {
            Init();
          }
	        
          _IMultiNViewerEvents_SinkHelper sinkHelper = new _IMultiNViewerEvents_SinkHelper();
          int cookie = 0;
          
          // Any exception from Advise reaches the caller, and the lock is released on the way out.
          m_ConnectionPoint.Advise(sinkHelper, out cookie);
          sinkHelper.m_dwCookie = cookie;
	        
          sinkHelper.m_OnCloseFullScreenDelegate = eventSink;
          m_aEventSinkHelpers.Add(sinkHelper);
	      }
    }

    public void remove_OnCloseFullScreen(_IMultiNViewerEvents_OnCloseFullScreenEventHandler eventSink)
    {
      lock (this)
      {       
        if(m_aEventSinkHelpers != null)
        {
          int numSinks = m_aEventSinkHelpers.Count;
          
          for(int pos = 0; pos < numSinks; ++pos)
          {
            _IMultiNViewerEvents_SinkHelper sinkHelper = (_IMultiNViewerEvents_SinkHelper) m_aEventSinkHelpers[pos];
            if (sinkHelper.m_OnCloseFullScreenDelegate != null && sinkHelper.m_OnCloseFullScreenDelegate.Equals(eventSink) == true)
            {
              m_aEventSinkHelpers.RemoveAt(pos);
              m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

              // The count includes helpers for every event kind, so this clears state only when
              // the whole list becomes empty.
              if(numSinks <= 1)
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
	  //	OnUpdateBitrate
	  public void add_OnUpdateBitrate(_IMultiNViewerEvents_OnUpdateBitrateEventHandler eventSink)
    {
       lock (this)
       {
          if(m_ConnectionPoint == null)
          {
            Init();
          }
	        
          _IMultiNViewerEvents_SinkHelper sinkHelper = new _IMultiNViewerEvents_SinkHelper();
          int cookie = 0;
          
          m_ConnectionPoint.Advise(sinkHelper, out cookie);
          sinkHelper.m_dwCookie = cookie;
	        
          // Stored in the bitrate field, which remove_OnUpdateBitrate checks.
          sinkHelper.m_OnUpdateBitrateDelegate = eventSink;
          m_aEventSinkHelpers.Add(sinkHelper);
	      }
    }

    public void remove_OnUpdateBitrate(_IMultiNViewerEvents_OnUpdateBitrateEventHandler eventSink)
    {
      lock (this)
      {       
        if(m_aEventSinkHelpers != null)
        {
          int numSinks = m_aEventSinkHelpers.Count;
          
          for(int pos = 0; pos < numSinks; ++pos)
          {
            _IMultiNViewerEvents_SinkHelper sinkHelper = (_IMultiNViewerEvents_SinkHelper) m_aEventSinkHelpers[pos];
            if (sinkHelper.m_OnUpdateBitrateDelegate != null && sinkHelper.m_OnUpdateBitrateDelegate.Equals(eventSink) == true)
            {
              m_aEventSinkHelpers.RemoveAt(pos);
              m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);

              if(numSinks <= 1)
              {
                // This is the last point where the connection point is used. After it is nulled,
                // only a new add_ call can restore it.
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

	  //	Constructor
    public _IMultiNViewerEvents_EventProvider(Object instance)
    {
      // The cast throws InvalidCastException if the object is not a connection point container. No
      // connection is made until the first add_ call.
      m_ConnectionPointContainer = (IConnectionPointContainer) instance;
    }


    public void Dispose()
    {
        // C# code cannot call Finalize directly, so it is reached through reflection. The lookup
        // asks for a non-public instance method because Object.Finalize is protected.
        typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(this, null);
        // Tells the garbage collector not to run the finalizer again later, since it has already
        // been run above.
        GC.SuppressFinalize(this);
    }

  }

}
