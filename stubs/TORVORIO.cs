// Stand-in for the native engine (namespace TORVORIO): not the engine. Each native object is a
// plain unmanaged struct that keeps what the wrappers set; a run succeeds only when its source
// path exists, reports progress through the wrapper's callbacks and writes no output.
using System;
using System.IO;
using System.Runtime.InteropServices;
using ZalveTia.Builder;

namespace TORVORIO
{
    internal enum TextureCompressionType
    {
        TC_NONE,
        TC_DXT,
        TC_PVRTC,
        TC_ETC
    }

    internal enum enumUnit
    {
        Unit_Inch,
        Unit_Meter,
        Unit_CM,
        Unit_MM
    }

    /// <summary>
    /// The common part that every builder struct begins with: escape flag, progress of the last
    /// run, and the source and target paths as native UTF-8 strings.
    /// </summary>
    internal unsafe struct GSBuilderDataProcessor
    {
        public byte Escape;
        public int Progress;
        public sbyte* SourcePath;
        public sbyte* TargetPath;

        public void Init(string sourcePath, string targetPath)
        {
            SourcePath = (sbyte*)Marshal.StringToCoTaskMemUTF8(sourcePath);
            TargetPath = (sbyte*)Marshal.StringToCoTaskMemUTF8(targetPath);
        }

        public void Free()
        {
            Marshal.FreeCoTaskMem((IntPtr)SourcePath);
            Marshal.FreeCoTaskMem((IntPtr)TargetPath);
            SourcePath = null;
            TargetPath = null;
        }

        /// <summary>
        /// Allocates a zeroed builder struct of type T, which begins with this common part.
        /// </summary>
        public static T* New<T>(string sourcePath, string targetPath) where T : unmanaged
        {
            T* p = (T*)NativeMemory.AllocZeroed((nuint)sizeof(T));
            ((GSBuilderDataProcessor*)p)->Init(sourcePath, targetPath);
            return p;
        }

        public static void Delete(void* p)
        {
            ((GSBuilderDataProcessor*)p)->Free();
            NativeMemory.Free(p);
        }

        /// <summary>
        /// Runs the job on the given source: it succeeds (1) when the source exists as a file or a
        /// folder, and reports its progress up to 100; otherwise it reports why and returns 0.
        /// </summary>
        public int Run(sbyte* source, Action<BIDGetProgressInfoEventArgs> progress, Action<BIDGetSubProgressInfoEventArgs> subProgress = null)
        {
            string path = Marshal.PtrToStringUTF8((IntPtr)source);
            Progress = 0;
            if (!File.Exists(path) && !Directory.Exists(path))
            {
                string why = path == null ? "No source was given" : "Source not found: " + path;
                progress?.Invoke(new BIDGetProgressInfoEventArgs(why, 0));
                return 0;
            }
            progress?.Invoke(new BIDGetProgressInfoEventArgs("Reading " + path, 0));
            subProgress?.Invoke(new BIDGetSubProgressInfoEventArgs("Read " + path, 100));
            Progress = 100;
            progress?.Invoke(new BIDGetProgressInfoEventArgs("Finished", 100));
            return 1;
        }
    }

    internal unsafe struct GS3DTilesBuilder
    {
        public GSBuilderDataProcessor Base;
        public int MinLevel;
        public int MaxLevel;
        public byte OutputProperty;
        public int ImageMaxSize;
        public TextureCompressionType TextureCompression;
        public int EPSG;
        public bool UseAddRefine;
        public enumUnit UnitType;
        public fixed double EllipsoidTrans4Param[4];
    }

    internal struct GSCADPointsToTerrainTif
    {
        public GSBuilderDataProcessor Base;
    }

    internal unsafe struct GSDataSource
    {
        public sbyte* Path;
    }

    internal struct GSDem2Polygon
    {
        public GSBuilderDataProcessor Base;
    }

    internal struct GSDigFillAnalyseBaseFile
    {
        public int MaxSamplePntNum;
    }

    internal struct GSGcmbTo3DTilesBuilder
    {
        public GSBuilderDataProcessor Base;
        public int MinLevel;
        public int MaxLevel;
    }

    internal unsafe struct GSLDBDataSourceBuilder
    {
        public GSBuilderDataProcessor Base;
        public GSDataSource* DataSource;
    }

    internal struct GSLRPToMBT
    {
        public GSBuilderDataProcessor Base;
        public int MinLevel;
        public int MaxLevel;
        public byte IsTransProjection;
    }

    internal struct GSMBTToLRP
    {
        public GSBuilderDataProcessor Base;
        public int MinLevel;
        public int MaxLevel;
    }

    internal struct GSSkpToGcm
    {
        public GSBuilderDataProcessor Base;
        public enumUnit UnitType;
    }
}
