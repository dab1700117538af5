/*
 * Tests of the project model. They cover saving and loading a .solog file, change detection, and
 * validation of bores, samples and test rows with their messages. They also cover bore naming and
 * priority ordering, and the helpers that order and pick bores for the report. Most tests start
 * from SampleProject.Create, which the assertions show holds one bore BH1 with two samples and
 * three test rows, and they save into files from SampleProject.TempFile. ProjectManager keeps a
 * static active project, so the tests that call AddProject or NewProject change state the others
 * can see.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using IxvoLia;
using IxvoLia.Model;
using IxvoLia.Shared;
using Xunit;

namespace SOLog.Tests
{
    public class ProjectTests
    {
        /// <summary>
        /// Validates and saves the sample project with its page view set to Layers, then returns a
        /// fresh load of that file; path receives the file written, for tests that reload it or
        /// compare against it.
        /// </summary>
        private static Project SavedAndLoaded(out string path)
        {
            Project project = SampleProject.Create();
            // A non-default view lets the round-trip test show that a loaded project opens on
            // Main, not on the saved view.
            project.CurrentPageView = PageView.Layers;
            project.ValidateModelTotal();
            path = SampleProject.TempFile("dam.solog");
            Assert.True(project.Save(path));
            return Project.Load(path);
        }

        [Fact]
        public void SaveThenLoad_KeepsBoresSamplesTestRowsAndSettings()
        {
            string path;
            Project loaded = SavedAndLoaded(out path);

            Assert.Equal("Dam", loaded.Name);
            Assert.Equal("City", loaded.Client);
            Assert.Equal(path, loaded.FileName);
            Assert.Equal(-51.389, loaded.GlobalPosition.Value.Longitude);
            Assert.Equal(PageView.Main, loaded.CurrentPageView);
            Assert.Equal(UnitSystem.SI, loaded.Setting.UnitSystem);
            // The unit system can also be read from the file alone, without loading the whole
            // project.
            Assert.Equal(UnitSystem.SI, Setting.ReadSettingsIfIncluded(path).UnitSystem);
            // Two index rows and one row each of USCS, soil density and SPT/DP come back in the
            // project's counters.
            Assert.Equal(new[] { 2, 1, 1, 1 }, new[] { loaded.CountIndex, loaded.CountUSCS, loaded.CountSoilDensity, loaded.CountSptDp });
            Bore bore = Assert.Single(loaded.BoreList);
            // Loading links each bore back to the project that owns it.
            Assert.Same(loaded, bore.Project);
            Assert.Equal("BH1", bore.Name);
            Assert.Equal(BoringMethod.RotaryDrilling, bore.BoringMethod);
            Assert.Equal(10, bore.Depth.Value);
            Assert.Equal(new DateTime(2026, 3, 2), bore.FinishDate);
            Assert.Equal(new[] { "S1", "S2" }, bore.SampleList.Select(c => c.Code));
            Assert.Equal(2.5, bore.SampleList[0].Depth.Value);
            Assert.Equal(SampleType.ST, bore.SampleList[1].SampleType);

            ModelUSCS uscs = Assert.Single(bore.ListLTI_USCS);
            // Rows point at the loaded sample objects themselves: the USCS row at the first
            // sample, the density row at the second.
            Assert.Same(bore.SampleList[0], uscs.Sample);
            Assert.Equal(USCS.GW, uscs.CalculatedUSCS);
            ModelSptDp spt = Assert.Single(bore.ListFT_SptDP);
            Assert.Equal(23, spt.Value.Value);
            Assert.Equal(PenetrationTestType.SPT, spt.PenetrationTestType);
            ModelSoilDensity density = Assert.Single(bore.ListLTI_SoilDensity);
            Assert.Same(bore.SampleList[1], density.Sample);
            // Compared to six decimal places to allow floating-point rounding.
            Assert.Equal(18.0, density.GammaD.Value, 6);
            // Two layers come back: the first classed GW from the USCS row, the second without a
            // symbol.
            Assert.Equal(new[] { "GW", null }, bore.LayerCollection.Select(c => c.USCS));
            Assert.True(loaded.ValidateModelTotal());
            Assert.All(bore.TestList, c => Assert.Equal(1, c.Number));
        }

        [Fact]
        public void HasModified_TellsAChangedProjectFromTheSavedFile()
        {
            string path;
            Project loaded = SavedAndLoaded(out path);
            Project again = Project.Load(path);

            // HasModified compares against a saved file or another loaded project; an unchanged
            // load matches both, and IsModified stays false.
            Assert.False(loaded.HasModified(path));
            Assert.False(loaded.HasModified(again));
            Assert.False(loaded.IsModified);

            // Renaming one bore is enough for both comparisons and IsModified to report a change.
            loaded.BoreList[0].Name = "BH9";

            Assert.True(loaded.HasModified(path));
            Assert.True(loaded.HasModified(again));
            Assert.True(loaded.IsModified);
        }

        // the Verified Example: an edited row is not written into the shipped file, nor counted as a change; the user's own project is
        [Fact]
        public void ForceSave_LeavesTheFileOfTheSampleProjectUnchanged()
        {
            string path;
            Project loaded = SavedAndLoaded(out path);
            // The file text before the edit, compared again after ForceSave.
            string shipped = File.ReadAllText(path);
            // Marked as the sample project, the renamed bore must not reach the file and must not
            // leave IsModified set.
            loaded.IsSampleProject = true;

            loaded.BoreList[0].Name = "BH9";
            loaded.ForceSave();

            Assert.Equal(shipped, File.ReadAllText(path));
            Assert.False(loaded.IsModified);

            // Once the flag is cleared, the same ForceSave writes the renamed bore to the file.
            loaded.IsSampleProject = false;
            loaded.ForceSave();

            Assert.Equal("BH9", Project.Load(path).BoreList[0].Name);
        }

        // a row with values left empty is as valid after save and open as before
        [Theory]
        [InlineData(typeof(ModelTriaxialCompression), "PhiUU")]
        [InlineData(typeof(ModelInsituSoilDensity), "GammaW")]
        [InlineData(typeof(ModelPermeability), "Diameter")]
        [InlineData(typeof(ModelCompaction), "GammaDMax")]
        public void SaveThenLoad_EmptyValuesStayEmpty(Type rowType, string given)
        {
            Project project = SampleProject.Create();
            // The row type comes from the test data and is built by its parameterless constructor.
            // Only Number, Depth and the one named property get values; the rest stay empty.
            BaseTest row = (BaseTest)Activator.CreateInstance(rowType);
            row.Number = 1;
            row.Depth = new TextDouble("1");
            // The named property is set by reflection, so every row type gets one given value of
            // 18 besides its depth.
            rowType.GetProperty(given).SetValue(row, new TextDouble("18"));
            project.BoreList[0].TestList.Add(row);
            Assert.True(project.ValidateModelTotal());
            string path = SampleProject.TempFile("rows.solog");
            Assert.True(project.Save(path));

            Project loaded = Project.Load(path);

            BaseTest again = loaded.BoreList[0].TestList.Single(c => c.GetType() == rowType);
            // The given value survives the load, and the values left empty must not make the row
            // invalid.
            Assert.Equal(18, ((TextDouble)rowType.GetProperty(given).GetValue(again)).Value);
            Assert.True(again.ValidateModelTotal());
            // The second argument is the failure message, so a failing run lists the project's
            // invalid messages.
            Assert.True(loaded.ValidateModelTotal(), ProjectManager.GetInvalidMessages(loaded));
        }

        [Theory]
        [InlineData("not xml at all")]
        [InlineData("<Bore Name=\"BH1\" />")]
        public void Load_RefusesAFileThatIsNoProject(string content)
        {
            string path = SampleProject.TempFile("broken.solog");
            File.WriteAllText(path, content);

            // Both plain text and XML without a project root must make Load throw; any exception
            // type passes.
            Assert.ThrowsAny<Exception>(() => Project.Load(path));
        }

        [Fact]
        public void ProjectManager_OpensAProjectChecksItAndStartsANewOne()
        {
            string path = SampleProject.TempFile("dam.solog");
            Project project = SampleProject.Create();
            project.ValidateModelTotal();
            project.Save(path);

            // AddProject opens the file into ProjectManager's active project, and
            // MainModel.Project reports the same file name.
            Assert.True(ProjectManager.AddProject(path));
            Assert.Equal("Dam", ProjectManager.Instance.Project.Name);
            Assert.Equal(path, MainModel.Project.FileName);
            // An empty message string means no object of the opened project is invalid.
            Assert.Equal(string.Empty, ProjectManager.GetInvalidMessages(ProjectManager.ActiveProject));

            // The messages are built from the current state, so clearing the boring method shows
            // up at once.
            ProjectManager.ActiveProject.BoreList[0].BoringMethod = null;
            Assert.Contains("The boring method is missing.", ProjectManager.GetInvalidMessages(ProjectManager.ActiveProject));

            // The project is opened again from its unchanged file, so it counts as saved when it
            // is closed.
            Assert.True(ProjectManager.AddProject(path));
            ProjectManager.WhenSaveCloseProject(); // a saved project is closed (a changed one asks first, in a WPF message)
            Assert.Null(ProjectManager.ActiveProject);
            // NewProject starts an empty project that has no file name yet.
            ProjectManager.NewProject();

            Assert.Empty(ProjectManager.ActiveProject.BoreList);
            Assert.Null(ProjectManager.ActiveProject.FileName);
        }

        // also on a computer whose decimal mark is a comma
        [Theory]
        [InlineData("en-US")]
        [InlineData("de-DE")]
        public void VerifiedExamples_ShippedFileOpensAndValidates(string culture)
        {
            // The shipped example is read from the test output directory.
            string path = Path.Combine(AppContext.BaseDirectory, "Verified Examples", "Verified Examples.solog");
            CultureInfo before = CultureInfo.CurrentCulture;
            // The culture is changed only for this load; finally restores it so tests that run
            // later keep the machine's culture.
            CultureInfo.CurrentCulture = new CultureInfo(culture);
            try
            {
                Project project = Project.Load(path);

                Assert.NotEmpty(project.BoreList);
                Assert.True(project.ValidateModelTotal(), ProjectManager.GetInvalidMessages(project));
                // Single requires exactly one soil density row and one consolidation row across
                // all bores; their values must parse as 19.6 and 0.05.
                Assert.Equal(19.6, project.BoreList.SelectMany(c => c.ListLTI_SoilDensity).Single().GammaW.Value);
                Assert.Equal(0.05, project.BoreList.SelectMany(c => c.ListLTC_Consolidation).Single().Cs.Value);
            }
            finally
            {
                CultureInfo.CurrentCulture = before;
            }
        }

        [Fact]
        public void InvalidBore_IsRefusedWithItsMessages()
        {
            Project project = SampleProject.Create();
            // BH2 has a name and depth but no boring method and no dates. It gets a sample without
            // a code and a density row that gives only W.
            Bore bore = new Bore { Name = "BH2", Depth = new TextDouble("5") };
            project.BoreList.Add(bore);
            bore.SampleList.Add(new Sample { Number = 1, Depth = new TextDouble("2") });
            bore.TestList.Add(new ModelSoilDensity { Number = 3, Depth = new TextDouble("2"), W = new TextDouble("12") });

            // ValidateObject checks one bore, so BH1 stays valid while the project as a whole
            // fails.
            Assert.False(project.ValidateObject(bore));
            Assert.True(project.ValidateObject(project.BoreList[0]));
            Assert.False(project.ValidateModelTotal());
            // The messages are joined by Environment.NewLine: the bore's own messages first, then
            // one for each invalid sample and test row.
            string[] messages = project.GetAllObjectInvalidMessages(bore).Split(Environment.NewLine);
            Assert.Equal(new[] { "The boring method is missing.", "The start and finish dates are missing.", "Sample 1 is not valid.", "SoilDensity 3 is not valid." }, messages);
        }

        [Fact]
        public void BoreNameAlreadyExists_OnlyForTheSameTechnique_MakesTheBoreInvalid()
        {
            Project project = new Project();
            // Three bores are named BH1. Rotary drilling and wash boring count as the same
            // technique and clash, while the test pit counts as another and does not.
            project.BoreList.Add(SampleProject.NewBore("BH1", BoringMethod.RotaryDrilling, "10"));
            Bore sameName = SampleProject.NewBore("BH1", BoringMethod.WashBoring, "10");
            Bore pit = SampleProject.NewBore("BH1", BoringMethod.TestPit, "2");
            Bore other = SampleProject.NewBore("BH2", BoringMethod.RotaryDrilling, "10");
            project.BoreList.Add(sameName);
            project.BoreList.Add(pit);
            project.BoreList.Add(other);

            Assert.True(project.BoreNameAlreadyExists(sameName));
            // The check flags the first BH1 as well as the later one.
            Assert.True(project.BoreNameAlreadyExists(project.BoreList[0]));
            Assert.False(project.BoreNameAlreadyExists(pit));
            Assert.False(project.BoreNameAlreadyExists(other));
            // A name clash alone makes the bore invalid, and it is the bore's only message.
            Assert.False(sameName.ValidateModelTotal());
            Assert.True(pit.ValidateModelTotal());
            Assert.Equal("Another bore is already named BH1.", project.GetAllObjectInvalidMessages(sameName));
        }

        /// <summary>
        /// Machine-excavated bores are suggested as BH and hand-excavated ones as TP. With BH9
        /// taken the next is BH10, a numeric step and not text order. With BH2 and BH1 taken it is
        /// BH3, one past the highest. BH names do not count toward a TP suggestion.
        /// </summary>
        [Theory]
        [InlineData(BoreTechniques.MachineExcavated, new string[0], "BH1")]
        [InlineData(BoreTechniques.HandExcavated, new string[0], "TP1")]
        [InlineData(BoreTechniques.MachineExcavated, new[] { "BH9" }, "BH10")]
        [InlineData(BoreTechniques.HandExcavated, new[] { "BH1", "BH2" }, "TP1")]
        [InlineData(BoreTechniques.MachineExcavated, new[] { "BH2", "BH1" }, "BH3")]
        public void BoreNameSuggestion_GivesTheNextFreeName(BoreTechniques technique, string[] names, string expected)
        {
            Project project = new Project();
            // Every bore is added as rotary drilling, whatever its name prefix.
            foreach (string name in names) project.BoreList.Add(SampleProject.NewBore(name, BoringMethod.RotaryDrilling, "10"));

            Assert.Equal(expected, project.BoreNameSuggestion(technique));
        }

        [Fact]
        public void ChangePriorityOrder_MovesABoreUpAndDownWithinItsTechnique()
        {
            Project project = new Project();
            Bore a = SampleProject.NewBore("BH1", BoringMethod.RotaryDrilling, "10");
            Bore pit = SampleProject.NewBore("TP1", BoringMethod.TestPit, "2");
            Bore b = SampleProject.NewBore("BH2", BoringMethod.RotaryDrilling, "10");
            Bore c = SampleProject.NewBore("BH3", BoringMethod.RotaryDrilling, "10");
            project.BoreList.Add(a);
            project.BoreList.Add(pit);
            project.BoreList.Add(b);
            project.BoreList.Add(c);
            // PriorityOrder is numbered per technique: the rotary bores get 1, 2 and 3 in
            // insertion order, and the test pit 1 on its own.
            Assert.Equal(new[] { 1, 1, 2, 3 }, project.BoreList.Select(x => x.PriorityOrder));

            // Moving b up swaps it with a, giving a 2 and b 1; the pit and c keep theirs.
            project.ChangePriorityOrder(b, true);
            Assert.Equal(new[] { 2, 1, 1, 3 }, project.BoreList.Select(x => x.PriorityOrder));

            // Moving b down restores the order. Moving the last bore down or the first one up
            // changes nothing.
            project.ChangePriorityOrder(b, false);
            project.ChangePriorityOrder(c, false);
            project.ChangePriorityOrder(a, true);
            Assert.Equal(new[] { 1, 1, 2, 3 }, project.BoreList.Select(x => x.PriorityOrder));

            // Removing a renumbers the remaining rotary bores to 1 and 2.
            project.BoreList.Remove(a);
            Assert.Equal(new[] { 1, 1, 2 }, project.BoreList.Select(x => x.PriorityOrder));
            Assert.Equal(new[] { "BH2", "BH3", "TP1" }, project.EnumerateBores().Select(x => x.Name));
        }

        [Fact]
        public void Samples_SameCodeAtSameDepthAreDuplicates()
        {
            Project project = SampleProject.Create();
            Bore bore = project.BoreList[0];
            // twin repeats S1's code and its 2.5 depth; deeper repeats only the code.
            Sample twin = new Sample { Number = 3, Code = "S1", Depth = new TextDouble("2.5"), SampleCategory = SampleCategory.Disturbed };
            Sample deeper = new Sample { Number = 4, Code = "S1", Depth = new TextDouble("8"), SampleCategory = SampleCategory.Disturbed };
            bore.SampleList.Add(twin);
            bore.SampleList.Add(deeper);
            string path = SampleProject.TempFile("samples.solog");
            project.Save(path);
            // The duplicate flags are checked on the project as opened through ProjectManager.
            Assert.True(ProjectManager.AddProject(path));
            bore = ProjectManager.ActiveProject.BoreList[0];

            Assert.True(bore.SampleList[0].IsDuplicate);
            Assert.True(bore.SampleList[2].IsDuplicate);
            // A duplicate carries status 1, while a clean sample has 0.
            Assert.Equal(1, bore.SampleList[2].ValidationStatus);
            Assert.False(bore.SampleList[1].IsDuplicate);
            Assert.False(bore.SampleList[3].IsDuplicate);
            Assert.Equal(0, bore.SampleList[3].ValidationStatus);
            // The warning names each duplicate sample by number, one per line.
            Assert.Equal("Sample 1 is a duplicate." + Environment.NewLine + "Sample 3 is a duplicate.", bore.SamplesWarningMessage);

            // a code edit tells the samples at that depth and the bore, whether the sample stops or starts matching
            var told = new System.Collections.Generic.List<string>();
            bore.SampleList[0].PropertyChanged += (sender, e) => told.Add(e.PropertyName);
            bore.PropertyChanged += (sender, e) => told.Add("Bore." + e.PropertyName);
            // S9 takes the edited sample out of the match and S1 puts it back, so both directions
            // are covered.
            foreach (string code in new[] { "S9", "S1" })
            {
                // Cleared for each code so the assertions see only that edit's notifications.
                told.Clear();
                bore.SampleList[2].Code = code;
                Assert.Contains("IsDuplicate", told);
                Assert.Contains("Bore.SamplesWarningMessage", told);
                // Sample 1 is a duplicate exactly while the edited sample's code is S1.
                Assert.Equal(code == "S1", bore.SampleList[0].IsDuplicate);
            }
        }

        [Fact]
        public void DeleteItem_DeletesOnlyTheSelectedItem()
        {
            Project project = SampleProject.Create();
            Bore bore = project.BoreList[0];

            // Deleting null from a bore or a project changes nothing: the rows, samples and bore
            // all stay.
            bore.DeleteItem(null, false);
            project.DeleteItem(null, false);

            Assert.Equal(3, bore.TestList.Count);
            Assert.Equal(2, bore.SampleList.Count);
            Assert.Single(project.BoreList);

            // The first layer takes its symbol from the sample project's USCS row.
            Assert.Equal("GW", bore.LayerCollection.LayerList[0].USCS);
            bore.DeleteItem(bore.ListLTI_USCS.Single(), false); // the row leaves its layer, and the layer its symbol
            // Once the row is deleted, the layer holds no elements and its symbol clears to null.
            Assert.Empty(bore.LayerCollection.LayerList[0].Elements);
            Assert.Null(bore.LayerCollection.LayerList[0].USCS);
        }

        [Fact]
        public void TestRows_ARowAddedToABoresListBelongsToTheBore()
        {
            Project project = SampleProject.Create();
            Bore bore = project.BoreList[0];
            // Adding a row to the typed list also adds it to TestList and sets the row's bore,
            // test type and category.
            ObservableCollection<ModelPLT> grid = bore.ListFT_PLT;
            ModelPLT row = new ModelPLT { Number = 1, Depth = new TextDouble("3") };

            grid.Add(row);

            Assert.Contains(row, bore.TestList);
            Assert.Same(bore, row.Bore);
            Assert.Equal(TestType.FieldPLT, row.TestType);
            Assert.Equal(TestCategory.Field, row.TestCategory);
            // The project's PLT counter and the bore's per-model status follow the add at once; 0
            // marks a valid model.
            Assert.Equal(1, project.CountPLT);
            Assert.Equal(0, bore.ModelValidationStatus["ModelPLT"]);

            // Remove and Clear on the typed list both take the row out of TestList as well.
            grid.Remove(row);

            Assert.DoesNotContain(row, bore.TestList);
            Assert.Equal(0, project.CountPLT);

            grid.Add(row);
            grid.Clear();
            Assert.DoesNotContain(row, bore.TestList);

            ModelUSCS clay = SampleProject.Uscs(2, bore.SampleList[1], "5", "15", "80", null);
            clay.SelectedFineGrainedCategory = (int)FineGrainedCategory.CH;
            Assert.NotEmpty(bore.LayerCollection);
            bore.ListLTI_USCS.Add(clay); // it makes its layer fine-grained
            Assert.True(bore.TestTypeHasAnyFineGrained["Laboratory"]);
        }

        [Theory]
        [InlineData(SortOutputLogMode.Alphabetic, new[] { 1, 2, 0 })]
        [InlineData(SortOutputLogMode.DataInput, new[] { 0, 1, 2 })]
        public void Output_BoresAreListedInTheSettingsOrder(SortOutputLogMode mode, int[] expected)
        {
            // Numbered 1 to 3 in list order. Alphabetic order by name gives BH2, BH3, TP1, which
            // is indices 1, 2, 0; series order keeps 0, 1, 2.
            Bore[] bores = new[] { SampleProject.NewBore("TP1", BoringMethod.TestPit, "2"), SampleProject.NewBore("BH2", BoringMethod.RotaryDrilling, "9"), SampleProject.NewBore("BH3", BoringMethod.RotaryDrilling, "9") };
            for (int i = 0; i < bores.Length; i++) bores[i].Number = i + 1;

            // OrderBy is stable, so bores with equal names or numbers would keep their list order.
            Assert.Equal(expected, mode == SortOutputLogMode.Alphabetic ? SOMethods.SortBoreIndicesByHole(bores) : SOMethods.SortBoreIndicesBySeries(bores));
        }

        [Theory]
        [InlineData(new[] { true, false, true }, new[] { "TP1", "BH3" })]
        [InlineData(new[] { false, false, false }, new string[0])]
        public void Output_ReportsTheBoresWhoseReportIsTicked(bool[] ticked, string[] expected)
        {
            Project project = new Project();
            string[] names = { "TP1", "BH2", "BH3" };
            for (int i = 0; i < names.Length; i++)
            {
                project.BoreList.Add(SampleProject.NewBore(names[i], BoringMethod.RotaryDrilling, "9"));
                // Export is the report tick. ReportActiveBores keeps the ticked bores in list
                // order, and none when nothing is ticked.
                project.BoreList[i].Export = ticked[i];
            }

            Assert.Equal(expected, project.ReportActiveBores.Select(c => c.Name));
        }

        [Fact]
        public void TestRows_RepeatedRowAndTheValidationStatusOfTheModel()
        {
            Project project = SampleProject.Create();
            Bore bore = project.BoreList[0];
            // The sample project has no PLT rows and shows -99 for that model; its single SPT/DP
            // row is valid, giving 0.
            Assert.Equal(-99, bore.ModelValidationStatus["ModelPLT"]);
            Assert.Equal(0, bore.ModelValidationStatus["ModelSptDp"]);

            ModelSptDp first = new ModelSptDp { Number = 2, Sample = bore.SampleList[1], Depth = new TextDouble("6"), PenetrationTestType = PenetrationTestType.SPT, Value = new TextDouble("12") };
            // again repeats first's sample, depth and type with another value, so the row and its
            // model both get status 1.
            ModelSptDp again = new ModelSptDp { Number = 3, Sample = bore.SampleList[1], Depth = new TextDouble("6"), PenetrationTestType = PenetrationTestType.SPT, Value = new TextDouble("14") };
            bore.TestList.Add(first);
            bore.TestList.Add(again);
            Assert.Equal(1, again.Status);
            Assert.Equal(1, bore.ModelValidationStatus["ModelSptDp"]);

            // Clearing the value makes the row invalid at 255, and the model takes that higher
            // status, while the samples stay at 0.
            again.Value = null;
            Assert.Equal(255, again.Status);
            Assert.Equal(255, bore.ModelValidationStatus["ModelSptDp"]);
            Assert.Equal(0, bore.ModelValidationStatus["Samples"]);

            ModelUSCS uscs = bore.ListLTI_USCS.Single();
            uscs.ValidateModel(nameof(BaseTest.TestCategory)); // a category change runs the sample rule, which its SS sample fails
            Assert.Equal(255, uscs.Status);
        }

        [Theory]
        [InlineData(1, "S1", "2.5", true)]
        [InlineData(0, "S1", "2.5", false)]
        [InlineData(1, "", "2.5", false)]
        [InlineData(1, "S1", "", false)]
        public void Sample_ValidateModelTotal_NeedsNumberCodeAndDepth(int number, string code, string depth, bool valid)
        {
            // A number of 0, an empty code or an empty depth each fail the sample; its status is 0
            // when valid and 255 otherwise.
            Sample sample = new Sample { Number = number, Code = code, Depth = new TextDouble(depth) };

            Assert.Equal(valid, sample.ValidateModelTotal());
            Assert.Equal(valid ? 0 : 255, sample.ValidationStatus);
        }
    }
}
