/*
 * Builds one of each wrapper and disposes it, then checks through reflection that every pointer
 * field it holds is null and that a second Dispose completes without an exception.
 */
using System;
using System.Reflection;
using Xunit;

namespace ZalveTia.Builder.Tests
{
    public class DisposeTests
    {
        [Fact]
        public unsafe void DisposeFreesEachNativeObjectOnceAndClearsItsHandle()
        {
            // Each wrapper that needs a path gets the existing temp folder; the parameterless ones
            // are built bare.
            IDisposable[] wrappers =
            {
                new GSO3DTilesBuilder(Paths.Existing, Paths.Output),
                new GSOBatchImportLAS(),
                new GSOBatchImportLOB(Paths.Existing, Paths.Output),
                new GSOBatchImportLXM(Paths.Existing, Paths.Output, Paths.Output),
                new GSOBatchMergeRaster(Paths.Existing, Paths.Output),
                new GSOBatchRasterImporter(),
                new GSOCADPointsToTerrainTif(),
                new GSODem2Polygon(Paths.Existing, Paths.Output),
                new GSODigFillAnalyseBaseFile(),
                new GSOExtrudeBuilder(),
                new GSOGcmbTo3DTilesBuilder(Paths.Existing, Paths.Output),
                new GSOImageCacheBuilder(Paths.Existing, Paths.Output, CacheImageType.TIFFCache),
                new GSOLDBDataSourceBuilder(Paths.Output),
                new GSOLRPToMBT(Paths.Existing, Paths.Output),
                new GSOLRPToTif(Paths.Existing, Paths.Output),
                new GSOMBTToLRP(Paths.Existing, Paths.Output),
                new GSOMergeRootNode(Paths.Existing, Paths.Output),
                new GSOModelConvertor(Paths.Existing, Paths.Output),
                new GSOPointCloudTo3DTilesBuilder(Paths.Existing, Paths.Output),
                new GSOPowerLineProfileAnalysis(Paths.Existing, Paths.Output),
                new GSOSkpToGcm(Paths.Existing, Paths.Output),
            };

            foreach (IDisposable wrapper in wrappers)
            {
                wrapper.Dispose();
                // PointerFields lists every non-public instance field of pointer type. A wrapper
                // holding several native objects must therefore clear each one, and the assertion
                // message names the wrapper and the field.
                foreach (FieldInfo field in Native.PointerFields(wrapper))
                {
                    Assert.True(Pointer.Unbox(field.GetValue(wrapper)) == null, wrapper.GetType().Name + "." + field.Name);
                }
                // The second Dispose runs on null handles and must not throw.
                wrapper.Dispose();
            }
        }
    }
}
