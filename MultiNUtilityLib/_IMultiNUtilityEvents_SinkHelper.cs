/*
 * Implements the native object's outgoing events interface as a COM sink: each callback forwards
 * its arguments to the delegate field for that event and does nothing when that field is null.
 * m_dwCookie holds the value by which the event provider's finalizer unadvises the sink from the
 * connection point. ClassInterfaceType.None keeps any class interface from being generated, so COM
 * sees the sink only through the events interface.
 */
namespace MultiNUtilityLib
{
    // Summary:
    //     Defines a sink (implementation of an event interface) for handling callbacks
    //     from a connectable object.
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class _IMultiNUtilityEvents_SinkHelper : MultiNUtilityLib._IMultiNUtilityEvents
    {
        /// <summary>
        /// One delegate field per event; a null field means no handler, and the matching callback
        /// then returns without effect.
        /// </summary>
        public MultiNUtilityLib._IMultiNUtilityEvents_OnPTZChangedEventHandler m_OnPTZChangedDelegate;
        public MultiNUtilityLib._IMultiNUtilityEvents_OnJoystickReadyEventHandler m_OnJoystickReadyDelegate;
        public MultiNUtilityLib._IMultiNUtilityEvents_OnJoystickButtonClickedEventHandler m_OnJoystickButtonClickedDelegate;
        public MultiNUtilityLib._IMultiNUtilityEvents_OnServerEventReceiveEventHandler m_OnServerEventReceiveDelegate;
        public MultiNUtilityLib._IMultiNUtilityEvents_OnAudioOutStatusEventHandler m_OnAudioOutStatusDelegate;
        public MultiNUtilityLib._IMultiNUtilityEvents_OnExportStatusEventHandler m_OnExportStatusDelegate;
        public MultiNUtilityLib._IMultiNUtilityEvents_OnUploadProgressEventHandler m_OnUploadProgressDelegate;
        /// <summary>
        /// Identifies this sink's connection on the connection point; the event provider passes it
        /// to Unadvise, so it has to keep the value the sink was advised with.
        /// </summary>
        public int m_dwCookie;

        public void OnPTZChanged(string command, int speed, int value)
        {
            MultiNUtilityLib._IMultiNUtilityEvents_OnPTZChangedEventHandler handler;
            // Reading the field once into a local means that a handler removed on another thread
            // between the check and the call cannot lead to a null invocation.
            handler = m_OnPTZChangedDelegate;
            if (handler != null)
            {
                handler(command, speed, value);
            }
        }

        public void OnJoystickReady(int buttons)
        {
            MultiNUtilityLib._IMultiNUtilityEvents_OnJoystickReadyEventHandler handler;
            handler = m_OnJoystickReadyDelegate;
            if (handler != null)
            {
                handler(buttons);
            }
        }

        public void OnJoystickButtonClicked(int buttonId)
        {
            MultiNUtilityLib._IMultiNUtilityEvents_OnJoystickButtonClickedEventHandler handler;
            handler = m_OnJoystickButtonClickedDelegate;
            if (handler != null)
            {
                handler(buttonId);
            }
        }

        public void OnServerEventReceive(string nvrID, string cameraID, string dateTime, string eventType, string msg)
        {
            MultiNUtilityLib._IMultiNUtilityEvents_OnServerEventReceiveEventHandler handler;
            handler = m_OnServerEventReceiveDelegate;
            if (handler != null)
            {
                // All five values arrive as strings, the ids and date included; any parsing is the
                // handler's job.
                handler(nvrID, cameraID, dateTime, eventType, msg);
            }
        }

        /// <summary>
        /// The status arrives as text; any parsing is left to the handler.
        /// </summary>
        public void OnAudioOutStatus(string status)
        {
            MultiNUtilityLib._IMultiNUtilityEvents_OnAudioOutStatusEventHandler handler;
            handler = m_OnAudioOutStatusDelegate;
            if (handler != null)
            {
                handler(status);
            }
        }

        public void OnExportStatus(int progress, int status)
        {
            MultiNUtilityLib._IMultiNUtilityEvents_OnExportStatusEventHandler handler;
            handler = m_OnExportStatusDelegate;
            if (handler != null)
            {
                // progress and status are passed on as raw ints, uninterpreted here.
                handler(progress, status);
            }
        }

        public void OnUploadProgress(int progress)
        {
            MultiNUtilityLib._IMultiNUtilityEvents_OnUploadProgressEventHandler handler;
            handler = m_OnUploadProgressDelegate;
            if (handler != null)
            {
                handler(progress);
            }
        }

        /// <summary>
        /// Internal, so only this assembly creates sinks; clearing every field repeats what the
        /// runtime's default initialisation already does.
        /// </summary>
        internal _IMultiNUtilityEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnPTZChangedDelegate = null;
            m_OnJoystickReadyDelegate = null;
            m_OnJoystickButtonClickedDelegate = null;
            m_OnServerEventReceiveDelegate = null;
            m_OnAudioOutStatusDelegate = null;
            m_OnExportStatusDelegate = null;
            m_OnUploadProgressDelegate = null;
        }
    }
}
