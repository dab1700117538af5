/*
 * Reports one validation status for a category of a bore's tests or samples, picked by a model
 * name string. Each known name maps to one of the bore's lists, and the item statuses are folded
 * so that 255 outranks 1 and 1 outranks everything else. An empty list yields -99, and an
 * unrecognised name yields 0.
 */
using System;
using System.Linq;

namespace IxvoLia.Model
{
    public class ModelValidationStatus
    {

        public Bore Bore { get; set; }

        public ModelValidationStatus(Bore bore)
        {
            Bore = bore;
        }
        /// <summary>
        /// Names are matched by exact, case-sensitive ordinal comparison, so a null or differently
        /// cased name falls through to 0.
        /// </summary>
        public int this[string modelName]
        {
            get
            {
                if (string.Equals(modelName, "ModelPLT"))
                {
                    int plt1 = -99;
                    var values = Bore.ListFT_PLT.Select(c => c.Status);
                    // Emptiness is checked first because Aggregate without a seed throws
                    // InvalidOperationException on an empty sequence.
                    if (values.Count() > 0)
                    {
                        // Pairwise fold: any 255 gives 255, otherwise any 1 gives 1, otherwise 0.
                        // For statuses 0, 1, 0 the steps give 1, then 1. With a single item the
                        // lambda never runs, so that status is returned as is; for example, 7
                        // stays 7.
                        plt1 = values.Aggregate((a, b) => a == 255 || b == 255 ? 255 : (a == 1 || b == 1) ? 1 : 0);
                    }
                    return plt1;
                }
                if (string.Equals(modelName, "ModelInsituDirectShear"))
                {
                    int ids = -99;
                    var values = Bore.ListFT_InsituDirectShear.Select(c => c.Status);
                    if (values.Count() > 0)
                    {
                        ids = values.Aggregate((a, b) => a == 255 || b == 255 ? 255 : (a == 1 || b == 1) ? 1 : 0);
                    }
                    return ids;
                }
                if (string.Equals(modelName, "ModelInsituSoilDensity"))
                {
                    int status = -99;
                    var values = Bore.ListFT_InsituSoilDensity.Select(c => c.Status);
                    if (values.Count() > 0)
                    {
                        status = values.Aggregate((a, b) => a == 255 || b == 255 ? 255 : (a == 1 || b == 1) ? 1 : 0);
                    }
                    return status;
                }
                if (string.Equals(modelName, "ModelSptDp"))
                {
                    int status = -99;
                    var values = Bore.ListFT_SptDP.Select(c => c.Status);
                    if (values.Count() > 0)
                    {
                        status = values.Aggregate((a, b) => a == 255 || b == 255 ? 255 : (a == 1 || b == 1) ? 1 : 0);
                    }
                    return status;
                }
                if (string.Equals(modelName, "ModelChemical"))
                {
                    int status = -99;
                    var values = Bore.ListLTCH_Chemical.Select(c => c.Status);
                    if (values.Count() > 0)
                    {
                        status = values.Aggregate((a, b) => a == 255 || b == 255 ? 255 : (a == 1 || b == 1) ? 1 : 0);
                    }
                    return status;
                }
                if (string.Equals(modelName, "Samples"))
                {
                    int status = -99;
                    // Samples use ValidationStatus rather than Status but are folded the same way.
                    var values = Bore.SampleList.Select(c => c.ValidationStatus);
                    if (values.Count() > 0)
                    {
                        status = values.Aggregate((a, b) => a == 255 || b == 255 ? 255 : (a == 1 || b == 1) ? 1 : 0);
                    }
                    return status;
                }
                // An unknown name reads the same as a fold whose statuses were all zero.
                return 0;
            }
        }
    }
}
