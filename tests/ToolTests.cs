/*
 * Tests several managed converter and analysis wrappers, mostly by round-tripping settings through
 * their properties. They also check native progress after Build and StartAnalysis results for
 * existing and missing inputs. Another case subscribes and unsubscribes a progress handler around
 * the static raise method. The rest check that calls made after Dispose do not throw and, for the
 * extrude builder, that its flags read back false.
 */
using TORVORIO;
using Xunit;

namespace ZalveTia.Builder.Tests
{
    public class GSOCADPointsToTerrainTifTests
    {
        [Fact]
        public void KeepsItsSettings()
        {
            using GSOCADPointsToTerrainTif convertor = new GSOCADPointsToTerrainTif();
            // Only the stored values are checked and no conversion is run, so these file names
            // need not exist.
            convertor.inputCADFile = "points.dwg";
            convertor.outputTifFile = "terrain.tif";
            convertor.terrainGridSize = 2.5;
            convertor.useElevatePoint = true;
            convertor.useContourLine = true;

            Assert.Equal("points.dwg", convertor.inputCADFile);
            Assert.Equal("terrain.tif", convertor.outputTifFile);
            Assert.Equal(2.5, convertor.terrainGridSize);
            Assert.True(convertor.useElevatePoint);
            Assert.True(convertor.useContourLine);
        }
    }

    public class GSODem2PolygonTests
    {
        [Fact]
        public unsafe void BuildsUntilDisposed()
        {
            // Left outside a using so the same instance can be disposed by hand and built again at
            // the end.
            GSODem2Polygon convertor = new GSODem2Polygon(Paths.Existing, Paths.Output);
            convertor.Build();
            // After a successful Build the native base progress reads 100, while a build over the
            // missing input leaves it at 0.
            Assert.Equal(100, Native.Of<GSDem2Polygon>(convertor)->Base.Progress);

            using GSODem2Polygon missing = new GSODem2Polygon(Paths.Missing, Paths.Output);
            missing.Build();
            Assert.Equal(0, Native.Of<GSDem2Polygon>(missing)->Base.Progress);

            convertor.Dispose();
            // Calling Build after Dispose must not throw; nothing else is checked for the disposed
            // instance.
            convertor.Build();
        }
    }

    public class GSODigFillAnalyseBaseFileTests
    {
        [Fact]
        public void KeepsTheSamplePointCount()
        {
            using GSODigFillAnalyseBaseFile baseFile = new GSODigFillAnalyseBaseFile();
            baseFile.MaxSamplePntNum = 5000;
            Assert.Equal(5000, baseFile.MaxSamplePntNum);
        }
    }

    public class GSOExtractElevationTests
    {
        [Fact]
        public void ProgressHandlersSubscribeAndUnsubscribe()
        {
            Progress progress = new Progress();
            using GSOExtractElevation extraction = new GSOExtractElevation();
            extraction.BIDGetProgressInfoEvent += progress.On;
            // The event is raised through the static method rather than an instance, so delivery
            // depends only on the subscription: the report at 40 arrives, the one at 80 after
            // unsubscribing does not, leaving exactly one event.
            GSOExtractElevation.OnBIDGetProgressInfo(new BIDGetProgressInfoEventArgs("step", 40));
            extraction.BIDGetProgressInfoEvent -= progress.On;
            GSOExtractElevation.OnBIDGetProgressInfo(new BIDGetProgressInfoEventArgs("step", 80));

            Assert.Single(progress.Events);
            Assert.Equal(40, progress.Last.Percentage);
        }
    }

    public class GSOExtrudeBuilderTests
    {
        [Fact]
        public void KeepsItsFlagsUntilDisposed()
        {
            GSOExtrudeBuilder builder = new GSOExtrudeBuilder();
            builder.UseOrgPoint = true;
            builder.LatLonData = true;
            Assert.True(builder.UseOrgPoint);
            Assert.True(builder.LatLonData);

            // After Dispose the setter is ignored and both getters return false, even though each
            // was true before.
            builder.Dispose();
            builder.UseOrgPoint = true;
            Assert.False(builder.UseOrgPoint);
            Assert.False(builder.LatLonData);
        }
    }

    public class GSOPowerLineProfileAnalysisTests
    {
        [Fact]
        public void AnalysesAnExistingPointCloudUntilDisposed()
        {
            GSOPowerLineProfileAnalysis analysis = new GSOPowerLineProfileAnalysis(Paths.Existing, Paths.Output);
            // StartAnalysis returns true for the existing input, false for the missing one, and
            // false again once the instance is disposed.
            Assert.True(analysis.StartAnalysis());

            using GSOPowerLineProfileAnalysis missing = new GSOPowerLineProfileAnalysis(Paths.Missing, Paths.Output);
            Assert.False(missing.StartAnalysis());

            analysis.Dispose();
            Assert.False(analysis.StartAnalysis());
        }
    }
}
