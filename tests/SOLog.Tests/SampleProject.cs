/*
 * Builds the fixtures that both test classes start from. Create assembles a whole project:
 * settings, one bore with two samples, and a USCS, an SPT and a soil density row. NewBore, Uscs
 * and TempFile are also called on their own by tests that need a bore, a sieve-based USCS row or a
 * fresh file path.
 */
using System;
using System.IO;
using IxvoLia.Model;
using IxvoLia.Shared;
using Xunit;

// the model keeps its active project, settings path and culture in static state: run the tests one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SOLog.Tests
{
    /// <summary>
    /// A small project as the views build it: one machine bore with two samples, a USCS, an SPT and a soil density row.
    /// </summary>
    internal static class SampleProject
    {
        public static Project Create()
        {
            Project project = new Project { Name = "Dam", Client = "City", Location = "North", PenetrationTestType = PenetrationTestType.SPT };
            project.GlobalPosition = new GlobalPosition { Latitude = 35.6892, Longitude = -51.389 };
            project.Setting = new Setting { UnitSystem = UnitSystem.SI, Language = "en-US.lng", SptResultsLimitation = SptResultsLimitation._30 };
            project.BoreList.Add(NewBore("BH1", BoringMethod.RotaryDrilling, "10"));
            // The bore is read back from the list, so the samples and rows below go to the same
            // instance the project holds.
            Bore bore = project.BoreList[0];
            Sample s1 = new Sample { Number = 1, Code = "S1", Depth = new TextDouble("2.5"), SampleCategory = SampleCategory.Disturbed, SampleType = SampleType.SS };
            // S2 gets no SampleCategory, so it keeps the type's default.
            Sample s2 = new Sample { Number = 2, Code = "S2", Depth = new TextDouble("6"), SampleType = SampleType.ST };
            bore.SampleList.Add(s1);
            bore.SampleList.Add(s2);
            // The fractions 70 + 27 + 3 make 100 with less than 5 fines, which UscsAndLayerTests
            // classifies as GW when well graded.
            bore.TestList.Add(Uscs(1, s1, "70", "27", "3", GradedLevel.WellGraded));
            bore.TestList.Add(new ModelSptDp { Number = 1, Depth = new TextDouble("4"), PenetrationTestType = PenetrationTestType.SPT, PenetrationUnit = SptPenetrationUnit.Blows, Value = new TextDouble("23") });
            // The density row is tied to S2 and sits at that sample's depth of 6.
            bore.TestList.Add(new ModelSoilDensity { Number = 1, Sample = s2, Depth = new TextDouble("6"), GammaW = new TextDouble("19.8"), W = new TextDouble("10") });
            return project;
        }

        public static Bore NewBore(string name, BoringMethod method, string depth)
        {
            return new Bore { Name = name, BoringMethod = method, Depth = new TextDouble(depth), StartDate = new DateTime(2026, 3, 1), FinishDate = new DateTime(2026, 3, 2) };
        }

        public static ModelUSCS Uscs(int number, Sample sample, string gravel, string sand, string fines, GradedLevel? graded)
        {
            // The row's depth follows its sample's depth and is null when no sample is given; the
            // three fractions stay text and are parsed by TextDouble.
            return new ModelUSCS { Number = number, Sample = sample, Depth = sample == null ? null : sample.Depth, SieveHydrometer = true, SieveG = new TextDouble(gravel), SieveS = new TextDouble(sand), SieveM = new TextDouble(fines), GradedLevel = graded };
        }

        public static string TempFile(string name)
        {
            // A GUID in "N" format gives each call a directory of its own, so two tests never get
            // the same path; only the directory is created, not the file.
            string directory = Path.Combine(Path.GetTempPath(), "solog-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            return Path.Combine(directory, name);
        }
    }
}
