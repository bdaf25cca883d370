/*
 * Wraps a native model converter created from a model file and an output file. HasRotate and
 * IsUnitize read and write native flags, Escape reads a stop flag through the converter's base
 * processor type, and Convert starts the transport. Flag setters skip the native call once
 * disposed, but the getters and Convert call the native object directly. Progress goes through a
 * static delegate shared by every converter.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZalveTia.Builder
{
    /// <summary>
    /// 模型转换
    /// </summary>
    public partial class GSOModelConvertor : IDisposable
    {
        /// <summary>
        /// Native converter owned by this wrapper; null after dispose.
        /// </summary>
        private unsafe GSC.GSModelConvertor* m_pModelConvetor = null;

        /// <summary>
        /// 由模型文件和输出文件创建模型转换器
        /// </summary>
        public unsafe GSOModelConvertor(string modelFile, string outputFile)
        {
            m_pModelConvetor = GSC.GSModelConvertor_new(modelFile, outputFile);
        }

        private void destroy()
        {
            dispose();
        }

        private unsafe void dispose()
        {
            GSC.GSModelConvertor* source = m_pModelConvetor;
            // The field is cleared before the delete, so it never points at a freed object and
            // later calls see null.
            m_pModelConvetor = null;

            if (source != null)
            {
                GSC.GSModelConvertor_del(source);
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// 是否有旋转
        /// </summary>
        public unsafe bool HasRotate
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get 
            {
                // Nonzero native bytes map to true; the getter has no null check, so read it only
                // before Dispose.
                bool result = GSC.GSModelConvertor_HasRotate(m_pModelConvetor) != 0;
                GC.KeepAlive(this);
                return result;
            }
            [param:MarshalAs(UnmanagedType.U1)]
            set 
            {
                // The bool is converted to byte 1 or 0; after Dispose the assignment is dropped.
                if(m_pModelConvetor != null)
                   GSC.GSModelConvertor_HasRotate(m_pModelConvetor, value ? (byte)1 : (byte)0);

                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// 是否进行单位矩阵话
        /// </summary>
        public unsafe bool IsUnitize
        {
            [return:MarshalAs(UnmanagedType.U1)]
            get 
            {
                bool result = GSC.GSModelConvertor_IsUnitize(m_pModelConvetor) != 0;
                GC.KeepAlive(this);
                return result;
            }
            [param:MarshalAs(UnmanagedType.U1)]
            set 
            {
                if(m_pModelConvetor != null)
                   GSC.GSModelConvertor_IsUnitize(m_pModelConvetor, value ? (byte)1 : (byte)0);
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// 是否终止转换
        /// </summary>
        public unsafe bool Escape
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get{
                // The converter pointer is cast to the base processor type to use its escape
                // getter; this property has no setter.
                bool result = GSC.GSBuilderDataProcessor_GetEscape((GSC.GSBuilderDataProcessor*)m_pModelConvetor) != 0;
                GC.KeepAlive(this);
                return result;
            }
        }

        /// <summary>
        /// 对模型文件进行转换(如果转换失败，可能是文件不存在，文件已损坏或格式错误)
        /// </summary>
        public unsafe void Convert()
        {
            // Returns nothing, so a failed conversion is not reported through a return value; set
            // HasRotate and IsUnitize before calling.
            GSC.GSModelConvertor_StartTransport(m_pModelConvetor);
            GC.KeepAlive(this);
        }

        protected static BIDGetProgressInfoEventHandler m_BIDGetProgressInfoEvent;

        /// <summary>
        /// 模型转换进度提示响应事件
        /// </summary>
        public event BIDGetProgressInfoEventHandler BIDGetProgressInfoEvent
        {
            add
            {
                m_BIDGetProgressInfoEvent = (BIDGetProgressInfoEventHandler)System.Delegate.Combine(m_BIDGetProgressInfoEvent, value);
                GC.KeepAlive(this);
            }
            remove
            {
                m_BIDGetProgressInfoEvent = (BIDGetProgressInfoEventHandler)System.Delegate.Remove(m_BIDGetProgressInfoEvent, value);
                GC.KeepAlive(this);
            }
        }

        internal static void OnBIDGetProgressInfo(BIDGetProgressInfoEventArgs args)
        {
            if (m_BIDGetProgressInfoEvent != null)
            {
                m_BIDGetProgressInfoEvent(null, args);
            }
        }

        #region IDisposable 成员
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches free the native converter, so the disposing flag makes no difference.
            if (disposing)
                {
                    #region Managed Cleanup
                    dispose();
                    #endregion
                }
                else
                {
                    #region Unmanaged Cleanup
                    dispose();
                    #endregion
                }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }

        #endregion

    }
}
