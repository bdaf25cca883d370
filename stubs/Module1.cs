// Stand-in for the native engine's Module1 entry points over the TORVORIO objects: not the
// engine. The three-letter names are the engine's own and are kept as the wrappers call them.
using System.Runtime.InteropServices;
using TORVORIO;
using ZalveTia.Builder;

internal static unsafe class Module1
{
    /// <summary>
    /// Native allocation: zeroed memory of the given size.
    /// </summary>
    internal static void* @new(ulong size) => NativeMemory.AllocZeroed((nuint)size);

    internal static void @delete(void* p, ulong size) => NativeMemory.Free(p);

    /// <summary>
    /// The engine's licence service. This stand-in has no licence to grant: it always refuses.
    /// </summary>
    internal static bool CheckLicense() => false;

    // GS3DTilesBuilder
    internal static GS3DTilesBuilder* GS3DTilesBuilder_ctor(GS3DTilesBuilder* p, string sourceFile, string outputFolder)
    {
        p->Base.Init(sourceFile, outputFolder);
        return p;
    }

    internal static void GS3DTilesBuilder_dtor(GS3DTilesBuilder* p) => p->Base.Free();
    internal static int aqn(GS3DTilesBuilder* p) => p->MinLevel;
    internal static void aqm(GS3DTilesBuilder* p, int value) => p->MinLevel = value;
    internal static int aqp(GS3DTilesBuilder* p) => p->MaxLevel;
    internal static void aqo(GS3DTilesBuilder* p, int value) => p->MaxLevel = value;
    internal static byte aqr(GS3DTilesBuilder* p) => p->OutputProperty;
    internal static void aqq(GS3DTilesBuilder* p, byte value) => p->OutputProperty = value;
    internal static void aqs(GS3DTilesBuilder* p, int value) => p->ImageMaxSize = value;
    internal static void aqt(GS3DTilesBuilder* p, TextureCompressionType value) => p->TextureCompression = value;
    internal static void arf(GS3DTilesBuilder* p, int value) => p->EPSG = value;
    internal static bool aqv(GS3DTilesBuilder* p) => p->UseAddRefine;
    internal static void aqw(GS3DTilesBuilder* p, bool value) => p->UseAddRefine = value;
    internal static void aqx(GS3DTilesBuilder* p, enumUnit value) => p->UnitType = value;

    internal static void aqy(GS3DTilesBuilder* p, double deltaX, double deltaY, double rotate, double scale) => GSC.Set4Param(p->EllipsoidTrans4Param, deltaX, deltaY, rotate, scale);

    internal static int arc(GS3DTilesBuilder* p) => p->Base.Run(p->Base.SourcePath, GSO3DTilesBuilder.OnBIDGetProgressInfo);

    // GSBuilderDataProcessor
    internal static byte arg(GSBuilderDataProcessor* p) => p->Escape;

    // GSCADPointsToTerrainTif
    internal static void GSCADPointsToTerrainTif_dtor(GSCADPointsToTerrainTif* p) => p->Base.Free();

    // GSDataSource
    internal static GSDataSource* GSDataSource_ctor(GSDataSource* p, string path)
    {
        p->Path = (sbyte*)Marshal.StringToCoTaskMemUTF8(path);
        return p;
    }

    // GSDem2Polygon
    internal static GSDem2Polygon* GSDem2Polygon_ctor(GSDem2Polygon* p, string demFile, string outputFile)
    {
        p->Base.Init(demFile, outputFile);
        return p;
    }

    internal static void arw(GSDem2Polygon* p) => p->Base.Free();
    internal static void arx(GSDem2Polygon* p) => p->Base.Run(p->Base.SourcePath, null);

    // GSDigFillAnalyseBaseFile
    internal static GSDigFillAnalyseBaseFile* GSDigFillAnalyseBaseFile_ctor(GSDigFillAnalyseBaseFile* p) => p;
    internal static void GSDigFillAnalyseBaseFile_dtor(GSDigFillAnalyseBaseFile* p) { }
    internal static int asa(GSDigFillAnalyseBaseFile* p) => p->MaxSamplePntNum;
    internal static void asb(GSDigFillAnalyseBaseFile* p, int value) => p->MaxSamplePntNum = value;

    // GSGcmbTo3DTilesBuilder
    internal static GSGcmbTo3DTilesBuilder* GSGcmbTo3DTilesBuilder_ctor(GSGcmbTo3DTilesBuilder* p, string gcmbFile, string outputFolder)
    {
        p->Base.Init(gcmbFile, outputFolder);
        return p;
    }

    internal static void GSGcmbTo3DTilesBuilder_dtor(GSGcmbTo3DTilesBuilder* p) => p->Base.Free();
    internal static int ask(GSGcmbTo3DTilesBuilder* p) => p->MinLevel;
    internal static void asj(GSGcmbTo3DTilesBuilder* p, int value) => p->MinLevel = value;
    internal static int asi(GSGcmbTo3DTilesBuilder* p) => p->MaxLevel;
    internal static void ash(GSGcmbTo3DTilesBuilder* p, int value) => p->MaxLevel = value;
    internal static int asl(GSGcmbTo3DTilesBuilder* p) => p->Base.Run(p->Base.SourcePath, GSOGcmbTo3DTilesBuilder.OnBIDGetProgressInfo);

    // GSLDBDataSourceBuilder: packs its data source into the LDB file.
    internal static GSLDBDataSourceBuilder* GSLDBDataSourceBuilder_ctor(GSLDBDataSourceBuilder* p, string ldbFile)
    {
        p->Base.Init(null, ldbFile);
        return p;
    }

    internal static void GSLDBDataSourceBuilder_dtor(GSLDBDataSourceBuilder* p) => p->Base.Free();
    internal static void ata(GSLDBDataSourceBuilder* p, GSDataSource* dataSource) => p->DataSource = dataSource;

    internal static int asv(GSLDBDataSourceBuilder* p)
    {
        sbyte* source = p->DataSource != null ? p->DataSource->Path : null;
        return p->Base.Run(source, GSOLDBDataSourceBuilder.OnBIDGetProgressInfo, GSOLDBDataSourceBuilder.OnBIDGetSubProgressInfo);
    }

    // GSLRPToMBT
    internal static GSLRPToMBT* GSLRPToMBT_ctor(GSLRPToMBT* p, string lrpPath, string mbtFile)
    {
        p->Base.Init(lrpPath, mbtFile);
        return p;
    }

    internal static void GSLRPToMBT_dtor(GSLRPToMBT* p) => p->Base.Free();
    internal static int ati(GSLRPToMBT* p) => p->MinLevel;
    internal static void ath(GSLRPToMBT* p, int value) => p->MinLevel = value;
    internal static int atk(GSLRPToMBT* p) => p->MaxLevel;
    internal static void atj(GSLRPToMBT* p, int value) => p->MaxLevel = value;
    internal static byte atm(GSLRPToMBT* p) => p->IsTransProjection;
    internal static void atl(GSLRPToMBT* p, byte value) => p->IsTransProjection = value;
    internal static int atn(GSLRPToMBT* p) => p->Base.Run(p->Base.SourcePath, GSOLRPToMBT.OnBIDGetProgressInfo);

    // GSMBTToLRP
    internal static GSMBTToLRP* GSMBTToLRP_ctor(GSMBTToLRP* p, string mbtFile, string lrpPath)
    {
        p->Base.Init(mbtFile, lrpPath);
        return p;
    }

    internal static void GSMBTToLRP_dtor(GSMBTToLRP* p) => p->Base.Free();
    internal static int atu(GSMBTToLRP* p) => p->MinLevel;
    internal static void att(GSMBTToLRP* p, int value) => p->MinLevel = value;
    internal static int atw(GSMBTToLRP* p) => p->MaxLevel;
    internal static void atv(GSMBTToLRP* p, int value) => p->MaxLevel = value;
    internal static int atx(GSMBTToLRP* p) => p->Base.Run(p->Base.SourcePath, GSOMBTToLRP.OnBIDGetProgressInfo);

    // GSSkpToGcm
    internal static GSSkpToGcm* GSSkpToGcm_ctor(GSSkpToGcm* p, string skpFile, string gcmFile)
    {
        p->Base.Init(skpFile, gcmFile);
        return p;
    }

    internal static void GSSkpToGcm_dtor(GSSkpToGcm* p) => p->Base.Free();
    internal static void bcr(GSSkpToGcm* p, enumUnit value) => p->UnitType = value;
    internal static void bcs(GSSkpToGcm* p) => p->Base.Run(p->Base.SourcePath, GSOSkpToGcm.OnBIDGetProgressInfo);
}
