/*
 * Tests raster merging and raster import setup. Merge runs succeed on the existing path and fail
 * on the missing one, and enum settings are checked against the integer codes in the native
 * structs read by reflection. The importer tests cover plain settings, ellipsoid parameters,
 * import and restriction modes, restricted regions that replace earlier ones, and the values its
 * getters return after Dispose.
 */
using ZalveTia.Data;
using Xunit;

namespace ZalveTia.Builder.Tests
{
    public class GSOBatchMergeRasterTests
    {
        [Fact]
        public void MergesRastersWithProgress()
        {
            Progress progress = new Progress();
            using GSOBatchMergeRaster merge = new GSOBatchMergeRaster(Paths.Existing, Paths.Output);
            merge.BIDGetProgressInfoEvent += progress.On;
            merge.StorageType = EnumMergeStorageType.LXP;

            // The second constructor argument is read back as the save path.
            Assert.Equal(Paths.Output, merge.SaveFilePath);
            Assert.Equal(EnumMergeStorageType.LXP, merge.StorageType);
            // All three merge targets run on the same wrapper and each returns true for the
            // existing source; the last of them leaves progress at 100.
            Assert.True(merge.MergeToLRPImage());
            Assert.True(merge.MergeToImage());
            Assert.True(merge.MergeToLRPTerrain());
            Assert.Equal(100, progress.Last.Percentage);

            using GSOBatchMergeRaster missing = new GSOBatchMergeRaster(Paths.Missing, Paths.Output);
            // Each target fails on its own for the missing source. missing has no handler, so the
            // message check expects its events to reach the first wrapper's handler.
            Assert.False(missing.MergeToLRPImage());
            Assert.False(missing.MergeToImage());
            Assert.False(missing.MergeToLRPTerrain());
            Assert.Contains(Paths.Missing, progress.Last.Message);
        }

        [Fact]
        public unsafe void StorageAndFilterModesUseTheNativeCodes()
        {
            using GSOBatchMergeRaster merge = new GSOBatchMergeRaster(Paths.Existing, Paths.Output);
            GSC.GSRasterMerge* native = Native.Of<GSC.GSRasterMerge>(merge);

            // QTP is stored as the native OID and LXP as LOP, so the wrapper's storage names
            // differ from the native ones.
            merge.StorageType = EnumMergeStorageType.QTP;
            Assert.Equal(GSC.GSERIStorageType.OID, native->StorageType);
            merge.StorageType = EnumMergeStorageType.LXP;
            Assert.Equal(GSC.GSERIStorageType.LOP, native->StorageType);

            // Overlap region is code 1 and all region is code 2.
            merge.NoValueFilterMode(Enum_NoValueFilterMode.NVFM_OverlapRegion);
            Assert.Equal(1, native->NoValueFilterMode);
            merge.NoValueFilterMode(Enum_NoValueFilterMode.NVFM_Allregion);
            Assert.Equal(2, native->NoValueFilterMode);
        }
    }

    public class GSOBatchRasterImporterTests
    {
        [Fact]
        public unsafe void SetsUpARasterImport()
        {
            using GSOBatchRasterImporter importer = new GSOBatchRasterImporter();
            importer.MinLevel = 3;
            importer.MaxLevel = 15;
            importer.GeoReferenceType = EnumGeoReferenceType.Projected;
            importer.StorageType = EnumStorageType.OID;
            // The thread count and thread cache size are checked only on the native struct below.
            importer.MaxThreadNum = 4;
            importer.ThreadCacheSize = 256.5f;
            importer.NoValueFilterUsed = true;
            importer.MutiThread = true;
            importer.BandIndexes = new[] { 3, 2, 1 };
            importer.StetchType = Enum_StetchType.ST_Gamma;
            importer.StretchClipMin = 0.02f;
            importer.StretchClipMax = 0.98f;
            importer.StretchGama = 1.8f;
            importer.IgnoreAlpha = true;

            Assert.Equal(3, importer.MinLevel);
            Assert.Equal(15, importer.MaxLevel);
            Assert.Equal(EnumGeoReferenceType.Projected, importer.GeoReferenceType);
            Assert.Equal(EnumStorageType.OID, importer.StorageType);
            Assert.True(importer.NoValueFilterUsed);
            Assert.True(importer.MutiThread);
            // Assert.Equal compares the band index arrays element by element, in the order 3, 2,
            // 1.
            Assert.Equal(new[] { 3, 2, 1 }, importer.BandIndexes);
            Assert.Equal(Enum_StetchType.ST_Gamma, importer.StetchType);
            Assert.Equal(0.02f, importer.StretchClipMin);
            Assert.Equal(0.98f, importer.StretchClipMax);
            Assert.Equal(1.8f, importer.StretchGama);
            Assert.True(importer.IgnoreAlpha);

            GSC.GSBatchRasterImporter* native = Native.Of<GSC.GSBatchRasterImporter>(importer);
            Assert.Equal(4, native->MaxThreadNum);
            Assert.Equal(256.5f, native->ThreadCacheSize);
            // Both boolean settings are stored natively as 1.
            Assert.Equal(1, native->NoValueFilterUsed);
            Assert.Equal(1, native->MultiThread);
        }

        [Fact]
        public unsafe void EllipsoidParametersAreSetAndCleared()
        {
            using GSOBatchRasterImporter importer = new GSOBatchRasterImporter();
            // A new importer starts with no ellipsoid parameters.
            Assert.False(importer.HasEllipsoidTransParam());

            importer.SetEllipsoidTrans4Param(10, 20, 0.5, 1.01);
            importer.SetEllipsoidTrans4InvertParam(-10, -20, -0.5, 0.99);
            GSC.GSBatchRasterImporter* native = Native.Of<GSC.GSBatchRasterImporter>(importer);
            Assert.True(importer.HasEllipsoidTransParam());
            // Index 2 holds the third argument of the forward set, 0.5, and index 1 of the inverse
            // set holds its second argument, -20.
            Assert.Equal(0.5, native->EllipsoidTrans4Param[2]);
            Assert.Equal(-20, native->EllipsoidTrans4InvertParam[1]);

            // Clearing makes HasEllipsoidTransParam false again.
            importer.ClearEllipsoidTransParam();
            Assert.False(importer.HasEllipsoidTransParam());
        }

        [Fact]
        public unsafe void ImportTypeAndRestrictModeUseTheNativeCodes()
        {
            using GSOBatchRasterImporter importer = new GSOBatchRasterImporter();
            GSC.GSBatchRasterImporter* native = Native.Of<GSC.GSBatchRasterImporter>(importer);

            // Terrain is code 1 and image 0; setting image after terrain makes the 0 a visible
            // write.
            importer.SetImportType(Enum_ImportType.IT_Terrain);
            Assert.Equal(1, native->ImportType);
            importer.SetImportType(Enum_ImportType.IT_Image);
            Assert.Equal(0, native->ImportType);

            // Restriction modes map rough filter to 2, precision filter to 1 and no filter to 0.
            importer.SetRestricMode(Enum_RestricMode.RM_RougnFilter);
            Assert.Equal(2, native->RestrictedMode);
            importer.SetRestricMode(Enum_RestricMode.RM_PrecisionFilter);
            Assert.Equal(1, native->RestrictedMode);
            importer.SetRestricMode(Enum_RestricMode.RM_NoFilter);
            Assert.Equal(0, native->RestrictedMode);
        }

        [Fact]
        public unsafe void RestrictedRegionsReplaceTheEarlierOnesAndIgnoreNullOrEmptySets()
        {
            using GSOBatchRasterImporter importer = new GSOBatchRasterImporter();
            // Native.Of needs exactly one field of type GSFeatureList* on the importer, the one
            // that holds the region list.
            GSC.GSFeatureList* regions = Native.Of<GSC.GSFeatureList>(importer);
            GSOFeatures first = new GSOFeatures();
            first.Add(new GSOFeature());
            first.Add(new GSOFeature());
            GSOFeatures second = new GSOFeatures();
            GSOFeature kept = new GSOFeature();
            second.Add(kept);

            importer.SetRestrictedRegions(first);
            Assert.Equal(2, regions->Features.Length);
            // The second set replaces the first rather than adding to it: 2 regions become 1, and
            // the one left is the native handle of kept.
            importer.SetRestrictedRegions(second);
            Assert.Equal(1, regions->Features.Length);
            Assert.True(regions->Features.Items[0] == kept.gscHandle);

            // A null set and an empty set are both ignored, so the one region from before stays.
            importer.SetRestrictedRegions(null);
            importer.SetRestrictedRegions(new GSOFeatures());
            Assert.Equal(1, regions->Features.Length);
        }

        [Fact]
        public void SettingsFallBackToDefaultsOnceDisposed()
        {
            GSOBatchRasterImporter importer = new GSOBatchRasterImporter();
            importer.GeoReferenceType = EnumGeoReferenceType.Projected;
            importer.StorageType = EnumStorageType.OID;
            importer.Dispose();

            // After Dispose these writes are not kept and throw nothing, SetRestrictedRegions
            // included.
            importer.NoValueFilterUsed = true;
            importer.MutiThread = true;
            GSOFeatures regions = new GSOFeatures();
            regions.Add(new GSOFeature());
            importer.SetRestrictedRegions(regions);
            // The getters fall back: the geo reference type to its default value, the storage type
            // to LRP and both flags to false.
            Assert.Equal(default(EnumGeoReferenceType), importer.GeoReferenceType);
            Assert.Equal(EnumStorageType.LRP, importer.StorageType);
            Assert.False(importer.NoValueFilterUsed);
            Assert.False(importer.MutiThread);
        }
    }
}
