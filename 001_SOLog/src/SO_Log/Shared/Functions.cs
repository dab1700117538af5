using System;
using System.Collections.Generic;
using IxvoLia.Model;

namespace IxvoLia.Shared
{
    /// <summary>
    /// Dynamic probing kinds (EN ISO 22476-2) whose blows ViewSptDp converts to SPT blows.
    /// </summary>
    public enum DPType
    {
        DPL,
        DPM16,
        DPM25,
        DPM35,
        DPSH,
        DPH,
        DPD50,
        DPD30_32,
    }

    /// <summary>
    /// Blow conversions of the SPT/DP rows: a DP row's blows per step become the SPT blows (per 300 mm) of equal
    /// dynamic point resistance r = M g H / (A e) (EN ISO 22476-2), the SPT being 63.5 kg falling 0.76 m on a 51 mm sampler.
    /// </summary>
    public static class Functions
    {
        /// <summary>
        /// SPT energy per sampler area: 63.5 × 0.76 / 0.0020428 ≈ 23,624.
        /// </summary>
        private const double SptWork = 63.5 * 0.76 / (Math.PI * 0.051 * 0.051 / 4);

        private static void DpToSpt(IList<ModelSptDp> tests, double mass, double height, double coneDiameter, double step)
        {
            // The probe's energy per area over the SPT's, scaled from step to 300 mm. For DPL: 10
            // × 0.5 / 0.001001 ≈ 4995, divided by 23,624 ≈ 0.211, times 3 ≈ 0.63, so 10 blows give
            // 6.3.
            double factor = mass * height / (Math.PI * coneDiameter * coneDiameter / 4) / SptWork * 0.3 / step;

            foreach (ModelSptDp test in tests)
            {
                // Only valid DP rows change. Each one becomes SPT, so a second call leaves it
                // alone.
                if (test.PenetrationTestType == PenetrationTestType.DP && test.Value != null && test.Value.IsValid)
                {
                    test.Value = new TextDouble(Math.Round(test.Value * factor, 1));
                    test.PenetrationTestType = PenetrationTestType.SPT;
                }
            }
        }

        public static void DPLPenetration(IList<ModelSptDp> tests) => DpToSpt(tests, 10, 0.5, 0.0357, 0.1);

        public static void DPD16Blow(IList<ModelSptDp> tests) => DpToSpt(tests, 30, 0.5, 0.016, 0.1);

        public static void DPD25Blow(IList<ModelSptDp> tests) => DpToSpt(tests, 30, 0.5, 0.025, 0.1);

        public static void DPD35Blow(IList<ModelSptDp> tests) => DpToSpt(tests, 30, 0.5, 0.035, 0.1);

        public static void DPSHBlow(IList<ModelSptDp> tests) => DpToSpt(tests, 63.5, 0.5, 0.045, 0.1);

        public static void DPHBlow(IList<ModelSptDp> tests) => DpToSpt(tests, 50, 0.5, 0.0437, 0.1);

        public static void DPD50Blow(IList<ModelSptDp> tests) => DpToSpt(tests, 63.5, 0.75, 0.0505, 0.2);

        // the 50 mm probe's hammer, drop and step on a cone of 30|32 mm (taken as 31 mm)
        public static void DPD30_32Blow(IList<ModelSptDp> tests) => DpToSpt(tests, 63.5, 0.75, 0.031, 0.2);

        /// <summary>
        /// SPT bore: rows still counted per the project's penetration step (cm) become blows per 300 mm times its conversion factor.
        /// </summary>
        public static void FourToThreeBlow(IList<ModelSptDp> tests)
        {
            foreach (ModelSptDp test in tests)
            {
                Project project = test.Bore == null ? null : test.Bore.Project;

                if (test.PenetrationTestType == PenetrationTestType.DP && test.Value != null && test.Value.IsValid && project != null && project.PenetrationStep != null && project.PenetrationStep.IsValid && project.PenetrationStep > 0 && project.PenetrationConvertionFactor != null && project.PenetrationConvertionFactor.IsValid)
                {
                    // Step 20 and factor 1.0 turn 12 blows into 12 × 30 / 20 = 18.
                    test.Value = new TextDouble(Math.Round(test.Value * project.PenetrationConvertionFactor * 30 / project.PenetrationStep, 1));
                    test.PenetrationTestType = PenetrationTestType.SPT;
                }
            }
        }
    }
}
