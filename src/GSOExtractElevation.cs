/*
 * Wraps a native extract-elevation object behind a managed pointer and relays progress reports to
 * subscribers. Handlers added through the public event are stored in a static delegate, so every
 * instance shares one subscriber list. The internal static raiser invokes that list with a null
 * sender. Disposal goes through the virtual Dispose(bool) pattern, which performs no cleanup here.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZalveTia.Builder
{
    /// <summary>
    /// ExtractElevation class.
    /// </summary>
    public class GSOExtractElevation : IDisposable
    {
        unsafe private GSC.GSExtractElevation* m_pExtractElevation;

        /// <summary>
        /// Returns the stored native pointer as is, with no null check, to code in the same
        /// assembly.
        /// </summary>
        internal unsafe GSC.GSExtractElevation* gscHandle { 
            get{
                return m_pExtractElevation;
            }
        }/*gscHandle*/

        private void ReservedMethod(){}
        static protected BIDGetProgressInfoEventHandler m_BIDGetProgressInfoEvent = null;
        public event BIDGetProgressInfoEventHandler BIDGetProgressInfoEvent
        {
            add
            {
                m_BIDGetProgressInfoEvent = (BIDGetProgressInfoEventHandler)Delegate.Combine(m_BIDGetProgressInfoEvent, value);
                // Keeps this instance reachable until the subscription has been recorded.
                GC.KeepAlive(this);
            }
            remove
            {
                m_BIDGetProgressInfoEvent = (BIDGetProgressInfoEventHandler)Delegate.Remove(m_BIDGetProgressInfoEvent, value);
                GC.KeepAlive(this);
            }
        }/*BIDGetProgressInfoEvent*/

        /*<internal>*/
        internal static void OnBIDGetProgressInfo(BIDGetProgressInfoEventArgs args)
        {
            // The delegate is null when nobody is subscribed, so invoking it without this check
            // would throw.
            if (m_BIDGetProgressInfoEvent != null)
                m_BIDGetProgressInfoEvent(null, args);
        }
        /*</internal>*/

        protected virtual void Dispose([MarshalAsAttribute(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    } /*GSOExtractElevation*/
} /*ZalveTia.Builder*/
