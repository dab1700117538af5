/*
 * Tests how ModelUSCS classifies a soil, how USCS symbols are formatted, and how a bore's layers
 * are built and checked. A row is classified by ValidateModelTotal, or by the project's ForceSave,
 * which also passes the symbol to the layer that holds the row. LayeredBore builds a project with
 * one bore and its samples; each sample then yields a layer reaching down to the sample's depth.
 * The layers are then checked against the bore's depth, its boring method and their own fields.
 */
using System.Linq;
using IxvoLia.Model;
using IxvoLia.Shared;
using Xunit;

namespace SOLog.Tests
{
    public class UscsAndLayerTests
    {
        // ASTM D2487, coarse soils with less than 5 % fines: the grading (Cu, Cc) given as GradedLevel decides W or P
        [Theory]
        [InlineData("70", "27", "3", GradedLevel.WellGraded, USCS.GW, "Gravel; well graded ")]
        [InlineData("70", "27", "3", GradedLevel.PoorlyGraded, USCS.GP, "Gravel; poorly graded ")]
        [InlineData("10", "87", "3", GradedLevel.WellGraded, USCS.SW, "Sand; well graded ")]
        [InlineData("10", "87", "3", GradedLevel.PoorlyGraded, USCS.SP, "Sand; poorly graded ")]
        public void CalculateUSCS_CleanGravelAndSand(string gravel, string sand, string fines, GradedLevel graded, USCS expected, string description)
        {
            // No sample is needed here; 3 fines is below 5, the larger coarse fraction picks G or
            // S, and GradedLevel picks W or P.
            ModelUSCS row = SampleProject.Uscs(1, null, gravel, sand, fines, graded);

            Assert.True(row.ValidateModelTotal());
            Assert.Equal(expected, row.CalculatedUSCS);
            // The expected description ends with a space.
            Assert.Equal(description, row.Description);
            // The type follows the larger coarse fraction: gravel for 70/27, sand for 10/87.
            Assert.Equal(gravel == "70" ? USCSType.Gravel : USCSType.Sand, row.USCSType);
        }

        // ASTM D2487: 50 % or more fines is a fine-grained soil, named by its fine-grained category
        [Fact]
        public void CalculateUSCS_FineGrainedSoil()
        {
            // 80 fines makes the soil fine-grained, so no grading is given.
            ModelUSCS row = SampleProject.Uscs(1, null, "5", "15", "80", null);
            row.SelectedFineGrainedCategory = (int)FineGrainedCategory.CH;

            // The return value is not checked; only the computed symbol matters here.
            row.ValidateModelTotal();

            Assert.Equal(USCS.CH, row.CalculatedUSCS);
        }

        // a new row on "(Leave Auto)": the plasticity chart (A-line PI = 0.73 (LL - 20), L/H at LL 50) names the row and its layer when the page's edit is saved
        [Theory]
        [InlineData("45", "20", USCS.CL, "CL")]
        [InlineData("70", "30", USCS.CH, "CH")]
        [InlineData("40", "30", USCS.ML, "ML")]
        public void CalculateUSCS_FineSoilWithAtterbergLimits(string ll, string pl, USCS expected, string layerUscs)
        {
            // Bore depth 10 with one sample at 6 gives a single layer from 0 to 6.
            Bore bore = LayeredBore("10", "6");
            ModelUSCS row = SampleProject.Uscs(1, bore.SampleList[0], "10", "30", "60", null);
            row.AtterbergLL = new TextDouble(ll);
            // LL 45 and PL 20 give PI 25, above the A-line's 0.73 × 25 = 18.25, with LL under 50,
            // so CL. LL 70 and PL 30 give PI 40 against 36.5 with LL 50 or more, so CH. LL 40 and
            // PL 30 give PI 10, below 14.6, so ML.
            row.AtterbergPL = new TextDouble(pl);
            bore.TestList.Add(row);

            // No ValidateModelTotal call here: the save alone has to classify the row and name its
            // layer.
            bore.Project.ForceSave();

            Assert.Equal(expected, row.CalculatedUSCS);
            Assert.Equal(layerUscs, bore.LayerCollection.LayerList[0].USCS);
        }

        [Fact]
        public void CalculateUSCS_VisualSymbolIsTaken()
        {
            // A visual row has no sieve fractions; the chosen symbol becomes the calculated one.
            ModelUSCS row = new ModelUSCS { SieveVisual = true, SelectedUSCS = USCS.SM };

            row.ValidateModelTotal();

            Assert.Equal(USCS.SM, row.CalculatedUSCS);
        }

        // the row's own XML gives back its inputs and the calculated symbol
        [Fact]
        public void ModelUSCS_OwnXmlKeepsInputsAndSymbol()
        {
            ModelUSCS row = SampleProject.Uscs(1, null, "70", "27", "3", GradedLevel.PoorlyGraded);
            // The selections set here differ from the calculated GP, so the asserts show that each
            // field is saved on its own.
            row.SelectedUSCS = USCS.SM;
            row.SelectedFineGrainedCategory = (int)FineGrainedCategory.Clay;
            row.FineGrainedCategory = FineGrainedCategory.CH;
            // With calculation turned off on the loaded row, GP must come from the XML and not
            // from a new calculation.
            ModelUSCS loaded = new ModelUSCS { DisableCalculationOfUSCS = true };

            Assert.True(loaded.FromXml(row.ToXml()));

            Assert.Equal(USCS.GP, loaded.CalculatedUSCS);
            Assert.Equal(new[] { 70.0, 27, 3 }, new[] { loaded.SieveG.Value, loaded.SieveS.Value, loaded.SieveM.Value });
            Assert.Equal(GradedLevel.PoorlyGraded, loaded.GradedLevel);
            Assert.Equal(USCS.SM, loaded.SelectedUSCS);
            Assert.Equal((int)FineGrainedCategory.Clay, loaded.SelectedFineGrainedCategory);
            Assert.Equal(FineGrainedCategory.CH, loaded.FineGrainedCategory);
        }

        [Theory]
        [InlineData(USCS.GW, USCSFormat.Abbreviated, USCSType.Normal, "GW")]
        [InlineData(USCS.CH, USCSFormat.Title, USCSType.Normal, "Fat clay")]
        [InlineData(USCS.MH, USCSFormat.TitleAbbreviated, USCSType.Normal, "Elastic silt (MH)")]
        [InlineData(USCS.SM, USCSFormat.AbbreviatedDescription, USCSType.Normal, "SM - Silty sand")]
        [InlineData(USCS.GW, USCSFormat.Description, USCSType.Cobble, "Well-graded gravel with cobbles")]
        [InlineData(USCS.CL, USCSFormat.Description, USCSType.CobbleBoulder, "Lean clay with cobbles and boulders")]
        [InlineData(USCS.SP, USCSFormat.Code, USCSType.Normal, "6")]
        [InlineData(USCS.OH, USCSFormat.LayeringCategory, USCSType.Normal, "Fine-grained")]
        [InlineData(USCS.PT, USCSFormat.Full, USCSType.Normal, "Peat (PT) - Peat")]
        public void ExtensionMethodsUSCS_Formats(USCS uscs, USCSFormat format, USCSType type, string expected)
        {
            // The USCSType adds the cobble and boulder wording to Description; Code gives the
            // symbol's number as text.
            Assert.Equal(expected, uscs.ToString(format, type));
        }

        private static Bore LayeredBore(string boreDepth, params string[] sampleDepths)
        {
            // Adding the bore to the project's BoreList is what later lets tests reach
            // bore.Project.
            Project project = new Project();
            Bore bore = SampleProject.NewBore("BH1", BoringMethod.RotaryDrilling, boreDepth);
            project.BoreList.Add(bore);
            // Samples are numbered from 1 and coded S1, S2… in the order the depths are given; the
            // depths need not be sorted.
            for (int i = 0; i < sampleDepths.Length; i++) bore.SampleList.Add(new Sample { Number = i + 1, Code = "S" + (i + 1), Depth = new TextDouble(sampleDepths[i]) });
            return bore;
        }

        [Fact]
        public void AutomaticLayering_OneLayerPerSampleWithItsRowsAndUSCS()
        {
            // The samples are given deepest first, yet the layers come out ordered by depth.
            Bore bore = LayeredBore("10", "6", "2.5");
            ModelUSCS sand = SampleProject.Uscs(1, bore.SampleList[1], "10", "87", "3", GradedLevel.PoorlyGraded);
            ModelSptDp spt = new ModelSptDp { Number = 1, Depth = new TextDouble("4"), PenetrationTestType = PenetrationTestType.SPT, Value = new TextDouble("12") };
            bore.TestList.Add(sand);
            bore.TestList.Add(spt);
            // The sand row is classified first, so the layering can take its SP.
            sand.ValidateModelTotal();

            bore.LayerCollection.AutomaticLayeringCommand.Execute(null);

            Layer[] layers = bore.LayerCollection.ToArray();
            Assert.Equal(new[] { 1, 2 }, layers.Select(c => c.Number));
            // Each ceiling is the depth of the layer above, and the first starts at 0: layer 1
            // covers 0–2.5 and layer 2 covers 2.5–6.
            Assert.Equal(new[] { 0, 2.5 }, layers.Select(c => c.Ceil));
            Assert.Equal(new[] { 2.5, 6 }, layers.Select(c => c.Depth.Value));
            Assert.Equal("SP", layers[0].USCS);
            Assert.Same(sand, Assert.Single(layers[0].Elements));
            // The sand row belongs to sample 2 at 2.5, so it lands in layer 1; the SPT at 4 lands
            // in layer 2.
            Assert.Same(spt, Assert.Single(layers[1].Elements));
            Assert.Equal(Granularity.Coarse, layers[0].LayerGranularity);
            Assert.Equal("SP", sand.USCS);
            // The layer's USCS is written back to each row it holds; layer 2 has none, so the SPT
            // row stays null.
            Assert.Null(spt.USCS);
        }

        // the bore's check stops at the invalid SPT row before the USCS row; the layer still gets the row's symbol
        [Fact]
        public void UpdateBoreSampleList_LayerUSCSAfterAnInvalidRow()
        {
            Bore bore = LayeredBore("10", "6");
            // This SPT row has no Value, which makes it invalid.
            bore.TestList.Add(new ModelSptDp { Number = 1, Depth = new TextDouble("3"), PenetrationTestType = PenetrationTestType.SPT });
            bore.TestList.Add(SampleProject.Uscs(1, bore.SampleList[0], "10", "87", "3", GradedLevel.PoorlyGraded));

            bore.Project.ForceSave();

            Assert.False(bore.VerificationPassed(""));
            // The save still names the layer even though the bore's check failed.
            Assert.Equal("SP", bore.LayerCollection.LayerList[0].USCS);
        }

        [Theory]
        [InlineData("10", "4", "10", true, LayerValidationStatus.Valid)]
        [InlineData("10", "4", "12", false, LayerValidationStatus.FinalDepth)]
        [InlineData(null, "4", "12", true, LayerValidationStatus.Valid)]
        public void LayeringDepthOK_LayersMustStayWithinTheBore(string boreDepth, string first, string last, bool ok, LayerValidationStatus status)
        {
            Bore bore = LayeredBore(boreDepth ?? "10", first, last);
            // The bore is built with depth 10 first, so its layers exist, and then the depth is
            // cleared.
            bore.Depth = boreDepth == null ? null : bore.Depth; // the bore's depth not entered yet

            // A last layer at 10 equals the bore depth and passes, 12 goes past it, and a bore
            // without a depth accepts any. Each check below must agree.
            Assert.Equal(ok, bore.LayeringDepthOK);
            Assert.Equal(status, bore.LayerValidationStatus);
            Assert.Equal(ok, bore.ValidateModelTotal());
            Assert.Equal(ok, bore.Project.AllBoreLayeringDepthOk);
        }

        [Fact]
        public void LayeringDepthOK_PitWithSptRowsIsNotCompatible()
        {
            Bore bore = LayeredBore("3", "1");
            // The boring method is changed after the bore and its layer are built.
            bore.BoringMethod = BoringMethod.TestPit;
            bore.TestList.Add(new ModelSptDp { Number = 1, Depth = new TextDouble("1"), PenetrationTestType = PenetrationTestType.SPT, Value = new TextDouble("12") });

            // An SPT row in a test pit gives the Compatibility status.
            Assert.Equal(LayerValidationStatus.Compatibility, bore.LayerValidationStatus);
            Assert.Contains(LayerValidationStatus.Compatibility.ToValidationString(), bore.Project.GetAllObjectInvalidMessages(bore));
        }

        [Fact]
        public void Layer_ValidateFlagsEachFault()
        {
            Bore bore = LayeredBore("10", "4", "8");
            // The second layer has ceiling 4 and depth 8.
            Layer layer = bore.LayerCollection.LayerList[1];
            // Number 1 repeats the first layer's number.
            layer.Number = 1;
            // A USCS of only whitespace counts as empty.
            layer.USCS = " ";
            // A depth of 0 above its ceiling of 4 sets error_detd, while the ceiling itself is
            // still 4 and is not flagged.
            layer.Depth = new TextDouble("0");

            LayerStatus status = layer.Validate();

            Assert.True(status.error_numb);
            Assert.Equal("Layer number 1 already exists.\n", status.ErrorMsg_Numb);
            Assert.True(status.error_type);
            Assert.Equal("USCS value is empty.\n", status.ErrorMsg_Type);
            Assert.True(status.error_detd);
            Assert.False(status.error_ceil);

            // The '&' and '<' must survive the XML round trip.
            layer.Description = "Clay & sand <soft>";
            Layer again = new Layer();
            again.FromXml(layer.ToXml());
            Assert.Equal("Clay & sand <soft>", again.Description);
        }

        [Fact]
        public void Layer_ValidateModelTotal_SptRowsNeedTheLayersUSCS()
        {
            Bore bore = LayeredBore("10", "4");
            bore.TestList.Add(new ModelSptDp { Number = 1, Depth = new TextDouble("3"), PenetrationTestType = PenetrationTestType.SPT, Value = new TextDouble("12") });
            // The SPT row at 3 falls into the single layer from 0 to 4, which gets no USCS because
            // there is no USCS row.
            bore.LayerCollection.AutomaticLayeringCommand.Execute(null);
            Layer layer = bore.LayerCollection.LayerList[0];

            // A layer that holds an SPT row but has no USCS fails; the message names the layer by
            // its number.
            Assert.False(layer.ValidateModelTotal());
            Assert.True(layer.LayerValidationStatus.error_springs);
            Assert.Equal("# 1: USCS cannot be empty.", layer.LayerValidationStatus.ErrorMsg_Type);
            Assert.Equal(1, layer.ToXml().GetElementsByTagName("SPT").Count); // the SPT row within the layer is saved

            // Once a symbol is given, the same layer validates.
            layer.USCS = "CL";
            Assert.True(layer.ValidateModelTotal());
        }
    }
}
