using System;
using System.Collections.Generic;
using IxvoLia.Model;
using IxvoLia.Shared;
using Xunit;

namespace SOLog.Tests
{
    public class TestRowTests
    {
        /// <summary>
        /// The row is added to the sample project's first bore, so its N value and results read the
        /// to-50 flag and the results limitation set just above.
        /// </summary>
        private static ModelSptDp Spt(string value, SptPenetrationUnit unit, bool to50, SptResultsLimitation limitation)
        {
            Project project = SampleProject.Create();
            project.SptDpTestResultTo50 = to50;
            project.Setting.SptResultsLimitation = limitation;
            ModelSptDp spt = new ModelSptDp { Number = 2, Depth = new TextDouble("5"), PenetrationTestType = PenetrationTestType.SPT, PenetrationUnit = unit, Value = new TextDouble(value) };
            project.BoreList[0].TestList.Add(spt);
            return spt;
        }

        // N = blows per 300 mm; a refusal given as the penetration (cm) of the limit blow count is extrapolated to 30 cm
        [Theory]
        [InlineData("23", SptPenetrationUnit.Blows, false, SptResultsLimitation._30, 23)]
        [InlineData("15", SptPenetrationUnit.Depth, true, SptResultsLimitation._30, 100)]
        [InlineData("15", SptPenetrationUnit.Depth, false, SptResultsLimitation._32, 64)]
        public void Spt_NValue(string value, SptPenetrationUnit unit, bool to50, SptResultsLimitation limitation, double expected)
        {
            // A penetration of 15 counts as the limit blows over 15 cm: 50 × 30 / 15 = 100 with
            // to-50 on, and 32 × 30 / 15 = 64 under the 32 limitation.
            Assert.Equal(expected, Spt(value, unit, to50, limitation).CalculateNValueForField(), 6);
        }

        // Terzaghi & Peck: relative density of coarse soils, consistency of fine soils
        [Theory]
        [InlineData(Granularity.Coarse, "2", "Very Loose")]
        [InlineData(Granularity.Coarse, "7", "Loose")]
        [InlineData(Granularity.Coarse, "20", "Medium")]
        [InlineData(Granularity.Coarse, "40", "Dense")]
        [InlineData(Granularity.Coarse, "60", "Very Dense")]
        [InlineData(Granularity.Fine, "1", "Very Soft")]
        [InlineData(Granularity.Fine, "3", "Soft")]
        [InlineData(Granularity.Fine, "6", "Medium")]
        [InlineData(Granularity.Fine, "12", "Stiff")]
        [InlineData(Granularity.Fine, "20", "Very Stiff")]
        [InlineData(Granularity.Fine, "40", "Hard")]
        public void Spt_RelativeDensityAndConsistency(Granularity granularity, string blows, string expected)
        {
            ModelSptDp spt = Spt(blows, SptPenetrationUnit.Blows, true, SptResultsLimitation._30);
            spt.Granularity = granularity;

            Assert.Equal(expected, spt.RelativeDensityConsistencyResult);
        }

        [Theory]
        [InlineData("20", "Medium")]
        [InlineData("60", "N > 50")]
        [InlineData("0", "too easy to count (N = 0)")]
        public void Spt_ResultsShowTheRefusalAboveTheLimit(string blows, string expected)
        {
            // To-50 is on here, so 60 blows lie above the limit and the results show a refusal.
            ModelSptDp spt = Spt(blows, SptPenetrationUnit.Blows, true, SptResultsLimitation._30);
            spt.Granularity = Granularity.Coarse;

            // Results are read only after the Value has been validated.
            spt.ValidateModel("Value");

            Assert.Equal(expected, spt.Results);
            // The refusal changes only the shown text; NumberOfBlows keeps the entered count, so
            // 60 stays 60.
            Assert.Equal(int.Parse(blows), spt.NumberOfBlows);
        }

        [Fact]
        public void Spt_MissingValueIsNotValid()
        {
            ModelSptDp spt = Spt("12", SptPenetrationUnit.Blows, false, SptResultsLimitation._30);
            Assert.True(spt.ValidateModelTotal());

            // Clearing the value of a row that passed must make it invalid, and 255 is the status
            // such a row reports.
            spt.Value = null;

            Assert.False(spt.ValidateModelTotal());
            Assert.Equal(255, spt.Status);
        }

        // a repeated test warned twice: the row's notifications hold the latest one per key
        [Fact]
        public void Notifications_OneEntryPerKeyOfARow()
        {
            ModelSptDp row = new ModelSptDp();
            row.AddNotification("first", NotificationType.Warning, "Repeated Test;BH1");
            // This uses the same key as the line above, so it replaces "first" instead of adding a
            // second entry.
            row.AddNotification("second", NotificationType.Warning, "Repeated Test;BH1");

            Assert.Equal("second", row.MasterNotificationCollection.SpecifiedObjectNotificationDictionary(row, true)["Repeated Test;BH1"].NotificationMessage);
        }

        // equal dynamic point resistance r = M g H / (A e): SPT 63.5 kg, 0.76 m, 51 mm, per 300 mm.
        // DPL 10 kg 0.5 m 35.7 mm per 10 cm; DPSH-A 63.5 kg 0.5 m 45 mm per 10 cm; DPH 50 kg 0.5 m 43.7 mm per 10 cm;
        // DPSH-B 63.5 kg 0.75 m 50.5 mm per 20 cm, the same on a 30|32 (31) mm cone. 10 DP blows give the SPT blows below.
        [Theory]
        [InlineData("DPLPenetration", 6.3)]
        [InlineData("DPSHBlow", 25.4)]
        [InlineData("DPHBlow", 21.2)]
        [InlineData("DPD50Blow", 15.1)]
        [InlineData("DPD30_32Blow", 40.1)]
        public void DpToSpt_ConvertsTheDpRowsOnly(string conversion, double expected)
        {
            // Both rows hold 10 blows; only the DP row may change and be retyped as SPT.
            ModelSptDp dp = new ModelSptDp { PenetrationTestType = PenetrationTestType.DP, Value = new TextDouble("10") };
            ModelSptDp spt = new ModelSptDp { PenetrationTestType = PenetrationTestType.SPT, Value = new TextDouble("10") };

            // The conversion is looked up by name, so a renamed public static method leaves
            // GetMethod null and the call throws.
            typeof(Functions).GetMethod(conversion).Invoke(null, new object[] { new List<ModelSptDp> { dp, spt } });

            // For DPL, 10 × (5 / 48.26) × (51 / 35.7)² × (300 / 100) ≈ 6.34, rounded to one
            // decimal as 6.3.
            Assert.Equal(expected, dp.Value.Value, 6);
            Assert.Equal(PenetrationTestType.SPT, dp.PenetrationTestType);
            Assert.Equal(10, spt.Value.Value);
        }

        /// <summary>
        /// A step of 10 and a factor of 1 turn 4 blows into 4 × 30 / 10 = 12; an empty step leaves
        /// the 4 as it is.
        /// </summary>
        [Theory]
        [InlineData("10", "1", 12)]
        [InlineData("", "1", 4)]
        public void FourToThreeBlow_BlowsPerStepBecomeBlowsPer30cm(string step, string factor, double expected)
        {
            Project project = SampleProject.Create();
            project.PenetrationStep = new TextDouble(step);
            project.PenetrationConvertionFactor = new TextDouble(factor);
            ModelSptDp dp = new ModelSptDp { Depth = new TextDouble("3"), PenetrationTestType = PenetrationTestType.DP, Value = new TextDouble("4") };
            project.BoreList[0].TestList.Add(dp);

            // The conversion works on the bore's ListFT_SptDP, which must already hold the row
            // added to TestList.
            Functions.FourToThreeBlow(project.BoreList[0].ListFT_SptDP);

            Assert.Equal(expected, dp.Value.Value, 6);
        }

        // dry unit weight from the bulk unit weight and the water content: γd = γ / (1 + w)
        [Fact]
        public void SoilDensity_DryUnitWeight()
        {
            // w is taken in percent: 19.8 / (1 + 10 / 100) = 18.0.
            Assert.Equal(18.0, new ModelSoilDensity { GammaW = new TextDouble("19.8"), W = new TextDouble("10") }.GammaD.Value, 6);
            Assert.Equal(18.0, new ModelInsituSoilDensity { GammaW = new TextDouble("19.8"), W = new TextDouble("10") }.GammaD.Value, 6);
            // Without a water content there is no dry unit weight, rather than a zero.
            Assert.Null(new ModelSoilDensity { GammaW = new TextDouble("19.8") }.GammaD);
        }

        [Theory]
        [InlineData(typeof(ModelSoilDensity), "GammaW", "γw cannot be empty.")]
        [InlineData(typeof(ModelSoilDensity), "W", "w cannot be empty.")]
        [InlineData(typeof(ModelConsolidation), "Cs", "Cs cannot be empty.")]
        [InlineData(typeof(ModelConsolidation), "Cc", "Cc cannot be empty.")]
        [InlineData(typeof(ModelConsolidation), "PPc", "P'c cannot be empty.")]
        [InlineData(typeof(ModelDirectShear), "Phi", "ϕ cannot be empty.")]
        [InlineData(typeof(ModelDirectShear), "c", "c cannot be empty.")]
        public void LabRows_MissingValueGivesItsMessage(Type rowType, string missing, string message)
        {
            BaseTest row = (BaseTest)Activator.CreateInstance(rowType);
            // Every listed property the row type has is filled, so the row passes before one field
            // is cleared and the message names only that field.
            foreach (string property in new[] { "GammaW", "W", "Cs", "Cc", "PPc", "Phi", "c" })
            {
                if (rowType.GetProperty(property) != null) rowType.GetProperty(property).SetValue(row, new TextDouble("0.25"));
            }
            Assert.True(row.ValidateModelTotal());

            rowType.GetProperty(missing).SetValue(row, null);

            Assert.False(row.ValidateModelTotal());
            Assert.Equal(message, row.ErrorMessage);
        }

        [Theory]
        [InlineData(typeof(ModelPermeability), "K")]
        [InlineData(typeof(ModelSpecificGravity), "GammaS")]
        [InlineData(typeof(ModelUnconfinedCompression), "qu")]
        [InlineData(typeof(ModelTriaxialCompression), "cUU")]
        [InlineData(typeof(ModelCompaction), "WOpt")]
        [InlineData(typeof(ModelInsituDirectShear), "Phi")]
        [InlineData(typeof(ModelInsituSoilDensity), "W")]
        public void Rows_ValueThatIsNoNumberIsNotValid(Type rowType, string property)
        {
            // With a depth and 1.5 the row passes, so the later failure comes from the value
            // alone.
            BaseTest row = (BaseTest)Activator.CreateInstance(rowType);
            row.Depth = new TextDouble("2");
            rowType.GetProperty(property).SetValue(row, new TextDouble("1.5"));
            Assert.True(row.ValidateModelTotal());

            // "1,5x" is not a number in any culture, unlike "1,5" on its own.
            rowType.GetProperty(property).SetValue(row, new TextDouble("1,5x"));

            Assert.False(row.ValidateModelTotal());
            Assert.Equal(255, row.Status);
        }
    }
}
