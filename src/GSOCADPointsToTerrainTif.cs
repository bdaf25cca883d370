/*
 * Keeps the settings for turning CAD points into a terrain TIF: the input and output paths, the
 * grid size, and whether elevation points and contour lines are used. Each setting is a plain
 * property over a private field, with no validation. Disposal destroys and frees the native
 * converter through Destroy when the pointer is set, then nulls it. Progress handlers sit in a
 * static delegate that every instance shares.
 */
using TORVORIO;
using System;
using System.Collections.Generic;
using System.Security;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;

namespace ZalveTia.Builder
{
    public partial class GSOCADPointsToTerrainTif : IDisposable
    {
        /// <summary>
        /// Native converter; the settings below stay in managed fields and are not forwarded to it.
        /// </summary>
        unsafe TORVORIO.GSCADPointsToTerrainTif* m_CadToTifConvertor;

        /// <summary>
        /// Paths are stored as given; null or empty strings are accepted.
        /// </summary>
        string m_inputCADFile;
        string m_outputTifFile;
        /// <summary>
        /// Stored without range checks, so zero or negative values are kept as set.
        /// </summary>
        double m_terrainGridSize;
        bool m_useElevatePoint;
        bool m_useContourLine;

        /// <summary>
        /// Returned by Escape without any native call.
        /// </summary>
        bool m_bEscape;

        private void Cleanup()
        {
            Destroy();
        }

        /// <summary>
        /// Destroy is idempotent: the pointer is nulled after freeing, so a later call skips the
        /// native destructor.
        /// </summary>
        private unsafe void Destroy()
        {
            if (m_CadToTifConvertor != null)
            {
                var pHandle = m_CadToTifConvertor;
                Module1.GSCADPointsToTerrainTif_dtor(pHandle);
                // Freed using sizeof the native type, which must match the size used when the
                // block was allocated.
                Module1.@delete(pHandle, (ulong)sizeof(TORVORIO.GSCADPointsToTerrainTif));
            }
            m_CadToTifConvertor = null;
        }

        /// <summary>输入CAD文件路径
        ///
        /// </summary>
        public string inputCADFile { set { m_inputCADFile = value; } get { return m_inputCADFile; } }

        /// <summary>输出Tif文件路径
        ///
        /// </summary>
        public string outputTifFile { set { m_outputTifFile = value; } get { return m_outputTifFile; } }

        /// <summary>输出地形网格大小
        ///
        /// </summary>
        public double terrainGridSize { set { m_terrainGridSize = value; } get { return m_terrainGridSize; } }

        /// <summary>是否使用高程点
        ///
        /// </summary>
        public bool useElevatePoint { [param: MarshalAs(UnmanagedType.U1)] set { m_useElevatePoint = value; } [return: MarshalAs(UnmanagedType.U1)] get { return m_useElevatePoint; } }

        /// <summary>是否使用等高线
        ///
        /// </summary>
        public bool useContourLine { [param: MarshalAs(UnmanagedType.U1)] set { m_useContourLine= value; } [return: MarshalAs(UnmanagedType.U1)] get { return m_useContourLine; } }

        /// <summary>检测中止状态
        ///
        /// </summary>
        public bool Escape
        {
          [return:MarshalAs(UnmanagedType.U1)] get
            {
                return m_bEscape;
            }
        }

        /// <summary>
        /// Exposed read-only through EventID.
        /// </summary>
        ulong m_eventID;
        /// <summary>获取事件ID
        ///
        /// </summary>
        public ulong EventID
        {
            get
            {
                return m_eventID;
            }
        }

        /// <summary>
        /// Static, so all instances share one handler list.
        /// </summary>
        protected static BIDGetProgressInfoEventHandler m_BIDGetProgressInfoEvent;
        public event BIDGetProgressInfoEventHandler BIDGetProgressInfoEvent { add { m_BIDGetProgressInfoEvent = (BIDGetProgressInfoEventHandler)Delegate.Combine(m_BIDGetProgressInfoEvent, value); GC.KeepAlive(this); } remove { m_BIDGetProgressInfoEvent = (BIDGetProgressInfoEventHandler)Delegate.Remove(m_BIDGetProgressInfoEvent, value); GC.KeepAlive(this); } }
        internal static void OnBIDGetProgressInfo(BIDGetProgressInfoEventArgs args)
        {
            // Handlers receive null as the sender.
            if (m_BIDGetProgressInfoEvent != null) m_BIDGetProgressInfoEvent(null, args);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            // Both branches call Destroy, so native cleanup runs whether or not disposal is
            // explicit.
            if (bDisposing) this.Destroy();
            else
            {
                this.Destroy();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Tells the runtime not to finalize this instance after disposal.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

    }
}
