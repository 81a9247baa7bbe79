/*
 * Loads the unit table through UnitTableService from the database the test install builds from its
 * shipped script. The tests check conversions by name, by unit id and through a unit made by
 * division, as well as dimension lookups and the refusal of unknown units and of units from
 * different dimensions. The last test parses a formula directly into its exponent array.
 */
using CALDAZA.Common.Services.UnitTableSvc;
using CALDAZA.Common.UnitTableLibrary;
using sylaZo;
using Xunit;

namespace UnitsAndRecorder.Tests
{
    public class UnitTableTests
    {
        /// <summary>
        /// Every test loads its own table, so no test depends on state another leaves behind.
        /// </summary>
        private static UnitTable LoadShippedUnitTable()
        {
            // Reading CommonUserPath runs the lazy install layout, which creates the registry key
            // and builds the unit table database, before the service looks for them.
            Assert.NotNull(Install.CommonUserPath);
            return new UnitTableService().UnitTable();
        }

        [Fact]
        public void ConvertsAndLooksUpThroughTheShippedDatabase()
        {
            UnitTable unitTable = LoadShippedUnitTable();

            // One g is 9.80665 m/s2, checked to 4 decimal places.
            Assert.Equal(9.80665f, unitTable.Convert(1f, "g", "m/s2"), 4);
            Assert.Equal(0.001f, unitTable.Convert(1f, "mm/s", "m/s"), 6);
            // Converting 2 m from the base unit to mm gives 2 × 1000 = 2000.
            Assert.Equal(2000f, unitTable.ConvertFromMKS(2f, "mm"), 2);

            Dimension acceleration = unitTable.Dimensions.GetDimensionByFormula("m/s2");
            Assert.Equal("Acceleration", acceleration.Name);
            Assert.Equal("m/s2", acceleration.DefaultUnit.Name);
            // A unit with no physical dimension still belongs to a dimension, named Dimensionless.
            Assert.Equal("Dimensionless", unitTable.Dimensions.GetDimensionByUnitName("%").Name);

            // Every shipped formula is written the way the code writes a formula from its
            // exponents, so dimensions computed by the measurement math are found again.
            foreach (Dimension dimension in unitTable.Dimensions)
                Assert.Equal(Dimension.FormulaFromCodeExponents(dimension.CodeExponents, false), dimension.Formula);
        }

        [Fact]
        public void UnknownUnitsAndUnitsOfOtherDimensionsAreRefused()
        {
            UnitTable unitTable = LoadShippedUnitTable();

            // A name lookup answers null for an unknown unit, while the conversions below throw
            // instead.
            Assert.Null(unitTable.Dimensions.GetUnitByName("furlong"));
            Assert.Throws<Unit.UnitInvalidUnitException>(() => unitTable.Convert(1f, "furlong", "m"));
            Assert.Throws<Unit.UnitInvalidUnitException>(() => unitTable.ConvertToMKS(1f, "furlong"));
            // g and Pa are both known units, but they sit in different dimensions, so the
            // conversion is refused with a different exception than for an unknown unit.
            Assert.Throws<Unit.UnitInvalidParentException>(() => unitTable.Convert(1f, "g", "Pa"));
        }

        [Fact]
        public void ConvertsByUnitIdAsByName()
        {
            UnitTable unitTable = LoadShippedUnitTable();
            Unit g = unitTable.Dimensions.GetUnitByName("g"), mm = unitTable.Dimensions.GetUnitByName("mm");

            // Conversion by unit id must give exactly the same value as conversion by name, for
            // both the two-unit and the base-unit forms.
            Assert.Equal(unitTable.Convert(1f, "g", "m/s2"), unitTable.Convert(1f, g.Id, unitTable.Dimensions.GetUnitByName("m/s2").Id));
            Assert.Equal(unitTable.ConvertToMKS(2f, "mm"), unitTable.ConvertToMKS(2f, mm.Id));
            Assert.Equal(unitTable.ConvertFromMKS(2f, "mm"), unitTable.ConvertFromMKS(2f, mm.Id));
        }

        [Fact]
        public void AUnitMadeByDivisionConvertsWithinTheDimensionOfTheTable()
        {
            UnitTable unitTable = LoadShippedUnitTable();
            // Dividing two units yields a unit that the table places under an existing dimension,
            // here Velocity.
            Unit metresPerSecond = unitTable.Dimensions.GetUnitByName("m") / unitTable.Dimensions.GetUnitByName("s");
            Assert.Equal("Velocity", metresPerSecond.Parent.Name);
            // 10 m/s × 3600 s/h ÷ 1000 m/km = 36 km/h.
            Assert.Equal(36f, unitTable.Convert(10f, metresPerSecond, unitTable.Dimensions.GetUnitByName("km/h")), 3);
        }

        [Fact]
        public void FormulaWithMolIsNotReadAsMetre()
        {
            // The expected array keeps the -3 from m3 in the first slot and puts mol's 1 in the
            // seventh, so the 'm' that begins "mol" adds no metre exponent.
            Assert.True(new DimensionWrapper().AnalyzeString("mol/m3", out int[] exponents));
            Assert.Equal(new[] { -3, 0, 0, 0, 0, 0, 1, 0, 0 }, exponents);
        }
    }
}
