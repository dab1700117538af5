using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Controls;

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
                ObservableCollection<BaseTest> tests = new ObservableCollection<BaseTest>();
                if (testType == Shared.TestType.All)
                {
                    var plt = Bore.ModelPLTs.Cast<BaseTest>().Where(c => c.Exclude == false);
                    var ids = Bore.ModelInsituDirectShears.Cast<BaseTest>().Where(c => c.Exclude == false);
                    var isd = Bore.ModelInsituSoilDensities.Cast<BaseTest>().Where(c => c.Exclude == false);
                    var spt = Bore.SptDps.Cast<BaseTest>().Where(c => c.Exclude == false);
                    var chem = Bore.ModelChemicals.Cast<BaseTest>().Where(c => c.Exclude == false);

                    var result = plt.Concat(ids).Concat(isd).Concat(spt).Concat(chem);
                    foreach (var r in result)
                        tests.Add(r);

                    return tests;
                }
                else if(testType == Shared.TestType.Chemical)
                {
                    foreach (var t in Bore.ModelChemicals.Where(c => c.Exclude == false))
                        tests.Add(t);
                }

                return tests;
            }
        }
    }
}
