/*
 * Wraps a native LOD root merge operation built from an input path and a save path. Setting
 * TraingleNum, TextureWidth or TextureHeight stores the value in a managed field that the getters
 * return and also sends it to the native object, while ForceMerge is write-only. Reading Process
 * runs the merge and returns its result, and assigning Process runs it again, discarding both the
 * result and the assigned value. Progress and sub-progress go through two static delegates shared
 * by all instances and raised with a null sender.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ZalveTia.Data;

using ZalveTia.Globe;

namespace ZalveTia.Builder
{
    public partial class GSOMergeRootNode : IDisposable
    {
        /// <summary>
        /// Owned native merge object; Process and ForceMerge check it for null, the size setters do
        /// not.
        /// </summary>
        private protected unsafe GSC.GSMergeOpRoot*  m_pMergeRootNode;

        /// <summary>
        /// Constructor paths kept for the read-only path properties; they stay readable after
        /// Dispose.
        /// </summary>
        private protected string m_ImputFilePath;
        private protected string m_SaveFilePath;
        /// <summary>
        /// Last value given to TraingleNum; it starts at 0 and is never read back from the native
        /// object.
        /// </summary>
        private protected int m_iTriangleNum = 0;
        /// <summary>
        /// One backing value is shared by TextureWidth and TextureHeight, since the engine takes one
        /// texture size, so both getters return whichever of the two was set last.
        /// </summary>
        private protected int m_iNum = 0;
        private protected bool m_bEscape = false;

        /// <summary>
        /// 由输入文件路径和保存文件路径创建根节点合并器
        /// </summary>
        public unsafe GSOMergeRootNode(string inputFilePath, string saveFilePath)
        {
            m_ImputFilePath = inputFilePath;
            m_SaveFilePath = saveFilePath;
            // The native object gets the same paths stored above.
            m_pMergeRootNode = GSC.GSMergeOpRoot_new(inputFilePath, saveFilePath);
        }

        private unsafe void dispose()
        {
            // Delete, then null, so later calls to Dispose skip the delete.
            GSC.GSMergeOpRoot* handle = m_pMergeRootNode;
            if (handle != null)
            {
                GSC.GSMergeOpRoot_del(handle);
            }
            m_pMergeRootNode = null;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// 获取文件路径
        /// </summary>
        public string ImputFilePath
        {
            get
            {
                return m_ImputFilePath;
            }
        }

        /// <summary>
        /// 保存文件路径
        /// </summary>
        public string SaveFilePath
        {
            get
            {
                return m_SaveFilePath;
            }
        }


        /// <summary>
        /// 三角形数量
        /// </summary>
        public unsafe int TraingleNum
        {
            get
            {
                // Returns the cached value, not a native query, so it reads 0 until first set.
                return m_iTriangleNum;
            }
            set
            {
                m_iTriangleNum = value;
                // The value goes to the native min/max triangle size call with no null check, so
                // set it only before Dispose.
                GSC.GSMergeOpRoot_SetMinMaxTriangleSize(m_pMergeRootNode, value);
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// 纹理宽度
        /// </summary>
        public unsafe int TextureWidth
        {
            get
            {
                return m_iNum;
            }

            set
            {
                m_iNum = value;
                // Width and height feed the same merge texture size call, so setting TextureWidth
                // to 512 and then TextureHeight to 256 leaves the native size at 256 and both
                // getters returning 256.
                GSC.GSMergeOpRoot_SetMinMaxMergeTextureSize(m_pMergeRootNode, value);
                GC.KeepAlive(this);
            }
        }


        /// <summary>
        /// 纹理高度
        /// </summary>
        public unsafe int TextureHeight
        {
            get
            {
                return m_iNum;
            }

            set
            {
                m_iNum = value;
                GSC.GSMergeOpRoot_SetMinMaxMergeTextureSize(m_pMergeRootNode, value);
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// 强制合并
        /// </summary>
        public unsafe bool ForceMerge
        {
            [param: MarshalAs(UnmanagedType.U1)]

            set
            {
                if (m_pMergeRootNode != null)
                { 
                    // The bool is passed as byte 1 or 0; while disposed the value is dropped, and
                    // there is no getter to read it back.
                    GSC.GSMergeOpRoot_IsForceMerge(m_pMergeRootNode, value ? (byte)1 : (byte)0);
                }
                GC.KeepAlive(this);
            }
        }


        /// <summary>
        /// 开始处理
        /// </summary>
        public unsafe bool Process
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get 
            {
                if (m_pMergeRootNode != null)
                {
                    // Each read starts a merge, so reading Process twice merges twice; a nonzero
                    // native return becomes true, and a disposed wrapper gives false without
                    // merging.
                    bool result = GSC.GSMergeOpRoot_MergeLOD(m_pMergeRootNode) != 0;
                    GC.KeepAlive(this);
                    return result;
                }
                else
                {
                    GC.KeepAlive(this);
                    return false;
                }
            }

            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                if (m_pMergeRootNode != null)
                {
                    // The assigned value is ignored: any assignment, true or false, starts a merge
                    // and drops its result.
                    GSC.GSMergeOpRoot_MergeLOD(m_pMergeRootNode);
                }
                GC.KeepAlive(this);
            }
        }


        /// <summary>
        /// 是否终止转换
        /// </summary>
        public bool Escape
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_bEscape;
            }
        }

        /// <summary>
        /// Static lists shared by every instance, so a handler added on one merger hears progress
        /// from all of them.
        /// </summary>
        protected static BIDGetProgressInfoEventHandler m_BIDGetProgressInfoEvent;
        protected static BIDGetSubProgressInfoEventHandler m_BIDGetSubProgressInfoEvent;
        /// <summary>
        /// LOB文件合并进度提示响应事件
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

        public event BIDGetSubProgressInfoEventHandler BIDGetSubProgressInfoEvent
        {
            add
            {
                m_BIDGetSubProgressInfoEvent = (BIDGetSubProgressInfoEventHandler)System.Delegate.Combine(m_BIDGetSubProgressInfoEvent, value);
                GC.KeepAlive(this);
            }
            remove
            {
                m_BIDGetSubProgressInfoEvent = (BIDGetSubProgressInfoEventHandler)System.Delegate.Remove(m_BIDGetSubProgressInfoEvent, value);
                GC.KeepAlive(this);
            }
        }
        internal static void OnBIDGetProgressInfo(BIDGetProgressInfoEventArgs args)
        {
            if (m_BIDGetProgressInfoEvent != null)
            {
                // Raised with a null sender; a null list means no subscribers and nothing is
                // called.
                m_BIDGetProgressInfoEvent(null, args);
            }
        }

        internal static void OnBIDGetSubProgressInfo(BIDGetSubProgressInfoEventArgs args)
        {
            if (m_BIDGetSubProgressInfoEvent != null)
            {
                m_BIDGetSubProgressInfoEvent(null, args);
            }
        }
        #region IDisposable 成员
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                #region Managed Cleanup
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
