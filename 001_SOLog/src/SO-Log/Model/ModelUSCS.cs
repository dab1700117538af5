/*
 * Holds the inputs of a soil classification test (sieve percentages, grading, Atterberg limits,
 * visual choices and flags) and derives a USCS symbol and a text description from them.
 * ValidateModel writes each property's validator result into the errors dictionary. When it is
 * called with an empty property name and calculation is not disabled, it also clears Description
 * and stores the result of CalculateUSCS in CalculatedUSCS. ValidateModelTotal runs that full
 * validation first, then checks only the groups switched on by SieveVisual, SieveHydrometer and
 * AtterbergVisual. ToXml writes attributes only when that total check passes, and FromXml reads
 * them back under the same attribute names. The constructor runs ResetValues and then
 * InitializeValues, so the TextDouble inputs start as fresh objects rather than null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using IxvoLia.Shared;

namespace IxvoLia.Model
{
    public class ModelUSCS : BaseTest
    {
        bool _PEAT;
        bool _Organic;
        bool _SieveVisual;
        List<TextValueItem> _AvailableUSCS;
        USCS _SelectedUSCS;
        bool _SieveHydrometer;
        /// <summary>
        /// The four sieve fields are internal and are assigned directly by InitializeValues and the
        /// constructor, which bypasses the property setters.
        /// </summary>
        internal TextDouble _SieveG;
        internal TextDouble _SieveS;
        internal TextDouble _SieveM;
        internal TextDouble _SieveC;
        /// <summary>
        /// Null means no grading has been chosen; CalculateUSCS reads it with GetValueOrDefault and
        /// casts the result to a USCS flag value.
        /// </summary>
        GradedLevel? _GradedLevel;
        bool _Cobble;
        bool _Boulder;
        bool _AtterbergVisual;
        bool _AtterbergNPI;
        TextDouble _AtterbergLL;
        TextDouble _AtterbergPL;
        /// <summary>
        /// The value -1 means "leave automatic": ResetValues sets it, AtterbergItems offers it as
        /// "(Leave Auto)", and CalculateUSCS then uses the computed FineGrainedCategory in place of
        /// a user choice.
        /// </summary>
        int _SelectedFineGrainedCategory;
        /// <summary>
        /// Returned by the FineGrainedCategory getter only when the liquid limit or the plastic
        /// limit is not positive; otherwise the getter computes the category from the chart.
        /// </summary>
        FineGrainedCategory _FineGrainedCategory;
        internal IxvoLia.Shared.USCS USCS;
        USCS _CalculatedUSCS;
        string _Description;
        /// <summary>
        /// When true, ValidateModel skips recalculating CalculatedUSCS and Description, so the
        /// stored values stay as they were set or loaded.
        /// </summary>
        bool _DisableCalculationOfUSCS;

        /// <summary>
        /// Among this class's setters, only SelectedUSCS and SelectedFineGrainedCategory call this,
        /// and only when the value actually changes; every other setter stores its value without
        /// raising a notification.
        /// </summary>
        internal override void NotifyPropertyChanged(params string[] propertyNames)
        {
            base.NotifyPropertyChanged(propertyNames);
        }

        [Validator(false, true)]
        public bool PEAT
        {
            get
            {
                return _PEAT;
            }
            set
            {
                _PEAT = value;
            }
        }

        [Validator(false, true)]
        public bool Organic
        {
            get
            {
                return _Organic;
            }
            set
            {
                _Organic = value;
            }
        }

        [Validator(false, true)]
        public bool SieveVisual
        {
            get
            {
                return _SieveVisual;
            }
            set
            {
                _SieveVisual = value;
            }
        }

        public List<TextValueItem> AvailableUSCS
        {
            get
            {
                return _AvailableUSCS;
            }
            set
            {
                _AvailableUSCS = value;
            }
        }

        [Validator(true, true)]
        public USCS SelectedUSCS
        {
            get
            {
                return _SelectedUSCS;
            }
            set
            {
                // The inequality guard keeps a repeated assignment of the same symbol, such as
                // ResetValues setting None on an already-empty model, from raising a change
                // notification.
                if (
                 _SelectedUSCS != value)
                {
                    _SelectedUSCS = value;
                    NotifyPropertyChanged("SelectedUSCS");
                }
            }
        }

        [Validator(false, true)]
        public bool SieveHydrometer
        {
            get
            {
                return _SieveHydrometer;
            }
            set
            {
                _SieveHydrometer = value;
            }
        }

        [Validator(true, true)]
        public TextDouble SieveG
        {
            get
            {
                return _SieveG;
            }
            set
            {
                _SieveG = value;
            }
        }

        [Validator(true, true)]
        public TextDouble SieveS
        {
            get
            {
                return _SieveS;
            }
            set
            {
                _SieveS = value;
            }
        }

        /// <summary>
        /// Computes 100 minus the SieveM value, reading that value through GetValueDefault with
        /// Decimal.Zero as the fallback. For example, SieveM 35 gives 65. A null SieveM gives 0,
        /// not 100.
        /// </summary>
        public double pc200
        {
            get
            {
                return SieveM == null ? 0 : 100 - (double)SieveM.GetValueDefault(Decimal.Zero);
            }
        }

        [Validator(true, true)]
        public TextDouble SieveM
        {
            get
            {
                return _SieveM;
            }
            set
            {
                _SieveM = value;
            }
        }

        public TextDouble SieveC
        {
            get
            {
                return _SieveC;
            }
            set
            {
                _SieveC = value;
            }
        }

        /// <summary>
        /// Returns the same SieveM object rather than a copy, so changes made through it are
        /// changes to SieveM.
        /// </summary>
        public TextDouble pf200
        {
            get
            {
                return SieveM;
            }
        }

        [Validator(true, true)]
        public GradedLevel? GradedLevel
        {
            get
            {
                return _GradedLevel;
            }
            set
            {
                _GradedLevel = value;
            }
        }

        [Validator(false, true)]
        public bool Cobble
        {
            get
            {
                return _Cobble;
            }
            set
            {
                _Cobble = value;
            }
        }

        [Validator(false, true)]
        public bool Boulder
        {
            get
            {
                return _Boulder;
            }
            set
            {
                _Boulder = value;
            }
        }

        [Validator(false, true)]
        public bool AtterbergVisual
        {
            get
            {
                return _AtterbergVisual;
            }
            set
            {
                _AtterbergVisual = value;
            }
        }

        [Validator(false, true)]
        public bool AtterbergNPI
        {
            get
            {
                return _AtterbergNPI;
            }
            set
            {
                _AtterbergNPI = value;
            }
        }

        [Validator(true, true)]
        public TextDouble AtterbergLL
        {
            get
            {
                return _AtterbergLL;
            }
            set
            {
                _AtterbergLL = value;
            }
        }

        [Validator(true, true)]
        public TextDouble AtterbergPL
        {
            get
            {
                return _AtterbergPL;
            }
            set
            {
                _AtterbergPL = value;
            }
        }

        /// <summary>
        /// Recomputed on each read as LL minus PL using TextDouble subtraction, and never stored.
        /// For example, LL 45 and PL 25 give 20.
        /// </summary>
        public TextDouble AtterbergPI
        {
            get
            {
                return AtterbergLL - AtterbergPL;
            }
        }

        [Validator(true, true)]
        public int SelectedFineGrainedCategory
        {
            get
            {
                return _SelectedFineGrainedCategory;
            }
            set
            {
                if (_SelectedFineGrainedCategory != value)
                {
                    _SelectedFineGrainedCategory = value;
                    NotifyPropertyChanged("SelectedFineGrainedCategory");
                }
            }
        }

        /// <summary>
        /// While both limits are positive, the getter ignores the stored value, so assigning this
        /// property has no visible effect until one of the limits drops to zero or below.
        /// </summary>
        [Validator(false, true)]
        public FineGrainedCategory FineGrainedCategory
        {
            get
            {
                // plasticity chart (ASTM D2487): on or above the A-line PI = 0.73 (LL - 20) a clay, below it a silt; CL-ML for PI 4 to 7; L/H at LL 50
                if (AtterbergLL.GetValueDefault(Decimal.Zero) > 0 && AtterbergPL.GetValueDefault(Decimal.Zero) > 0)
                {
                    // Relies on TextDouble converting to double. For example, LL 40 and PL 20 give
                    // PI 20 and an A-line value of 0.73 × 20 = 14.6.
                    double ll = AtterbergLL, pi = AtterbergPI, aLine = 0.73 * (ll - 20);
                    // Tracing the example above: PI 20 is not below 14.6, LL is below 50, and PI
                    // is above 7, so the result is CL. For LL 60 and PL 40, PI is 20 and the
                    // A-line value is 29.2; PI is below it and LL is at least 50, so the result is
                    // MH.
                    return pi < aLine ? (ll < 50 ? FineGrainedCategory.ML : FineGrainedCategory.MH) : ll >= 50 ? FineGrainedCategory.CH : pi < 4 ? FineGrainedCategory.ML : pi <= 7 ? FineGrainedCategory.CLML : FineGrainedCategory.CL;
                }
                return _FineGrainedCategory;
            }
            set
            {
                _FineGrainedCategory = value;
            }
        }

        /// <summary>
        /// A new list is built on every read. With both limits positive, the list offers -1 for
        /// automatic plus three broad groups. Otherwise it offers specific categories with no
        /// automatic entry.
        /// </summary>
        public List<TextValueItem> AtterbergItems
        {
            get
            {
                if (AtterbergLL.GetValueDefault(Decimal.Zero) > 0 &&
             AtterbergPL.GetValueDefault(Decimal.Zero) > 0)
                {
                    return new List<TextValueItem>(
                        new TextValueItem[] {
                            new TextValueItem(-1, "(Leave Auto)"),
                            new TextValueItem((int)FineGrainedCategory.Silt, "Silt (M)"),
                            new TextValueItem((int)FineGrainedCategory.Clay, "Clay (C)"),
                            new TextValueItem((int)FineGrainedCategory.Organic, "Organics (O)")});
                }
                else
                {
                    return new List<TextValueItem>(
                        new TextValueItem[] {
                            new TextValueItem((int)FineGrainedCategory.CL, "Lean Clay (CL)"),
                            new TextValueItem((int)FineGrainedCategory.CH, "Fat Clay (CH)"),
                            new TextValueItem((int)FineGrainedCategory.Organic, "Organic Clay (OC)"),
                            new TextValueItem((int)FineGrainedCategory.Silt, "Silt (M)"),
                            new TextValueItem((int)FineGrainedCategory.Organic, "Organic Silt (OM)"),
                        });
                }
            }
        }

        [Validator(false, true)]
        public USCS CalculatedUSCS
        {
            get
            {
                return _CalculatedUSCS;
            }
            set
            {
                _CalculatedUSCS = value;
            }
        }

        [Validator(false, true)]
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                _Description = value;
            }
        }

        /// <summary>
        /// Gravel wins when SieveG is above 50, then Sand when SieveS is above 50, and Silt covers
        /// every other case. For example, G 30 and S 45 give Silt.
        /// </summary>
        public USCSType USCSType
        {
            get
            {
                return SieveG > 50 ? USCSType.Gravel :
                    SieveS > 50 ? USCSType.Sand : USCSType.Silt;
            }
        }

        public bool DisableCalculationOfUSCS
        {
            get
            {
                return _DisableCalculationOfUSCS;
            }
            set
            {
                _DisableCalculationOfUSCS = value;
            }
        }

        /// <summary>
        /// The result is built by ORing flag values of the USCS enum. A null local means no rule
        /// matched, and the method then returns default(USCS) after setting or clearing the "USCS"
        /// error.
        /// </summary>
        internal IxvoLia.Shared.USCS CalculateUSCS()
        {
            IxvoLia.Shared.USCS? g_USCS = null;

            // A visual choice takes precedence over hydrometer data, so when both flags are set
            // only SelectedUSCS counts. When neither flag is set, the result stays null.
            if (SieveVisual)
            {
                g_USCS = SelectedUSCS;
            }
            else if (SieveHydrometer)
            {
                //Gravel or Sand
                if (SieveM < 50)
                {
                    // The branches are tried in order and the first match wins; for example, G 60
                    // and S 10 are taken here and never reach the later gravel tests. Each fines
                    // part comes from G minus S: below 5 gives C, strictly between 5 and 10 gives
                    // Dual, and anything else gives C.
                    if (SieveG > 15 && SieveS <= 15)
                    {
                        // Worked example: G 22 and S 12 give a difference of 10, which is not
                        // below 5 and not strictly between 5 and 10, so C is used. A difference of
                        // exactly 5 also gives C.
                        g_USCS = IxvoLia.Shared.USCS.Gravel | (IxvoLia.Shared.USCS)GradedLevel.GetValueOrDefault() | IxvoLia.Shared.USCS.Gravel | ((SieveG - SieveS) < 5 ?
                                                        IxvoLia.Shared.USCS.C :
                                                        (((SieveG - SieveS) > 5 && (SieveG - SieveS) < 10) ?
                                                         IxvoLia.Shared.USCS.Dual :
                                                         IxvoLia.Shared.USCS.C));
                    }
                    else if (SieveS > 15 && SieveG <= 15)
                        g_USCS = IxvoLia.Shared.USCS.Sand | (IxvoLia.Shared.USCS)GradedLevel.GetValueOrDefault() | IxvoLia.Shared.USCS.S | ((SieveG - SieveS) < 5 ?
                                                           IxvoLia.Shared.USCS.C :
                                                           (((SieveG - SieveS) > 5 && (SieveG - SieveS) < 10) ?
                                                            IxvoLia.Shared.USCS.Dual :
                                                            IxvoLia.Shared.USCS.C));
                    else if ((SieveG > 15 && SieveG < 50) && (SieveG > 15 && SieveS < 50)
                        && (GradedLevel == IxvoLia.Shared.GradedLevel.WellGraded || GradedLevel == IxvoLia.Shared.GradedLevel.PoorlyGraded))
                    {
                        // Requires a chosen grading. Two fines terms are ORed here: a difference
                        // below 5 adds both C and M; a difference strictly between 5 and 10 adds
                        // Dual; anything else adds C. For example, G 30 and S 28 give a difference
                        // of 2, so C and M are both set.
                        g_USCS = IxvoLia.Shared.USCS.Gravel | (IxvoLia.Shared.USCS)GradedLevel.GetValueOrDefault() | IxvoLia.Shared.USCS.Gravel |
                              ((SieveG - SieveS) < 5 ? IxvoLia.Shared.USCS.C :
                                                  (((SieveG - SieveS) > 5 && (SieveG - SieveS) < 10) ? IxvoLia.Shared.USCS.Dual :
                                                  IxvoLia.Shared.USCS.C)) |
                              ((SieveG - SieveS) < 5 ? IxvoLia.Shared.USCS.M :
                                                  (((SieveG - SieveS) > 5 && (SieveG - SieveS) < 10) ? IxvoLia.Shared.USCS.Dual :
                                                  IxvoLia.Shared.USCS.C));
                    }
                    else if ((SieveG > 50 && SieveG < 100)
                        && (SieveS < 15 || SieveS > 50)
                        && (GradedLevel == IxvoLia.Shared.GradedLevel.WellGraded || GradedLevel == IxvoLia.Shared.GradedLevel.PoorlyGraded))
                    {
                        // Matches gravel between 50 and 100 exclusive, where sand is below 15 or
                        // above 50 and a grading is chosen. Any case with S at or below 15 and G
                        // above 15 has already been taken by the first branch.
                        g_USCS = IxvoLia.Shared.USCS.Gravel | (IxvoLia.Shared.USCS)GradedLevel.GetValueOrDefault() | IxvoLia.Shared.USCS.Gravel
                            | ((SieveG - SieveS) < 5 ? IxvoLia.Shared.USCS.C :
                                                  (((SieveG - SieveS) > 5 && (SieveG - SieveS) < 10) ? IxvoLia.Shared.USCS.Dual :
                                                  IxvoLia.Shared.USCS.C))
                            | ((SieveG - SieveS) < 5 ? IxvoLia.Shared.USCS.M :
                                                  (((SieveG - SieveS) > 5 && (SieveG - SieveS) < 10) ? IxvoLia.Shared.USCS.Dual :
                                                  IxvoLia.Shared.USCS.C));
                    }
                    else if (SieveS > 50 && SieveS < 100)
                    {
                        // Matches sand strictly between 50 and 100, regardless of grading. Cases
                        // where G is 15 or less and S is above 15 have already been taken by the
                        // second branch.
                        g_USCS = IxvoLia.Shared.USCS.Sand | (IxvoLia.Shared.USCS)GradedLevel.GetValueOrDefault() | IxvoLia.Shared.USCS.S
                            | ((SieveG - SieveS) < 5 ? IxvoLia.Shared.USCS.C :
                                                  (((SieveG - SieveS) > 5 && (SieveG - SieveS) < 10) ? IxvoLia.Shared.USCS.Dual :
                                                  IxvoLia.Shared.USCS.C))
                            | ((SieveG - SieveS) < 5 ? IxvoLia.Shared.USCS.M :
                                                  (((SieveG - SieveS) > 5 && (SieveG - SieveS) < 10) ? IxvoLia.Shared.USCS.Dual :
                                                  IxvoLia.Shared.USCS.C));
                    }
                    else if (SieveS > 50 && SieveS >= SieveG && SieveG <= 15)
                    {
                        // This test is reached only after the second branch and the 50-to-100 sand
                        // branch have both failed. Unlike the last branch, this branch and the
                        // next one add the Gravel or Sand flag twice, which has no further effect
                        // when ORed.
                        g_USCS = IxvoLia.Shared.USCS.Sand | (IxvoLia.Shared.USCS)GradedLevel.GetValueOrDefault()
                            | IxvoLia.Shared.USCS.Sand
                            | ((SieveG - SieveS) < 5 ? IxvoLia.Shared.USCS.C :
                                                  (((SieveG - SieveS) > 5 && (SieveG - SieveS) < 10) ? IxvoLia.Shared.USCS.Dual :
                                                  IxvoLia.Shared.USCS.C))
                            | ((SieveG - SieveS) < 5 ? IxvoLia.Shared.USCS.M :
                                                  (((SieveG - SieveS) > 5 && (SieveG - SieveS) < 10) ? IxvoLia.Shared.USCS.Dual :
                                                  IxvoLia.Shared.USCS.C));
                    }
                    else if (SieveG > 50 && SieveG >= SieveS && SieveS <= 15)
                    {
                        // Same structure as the sand case above, but mirrored for gravel with at
                        // most 15 percent sand.
                        g_USCS = IxvoLia.Shared.USCS.Gravel | (IxvoLia.Shared.USCS)GradedLevel.GetValueOrDefault()
                            | IxvoLia.Shared.USCS.Gravel
                            | ((SieveG - SieveS) < 5 ? IxvoLia.Shared.USCS.C :
                                                  (((SieveG - SieveS) > 5 && (SieveG - SieveS) < 10) ? IxvoLia.Shared.USCS.Dual :
                                                  IxvoLia.Shared.USCS.C))
                            | ((SieveG - SieveS) < 5 ? IxvoLia.Shared.USCS.M :
                                                  (((SieveG - SieveS) > 5 && (SieveG - SieveS) < 10) ? IxvoLia.Shared.USCS.Dual :
                                                  IxvoLia.Shared.USCS.C));
                    }
                    else if (GradedLevel == IxvoLia.Shared.GradedLevel.WellGraded || GradedLevel == IxvoLia.Shared.GradedLevel.PoorlyGraded)
                    {
                        // This is the fallback whenever a grading is chosen, and it adds Gravel
                        // only once. If no branch matches and GradedLevel is null, the result
                        // stays null and the error path below runs.
                        g_USCS = IxvoLia.Shared.USCS.Gravel | (IxvoLia.Shared.USCS)GradedLevel.GetValueOrDefault()
                            | ((SieveG - SieveS) < 5 ?
                                IxvoLia.Shared.USCS.C :
                                (((SieveG - SieveS) > 5 && (SieveG - SieveS) < 10) ? IxvoLia.Shared.USCS.Dual : IxvoLia.Shared.USCS.C))
                            | ((SieveG - SieveS) < 5 ?
                                IxvoLia.Shared.USCS.M :
                                (((SieveG - SieveS) > 5 && (SieveG - SieveS) < 10) ? IxvoLia.Shared.USCS.Dual : IxvoLia.Shared.USCS.C));
                    }
                }

                //Silt or Clay
                else if (SieveM >= 50)
                {
                    // The chosen or computed FineGrainedCategory is converted to USCS by name, so
                    // every category name used here must also be a USCS member name; otherwise
                    // Enum.Parse throws ArgumentException. For example, CLML is parsed to
                    // USCS.CLML.
                    g_USCS = (IxvoLia.Shared.USCS)Enum.Parse(typeof(IxvoLia.Shared.USCS), (SelectedFineGrainedCategory == -1 ? FineGrainedCategory : ((FineGrainedCategory)SelectedFineGrainedCategory)).ToString());
                }
            }

            if (g_USCS != null)
            {
                // A null error list clears any earlier "unusual symbol" message for the "USCS"
                // key.
                SetErrors("USCS", null);

                // Each of these four tests is an exact equality, so a value that already carries
                // any other flag skips them all.
                if (g_USCS == IxvoLia.Shared.USCS.GW)
                    g_USCS |= IxvoLia.Shared.USCS.W;
                if (g_USCS == IxvoLia.Shared.USCS.GP)
                    g_USCS |= IxvoLia.Shared.USCS.P;
                if (g_USCS == IxvoLia.Shared.USCS.SW)
                    g_USCS |= IxvoLia.Shared.USCS.W;
                if (g_USCS == IxvoLia.Shared.USCS.SP)
                    g_USCS |= IxvoLia.Shared.USCS.P;

                // The organic, cobble and boulder flags are added before the dominant-fraction
                // step, so they are present when the text checks further down run.
                if (Organic)
                {
                    g_USCS |= IxvoLia.Shared.USCS.O;
                }

                if (Cobble)
                {
                    g_USCS |= IxvoLia.Shared.USCS.Cobbles;
                }

                if (Boulder)
                {
                    g_USCS |= IxvoLia.Shared.USCS.Boulders;
                }

                // Description is appended to, not replaced. ValidateModel nulls it before calling
                // this method; calling CalculateUSCS directly without that reset appends the words
                // a second time.
                if (SieveG > 50)
                {
                    g_USCS |= IxvoLia.Shared.USCS.Gravel;
                    Description += "Gravel; ";
                }
                else if (SieveS > 50)
                {
                    g_USCS |= IxvoLia.Shared.USCS.Sand;
                    Description += "Sand; ";
                }
                else if (SieveM > 50)
                {
                    // Automatic mode inspects the enum's printed text and checks for the letters
                    // M, C and O in that order; the first name that appears anywhere in the text
                    // wins. For example, a value that prints as CH contains C but not M, so Clay
                    // is added.
                    if (SelectedFineGrainedCategory == -1)
                    {
                        if (g_USCS.ToString().Contains(IxvoLia.Shared.USCS.M.ToString()))
                        {
                            g_USCS |= IxvoLia.Shared.USCS.Silt;
                        }
                        else if (g_USCS.ToString().Contains(IxvoLia.Shared.USCS.C.ToString()))
                        {
                            g_USCS |= IxvoLia.Shared.USCS.Clay;
                        }
                        else if (g_USCS.ToString().Contains(IxvoLia.Shared.USCS.O.ToString()))
                        {
                            g_USCS |= IxvoLia.Shared.USCS.Organic;
                        }
                    }
                    else
                    {
                        // A user-chosen category is parsed into USCS by name and ORed in; the same
                        // rule holds as above, so the name must exist in USCS.
                        g_USCS |= (IxvoLia.Shared.USCS)Enum.Parse(typeof(IxvoLia.Shared.USCS), ((FineGrainedCategory)SelectedFineGrainedCategory).ToString());
                    }
                }

                // the grading words look at the symbol without the organic, cobble and boulder flags added above
                IxvoLia.Shared.USCS? grading = g_USCS & ~(IxvoLia.Shared.USCS.O | IxvoLia.Shared.USCS.Cobbles | IxvoLia.Shared.USCS.Boulders);
                // XOR with a symbol is zero only when every bit matches, so this is an
                // exact-equality test. The four tests are independent ifs, and text is appended
                // for each one that matches.
                if ((grading ^ IxvoLia.Shared.USCS.GW) == (IxvoLia.Shared.USCS)0x0)
                {
                    Description += "well graded ";
                }
                if ((grading ^ IxvoLia.Shared.USCS.GP) == (IxvoLia.Shared.USCS)0x0)
                {
                    Description += "poorly graded ";
                }
                if ((grading ^ IxvoLia.Shared.USCS.SW) == (IxvoLia.Shared.USCS)0x0)
                {
                    Description += "well graded ";
                }
                if ((grading ^ IxvoLia.Shared.USCS.SP) == (IxvoLia.Shared.USCS)0x0)
                {
                    Description += "poorly graded ";
                }

                // ValidateModel stores this value in CalculatedUSCS, and ToXml writes it under the
                // attribute name "USCS".
                return g_USCS.Value;
            }
            else
            {
                // Without PEAT, a result that matches no rule is an error and subscribers are
                // told. With PEAT, the missing symbol is accepted and the error is cleared.
                if (!PEAT)
                {
                    SetErrors("USCS", new List<string> { "You are using an unusual symbol, check input" });
                    OnAppComponentTestResultInvalidated(new EventArgs());
                }
                else
                    SetErrors("USCS", null);
            }

            // Both failure outcomes return default(USCS), which is the enum value 0.
            return default(IxvoLia.Shared.USCS);
        }

        /// <summary>
        /// Assigns through the property setters, so SelectedUSCS and SelectedFineGrainedCategory
        /// raise notifications when their values change. Every TextDouble input is left null, so
        /// InitializeValues must run before the FineGrainedCategory getter or AtterbergItems is
        /// read.
        /// </summary>
        void ResetValues()
        {
            SelectedUSCS = IxvoLia.Shared.USCS.None;

            SieveVisual = false;
            Organic = false;

            SieveHydrometer = false;
            SieveG = null;
            SieveS = null;
            SieveM = null;
            SieveC = null;
            GradedLevel = null;
            Cobble = false;
            Boulder = false;

            AtterbergVisual = false;
            AtterbergNPI = false;
            AtterbergLL = null;
            AtterbergPL = null;
            FineGrainedCategory = FineGrainedCategory.None;
            // Setting -1 returns the fine-grained choice to automatic, matching the "(Leave Auto)"
            // entry in AtterbergItems.
            SelectedFineGrainedCategory = -1;

            CalculatedUSCS = IxvoLia.Shared.USCS.None;
            Description = null;
        }

        /// <summary>
        /// The sieve fields are filled directly, while LL and PL go through their setters; both
        /// routes leave each input as a new, separate TextDouble object.
        /// </summary>
        void InitializeValues()
        {
            _SieveG = new TextDouble();
            _SieveS = new TextDouble();
            _SieveM = new TextDouble();
            _SieveC = new TextDouble();
            AtterbergLL = new TextDouble();
            AtterbergPL = new TextDouble();
            FineGrainedCategory = FineGrainedCategory.None;
            Description = null;
            // The list begins with value 0 and the label "(No symbol selected)", then adds every
            // USCSDataSet entry whose symbol name is shorter than three characters. For example,
            // an entry whose symbol prints as GW shows as "(GW) " followed by its description
            // text, while a longer name such as CLML is left out.
            AvailableUSCS =
                new List<TextValueItem>(
                    new TextValueItem[] {
                        new TextValueItem(0, "(No symbol selected)")
                    }.Concat(
                        from v in USCSDataSet.DataSet
                        where v.USCS.ToString().ToUpper().Length < 3
                        select new TextValueItem((int)v.USCS, "("+ v.USCS.ToString()+")" + " " + v.USCSDescription_Letter)));
        }

        //VALIDATION
        public override void ValidateModel(string propertyName)
        {
            // Each line below replaces the errors entry for its key with a fresh validator result.
            // When the same key is assigned again, the later assignment overwrites the earlier
            // one.
            base.ValidateModel(propertyName);

            errors[nameof(AvailableUSCS)] = PropertyValidation.Validate(AvailableUSCS, validatorAttributesCache, nameof(AvailableUSCS));
            errors[nameof(AtterbergItems)] = PropertyValidation.Validate(AtterbergItems, validatorAttributesCache, nameof(AtterbergItems));
            errors[nameof(AvailableUSCS)] = PropertyValidation.Validate(AvailableUSCS, validatorAttributesCache, nameof(AvailableUSCS));
            errors[nameof(SelectedUSCS)] = PropertyValidation.Validate(SelectedUSCS, validatorAttributesCache, nameof(SelectedUSCS));

            errors[nameof(SieveVisual)] = PropertyValidation.Validate(SieveVisual, validatorAttributesCache, nameof(SieveVisual));
            errors[nameof(SelectedUSCS)] = PropertyValidation.Validate(SelectedUSCS, validatorAttributesCache, nameof(SelectedUSCS));
            errors[nameof(SieveHydrometer)] = PropertyValidation.Validate(SieveHydrometer, validatorAttributesCache, nameof(SieveHydrometer));
            errors[nameof(SieveG)] = PropertyValidation.Validate(SieveG, validatorAttributesCache, nameof(SieveG));
            errors[nameof(SieveS)] = PropertyValidation.Validate(SieveS, validatorAttributesCache, nameof(SieveS));
            errors[nameof(SieveM)] = PropertyValidation.Validate(SieveM, validatorAttributesCache, nameof(SieveM));
            errors[nameof(GradedLevel)] = PropertyValidation.Validate(GradedLevel, validatorAttributesCache, nameof(GradedLevel));
            errors[nameof(Cobble)] = PropertyValidation.Validate(Cobble, validatorAttributesCache, nameof(Cobble));
            errors[nameof(Boulder)] = PropertyValidation.Validate(Boulder, validatorAttributesCache, nameof(Boulder));

            errors[nameof(AtterbergVisual)] = PropertyValidation.Validate(AtterbergVisual, validatorAttributesCache, nameof(AtterbergVisual));
            errors[nameof(AtterbergNPI)] = PropertyValidation.Validate(AtterbergNPI, validatorAttributesCache, nameof(AtterbergNPI));
            errors[nameof(AtterbergLL)] = PropertyValidation.Validate(AtterbergLL, validatorAttributesCache, nameof(AtterbergLL));
            errors[nameof(AtterbergPL)] = PropertyValidation.Validate(AtterbergPL, validatorAttributesCache, nameof(AtterbergPL));
            errors[nameof(SelectedUSCS)] = PropertyValidation.Validate(SelectedUSCS, validatorAttributesCache, nameof(SelectedUSCS));
            errors[nameof(FineGrainedCategory)] = PropertyValidation.Validate(FineGrainedCategory, validatorAttributesCache, nameof(FineGrainedCategory));
            errors[nameof(SelectedFineGrainedCategory)] = PropertyValidation.Validate(SelectedFineGrainedCategory, validatorAttributesCache, nameof(SelectedFineGrainedCategory));
            errors[nameof(SelectedUSCS)] = PropertyValidation.Validate(SelectedUSCS, validatorAttributesCache, nameof(SelectedUSCS));

            errors[nameof(CalculatedUSCS)] = PropertyValidation.Validate(CalculatedUSCS, validatorAttributesCache, nameof(CalculatedUSCS));
            errors[nameof(Description)] = PropertyValidation.Validate(Description, validatorAttributesCache, nameof(Description));
            // Only a full validation (a null or empty property name) recalculates the symbol.
            // Single-property validation leaves CalculatedUSCS and Description untouched.
            if (!DisableCalculationOfUSCS && string.IsNullOrEmpty(propertyName))
            {
                // Description is cleared first because CalculateUSCS appends words to it; without
                // this step the text would grow with each validation.
                Description = null;
                CalculatedUSCS = CalculateUSCS();
            }
        }

        public override bool ValidateModelTotal()
        {
            // The full validation runs first so that CalculatedUSCS and Description are fresh,
            // unless calculation is disabled. The checks below read the errors that this run
            // produced, and any single failing check makes the method return false.
            ValidateModel(string.Empty); bool hasError = false;

            hasError |= PropertyValidation.ValidateTotal(
                errors,
                nameof(AvailableUSCS),
                AvailableUSCS);
            hasError |= PropertyValidation.ValidateTotal(
                errors,
                nameof(AtterbergItems),
                AtterbergItems);
            hasError |= PropertyValidation.ValidateTotal(
                errors,
                nameof(AvailableUSCS),
                AvailableUSCS);
            hasError |= PropertyValidation.ValidateTotal(
                errors,
                nameof(SelectedUSCS),
                SelectedUSCS);

            //VISUALS
            if (SieveVisual)
            {
                // Visual and hydrometer checks are mutually exclusive, with the visual check
                // taking precedence, which matches the branch order in CalculateUSCS. The
                // Atterberg group below is checked independently of both.
                hasError |= PropertyValidation.ValidateTotal(
                errors,
                nameof(SieveVisual),
                SieveVisual);
                hasError |= PropertyValidation.ValidateTotal(
                errors,
                nameof(SelectedUSCS),
                SelectedUSCS);
            }
            //HYDROMETER
            else if (SieveHydrometer)
            {
                hasError |= PropertyValidation.ValidateTotal(
                errors,
                nameof(SieveHydrometer),
                SieveHydrometer);
                hasError |= PropertyValidation.ValidateTotal(
                errors,
                nameof(SieveG),
                SieveG);
                hasError |= PropertyValidation.ValidateTotal(
                errors,
                nameof(SieveS),
                SieveS);
                hasError |= PropertyValidation.ValidateTotal(
                errors,
                nameof(SieveM),
                SieveM);
                hasError |= PropertyValidation.ValidateTotal(
                errors,
                nameof(GradedLevel),
                GradedLevel);
                hasError |= PropertyValidation.ValidateTotal(
                errors,
                nameof(Cobble),
                Cobble);
                hasError |= PropertyValidation.ValidateTotal(
                errors,
                nameof(Boulder),
                Boulder);
            }

            //ATTERBERG
            if (AtterbergVisual)
            {
                hasError |= PropertyValidation.ValidateTotal(
                errors,
                nameof(AtterbergVisual),
                AtterbergVisual);
                hasError |= PropertyValidation.ValidateTotal(
                errors,
                nameof(AtterbergNPI),
                AtterbergNPI);
                hasError |= PropertyValidation.ValidateTotal(
                errors,
                nameof(AtterbergLL),
                AtterbergLL);
                hasError |= PropertyValidation.ValidateTotal(
                errors,
                nameof(AtterbergPL),
                AtterbergPL);
                hasError |= PropertyValidation.ValidateTotal(
                errors,
                nameof(SelectedUSCS),
                SelectedUSCS);
                hasError |= PropertyValidation.ValidateTotal(
                errors,
                nameof(FineGrainedCategory),
                FineGrainedCategory);
                hasError |= PropertyValidation.ValidateTotal(
                errors,
                nameof(SelectedFineGrainedCategory),
                SelectedFineGrainedCategory);
                hasError |= PropertyValidation.ValidateTotal(
                errors,
                nameof(SelectedUSCS),
                SelectedUSCS);
            }

            // The calculated symbol and the description are checked regardless of which input
            // groups are enabled.
            hasError |= PropertyValidation.ValidateTotal(
                errors,
                nameof(CalculatedUSCS),
                CalculatedUSCS);
            hasError |= PropertyValidation.ValidateTotal(
                errors,
                nameof(Description),
                Description);

            return !hasError;
        }

        //XML
        public override XmlDocument ToXml()
        {
            XmlElement rootXmlElement;

            // An invalid model yields null instead of a document, so callers must check for null
            // before using the result.
            if (!ValidateModelTotal())
                return null;
            var doc = CreateXmlDocument("ModelUSCS", out rootXmlElement);

            // Attribute names mostly match the property names. The exceptions are LL, PL, and USCS
            // (which holds CalculatedUSCS); FromXml reads these same names back.
            rootXmlElement.SetAttribute("PEAT", PEAT.ToXmlString(doc));
            rootXmlElement.SetAttribute("Organic", Organic.ToXmlString(doc));
            rootXmlElement.SetAttribute("SieveVisual", SieveVisual.ToXmlString(doc));
            rootXmlElement.SetAttribute("SieveHydrometer", SieveHydrometer.ToXmlString(doc));
            rootXmlElement.SetAttribute("Cobble", Cobble.ToXmlString(doc));
            rootXmlElement.SetAttribute("Boulder", Boulder.ToXmlString(doc));
            rootXmlElement.SetAttribute("AtterbergVisual", AtterbergVisual.ToXmlString(doc));
            rootXmlElement.SetAttribute("AtterbergNPI", AtterbergNPI.ToXmlString(doc));
            rootXmlElement.SetAttribute("LL", AtterbergLL.ToXmlString(doc));
            rootXmlElement.SetAttribute("PL", AtterbergPL.ToXmlString(doc));
            rootXmlElement.SetAttribute("SieveG", SieveG.ToXmlString(doc));
            rootXmlElement.SetAttribute("SieveS", SieveS.ToXmlString(doc));
            rootXmlElement.SetAttribute("SieveM", SieveM.ToXmlString(doc));
            rootXmlElement.SetAttribute("GradedLevel", GradedLevel.ToXmlString(doc));
            rootXmlElement.SetAttribute("SelectedUSCS", SelectedUSCS.ToXmlString(doc));
            rootXmlElement.SetAttribute("SelectedFineGrainedCategory", SelectedFineGrainedCategory.ToXmlString(doc));
            rootXmlElement.SetAttribute("FineGrainedCategory", FineGrainedCategory.ToXmlString(doc));
            rootXmlElement.SetAttribute("USCS", CalculatedUSCS.ToXmlString(doc));
            rootXmlElement.SetAttribute("Description", Description.ToXmlString(doc));
            return doc;
        }

        public override bool FromXml(XmlDocument xmlDocument)
        {
            XmlElement rootXmlElement;
            XmlNodeList nodes;
            // Returns false, leaving every property unchanged, when the document has no root
            // element or the root is not named ModelUSCS.
            if (!TryParseXmlDocument(xmlDocument, "ModelUSCS", out rootXmlElement, out nodes))
                return false;

            // Values are assigned through the setters and nothing is recalculated here, so
            // CalculatedUSCS comes straight from the "USCS" attribute until the next full
            // validation.
            PEAT = rootXmlElement.Attributes.TryParseXmlAttribute<bool>("PEAT");
            Organic = rootXmlElement.Attributes.TryParseXmlAttribute<bool>("Organic");
            SieveVisual = rootXmlElement.Attributes.TryParseXmlAttribute<bool>("SieveVisual");
            SieveHydrometer = rootXmlElement.Attributes.TryParseXmlAttribute<bool>("SieveHydrometer");
            Cobble = rootXmlElement.Attributes.TryParseXmlAttribute<bool>("Cobble");
            Boulder = rootXmlElement.Attributes.TryParseXmlAttribute<bool>("Boulder");
            AtterbergVisual = rootXmlElement.Attributes.TryParseXmlAttribute<bool>("AtterbergVisual");
            AtterbergNPI = rootXmlElement.Attributes.TryParseXmlAttribute<bool>("AtterbergNPI");
            // Of the reads that pass a second argument, this one passes USCS.Other, while those
            // for the sieves, grading, selections and category pass the property's current value.
            CalculatedUSCS = rootXmlElement.Attributes.TryParseXmlAttribute("USCS", IxvoLia.Shared.USCS.Other);
            AtterbergLL = rootXmlElement.Attributes.TryParseXmlAttribute<TextDouble>("LL");
            AtterbergPL = rootXmlElement.Attributes.TryParseXmlAttribute<TextDouble>("PL");
            SieveG = rootXmlElement.Attributes.TryParseXmlAttribute("SieveG", SieveG);
            SieveS = rootXmlElement.Attributes.TryParseXmlAttribute("SieveS", SieveS);
            SieveM = rootXmlElement.Attributes.TryParseXmlAttribute("SieveM", SieveM);
            GradedLevel = rootXmlElement.Attributes.TryParseXmlAttribute("GradedLevel", GradedLevel);
            SelectedUSCS = rootXmlElement.Attributes.TryParseXmlAttribute("SelectedUSCS", SelectedUSCS);
            SelectedFineGrainedCategory = rootXmlElement.Attributes.TryParseXmlAttribute("SelectedFineGrainedCategory", SelectedFineGrainedCategory);
            FineGrainedCategory = rootXmlElement.Attributes.TryParseXmlAttribute("FineGrainedCategory", FineGrainedCategory);
            Description = rootXmlElement.Attributes.TryParseXmlAttribute<string>("Description");
            return true;
        }

        public int Level1 { get; set; }

        public int Level3 { get; set; }

        // raised when the values give no USCS symbol
        public event EventHandler AppComponentTestResultInvalidated;

        /// <summary>
        /// The null-conditional invoke means that, with no subscribers, the call does nothing.
        /// </summary>
        void OnAppComponentTestResultInvalidated(EventArgs e)
        {
            AppComponentTestResultInvalidated?.Invoke(this, e);
        }


        /// <summary>
        /// Creates a new document whose only child is a root element named by the argument, and
        /// hands that root back through the out parameter so callers can add attributes to it.
        /// </summary>
        XmlDocument CreateXmlDocument(string name, out XmlElement rootXmlElement)
        {
            XmlDocument document = new XmlDocument();
            rootXmlElement = (XmlElement)document.AppendChild(document.CreateElement(name));
            return document;
        }

        bool TryParseXmlDocument(XmlDocument xmlDocument, string name, out XmlElement rootXmlElement, out XmlNodeList nodes)
        {
            // DocumentElement is null for a document without a root element, in which case the
            // child-node list is also set to null.
            rootXmlElement = xmlDocument.DocumentElement;
            nodes = rootXmlElement == null ? null : rootXmlElement.ChildNodes;
            // The name comparison uses string equality, so it is case-sensitive and "modeluscs"
            // does not match.
            return rootXmlElement != null && rootXmlElement.Name == name;
        }

        public ModelUSCS() : base()

        {
            // ResetValues runs first and leaves the inputs null; InitializeValues then replaces
            // them with empty TextDouble objects. The net start state is SelectedUSCS None,
            // automatic fine-grained category, and no description.
            ResetValues();
            // These fields are already null after ResetValues; InitializeValues, on the next
            // lines, assigns the objects the model actually uses.
            _SieveG = null;
            _SieveS = null;
            _SieveC = null;
            _SieveM = null;
            _AtterbergLL = null;
            _AtterbergPL = null;
            InitializeValues();
            Organic = false;
        }
    }
}
