/*
 * Provides a managed object with a progress event, and runs a license check when one is created.
 * Subscriptions to the progress event go into a static delegate shared by all instances. The
 * internal static raiser forwards its arguments to that delegate with a null sender. Dispose
 * follows the standard pattern and leaves an empty virtual override point.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace ZalveTia.Builder
{
    /// <summary>
    /// GDALWrap class.
    /// </summary>
    public class GSOGDALWrap : IDisposable
    {

        public GSOGDALWrap()
        {
            // The license check runs on every construction, before the new object can be used.
            GSOLicenseManager.CheckLicense();
        }


        private void ReservedMethodA(){}
        private void ReservedMethodB(){}
        static protected GetGDALProgressEventHandler m_GetGDALProgressEvent = null;
        public event GetGDALProgressEventHandler GetGDALProgressEvent
        {
            add
            {
                m_GetGDALProgressEvent = (GetGDALProgressEventHandler)Delegate.Combine(m_GetGDALProgressEvent, value);
            }
            remove
            {
                m_GetGDALProgressEvent = (GetGDALProgressEventHandler)Delegate.Remove(m_GetGDALProgressEvent, value);
            }
        }/*GetGDALProgressEvent*/

        /*<internal>*/
        internal static void OnGetGDALProgress(GetGDALProgressEventArgs args)
        {
            // The delegate is null when no handler is subscribed, so this check prevents a
            // NullReferenceException.
            if (m_GetGDALProgressEvent != null)
                m_GetGDALProgressEvent(null, args);
        }
        /*</internal>*/

        [HandleProcessCorruptedStateExceptions] 
        protected virtual void Dispose([MarshalAsAttribute(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Finalization is suppressed because Dispose(true) has already run.
            GC.SuppressFinalize(this);
        }
    } /*GSOGDALWrap*/
} /*ZalveTia.Builder*/
