/*
 * Holds the settings for one pipeline as a value type: name, radius, color, the slice count
 * between two bends and the slice count at each bend. The constructor fills all five fields, and
 * each property reads or writes one field with no checks, so any radius or slice count, including
 * zero or negative values, is accepted.
 */
using System.Drawing;

namespace ZalveTia.Builder
{
    /// <summary>
    /// Being a struct, assigning it copies all five fields, and changing a copy, such as one
    /// returned from a property, leaves the original unchanged. default(GSOPipelineParam) has a
    /// null name, radius 0, Color.Empty and zero slice counts.
    /// </summary>
    public struct GSOPipelineParam
    {

        #region variables
        /// <summary>
        /// 管线的名字
        /// </summary>
        private string       m_strName;

        /// <summary>
        /// 管线的半径
        /// </summary>
        private double       m_dRadius;

        /// <summary>
        /// 管径的颜色
        /// </summary>
        private Color        m_clrColor;

        /// <summary>
        /// 两个管道拐点之间的细分数
        /// </summary>
        private int          m_nPipeSlice;

        /// <summary>
        /// 管线拐点处的细分数
        /// </summary>
        private int          m_nPipeCornerSlice;
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        unsafe public GSOPipelineParam(string strName, double dRadius, Color clrPipe, int nPipeSlice, int nPipeCornerSlice)
        {
            m_strName          = strName;
            m_dRadius          = dRadius;
            m_clrColor         = clrPipe;
            m_nPipeSlice       = nPipeSlice;
            m_nPipeCornerSlice = nPipeCornerSlice;
        }

        /// <summary>
        /// 设置管线的名字
        /// </summary>
        public string PipeName
        {
            get
            {
                return m_strName;
            }
            set
            {
                m_strName = value;
            }
        }
        /// <summary>
        /// 设置管线的颜色
        /// </summary>
        unsafe public Color PipeColor
        {
            get
            {
                return m_clrColor;
            }
            set
            {
                m_clrColor = value;
            }
        }
        /// <summary>
        /// 设置管线的半径
        /// </summary>
        unsafe public double PipeRadius
        {
            get
            {
                return m_dRadius;
            }
            set
            {
                m_dRadius = value;
            }
        }

        /// <summary>
        /// 设置管线两拐点之间的切分数
        /// </summary>
        unsafe public int PipeSlice
        {
            get
            {
                return m_nPipeSlice;
            }
            set
            {
                m_nPipeSlice = value;
            }
        }
        
        /// <summary>
        /// 设置管线拐点处的切分数
        /// </summary>
        unsafe public int PipeCornerSlice
        {
            get
            {
                return m_nPipeCornerSlice;
            }
            set
            {
                m_nPipeCornerSlice = value;
            }
        }
    }
}
