/*
 * Runs each conversion wrapper end to end. A typical test sets properties and checks them, either
 * through the getters or through the native struct that Native.Of finds by reflection. It then
 * runs the job on the existing temp folder, expecting success and a last progress of 100. Next it
 * builds a second wrapper on the missing path, expecting failure with that path in the last
 * message. A run succeeds only when its source exists as a file or folder, and where a test
 * disposes a wrapper itself it then expects that wrapper's run to report failure.
 */
using TORVORIO;
using Xunit;

namespace ZalveTia.Builder.Tests
{
    public class GSOGcmbTo3DTilesBuilderTests
    {
        [Fact]
        public void BuildsGcmbTo3DTiles()
        {
            Progress progress = new Progress();
            using GSOGcmbTo3DTilesBuilder builder = new GSOGcmbTo3DTilesBuilder(Paths.Existing, Paths.Output);
            // Progress keeps every event in order and Last returns the newest, so each check below
            // reads the final event of the most recent run; Last throws when no event has been
            // raised at all.
            builder.BIDGetProgressInfoEvent += progress.On;
            builder.MinLevel = 1;
            builder.MaxLevel = 19;

            Assert.Equal(1, builder.MinLevel);
            Assert.Equal(19, builder.MaxLevel);
            // Build returns true only for a source that exists, and the temp folder counts because
            // it is a directory.
            Assert.True(builder.Build());
            Assert.Equal(100, progress.Last.Percentage);

            using GSOGcmbTo3DTilesBuilder missing = new GSOGcmbTo3DTilesBuilder(Paths.Missing, Paths.Output);
            // missing has no handler of its own, so the message check relies on its failure being
            // reported to the handler added to builder.
            Assert.False(missing.Build());
            Assert.Contains(Paths.Missing, progress.Last.Message);
        }
    }

    public class GSOImageCacheBuilderTests
    {
        [Fact]
        public void BuildsAnImageCache()
        {
            Progress progress = new Progress();
            using GSOImageCacheBuilder builder = new GSOImageCacheBuilder(Paths.Existing, Paths.Output, CacheImageType.ImagePyramid);
            builder.BIDGetProgressInfoEvent += progress.On;
            builder.SampleSize = 512;

            // ImageType reads back the cache type passed to the constructor.
            Assert.Equal(CacheImageType.ImagePyramid, builder.ImageType);
            Assert.Equal(512, builder.SampleSize);
            Assert.True(builder.Build());
            Assert.Equal(100, progress.Last.Percentage);

            using GSOImageCacheBuilder missing = new GSOImageCacheBuilder(Paths.Missing, Paths.Output, CacheImageType.TIFFCache);
            // With TIFFCache as the type, the missing source still makes Build fail.
            Assert.False(missing.Build());
            Assert.Contains(Paths.Missing, progress.Last.Message);
        }
    }

    public class GSOLRPToMBTTests
    {
        [Fact]
        public void ConvertsLRPToMBT()
        {
            Progress progress = new Progress();
            using GSOLRPToMBT builder = new GSOLRPToMBT(Paths.Existing, Paths.Output);
            builder.BIDGetProgressInfoEvent += progress.On;
            builder.MinLevel = 4;
            builder.MaxLevel = 16;
            builder.IsTransProjection = true;

            Assert.Equal(4, builder.MinLevel);
            Assert.Equal(16, builder.MaxLevel);
            Assert.True(builder.IsTransProjection);
            Assert.True(builder.Build());
            Assert.Equal(100, progress.Last.Percentage);

            using GSOLRPToMBT missing = new GSOLRPToMBT(Paths.Missing, Paths.Output);
            Assert.False(missing.Build());
            Assert.Contains(Paths.Missing, progress.Last.Message);
        }
    }

    public class GSOLRPToTifTests
    {
        [Fact]
        public void ConvertsLRPToTif()
        {
            using GSOLRPToTif builder = new GSOLRPToTif(Paths.Existing, Paths.Output);
            // No handler is attached here, so only the return value of Build is checked.
            Assert.True(builder.Build());

            using GSOLRPToTif missing = new GSOLRPToTif(Paths.Missing, Paths.Output);
            Assert.False(missing.Build());
        }
    }

    public class GSOMBTToLRPTests
    {
        [Fact]
        public void ConvertsMBTToLRP()
        {
            Progress progress = new Progress();
            using GSOMBTToLRP builder = new GSOMBTToLRP(Paths.Existing, Paths.Output);
            builder.BIDGetProgressInfoEvent += progress.On;
            builder.MinLevel = 5;
            builder.MaxLevel = 14;

            Assert.Equal(5, builder.MinLevel);
            Assert.Equal(14, builder.MaxLevel);
            Assert.True(builder.Build());
            Assert.Equal(100, progress.Last.Percentage);

            using GSOMBTToLRP missing = new GSOMBTToLRP(Paths.Missing, Paths.Output);
            Assert.False(missing.Build());
            Assert.Contains(Paths.Missing, progress.Last.Message);
        }
    }

    public class GSOPointCloudTo3DTilesBuilderTests
    {
        [Fact]
        public unsafe void BuildsPointCloudTo3DTilesUntilDisposed()
        {
            Progress progress = new Progress();
            // This is not a using declaration because the test disposes the builder itself and
            // then checks that a run after Dispose fails.
            GSOPointCloudTo3DTilesBuilder builder = new GSOPointCloudTo3DTilesBuilder(Paths.Existing, Paths.Output);
            builder.BIDGetProgressInfoEvent += progress.On;
            builder.SourceFileIsLonLat(true);
            builder.SetSRS(4547);
            builder.SetEllipsoidTrans4Param(100, 200, 0.1, 1.0001);

            // The native pointer is read before Dispose and must not be used after it.
            GSC.GSPointCloudTo3DTilesBuilder* native = Native.Of<GSC.GSPointCloudTo3DTilesBuilder>(builder);
            Assert.True(native->SourceFileIsLonLat);
            Assert.Equal(4547, native->SRS);
            // Index 1 of the four ellipsoid parameters holds the second argument, 200.
            Assert.Equal(200, native->EllipsoidTrans4Param[1]);
            Assert.True(builder.StartBuild());
            Assert.Equal(100, progress.Last.Percentage);

            using GSOPointCloudTo3DTilesBuilder missing = new GSOPointCloudTo3DTilesBuilder(Paths.Missing, Paths.Output);
            Assert.False(missing.StartBuild());
            Assert.Contains(Paths.Missing, progress.Last.Message);

            builder.Dispose();
            // After Dispose, StartBuild returns false instead of throwing.
            Assert.False(builder.StartBuild());
        }
    }

    public class GSOLDBDataSourceBuilderTests
    {
        [Fact]
        public void PacksOnlyADataSourceThatExists()
        {
            Progress progress = new Progress();
            Progress subProgress = new Progress();
            // This builder takes only an output path; its source comes from the data source set
            // later.
            GSOLDBDataSourceBuilder builder = new GSOLDBDataSourceBuilder(Paths.Output);
            builder.BIDGetProgressInfoEvent += progress.On;
            builder.BIDGetSubProgressInfoEvent += subProgress.On;

            // With no data source set, the pack fails and the last event carries a percentage
            // below 100.
            Assert.False(builder.StartPack());
            Assert.NotEqual(100, progress.Last.Percentage);
            builder.SetDataSource(new GSODataSource(Paths.Missing));
            Assert.False(builder.StartPack());
            Assert.Contains(Paths.Missing, progress.Last.Message);

            // Replacing the missing data source with an existing one lets the same builder
            // succeed, and the sub-progress handler also sees 100.
            builder.SetDataSource(new GSODataSource(Paths.Existing));
            Assert.True(builder.StartPack());
            Assert.Equal(100, progress.Last.Percentage);
            Assert.Equal(100, subProgress.Last.Percentage);

            builder.Dispose();
            // Packing after Dispose returns false.
            Assert.False(builder.StartPack());
        }
    }

    public class GSOMergeRootNodeTests
    {
        [Fact]
        public unsafe void MergesRootNodeLodsUntilDisposed()
        {
            Progress progress = new Progress();
            Progress subProgress = new Progress();
            GSOMergeRootNode merge = new GSOMergeRootNode(Paths.Existing, Paths.Output);
            merge.BIDGetProgressInfoEvent += progress.On;
            merge.BIDGetSubProgressInfoEvent += subProgress.On;
            merge.ForceMerge = true;

            Assert.Equal(Paths.Existing, merge.ImputFilePath);
            Assert.Equal(Paths.Output, merge.SaveFilePath);
            // ForceMerge set to true is stored natively as 1.
            Assert.Equal(1, Native.Of<GSC.GSMergeOpRoot>(merge)->ForceMerge);
            // Process is a property whose read runs the merge and yields whether it succeeded.
            Assert.True(merge.Process);
            Assert.Equal(100, progress.Last.Percentage);
            Assert.Equal(100, subProgress.Last.Percentage);

            using GSOMergeRootNode missing = new GSOMergeRootNode(Paths.Missing, Paths.Output);
            Assert.False(missing.Process);
            Assert.Contains(Paths.Missing, progress.Last.Message);

            merge.Dispose();
            // Reading Process after Dispose gives false.
            Assert.False(merge.Process);
        }

        [Fact]
        public unsafe void TriangleCountAndTextureSizeReadBackOnTheirOwn()
        {
            using GSOMergeRootNode merge = new GSOMergeRootNode(Paths.Existing, Paths.Output);
            merge.TraingleNum = 30000;
            merge.TextureWidth = 1024;
            merge.TextureHeight = 2048;

            Assert.Equal(30000, merge.TraingleNum);
            // TextureWidth and TextureHeight both read back the one native value
            // MinMaxMergeTextureSize. The later height of 2048 therefore replaces the width of
            // 1024, and both read 2048.
            Assert.Equal(2048, merge.TextureWidth);
            Assert.Equal(2048, merge.TextureHeight);
            // The triangle count lands in MinMaxTriangleSize unchanged, as 30000.
            Assert.Equal(30000, Native.Of<GSC.GSMergeOpRoot>(merge)->MinMaxTriangleSize);
            Assert.Equal(2048, Native.Of<GSC.GSMergeOpRoot>(merge)->MinMaxMergeTextureSize);
        }
    }

    public class GSOModelConvertorTests
    {
        [Fact]
        public unsafe void ConvertsModelsWithProgress()
        {
            Progress progress = new Progress();
            using GSOModelConvertor convertor = new GSOModelConvertor(Paths.Existing, Paths.Output);
            convertor.BIDGetProgressInfoEvent += progress.On;
            convertor.HasRotate = true;
            convertor.IsUnitize = true;

            Assert.True(convertor.HasRotate);
            Assert.True(convertor.IsUnitize);
            Assert.False(convertor.Escape);
            // Writing the native Escape byte directly shows that the Escape getter reads the value
            // held in the native base struct.
            Native.Of<GSC.GSModelConvertor>(convertor)->Base.Escape = 1;
            Assert.True(convertor.Escape);
            // Convert returns nothing, and even with Escape set the run still reports 100, as the
            // next check expects.
            convertor.Convert();
            Assert.Equal(100, progress.Last.Percentage);

            using GSOModelConvertor missing = new GSOModelConvertor(Paths.Missing, Paths.Output);
            missing.Convert();
            Assert.Contains(Paths.Missing, progress.Last.Message);
            // A failed run ends on its message at 0%, so the last percentage is not 100.
            Assert.NotEqual(100, progress.Last.Percentage);
        }
    }

    public class GSOSkpToGcmTests
    {
        [Fact]
        public unsafe void ConvertsSkpToGcmWithProgress()
        {
            Progress progress = new Progress();
            using GSOSkpToGcm convertor = new GSOSkpToGcm(Paths.Existing, Paths.Output);
            convertor.BIDGetProgressInfoEvent += progress.On;

            Assert.False(convertor.Escape);
            // As with the model convertor, the escape flag is read from the native base struct.
            Native.Of<GSSkpToGcm>(convertor)->Base.Escape = 1;
            Assert.True(convertor.Escape);
            convertor.Build();
            Assert.Equal(100, progress.Last.Percentage);

            using GSOSkpToGcm missing = new GSOSkpToGcm(Paths.Missing, Paths.Output);
            missing.Build();
            Assert.Contains(Paths.Missing, progress.Last.Message);
            Assert.NotEqual(100, progress.Last.Percentage);
        }

        /// <summary>
        /// The last case casts the undefined value 99 and expects the fallback Unit_Inch.
        /// </summary>
        [Theory]
        [InlineData(Enum_UnitType.Units_Inches, enumUnit.Unit_Inch)]
        [InlineData(Enum_UnitType.Units_Meters, enumUnit.Unit_Meter)]
        [InlineData(Enum_UnitType.Units_Centimeters, enumUnit.Unit_CM)]
        [InlineData(Enum_UnitType.Units_Millimeters, enumUnit.Unit_MM)]
        [InlineData((Enum_UnitType)99, enumUnit.Unit_Inch)]
        internal unsafe void UnitTypeMapsToTheNativeUnitAndDefaultsToInches(Enum_UnitType unitType, enumUnit expected)
        {
            using GSOSkpToGcm convertor = new GSOSkpToGcm(Paths.Existing, Paths.Output);
            // The native unit is preset to -1, an invalid value. A result of Unit_Inch, whose
            // value is zero, then shows that SetUnitType wrote it rather than a zero being left
            // over.
            Native.Of<GSSkpToGcm>(convertor)->UnitType = (enumUnit)(-1);
            convertor.SetUnitType(unitType);
            Assert.Equal(expected, Native.Of<GSSkpToGcm>(convertor)->UnitType);
        }
    }
}
