/*
 * Tests the managed 3D tiles builder, reading its native struct through Native.Of to check that
 * settings reach it. They also check that a successful build reports 100 percent through the
 * progress event, and that a missing input fails with its path in the last message. Further cases
 * map texture compression and unit enums to native codes and call SetEllipsoidTrans4Param on a
 * disposed builder.
 */
using TORVORIO;
using Xunit;

namespace ZalveTia.Builder.Tests
{
    public class GSO3DTilesBuilderTests
    {
        [Fact]
        public unsafe void SetsUpAndBuildsModelTo3DTiles()
        {
            // The handler is attached before build so that every progress report from the build is
            // recorded, and progress.Last is the final one.
            Progress progress = new Progress();
            using GSO3DTilesBuilder builder = new GSO3DTilesBuilder(Paths.Existing, Paths.Output);
            builder.BIDGetProgressInfoEvent += progress.On;
            builder.MinLevel = 2;
            builder.MaxLevel = 17;
            builder.OutputProperty = true;
            builder.UseAddRefine = true;
            builder._TextureCompressionType = GSO3DTilesBuilder.TextureCompressionType.TC_ETC;
            builder.EPSG = 4490;
            builder.ImageMaxSize = 2048;
            builder.SetEllipsoidTrans4Param(1.5, -2.5, 0.25, 1.001);

            Assert.Equal(2, builder.MinLevel);
            Assert.Equal(17, builder.MaxLevel);
            Assert.True(builder.OutputProperty);
            Assert.True(builder.UseAddRefine);
            // The enum, EPSG, image size and ellipsoid values are read from the native struct, so
            // these assertions show the setters write through rather than only keeping managed
            // copies.
            GS3DTilesBuilder* native = Native.Of<GS3DTilesBuilder>(builder);
            Assert.Equal(TextureCompressionType.TC_ETC, native->TextureCompression);
            Assert.Equal(4490, native->EPSG);
            Assert.Equal(2048, native->ImageMaxSize);
            // The four native values are copied into an array and must match the arguments to
            // SetEllipsoidTrans4Param in the order given.
            Assert.Equal(new[] { 1.5, -2.5, 0.25, 1.001 }, new[] { native->EllipsoidTrans4Param[0], native->EllipsoidTrans4Param[1], native->EllipsoidTrans4Param[2], native->EllipsoidTrans4Param[3] });

            Assert.True(builder.build());
            Assert.Equal(100, progress.Last.Percentage);

            using GSO3DTilesBuilder missing = new GSO3DTilesBuilder(Paths.Missing, Paths.Output);
            Assert.False(missing.build());
            Assert.Contains(Paths.Missing, progress.Last.Message);
            Assert.NotEqual(100, progress.Last.Percentage);
        }

        [Fact]
        public unsafe void CompressionTypesKeepTheNativeCodes()
        {
            using GSO3DTilesBuilder builder = new GSO3DTilesBuilder(Paths.Existing, Paths.Output);
            // The four members are listed explicitly, so a managed member added later is not
            // covered here.
            foreach (GSO3DTilesBuilder.TextureCompressionType type in new[] { GSO3DTilesBuilder.TextureCompressionType.TC_NONE, GSO3DTilesBuilder.TextureCompressionType.TC_DXT, GSO3DTilesBuilder.TextureCompressionType.TC_PVRTC, GSO3DTilesBuilder.TextureCompressionType.TC_ETC })
            {
                builder._TextureCompressionType = type;
                // The managed and native enums are different types, so they are compared by name:
                // each managed member must set the native member with the same name.
                Assert.Equal(type.ToString(), Native.Of<GS3DTilesBuilder>(builder)->TextureCompression.ToString());
            }
        }

        /// <summary>
        /// The last case casts 99, which matches none of the listed units, and expects the native
        /// unit to fall back to Unit_Meter.
        /// </summary>
        [Theory]
        [InlineData(Enum_UnitType.Units_Inches, enumUnit.Unit_Inch)]
        [InlineData(Enum_UnitType.Units_Meters, enumUnit.Unit_Meter)]
        [InlineData(Enum_UnitType.Units_Centimeters, enumUnit.Unit_CM)]
        [InlineData(Enum_UnitType.Units_Millimeters, enumUnit.Unit_MM)]
        [InlineData((Enum_UnitType)99, enumUnit.Unit_Meter)]
        internal unsafe void UnitTypeMapsToTheNativeUnitAndDefaultsToMeters(Enum_UnitType unitType, enumUnit expected)
        {
            using GSO3DTilesBuilder builder = new GSO3DTilesBuilder(Paths.Existing, Paths.Output);
            // The native unit is first set to -1, which no expected value equals, so the assertion
            // can only pass if SetUnitType wrote the field.
            Native.Of<GS3DTilesBuilder>(builder)->UnitType = (enumUnit)(-1);
            builder.SetUnitType(unitType);
            Assert.Equal(expected, Native.Of<GS3DTilesBuilder>(builder)->UnitType);
        }

        [Fact]
        public void EllipsoidParametersAreIgnoredOnceDisposed()
        {
            // No using here, since Dispose is called by hand; the test passes as long as setting
            // parameters afterwards does not throw.
            GSO3DTilesBuilder builder = new GSO3DTilesBuilder(Paths.Existing, Paths.Output);
            builder.Dispose();
            builder.SetEllipsoidTrans4Param(1, 2, 3, 4);
        }
    }
}
