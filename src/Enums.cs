namespace ZalveTia.Builder
{
    /// <summary>
    /// 模型单位类型
    /// </summary>
    public enum Enum_UnitType
    {
        Units_Inches = 0,
        Units_Meters,
        Units_Centimeters,
        Units_Millimeters
    }

    /// <summary>
    /// LXM 项目的高度模式
    /// </summary>
    public enum Enum_AltitudeMode
    {
        AM_Absolute,
        AM_ClampToGround,
        AM_RelativeToGround
    }

    /// <summary>
    /// LXM 项目的原点选取方式
    /// </summary>
    public enum Enum_OriginType
    {
        OT_Default,
        OT_Customize
    }

    /// <summary>
    /// LXM 项目的对象命名方式
    /// </summary>
    public enum Enum_NameMode
    {
        NM_AttributeName,
        NM_ObjectNumber
    }

    /// <summary>
    /// 处理纹理的方式
    /// </summary>
    public enum Enum_TextureProcessMode
    {
        TPM_CopyTexture,
        TPM_ConvertToLli,
        TPM_CopyTextureCompression
    }

    /// <summary>
    /// 无效值的过滤方式
    /// </summary>
    public enum Enum_NoValueFilterMode
    {
        NVFM_OverlapRegion,
        NVFM_Allregion
    }

    /// <summary>
    /// 将 TIF 导入 LRP 的类型
    /// </summary>
    public enum Enum_ImportType
    {
        IT_Image,
        IT_Terrain
    }

    /// <summary>
    /// 限制区域模式
    /// </summary>
    public enum Enum_RestricMode
    {
        RM_NoFilter,
        RM_PrecisionFilter,
        RM_RougnFilter
    }

    /// <summary>
    /// 从 tif 影像文件转换为 lrp 的存储类型（0 => LRP,1 => OID模式）
    /// </summary>
    public enum EnumStorageType
    {
        LRP = 0,
        OID = 1
    }

    /// <summary>
    /// 生成 scmx 时的存储类型; the values are the native storage type's.
    /// <para>QTP:按 OID 模式存储</para>
    /// <para>LXP:按 LOP 模式存储</para>
    /// </summary>
    public enum EnumMergeStorageType
    {
        QTP = 1,
        LXP = 2
    }

    /// <summary>
    /// 影像数据的地理参考类型
    /// </summary>
    public enum EnumGeoReferenceType
    {
        Geographic,
        Projected
    }

    /// <summary>
    /// TIF 文件的拉伸类型
    /// </summary>
    public enum Enum_StetchType
    {
        ST_TopHat,
        ST_Gamma
    }

    /// <summary>
    /// 缓存类型：TIFF 缓冲或影像金字塔缓冲
    /// </summary>
    public enum CacheImageType
    {
        TIFFCache,
        ImagePyramid
    }
}
