/*
 * Gathers a bore's tests for a requested test type into a new observable collection, leaving out
 * tests flagged Exclude. All joins five lists in a fixed order: PLT, direct shear, soil density,
 * SPT, chemical. ChemicalChemical takes only the chemical list, and any other type gets an empty
 * collection.
 */
using System.Collections.ObjectModel;
using System.Linq;

namespace IxvoLia.Model
{
    public class SpecificTestList
    {
        public Bore Bore { get; set; }
        public SpecificTestList(Bore bore)
        {
            Bore = bore;
        }

        public ObservableCollection<BaseTest> this[IxvoLia.Shared.TestType testType]
        {
            get
            {
                // A new collection is built on each access, so adding or removing items here does
                // not change the bore's lists.
                ObservableCollection<BaseTest> tests = new ObservableCollection<BaseTest>();
                if (testType == Shared.TestType.All)
                {
                    var plt = Bore.ListFT_PLT.Cast<BaseTest>().Where(c => c.Exclude == false);
                    var ids = Bore.ListFT_InsituDirectShear.Cast<BaseTest>().Where(c => c.Exclude == false);
                    var isd = Bore.ListFT_InsituSoilDensity.Cast<BaseTest>().Where(c => c.Exclude == false);
                    var spt = Bore.ListFT_SptDP.Cast<BaseTest>().Where(c => c.Exclude == false);
                    var chem = Bore.ListLTCH_Chemical.Cast<BaseTest>().Where(c => c.Exclude == false);

                    // Concat is lazy, so the Where filters run only while the loop below copies
                    // the items.
                    var result = plt.Concat(ids).Concat(isd).Concat(spt).Concat(chem);
                    foreach (var r in result)
                        tests.Add(r);

                    return tests;
                }
                else if(testType == Shared.TestType.ChemicalChemical)
                {
                    foreach (var t in Bore.ListLTCH_Chemical.Where(c => c.Exclude == false))
                        tests.Add(t);
                }

                return tests;
            }
        }
    }
}
