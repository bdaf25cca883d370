/*
 * Mutable value-type coordinates: assigning a point copies its doubles, so changing the copy
 * leaves the source unchanged.
 */
namespace ZalveTia.Data
{
    /// <summary>
    /// 三维点坐标
    /// </summary>
    public struct GSOPoint3d
    {
        private double m_dX;
        private double m_dY;
        private double m_dZ;

        public GSOPoint3d(double x, double y, double z)
        {
            m_dX = x;
            m_dY = y;
            m_dZ = z;
        }

        public double X { get { return m_dX; } set { m_dX = value; } }

        public double Y { get { return m_dY; } set { m_dY = value; } }

        public double Z { get { return m_dZ; } set { m_dZ = value; } }
    }

    /// <summary>
    /// 二维点坐标
    /// </summary>
    public struct GSOPoint2d
    {
        /// <summary>
        /// With no coordinate constructor, new GSOPoint2d() starts at (0, 0), and X and Y are set
        /// afterwards.
        /// </summary>
        private double m_dX;
        private double m_dY;

        public double X { get { return m_dX; } set { m_dX = value; } }

        public double Y { get { return m_dY; } set { m_dY = value; } }
    }
}
