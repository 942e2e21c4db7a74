/*
 * Adapts COM events from a viewer control into .NET events on the hosting AxMultiNvrCtrl wrapper.
 * The multicaster implements the COM event interface. Each callback packs its arguments into a
 * small holder object, or into a fresh EventArgs when it has none, and passes that to the parent's
 * matching RaiseOn method, with the parent itself as sender. The holder classes are plain field
 * bags filled once in their constructors, and the delegates at the end give one handler signature
 * per holder type. The multicaster keeps no state of its own beyond the parent reference.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Runtime.InteropServices;
namespace AxMultiNViewerLib
{
    /// <summary>
    /// Holds the button code and position of a double click exactly as the COM callback delivered
    /// them; the fields are public and writable, and nothing here validates or range-checks them.
    /// </summary>
    public class _IMultiNViewerEvents_OnMouseKeyDoubleClickEvent
    {
        
        public int nBtn;
        public int nX;
        public int nY;
        
        public _IMultiNViewerEvents_OnMouseKeyDoubleClickEvent(int nBtn, int nX, int nY)
        {
            this.nBtn =  nBtn;
            this.nX =  nX;
            this.nY =  nY;
        }
    }
    
    public class _IMultiNViewerEvents_OnMouseKeyDownEvent
    {
        
        public int nBtn;
        public int nX;
        public int nY;
        
        public _IMultiNViewerEvents_OnMouseKeyDownEvent(int nBtn, int nX, int nY)
        {
            this.nBtn =  nBtn;
            this.nX =  nX;
            this.nY =  nY;
        }
    }
    
    public class _IMultiNViewerEvents_OnMouseKeyUpEvent
    {
        
        public int nBtn;
        public int nX;
        public int nY;
        
        public _IMultiNViewerEvents_OnMouseKeyUpEvent(int nBtn, int nX, int nY)
        {
            this.nBtn =  nBtn;
            this.nX =  nX;
            this.nY =  nY;
        }
    }
    
    /// <summary>
    /// Unlike the button events, move notifications carry only a position, with no button code.
    /// </summary>
    public class _IMultiNViewerEvents_OnMouseMoveNotifyEvent
    {
        
        public int nX;
        public int nY;
        
        public _IMultiNViewerEvents_OnMouseMoveNotifyEvent(int nX, int nY)
        {
            this.nX =  nX;
            this.nY =  nY;
        }
    }
    
    /// <summary>
    /// The only event here whose button and shift values arrive as short rather than int and whose
    /// fields use lowercase names; it is raised through RaiseOnMouseMoveEvent rather than an
    /// OnOn-prefixed method.
    /// </summary>
    public class _IMultiNViewerEvents_MouseMoveEvent
    {

        public short button;
        public short shift;
        public int x;
        public int y;

        public _IMultiNViewerEvents_MouseMoveEvent(short button, short shift, int x, int y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }
    
    public class _IMultiNViewerEvents_OnConnectEvent
    {
        
        /// <summary>
        /// Kept as the raw integer from the COM callback; nothing here converts it to a bool, so
        /// mapping its values to success or failure is left to handlers.
        /// </summary>
        public int connectSuccessful;
        
        public _IMultiNViewerEvents_OnConnectEvent(int connectSuccessful)
        {
            this.connectSuccessful =  connectSuccessful;
        }
    }

    public class _IMultiNViewerEvents_OnConnectionRecoveryEvent
    {
        
        /// <summary>
        /// The string is stored as received, including null if the callback passes null.
        /// </summary>
        public string szMediaSourceName;
        
        public _IMultiNViewerEvents_OnConnectionRecoveryEvent(string szMediaSourceName)
        {
            this.szMediaSourceName =  szMediaSourceName;
        }
    }
    
    public class _IMultiNViewerEvents_OnTimeCodeEvent
    {
        
        /// <summary>
        /// Stored as received with no parsing, so its format is for handlers to interpret.
        /// </summary>
        public string t;
        
        public _IMultiNViewerEvents_OnTimeCodeEvent(string t)
        {
            this.t =  t;
        }
    }
    
    public class _IMultiNViewerEvents_OnUpdateBitrateEvent
    {
        
        /// <summary>
        /// Passed through unchanged from OnUpdateBitrate; no scaling or unit conversion happens
        /// here.
        /// </summary>
        public int k_rate;
        
        public _IMultiNViewerEvents_OnUpdateBitrateEvent(int k_rate)
        {
            this.k_rate =  k_rate;
        }
    }
    
    /// <summary>
    /// ClassInterfaceType.None stops COM interop from generating a class interface, so COM clients
    /// reach this object only through the event interface it implements.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class AxMultiNvrCtrlEventMulticaster : MultiNViewerLib._IMultiNViewerEvents
    {
        
        /// <summary>
        /// Receives every forwarded event and is also the sender passed to handlers; a null parent
        /// makes each callback throw NullReferenceException.
        /// </summary>
        private AxMultiNvrCtrl parent;
        
        /// <summary>
        /// The reference is stored once and never replaced, so one multicaster serves exactly one
        /// wrapper.
        /// </summary>
        public AxMultiNvrCtrlEventMulticaster(AxMultiNvrCtrl parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// Each data-carrying callback builds a new holder per call, so no holder instance is
        /// reused across two events. For example, a double click with button 1 at (40, 25) becomes
        /// one holder with nBtn 1, nX 40 and nY 25, passed to RaiseOnOnMouseKeyDoubleClick.
        /// </summary>
        public virtual void OnMouseKeyDoubleClick(int nBtn, int nX, int nY)
        {
            _IMultiNViewerEvents_OnMouseKeyDoubleClickEvent _OnOnMouseKeyDoubleClickEvent = new _IMultiNViewerEvents_OnMouseKeyDoubleClickEvent(nBtn, nX, nY);
            parent.RaiseOnOnMouseKeyDoubleClick(parent, _OnOnMouseKeyDoubleClickEvent);
        }
        
        public virtual void OnMouseKeyDown(int nBtn, int nX, int nY)
        {
            _IMultiNViewerEvents_OnMouseKeyDownEvent _OnOnMouseKeyDownEvent = new _IMultiNViewerEvents_OnMouseKeyDownEvent(nBtn, nX, nY);
            parent.RaiseOnOnMouseKeyDown(parent, _OnOnMouseKeyDownEvent);
        }
        
        public virtual void OnMouseKeyUp(int nBtn, int nX, int nY)
        {
            _IMultiNViewerEvents_OnMouseKeyUpEvent _OnOnMouseKeyUpEvent = new _IMultiNViewerEvents_OnMouseKeyUpEvent(nBtn, nX, nY);
            parent.RaiseOnOnMouseKeyUp(parent, _OnOnMouseKeyUpEvent);
        }
        
        public virtual void OnMouseMoveNotify(int nX, int nY)
        {
            _IMultiNViewerEvents_OnMouseMoveNotifyEvent _OnOnMouseMoveNotifyEvent = new _IMultiNViewerEvents_OnMouseMoveNotifyEvent(nX, nY);
            parent.RaiseOnOnMouseMoveNotify(parent, _OnOnMouseMoveNotifyEvent);
        }
        
        /// <summary>
        /// Button and shift stay short values; they are copied into the holder without widening.
        /// </summary>
        public virtual void MouseMove(short button, short shift, int x, int y)
        {
            _IMultiNViewerEvents_MouseMoveEvent _MouseMoveEvent = new _IMultiNViewerEvents_MouseMoveEvent(button, shift, x, y);
            parent.RaiseOnMouseMoveEvent(parent, _MouseMoveEvent);
        }
        
        public virtual void OnConnect(int connectSuccessful)
        {
            _IMultiNViewerEvents_OnConnectEvent _OnConnectEvent = new _IMultiNViewerEvents_OnConnectEvent(connectSuccessful);
            parent.RaiseOnOnConnect(parent, _OnConnectEvent);
        }
        
        /// <summary>
        /// Events with no payload allocate a new EventArgs on each call rather than using
        /// EventArgs.Empty, so handlers still receive a non-null argument.
        /// </summary>
        public virtual void OnPlay()
        {
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnOnPlay(parent, e);
        }
        
        public virtual void OnDisconnect()
        {
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnOnDisconnect(parent, e);
        }
        
        public virtual void OnNetworkLoss()
        {
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnOnNetworkLoss(parent, e);
        }
        
        /// <summary>
        /// The media source name goes straight into the holder, so a null or empty name reaches
        /// handlers unchanged.
        /// </summary>
        public virtual void OnConnectionRecovery(string szMediaSourceName)
        {
            _IMultiNViewerEvents_OnConnectionRecoveryEvent _OnConnectionRecoveryEvent = new _IMultiNViewerEvents_OnConnectionRecoveryEvent(szMediaSourceName);
            parent.RaiseOnOnConnectionRecovery(parent, _OnConnectionRecoveryEvent);
        }
        
        public virtual void OnTimeCode(string t)
        {
            _IMultiNViewerEvents_OnTimeCodeEvent _OnTimeCodeEvent = new _IMultiNViewerEvents_OnTimeCodeEvent(t);
            parent.RaiseOnOnTimeCode(parent, _OnTimeCodeEvent);
        }
        
        public virtual void OnCloseFullScreen()
        {
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnOnCloseFullScreen(parent, e);
        }

        /// <summary>
        /// The rate is forwarded as is; for instance, a callback with 512 reaches handlers as
        /// k_rate 512.
        /// </summary>
        public virtual void OnUpdateBitrate(int k_rate)
        {
            _IMultiNViewerEvents_OnUpdateBitrateEvent _OnUpdateBitrateEvent = new _IMultiNViewerEvents_OnUpdateBitrateEvent(k_rate);
            parent.RaiseOnOnUpdateBitrate(parent, _OnUpdateBitrateEvent);
        }
    }

    /// <summary>
    /// One delegate per holder type, each taking the sender and that holder; the four payload-less
    /// events use plain EventArgs and have no custom delegate here.
    /// </summary>
    public delegate void _IMultiNViewerEvents_MouseMoveEventHandler(object sender, _IMultiNViewerEvents_MouseMoveEvent e);
    public delegate void _IMultiNViewerEvents_OnConnectEventHandler(object sender, _IMultiNViewerEvents_OnConnectEvent e);
    public delegate void _IMultiNViewerEvents_OnConnectionRecoveryEventHandler(object sender, _IMultiNViewerEvents_OnConnectionRecoveryEvent e);
    public delegate void _IMultiNViewerEvents_OnMouseKeyDoubleClickEventHandler(object sender, _IMultiNViewerEvents_OnMouseKeyDoubleClickEvent e);
    public delegate void _IMultiNViewerEvents_OnMouseKeyDownEventHandler(object sender, _IMultiNViewerEvents_OnMouseKeyDownEvent e);
    public delegate void _IMultiNViewerEvents_OnMouseKeyUpEventHandler(object sender, _IMultiNViewerEvents_OnMouseKeyUpEvent e);
    public delegate void _IMultiNViewerEvents_OnMouseMoveNotifyEventHandler(object sender, _IMultiNViewerEvents_OnMouseMoveNotifyEvent e);
    public delegate void _IMultiNViewerEvents_OnTimeCodeEventHandler(object sender, _IMultiNViewerEvents_OnTimeCodeEvent e);
    public delegate void _IMultiNViewerEvents_OnUpdateBitrateEventHandler(object sender, _IMultiNViewerEvents_OnUpdateBitrateEvent e);
}
