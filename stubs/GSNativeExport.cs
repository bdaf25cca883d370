// Stand-in for the native engine's exported C functions over the GSC objects: not the engine.
// Setters keep what they are given in the native struct; getters give it back.
using System.Runtime.InteropServices;
using ZalveTia.Builder;
using Processor = TORVORIO.GSBuilderDataProcessor;

internal static unsafe class GSNativeExport
{
    // GSBacheImportLXMToCache
    internal static GSC.GSBacheImportLXMToCache* GSBacheImportLXMToCache_new(string lxmFile, string prjPath, string saveFilePath)
    {
        GSC.GSBacheImportLXMToCache* p = Processor.New<GSC.GSBacheImportLXMToCache>(lxmFile, saveFilePath);
        p->PrjPath = (sbyte*)Marshal.StringToCoTaskMemUTF8(prjPath);
        return p;
    }

    internal static void GSBacheImportLXMToCache_del(GSC.GSBacheImportLXMToCache* p)
    {
        Marshal.FreeCoTaskMem((System.IntPtr)p->PrjPath);
        Processor.Delete(p);
    }

    internal static void GSBacheImportLXMToCache_SetAltitudeMode(GSC.GSBacheImportLXMToCache* p, int mode) => p->AltitudeMode = mode;
    internal static void GSBacheImportLXMToCache_SetOriginType(GSC.GSBacheImportLXMToCache* p, int type) => p->OriginType = type;
    internal static void GSBacheImportLXMToCache_SetNameMode(GSC.GSBacheImportLXMToCache* p, int mode) => p->NameMode = mode;
    internal static void GSBacheImportLXMToCache_SetTextureProcessMode(GSC.GSBacheImportLXMToCache* p, int mode) => p->TextureProcessMode = mode;
    internal static void GSBacheImportLXMToCache_SetOriginSetted(GSC.GSBacheImportLXMToCache* p, byte value) => p->OriginSetted = value;
    internal static void GSBacheImportLXMToCache_Process(GSC.GSBacheImportLXMToCache* p) => p->Base.Run(p->Base.SourcePath, GSOBatchImportLXM.OnBIDGetProgressInfo, GSOBatchImportLXM.OnBIDGetSubProgressInfo);

    // GSRasterMerge
    internal static GSC.GSRasterMerge* GSRasterMerge_new(string sourceFolder, string saveFilePath) => Processor.New<GSC.GSRasterMerge>(sourceFolder, saveFilePath);
    internal static void GSRasterMerge_del(GSC.GSRasterMerge* p) => Processor.Delete(p);
    internal static void GSRasterMerge_SetNoValueFilterMode(GSC.GSRasterMerge* p, int mode) => p->NoValueFilterMode = mode;
    internal static GSC.GSERIStorageType GSRasterMerge_GetStorageType(GSC.GSRasterMerge* p) => p->StorageType;
    internal static void GSRasterMerge_SetStorageType(GSC.GSRasterMerge* p, GSC.GSERIStorageType type) => p->StorageType = type;
    internal static int GSRasterMerge_MergeImage_And_SavetoScp(GSC.GSRasterMerge* p) => p->Base.Run(p->Base.SourcePath, GSOBatchMergeRaster.OnBIDGetProgressInfo);
    internal static int GSRasterMerge_MergeImage(GSC.GSRasterMerge* p) => p->Base.Run(p->Base.SourcePath, GSOBatchMergeRaster.OnBIDGetProgressInfo);
    internal static int GSRasterMerge_MergeTerrain_And_SavetoScp(GSC.GSRasterMerge* p) => p->Base.Run(p->Base.SourcePath, GSOBatchMergeRaster.OnBIDGetProgressInfo);

    // GSBatchRasterImporter
    internal static GSC.GSBatchRasterImporter* GSBatchRasterImporter_new() => GSC.New<GSC.GSBatchRasterImporter>();
    internal static void GSBatchRasterImporter_del(GSC.GSBatchRasterImporter* p) => NativeMemory.Free(p);
    internal static int GSBatchRasterImporter_GetMinLevel(GSC.GSBatchRasterImporter* p) => p->MinLevel;
    internal static void GSBatchRasterImporter_SetMinLevel(GSC.GSBatchRasterImporter* p, int level) => p->MinLevel = level;
    internal static int GSBatchRasterImporter_GetMaxLevel(GSC.GSBatchRasterImporter* p) => p->MaxLevel;
    internal static void GSBatchRasterImporter_SetMaxLevel(GSC.GSBatchRasterImporter* p, int level) => p->MaxLevel = level;
    internal static void GSBatchRasterImporter_SetImportType(GSC.GSBatchRasterImporter* p, int type) => p->ImportType = type;
    internal static void GSBatchRasterImporter_SetRestrictedMode(GSC.GSBatchRasterImporter* p, int mode) => p->RestrictedMode = mode;
    internal static void GSBatchRasterImporter_SetMaxThreadNum(GSC.GSBatchRasterImporter* p, int num) => p->MaxThreadNum = num;
    internal static void GSBatchRasterImporter_SetThreadCacheSize(GSC.GSBatchRasterImporter* p, float size) => p->ThreadCacheSize = size;
    internal static GSC.GSEGeoReferenceType GSBatchRasterImporter_GetGeoReferenceType(GSC.GSBatchRasterImporter* p) => p->GeoReferenceType;
    internal static void GSBatchRasterImporter_SetGeoReferenceType(GSC.GSBatchRasterImporter* p, EnumGeoReferenceType type) => p->GeoReferenceType = (GSC.GSEGeoReferenceType)type;
    internal static GSC.GSERIStorageType GSBatchRasterImporter_GetStorageType(GSC.GSBatchRasterImporter* p) => p->StorageType;
    internal static void GSBatchRasterImporter_SetStorageType(GSC.GSBatchRasterImporter* p, GSC.GSERIStorageType type) => p->StorageType = type;
    internal static void GSBatchRasterImporter_SetNoValueFilterUsed(GSC.GSBatchRasterImporter* p, byte value) => p->NoValueFilterUsed = value;
    internal static void GSBatchRasterImporter_SetMultiThread(GSC.GSBatchRasterImporter* p, byte value) => p->MultiThread = value;
    internal static void GSBatchRasterImporter_ClearEllipsoidTransParam(GSC.GSBatchRasterImporter* p) => p->HasEllipsoidTransParam = 0;
    internal static int GSBatchRasterImporter_HasEllipsoidTransParam(GSC.GSBatchRasterImporter* p) => p->HasEllipsoidTransParam;

    internal static void GSBatchRasterImporter_SetEllipsoidTrans4Param(GSC.GSBatchRasterImporter* p, double deltaX, double deltaY, double rotate, double scale)
    {
        GSC.Set4Param(p->EllipsoidTrans4Param, deltaX, deltaY, rotate, scale);
        p->HasEllipsoidTransParam = 1;
    }

    internal static void GSBatchRasterImporter_SetEllipsoidTrans4InvertParam(GSC.GSBatchRasterImporter* p, double deltaX, double deltaY, double rotate, double scale)
    {
        GSC.Set4Param(p->EllipsoidTrans4InvertParam, deltaX, deltaY, rotate, scale);
        p->HasEllipsoidTransParam = 1;
    }

    // GSFeature, GSFeatureArray and GSFeatureList: a list holds features it does not own.
    internal static GSC.GSFeature* GSFeature_new() => GSC.New<GSC.GSFeature>();
    internal static GSC.GSFeatureArray* GSFeatureArray_new() => GSC.New<GSC.GSFeatureArray>();
    internal static int GSFeatureArray_GetLength(GSC.GSFeatureArray* p) => p->Length;
    internal static GSC.GSFeature* GSFeatureArray_GetAtIndex(GSC.GSFeatureArray* p, int index) => p->Items[index];

    internal static void GSFeatureArray_Add(GSC.GSFeatureArray* p, GSC.GSFeature* feature)
    {
        p->Items = (GSC.GSFeature**)NativeMemory.Realloc(p->Items, (nuint)((p->Length + 1) * sizeof(GSC.GSFeature*)));
        p->Items[p->Length++] = feature;
    }

    internal static GSC.GSFeatureList* GSFeatureList_new() => GSC.New<GSC.GSFeatureList>();

    internal static void GSFeatureList_del(GSC.GSFeatureList* p)
    {
        NativeMemory.Free(p->Features.Items);
        NativeMemory.Free(p);
    }

    internal static void GSFeatureList_SetLength(GSC.GSFeatureList* p, int length) => p->Features.Length = length;
    internal static void GSFeatureList_Add(GSC.GSFeatureList* p, GSC.GSFeature* features, uint count)
    {
        for (uint i = 0; i < count; i++)
        {
            GSFeatureArray_Add(&p->Features, features + i);
        }
    }

    // GSExtrudeBuilder
    internal static GSC.GSExtrudeBuilder* GSExtrudeBuilder_new() => GSC.New<GSC.GSExtrudeBuilder>();
    internal static void GSExtrudeBuilder_del(GSC.GSExtrudeBuilder* p) => NativeMemory.Free(p);
    internal static int GSExtrudeBuilder_GetUseOrgPoint(GSC.GSExtrudeBuilder* p) => p->UseOrgPoint;
    internal static void GSExtrudeBuilder_SetUseOrgPoint(GSC.GSExtrudeBuilder* p, byte value) => p->UseOrgPoint = value;
    internal static int GSExtrudeBuilder_GetLatLonData(GSC.GSExtrudeBuilder* p) => p->LatLonData;
    internal static void GSExtrudeBuilder_SetLatLonData(GSC.GSExtrudeBuilder* p, byte value) => p->LatLonData = value;
}
