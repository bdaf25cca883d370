/*
 * Drives a native converter created from an SKP file path and a GCM file path. SetUnitType maps
 * the public unit enum onto the native one before passing it on, and Build calls Module1.bcs
 * without returning a result. Escape is read from the native object rather than from a managed
 * field. Progress handlers sit in a static delegate that all instances share, and Dispose destroys
 * and frees the native object once.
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
    public partial class GSOSkpToGcm : IDisposable
    {
        unsafe TORVORIO.GSSkpToGcm* _skpToGcm;

        /// <summary>由SKP文件和GCM文件创建转换器
        ///
        /// </summary>
        public unsafe GSOSkpToGcm(string skpFile, string gcmFile)
        {
            // The same sizeof is used when Destroy frees the block.
            var pHandle = (GSSkpToGcm*)Module1.@new((ulong)sizeof(GSSkpToGcm));
            _skpToGcm = Module1.GSSkpToGcm_ctor(pHandle, skpFile, gcmFile);
        }

        private void Cleanup()
        {
            Destroy();
        }

        private unsafe void Destroy()
        {
            // The null check makes repeated Destroy calls no-ops.
            if (_skpToGcm != null)
            {
                var pHandle = _skpToGcm;
                Module1.GSSkpToGcm_dtor(pHandle);
                Module1.@delete(pHandle, (ulong)sizeof(GSSkpToGcm));
            }
            _skpToGcm = null;
        }

        /// <summary>检测中止状态
        ///
        /// </summary>
        public unsafe bool Escape
        {
          [return:MarshalAs(UnmanagedType.U1)] get
            {
                // The pointer is retyped as GSBuilderDataProcessor* with no address adjustment,
                // and a nonzero result means true.
                var result = Module1.arg((TORVORIO.GSBuilderDataProcessor*)_skpToGcm) != 0;
                GC.KeepAlive(this);
                return result;
            }
        }

        /// <summary>设置单位类型
        ///
        /// </summary>

        public unsafe void SetUnitType(Enum_UnitType unitType)
        {

            // Starts at Unit_Inch, so any value without a case below is sent as inches.
            // GSO3DTilesBuilder falls back to meters instead.
            enumUnit sUnitType  = enumUnit.Unit_Inch;
            switch (unitType)
            {
                case Enum_UnitType.Units_Inches:
                    sUnitType = enumUnit.Unit_Inch;
                    break;
                case Enum_UnitType.Units_Meters:
                    sUnitType = enumUnit.Unit_Meter;
                    break;
                case Enum_UnitType.Units_Centimeters:
                    sUnitType = enumUnit.Unit_CM;
                    break;
                case Enum_UnitType.Units_Millimeters:
                    sUnitType = enumUnit.Unit_MM;
                    break;
                default:
                    break;
            }
            Module1.bcr(_skpToGcm,sUnitType);
            GC.KeepAlive(this);
        }

        /// <summary>执行构建Build
        ///
        /// </summary>
        public unsafe void Build()
        {
            // There is no return value, so success or failure is not reported to the caller.
            Module1.bcs(_skpToGcm);
            GC.KeepAlive(this);
        }

        protected static BIDGetProgressInfoEventHandler m_BIDGetProgressInfoEvent;
        /// <summary>
        /// Combine and Remove maintain one static list, and removing the last handler leaves it
        /// null.
        /// </summary>
        public event BIDGetProgressInfoEventHandler BIDGetProgressInfoEvent { add { m_BIDGetProgressInfoEvent = (BIDGetProgressInfoEventHandler)Delegate.Combine(m_BIDGetProgressInfoEvent, value); GC.KeepAlive(this); } remove { m_BIDGetProgressInfoEvent = (BIDGetProgressInfoEventHandler)Delegate.Remove(m_BIDGetProgressInfoEvent, value); GC.KeepAlive(this); } }
        internal static void OnBIDGetProgressInfo(BIDGetProgressInfoEventArgs args)
        {
            // Raised with a null sender.
            if (m_BIDGetProgressInfoEvent != null) m_BIDGetProgressInfoEvent(null, args);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            // True goes through Cleanup and false calls Destroy directly; both paths end in the
            // same Destroy.
            if (bDisposing) Cleanup();
            else
            {
                Destroy();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

    }
}
