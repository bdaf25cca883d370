/*
 * Wraps a native 3D Tiles builder created from a source model file path and an output folder. The
 * constructor allocates native memory through Module1.@new and constructs the builder in it. Every
 * property and build() pass that pointer to a Module1 function, and each call is followed by
 * GC.KeepAlive(this) so the wrapper stays reachable until the native call returns. Progress
 * handlers are held in a static delegate that all instances share. Dispose destroys and frees the
 * native object once and then nulls the pointer.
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
    public partial class GSO3DTilesBuilder : IDisposable
    {
        /// <summary>
        /// Owning pointer to the native builder. It is null after Cleanup, which is how Cleanup and
        /// SetEllipsoidTrans4Param detect a disposed instance.
        /// </summary>
        unsafe TORVORIO.GS3DTilesBuilder* m_p3DTilesBuilder;

        /// <summary>
        /// Read by Escape directly, without a native call.
        /// </summary>
        bool m_bEscape;

        /// <summary>
        /// Returned by EventID without a native call.
        /// </summary>
        ulong m_eventID;

        /// <summary>由源模型文件和输出文件夹创建3DTiles构建器
        ///
        /// </summary>
        public unsafe GSO3DTilesBuilder(string sourceFile, string outputFolder)
        {
            // Raw allocation sized to the native type, which GS3DTilesBuilder_ctor then constructs
            // in place. Cleanup frees it with the same sizeof, so the two size expressions must
            // stay identical.
            var pHandle = (GS3DTilesBuilder*)Module1.@new((ulong)sizeof(GS3DTilesBuilder));
            // The pointer returned by the native constructor, not pHandle, is the one kept and
            // later released.
            m_p3DTilesBuilder = Module1.GS3DTilesBuilder_ctor(pHandle, sourceFile, outputFolder);
        }

        private unsafe void Cleanup()
        {
            // The null check makes Cleanup idempotent: a second Dispose finds null and skips both
            // the destructor and the free.
            if (m_p3DTilesBuilder != null)
            {
                var pHandle = m_p3DTilesBuilder;
                // The destructor runs before @delete so the native object releases what it holds
                // before its memory is returned.
                Module1.GS3DTilesBuilder_dtor(pHandle);
                Module1.@delete(pHandle, (ulong)sizeof(GS3DTilesBuilder));
            }
            m_p3DTilesBuilder = null;
        }

        /// <summary>
        /// _TextureCompressionType casts these values numerically to
        /// TORVORIO.TextureCompressionType, so their order (TC_NONE 0 through TC_ETC 3) must match
        /// the native enum.
        /// </summary>
        public enum TextureCompressionType
        {
            TC_NONE,
            TC_DXT,
            TC_PVRTC,
            TC_ETC
        };

        /// <summary>获取或设置剖分最小级别
        ///
        /// </summary>

        public unsafe int MinLevel
        {

            get
            {
                // Read from the native object on each access; nothing is cached in managed state.
                var result = Module1.aqn(m_p3DTilesBuilder);
                // Keeps the wrapper alive until the native call has returned, so it cannot be
                // collected while the pointer is in use. The same pattern follows every native
                // call below.
                GC.KeepAlive(this);
                return result;
            }
            set
            {
                Module1.aqm(m_p3DTilesBuilder, value);
                GC.KeepAlive(this);
            }
        }

        /// <summary>获取或设置剖分最大级别
        ///
        /// </summary>
        public unsafe int MaxLevel
        {

            get
            {
                var result = Module1.aqp(m_p3DTilesBuilder);
                GC.KeepAlive(this);
                return result;
            }
            set
            {
                Module1.aqo(m_p3DTilesBuilder, value);
                GC.KeepAlive(this);
            }
        }

        /// <summary>输出结点中是否带属性信息标志
        ///
        /// </summary>
        public unsafe bool OutputProperty
        {
          [return:MarshalAs(UnmanagedType.U1)] get
            {
                // The native side reports a byte, and any nonzero value counts as true.
                var result = Module1.aqr(m_p3DTilesBuilder) != 0;
                GC.KeepAlive(this);
                return result;
            }
          [param:MarshalAs(UnmanagedType.U1)] set
            {
                // Converted explicitly to 1 or 0 because the native setter takes a byte.
                Module1.aqq(m_p3DTilesBuilder, value?(byte)1:(byte)0);
                GC.KeepAlive(this);
            }
        }

        /// <summary>输出纹理图片最大宽度
        ///
        /// </summary>
        public unsafe int ImageMaxSize
        {

            // Write-only: there is no getter, so the value cannot be read back through this
            // wrapper.
            set
            {
                Module1.aqs(m_p3DTilesBuilder, value);
                GC.KeepAlive(this);
            }
        }


        /// <summary>压缩类型设置
        ///
        /// 0为不压缩　1为DXT压缩
        /// </summary>
        public unsafe GSO3DTilesBuilder.TextureCompressionType _TextureCompressionType
        {

            set
            {
                // Cast by numeric value, so TC_DXT (1) becomes native value 1.
                Module1.aqt(m_p3DTilesBuilder, (TORVORIO.TextureCompressionType)value);
                GC.KeepAlive(this);
            }
        }

        /// <summary>输出椭球坐标所属的坐标系
        ///
        /// </summary>
        public unsafe int EPSG
        {

            set
            {
                // Any int is passed straight to the native setter with no range check.
                Module1.arf(m_p3DTilesBuilder, value);
                GC.KeepAlive(this);
            }
        }

        /// <summary>检测中止状态
        ///
        /// </summary>
        public bool Escape
        {
          [return:MarshalAs(UnmanagedType.U1)] get
            {
                // Managed field only; unlike GSOSkpToGcm.Escape, no native query is made.
                return m_bEscape;
            }
        }

        /// <summary>执行转换
        ///
        /// </summary>
        [return:MarshalAs(UnmanagedType.U1)]
        public unsafe bool build()
        {
            // A nonzero native result maps to true.
            var result = Module1.arc(m_p3DTilesBuilder) != 0;
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>举升细化采取添加不举升几何
        ///
        /// </summary>
        public unsafe bool UseAddRefine
        {
          [return:MarshalAs(UnmanagedType.U1)] get
            {
                var result = Module1.aqv(m_p3DTilesBuilder);
                GC.KeepAlive(this);
                return result;
            }
          [param:MarshalAs(UnmanagedType.U1)] set
            {
                // Passed as a bool directly, whereas OutputProperty converts to a byte first.
                Module1.aqw(m_p3DTilesBuilder, value);
                GC.KeepAlive(this);
            }
        }

        /// <summary>设置单位类型
        ///
        /// </summary>

        public unsafe void SetUnitType(Enum_UnitType unitType)
        {

            enumUnit sUnitType = enumUnit.Unit_Meter;

            // Maps the public unit enum onto the native one, so Units_Centimeters yields Unit_CM.
            // Any other value falls back to Unit_Meter, while GSOSkpToGcm falls back to Unit_Inch
            // instead.
            if (unitType == Enum_UnitType.Units_Inches)
                sUnitType = enumUnit.Unit_Inch;
            else if (unitType == Enum_UnitType.Units_Meters)
                sUnitType = enumUnit.Unit_Meter;
                else if (unitType == Enum_UnitType.Units_Centimeters)
                sUnitType = enumUnit.Unit_CM;
            else  if (unitType == Enum_UnitType.Units_Millimeters)
                sUnitType = enumUnit.Unit_MM;
               else
                sUnitType = enumUnit.Unit_Meter;

            Module1.aqx(m_p3DTilesBuilder, sUnitType);
            GC.KeepAlive(this);
        }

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
        /// Static, so handlers added through any instance are shared by every GSO3DTilesBuilder,
        /// and all of them run on each report.
        /// </summary>
        protected static BIDGetProgressInfoEventHandler m_BIDGetProgressInfoEvent;
        /// <summary>
        /// Delegate.Combine on a null field returns the added handler alone. Removing the last
        /// handler leaves the field null, which OnBIDGetProgressInfo checks.
        /// </summary>
        public event BIDGetProgressInfoEventHandler BIDGetProgressInfoEvent { add { m_BIDGetProgressInfoEvent = (BIDGetProgressInfoEventHandler)Delegate.Combine(m_BIDGetProgressInfoEvent, value); GC.KeepAlive(this); } remove { m_BIDGetProgressInfoEvent = (BIDGetProgressInfoEventHandler)Delegate.Remove(m_BIDGetProgressInfoEvent, value); GC.KeepAlive(this); } }
        public unsafe void SetEllipsoidTrans4Param(double deltaX, double deltaY, double rotate, double scale)
        {
            // After Dispose the pointer is null and the call does nothing.
            if (m_p3DTilesBuilder != null)
            {
                Module1.aqy(m_p3DTilesBuilder, deltaX, deltaY, rotate, scale);
            }
            GC.KeepAlive(this);
        }
        internal static void OnBIDGetProgressInfo(BIDGetProgressInfoEventArgs args)
        {
            // Raised with a null sender, so handlers cannot tell which instance reported progress.
            if (m_BIDGetProgressInfoEvent != null) m_BIDGetProgressInfoEvent(null, args);
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            // Native memory is released only on explicit disposal; a false argument leaves it
            // untouched.
            if (bDisposing) Cleanup();
        }

        /// <summary>释放所有资源
        ///
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Suppresses finalization once native cleanup has run.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

    }
}
