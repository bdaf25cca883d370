// Stand-in for the native engine's GSC objects and their C entry points: not the engine. Each
// object is a plain unmanaged struct, created zeroed by X_new and freed by X_del.
using System.Runtime.InteropServices;
using ZalveTia.Builder;
using Processor = TORVORIO.GSBuilderDataProcessor;

internal static unsafe class GSC
{
    internal enum StorageType
    {
        TypeFile
    }

    internal enum GSERIStorageType
    {
        LRP = 0,
        OID = 1,
        LOP = 2
    }

    internal enum GSEGeoReferenceType
    {
        Geographic,
        Projected
    }

    internal struct GSBuilderDataProcessor
    {
        public Processor Base;
    }

    internal struct GSBatchImportLAS
    {
        public Processor Base;
    }

    internal struct GSBatchLOBImporter
    {
        public Processor Base;
        public StorageType StorageType;
        public int DynLoadPer;
        public byte QuickCompress;
        public float QuickCompressRate;
        public int TextureQuality;
        public float HiQualityTextureRate;
        public byte CreateConfigFile;
    }

    internal struct GSBacheImportLXMToCache
    {
        public Processor Base;
        public sbyte* PrjPath;
        public int AltitudeMode;
        public int OriginType;
        public int NameMode;
        public int TextureProcessMode;
        public byte OriginSetted;
    }

    internal struct GSRasterMerge
    {
        public Processor Base;
        public int NoValueFilterMode;
        public GSERIStorageType StorageType;
    }

    internal struct GSBatchRasterImporter
    {
        public int MinLevel;
        public int MaxLevel;
        public int ImportType;
        public int RestrictedMode;
        public int MaxThreadNum;
        public float ThreadCacheSize;
        public GSEGeoReferenceType GeoReferenceType;
        public GSERIStorageType StorageType;
        public byte NoValueFilterUsed;
        public byte MultiThread;
        public int HasEllipsoidTransParam;
        public fixed double EllipsoidTrans4Param[4];
        public fixed double EllipsoidTrans4InvertParam[4];
    }

    internal struct GSFeature
    {
    }

    internal struct GSFeatureArray
    {
        public GSFeature** Items;
        public int Length;
    }

    internal struct GSFeatureList
    {
        public GSFeatureArray Features;
    }

    /// <summary>
    /// Raster data accessor list of the raster importer; nothing creates it.
    /// </summary>
    internal struct RasterDataAccessorList
    {
    }

    /// <summary>
    /// Path list of the raster importer; nothing creates it.
    /// </summary>
    internal struct PathList
    {
    }

    internal struct GSExtractElevation
    {
    }

    internal struct GSExtrudeBuilder
    {
        public byte UseOrgPoint;
        public byte LatLonData;
    }

    internal struct GSImageCacheBuilder
    {
        public Processor Base;
        public CacheImageType ImageType;
        public int SlaveTextureSampleSize;
    }

    internal struct GSLRPToTif
    {
        public Processor Base;
    }

    internal struct GSMergeOpRoot
    {
        public Processor Base;
        public int MinMaxTriangleSize;
        public int MinMaxMergeTextureSize;
        public byte ForceMerge;
    }

    internal struct GSModelConvertor
    {
        public Processor Base;
        public byte HasRotate;
        public byte IsUnitize;
    }

    internal struct GSPointCloudTo3DTilesBuilder
    {
        public Processor Base;
        public bool SourceFileIsLonLat;
        public int SRS;
        public fixed double EllipsoidTrans4Param[4];
    }

    internal struct GSPowerLineProfileAnalysis
    {
        public Processor Base;
    }

    internal struct GSRoadCrossSectionManager
    {
        public float GeneratTifResolution;
        public float GeneratTifDeltaZ;
        public byte Cancel;
    }

    internal static T* New<T>() where T : unmanaged => (T*)NativeMemory.AllocZeroed((nuint)sizeof(T));

    /// <summary>
    /// Keeps a four-parameter transform: planar shift, rotation and scale.
    /// </summary>
    internal static void Set4Param(double* param, double deltaX, double deltaY, double rotate, double scale)
    {
        param[0] = deltaX;
        param[1] = deltaY;
        param[2] = rotate;
        param[3] = scale;
    }

    // GSBuilderDataProcessor
    internal static byte GSBuilderDataProcessor_GetEscape(GSBuilderDataProcessor* p) => p->Base.Escape;

    // GSBatchImportLAS
    internal static GSBatchImportLAS* GSBatchImportLAS_new() => Processor.New<GSBatchImportLAS>(null, null);
    internal static void GSBatchImportLAS_del(GSBatchImportLAS* p) => Processor.Delete(p);
    internal static bool GSBatchImportLAS_GetEscape(GSBatchImportLAS* p) => p->Base.Escape != 0;
    internal static void GSBatchImportLAS_SetEscape(GSBatchImportLAS* p, bool value) => p->Base.Escape = (byte)(value ? 1 : 0);

    // GSBatchLOBImporter
    internal static GSBatchLOBImporter* GSBatchLOBImporter_new(string inputPath, string storePath) => Processor.New<GSBatchLOBImporter>(inputPath, storePath);
    internal static void GSBatchLOBImporter_del(GSBatchLOBImporter* p) => Processor.Delete(p);
    internal static void GSBatchLOBImporter_SetStorageType(GSBatchLOBImporter* p, StorageType value) => p->StorageType = value;
    internal static void GSBatchLOBImporter_SetDynLoadPer(GSBatchLOBImporter* p, int value) => p->DynLoadPer = value;
    internal static void GSBatchLOBImporter_IsQuickCompress(GSBatchLOBImporter* p, byte value) => p->QuickCompress = value;
    internal static void GSBatchLOBImporter_SetQuickCompressRate(GSBatchLOBImporter* p, float value) => p->QuickCompressRate = value;
    internal static void GSBatchLOBImporter_SetTextureQuality(GSBatchLOBImporter* p, int value) => p->TextureQuality = value;
    internal static void GSBatchLOBImporter_SetHiQualityTextureRate(GSBatchLOBImporter* p, float value) => p->HiQualityTextureRate = value;
    internal static byte GSBatchLOBImporter_IsCreateConfigFile(GSBatchLOBImporter* p) => p->CreateConfigFile;
    internal static void GSBatchLOBImporter_IsCreateConfigFile(GSBatchLOBImporter* p, byte value) => p->CreateConfigFile = value;
    internal static void GSBatchLOBImporter_Run(GSBatchLOBImporter* p) => p->Base.Run(p->Base.SourcePath, GSOBatchImportLOB.OnBIDGetProgressInfo, GSOBatchImportLOB.OnBIDGetSubProgressInfo);

    // GSImageCacheBuilder
    internal static GSImageCacheBuilder* GSImageCacheBuilder_new(string sourcePath, string outputPath, CacheImageType imageType)
    {
        GSImageCacheBuilder* p = Processor.New<GSImageCacheBuilder>(sourcePath, outputPath);
        p->ImageType = imageType;
        return p;
    }

    internal static void GSImageCacheBuilder_del(GSImageCacheBuilder* p) => Processor.Delete(p);
    internal static int GSImageCacheBuilder_SlaveTextureSampleSize(GSImageCacheBuilder* p) => p->SlaveTextureSampleSize;
    internal static void GSImageCacheBuilder_SlaveTextureSampleSize(GSImageCacheBuilder* p, int value) => p->SlaveTextureSampleSize = value;
    internal static int GSImageCacheBuilder_Build(GSImageCacheBuilder* p) => p->Base.Run(p->Base.SourcePath, GSOImageCacheBuilder.OnBIDGetProgressInfo);

    // GSLRPToTif
    internal static GSLRPToTif* GSLRPToTif_new(string lrpPath, string tifFile) => Processor.New<GSLRPToTif>(lrpPath, tifFile);
    internal static void GSLRPToTif_del(GSLRPToTif* p) => Processor.Delete(p);
    internal static int GSLRPToTif_Build(GSLRPToTif* p) => p->Base.Run(p->Base.SourcePath, null);

    // GSMergeOpRoot
    internal static GSMergeOpRoot* GSMergeOpRoot_new(string inputFilePath, string saveFilePath) => Processor.New<GSMergeOpRoot>(inputFilePath, saveFilePath);
    internal static void GSMergeOpRoot_del(GSMergeOpRoot* p) => Processor.Delete(p);
    internal static void GSMergeOpRoot_SetMinMaxTriangleSize(GSMergeOpRoot* p, int value) => p->MinMaxTriangleSize = value;
    internal static void GSMergeOpRoot_SetMinMaxMergeTextureSize(GSMergeOpRoot* p, int value) => p->MinMaxMergeTextureSize = value;
    internal static void GSMergeOpRoot_IsForceMerge(GSMergeOpRoot* p, byte value) => p->ForceMerge = value;
    internal static int GSMergeOpRoot_MergeLOD(GSMergeOpRoot* p) => p->Base.Run(p->Base.SourcePath, GSOMergeRootNode.OnBIDGetProgressInfo, GSOMergeRootNode.OnBIDGetSubProgressInfo);

    // GSModelConvertor
    internal static GSModelConvertor* GSModelConvertor_new(string modelFile, string outputFile) => Processor.New<GSModelConvertor>(modelFile, outputFile);
    internal static void GSModelConvertor_del(GSModelConvertor* p) => Processor.Delete(p);
    internal static byte GSModelConvertor_HasRotate(GSModelConvertor* p) => p->HasRotate;
    internal static void GSModelConvertor_HasRotate(GSModelConvertor* p, byte value) => p->HasRotate = value;
    internal static byte GSModelConvertor_IsUnitize(GSModelConvertor* p) => p->IsUnitize;
    internal static void GSModelConvertor_IsUnitize(GSModelConvertor* p, byte value) => p->IsUnitize = value;
    internal static void GSModelConvertor_StartTransport(GSModelConvertor* p) => p->Base.Run(p->Base.SourcePath, GSOModelConvertor.OnBIDGetProgressInfo);

    // GSPointCloudTo3DTilesBuilder: Start runs the build, End tells whether it reached 100.
    internal static GSPointCloudTo3DTilesBuilder* GSPointCloudTo3DTilesBuilder_new(string lasFile, string outputFolder) => Processor.New<GSPointCloudTo3DTilesBuilder>(lasFile, outputFolder);
    internal static void GSPointCloudTo3DTilesBuilder_del(GSPointCloudTo3DTilesBuilder* p) => Processor.Delete(p);
    internal static void GSPointCloudTo3DTilesBuilder_SourceFileIsLonLat(GSPointCloudTo3DTilesBuilder* p, bool value) => p->SourceFileIsLonLat = value;
    internal static void GSPointCloudTo3DTilesBuilder_SetSRS(GSPointCloudTo3DTilesBuilder* p, int epsg) => p->SRS = epsg;

    internal static void GSPointCloudTo3DTilesBuilder_SetEllipsoidTrans4Param(GSPointCloudTo3DTilesBuilder* p, double deltaX, double deltaY, double rotate, double scale) => Set4Param(p->EllipsoidTrans4Param, deltaX, deltaY, rotate, scale);

    internal static void GSPointCloudTo3DTilesBuilder_Start(GSPointCloudTo3DTilesBuilder* p, bool value) => p->Base.Run(p->Base.SourcePath, GSOPointCloudTo3DTilesBuilder.OnBIDGetProgressInfo);
    internal static int GSPointCloudTo3DTilesBuilder_End(GSPointCloudTo3DTilesBuilder* p) => p->Base.Progress == 100 ? 1 : 0;

    // GSPowerLineProfileAnalysis
    internal static GSPowerLineProfileAnalysis* GSPowerLineProfileAnalysis_new(string lasFile, string outputFile) => Processor.New<GSPowerLineProfileAnalysis>(lasFile, outputFile);
    internal static void GSPowerLineProfileAnalysis_del(GSPowerLineProfileAnalysis* p) => Processor.Delete(p);
    internal static bool GSPowerLineProfileAnalysis_StartAnalysis(GSPowerLineProfileAnalysis* p) => p->Base.Run(p->Base.SourcePath, null) != 0;

    // GSRoadCrossSectionManager
    internal static GSRoadCrossSectionManager* GSRoadCrossSectionManager_new() => New<GSRoadCrossSectionManager>();
    internal static void GSRoadCrossSectionManager_del(GSRoadCrossSectionManager* p) => NativeMemory.Free(p);
    internal static float GSRoadCrossSectionManager_GeneratTifResolution(GSRoadCrossSectionManager* p) => p->GeneratTifResolution;
    internal static void GSRoadCrossSectionManager_GeneratTifResolution(GSRoadCrossSectionManager* p, float value) => p->GeneratTifResolution = value;
    internal static float GSRoadCrossSectionManager_GeneratTifDeltaZ(GSRoadCrossSectionManager* p) => p->GeneratTifDeltaZ;
    internal static void GSRoadCrossSectionManager_GeneratTifDeltaZ(GSRoadCrossSectionManager* p, float value) => p->GeneratTifDeltaZ = value;
    internal static void GSRoadCrossSectionManager_Cancel(GSRoadCrossSectionManager* p, byte value) => p->Cancel = value;
}
