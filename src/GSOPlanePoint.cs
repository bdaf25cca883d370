/*
 * Holds one LAS point in plane projection coordinates with four display colours and a
 * classification code, as a mutable value type whose properties only store and return their
 * fields. Copies are independent, so changing a point read out of a collection leaves the stored
 * one unchanged.
 */
using ZalveTia.Data;
using System.Drawing;

namespace ZalveTia.Builder
{ 
    /// <summary>
    /// LAS投影坐标点
    /// </summary>
    public struct GSOPlanePoint
    {
        private GSOPoint2d m_PlaneCoor;//投影坐标
        private Color m_clrRealColor;//真彩色
        private Color m_clrHeightColor;//高程色
        private Color m_clrIntensityColor;//强度色
        private Color m_clrReturnNumColor;//回波色
        /// <summary>
        /// A default struct has classification 0 and every colour equal to default(Color).
        /// </summary>
        private short m_usClassification;//点分类属性

        public GSOPoint2d PlaneCoor
        {
            get { return m_PlaneCoor; }
            set { m_PlaneCoor = value; }
        }

        public Color RealColor
        {
            get { return m_clrRealColor; }
            set { m_clrRealColor = value; }
        }

        public Color HeightColor
        {
            get { return m_clrHeightColor; }
            set { m_clrHeightColor = value; }
        }

        public Color IntensityColor
        {
            get { return m_clrIntensityColor; }
            set { m_clrIntensityColor = value; }
        }

        public Color ReturnNumColor
        {
            get { return m_clrReturnNumColor; }
            set { m_clrReturnNumColor = value; }
        }

        public short Classification
        {
            get { return m_usClassification; }
            set { m_usClassification = value; }
        }
    }
}
