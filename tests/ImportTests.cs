/*
 * Tests the batch importers for LAS, LOB and LXM. Settings written through the wrappers are
 * checked on the native structs, and enum arguments are checked against their native integer
 * codes. Runs on the existing and missing paths are judged through progress events, and settings
 * written after Dispose are expected to read back false.
 */
using Xunit;

namespace ZalveTia.Builder.Tests
{
    public class GSOBatchImportLASTests
    {
        [Fact]
        public unsafe void EscapeReachesTheNativeImporterUntilDisposed()
        {
            GSOBatchImportLAS importer = new GSOBatchImportLAS();
            importer.Escape = true;
            // Setting Escape to true writes 1 into the Escape byte of the native base struct, and
            // the getter reads that byte back.
            Assert.Equal(1, Native.Of<GSC.GSBatchImportLAS>(importer)->Base.Escape);
            Assert.True(importer.Escape);

            importer.Dispose();
            // After Dispose the setter is not kept, so the getter reports false even straight
            // after setting true.
            importer.Escape = true;
            Assert.False(importer.Escape);
        }
    }

    public class GSOBatchImportLOBTests
    {
        [Fact]
        public unsafe void ImportsLOBWithProgressAndSubProgress()
        {
            Progress progress = new Progress();
            Progress subProgress = new Progress();
            using GSOBatchImportLOB importer = new GSOBatchImportLOB(Paths.Existing, Paths.Output);
            importer.BIDGetProgressInfoEvent += progress.On;
            importer.BIDGetSubProgressInfoEvent += subProgress.On;
            importer.ConfigFileCreated = true;

            // The first constructor path reads back as ImputFilePath and the second as
            // SaveFilePath.
            Assert.Equal(Paths.Existing, importer.ImputFilePath);
            Assert.Equal(Paths.Output, importer.SaveFilePath);
            Assert.True(importer.ConfigFileCreated);
            // Import returns nothing here, so success is judged by the last progress and
            // sub-progress events reaching 100.
            importer.Import();
            Assert.Equal(100, progress.Last.Percentage);
            Assert.Equal(100, subProgress.Last.Percentage);

            using GSOBatchImportLOB missing = new GSOBatchImportLOB(Paths.Missing, Paths.Output);
            // missing has no handler attached, so the checks below rely on its failure message
            // reaching the handler added to the first importer.
            missing.Import();
            Assert.Contains(Paths.Missing, progress.Last.Message);
            Assert.NotEqual(100, progress.Last.Percentage);
        }

        [Fact]
        public unsafe void CompressionModesAndImportSetTheNativeSettings()
        {
            using GSOBatchImportLOB importer = new GSOBatchImportLOB(Paths.Existing, Paths.Output);
            GSC.GSBatchLOBImporter* native = Native.Of<GSC.GSBatchLOBImporter>(importer);

            // The memory-saving mode turns quick compression on (1) at a rate of 0.75.
            importer.TextureCompressionMode(CompressMode.CM_SaveMemoryCompress);
            Assert.Equal(1, native->QuickCompress);
            Assert.Equal(0.75f, native->QuickCompressRate);

            // DXT mode turns quick compression back off and sets texture quality 1 with a
            // high-quality rate of 1.
            importer.TextureCompressionMode(CompressMode.CM_DXTCompress);
            Assert.Equal(0, native->QuickCompress);
            Assert.Equal(1, native->TextureQuality);
            Assert.Equal(1f, native->HiQualityTextureRate);

            // Out-of-range values are written first, so the assertions show that Import itself
            // resets the storage type to TypeFile and the dynamic load percentage to 0.
            native->StorageType = (GSC.StorageType)7;
            native->DynLoadPer = 50;
            importer.Import();
            Assert.Equal(GSC.StorageType.TypeFile, native->StorageType);
            Assert.Equal(0, native->DynLoadPer);
        }

        [Fact]
        public void ConfigFileFlagReadsFalseOnceDisposed()
        {
            GSOBatchImportLOB importer = new GSOBatchImportLOB(Paths.Existing, Paths.Output);
            importer.ConfigFileCreated = true;
            importer.Dispose();
            importer.ConfigFileCreated = true;
            Assert.False(importer.ConfigFileCreated);
        }
    }

    public class GSOBatchImportLXMTests
    {
        [Fact]
        public void ProcessesLXMWithProgressAndSubProgress()
        {
            Progress progress = new Progress();
            Progress subProgress = new Progress();
            using GSOBatchImportLXM importer = new GSOBatchImportLXM(Paths.Existing, "project.scmpt", Paths.Output);
            importer.BIDGetProgressInfoEvent += progress.On;
            importer.BIDGetSubProgressInfoEvent += subProgress.On;
            importer.OriginSetted = true;

            Assert.Equal("project.scmpt", importer.PrjPath);
            Assert.Equal(Paths.Output, importer.SaveFilePath);
            Assert.True(importer.OriginSetted);
            importer.Process();
            Assert.Equal(100, progress.Last.Percentage);
            Assert.Equal(100, subProgress.Last.Percentage);

            using GSOBatchImportLXM missing = new GSOBatchImportLXM(Paths.Missing, "project.scmpt", Paths.Output);
            missing.Process();
            Assert.Contains(Paths.Missing, progress.Last.Message);
            Assert.NotEqual(100, progress.Last.Percentage);
        }

        [Fact]
        public unsafe void ModesReachTheEngineWithTheirNativeCodes()
        {
            using GSOBatchImportLXM importer = new GSOBatchImportLXM(Paths.Existing, "project.scmpt", Paths.Output);
            GSC.GSBacheImportLXMToCache* native = Native.Of<GSC.GSBacheImportLXMToCache>(importer);

            // The values alternate so that each assertion shows a fresh write: absolute is 2,
            // clamp to ground 0 and relative to ground 1.
            importer.AltitudeMode(Enum_AltitudeMode.AM_Absolute);
            Assert.Equal(2, native->AltitudeMode);
            importer.AltitudeMode(Enum_AltitudeMode.AM_ClampToGround);
            Assert.Equal(0, native->AltitudeMode);
            importer.AltitudeMode(Enum_AltitudeMode.AM_RelativeToGround);
            Assert.Equal(1, native->AltitudeMode);

            // Customize is code 1 and default 0; for names, object number is 1 and attribute name
            // 0.
            importer.OriginType(Enum_OriginType.OT_Customize);
            Assert.Equal(1, native->OriginType);
            importer.OriginType(Enum_OriginType.OT_Default);
            Assert.Equal(0, native->OriginType);

            importer.NameMode(Enum_NameMode.NM_ObjectNumber);
            Assert.Equal(1, native->NameMode);
            importer.NameMode(Enum_NameMode.NM_AttributeName);
            Assert.Equal(0, native->NameMode);

            // Texture modes map copy to 1, convert to 0 and copy with compression to 2.
            importer.TextureProcessMode(Enum_TextureProcessMode.TPM_CopyTexture);
            Assert.Equal(1, native->TextureProcessMode);
            importer.TextureProcessMode(Enum_TextureProcessMode.TPM_ConvertToLli);
            Assert.Equal(0, native->TextureProcessMode);
            importer.TextureProcessMode(Enum_TextureProcessMode.TPM_CopyTextureCompression);
            Assert.Equal(2, native->TextureProcessMode);

            importer.OriginSetted = true;
            // OriginSetted set to true is stored natively as 1.
            Assert.Equal(1, native->OriginSetted);
        }

        [Fact]
        public void OriginSettingsFallBackOnceDisposed()
        {
            GSOBatchImportLXM importer = new GSOBatchImportLXM(Paths.Existing, "project.scmpt", Paths.Output);
            importer.Dispose();
            // Once the importer is disposed, setting OriginSetted is not kept and the getter reads
            // false.
            importer.OriginSetted = true;
            Assert.False(importer.OriginSetted);
        }
    }
}
