/*
 * Defines the option sets used across the soil-logging program: boring and sample kinds, soil
 * classifications, test kinds, validation results, and output and UI settings. Most enums attach
 * display text through System.ComponentModel.Description, which can be read by reflection;
 * SampleType uses the EnumExtension attribute instead, and several enums carry no text at all.
 * Many members have explicit values that are not consecutive, so code should cast or compare
 * against the declared values rather than assume a 0..n range.
 */
namespace IxvoLia.Shared {
    
    public enum BoreTechniques {
        
        [System.ComponentModel.Description("Machine excavated")]
        MachineExcavated = 0,
        
        [System.ComponentModel.Description("Hand excavated")]
        HandExcavated = 1,
        
        [System.ComponentModel.Description("Sample")]
        Sample = 2,
    }
    
    /// <summary>
    /// Values step by 10, and None at 0 is shown as "-", so an unset field reads as a dash.
    /// </summary>
    public enum BoringMethod {
        
        [System.ComponentModel.Description("-")]
        None = 0,
        
        [System.ComponentModel.Description("Test pit")]
        TestPit = 10,

        [System.ComponentModel.Description("Wash boring")]
        WashBoring = 20,

        [System.ComponentModel.Description("Continuous coring")]
        ContinuousCoring = 30,
        
        [System.ComponentModel.Description("Auger boring")]
        AugerBoring = 40,

        [System.ComponentModel.Description("Percussion drilling")]
        PercussionDrilling = 50,

        [System.ComponentModel.Description("Rotary drilling")]
        RotaryDrilling = 60,

        [System.ComponentModel.Description("Hammer drilling")]
        HammerDrilling = 70,
    }
    
    /// <summary>
    /// Members run from softest at 0 to hardest at 5, so comparing numeric values orders them by
    /// stiffness.
    /// </summary>
    public enum Consistency {
        
        [System.ComponentModel.Description("Very Soft")]
        VerySoft = 0,
        
        [System.ComponentModel.Description("Soft")]
        Soft = 1,
        
        [System.ComponentModel.Description("Medium")]
        Medium = 2,
        
        [System.ComponentModel.Description("Stiff")]
        Stiff = 3,
        
        [System.ComponentModel.Description("Very Stiff")]
        VeryStiff = 4,
        
        [System.ComponentModel.Description("Hard")]
        Hard = 5,
    }
    
    public enum CultureType {
        
        English = 0,
        
        Persian = 1,
    }
    
    public enum DirectShearTestType {
        
        [System.ComponentModel.Description("Fast")]
        Fast = 0,
        
        [System.ComponentModel.Description("Slow")]
        Slow = 1,
    }
    
    public enum ExportMode {
        
        Preview = 0,
        
        File = 1,
    }
    
    /// <summary>
    /// The labels are the short symbols that are displayed; for Silt, Clay and Organic the label
    /// ("M", "C", "O") differs from the member name, so output should take the Description rather
    /// than ToString().
    /// </summary>
    public enum FineGrainedCategory {
        
        [System.ComponentModel.Description("-")]
        None = 0,
        
        [System.ComponentModel.Description("ML")]
        ML = 1,
        
        [System.ComponentModel.Description("CL-ML")]
        CLML = 2,
        
        [System.ComponentModel.Description("CL")]
        CL = 3,
        
        [System.ComponentModel.Description("MH")]
        MH = 4,
        
        [System.ComponentModel.Description("CH")]
        CH = 5,
        
        [System.ComponentModel.Description("M")]
        Silt = 6,
        
        [System.ComponentModel.Description("C")]
        Clay = 7,
        
        [System.ComponentModel.Description("O")]
        Organic = 8,
    }
    
    /// <summary>
    /// Only the one-letter labels P and W are given, which suits building a combined symbol from
    /// parts.
    /// </summary>
    public enum GradedLevel {
        
        [System.ComponentModel.Description("P")]
        PoorlyGraded = 0,
        
        [System.ComponentModel.Description("W")]
        WellGraded = 1,
    }
    
    public enum Granularity {
        
        [System.ComponentModel.Description("-")]
        None = 0,
        
        [System.ComponentModel.Description("Fine-grained")]
        Fine = 1,
        
        [System.ComponentModel.Description("Coarse-grained")]
        Coarse = 2,
    }
    
    /// <summary>
    /// Compatibility is 1, FinalDepth is 2 and the combined case is 3, which equals 1 | 2, so
    /// OR-ing the two single failures numerically yields the combined status. The enum has no Flags
    /// attribute, though.
    /// </summary>
    public enum LayerValidationStatus {
        
        [System.ComponentModel.Description("The layering is valid.")]
        Valid = 0,
        
        [System.ComponentModel.Description("The tests of the bore do not fit its boring technique.")]
        Compatibility = 1,
        
        [System.ComponentModel.Description("The layers do not reach the final depth of the bore.")]
        FinalDepth = 2,
        
        [System.ComponentModel.Description("The tests of the bore do not fit its boring technique, and the layers do not reach the final depth of the bore.")]
        CompatibilityAndFinalDepth = 3,
    }
    
    /// <summary>
    /// The underscore is needed because a C# identifier cannot begin with a digit. For _1 to _10
    /// the value equals the label, while Degree and Gon hold 360 and 400, the number of those units
    /// in a full turn. No member is 0, so default(MarkingDivision) is not a named value.
    /// </summary>
    public enum MarkingDivision {
        
        [System.ComponentModel.Description("1")]
        _1 = 1,
        
        [System.ComponentModel.Description("2")]
        _2 = 2,
        
        [System.ComponentModel.Description("5")]
        _5 = 5,
        
        [System.ComponentModel.Description("10")]
        _10 = 10,
        
        [System.ComponentModel.Description("Degree")]
        Degree = 360,
        
        [System.ComponentModel.Description("Gon")]
        Gon = 400,
    }
    
    public enum NotificationType {
        
        Succeed = 0,
        
        Warning = 1,
        
        Recommend = 2,
        
        Error = 3,
    }
    
    /// <summary>
    /// Values 0 to 10 are consecutive; the lettered members are labelled only by their letter.
    /// </summary>
    public enum OutputMode {
        
        [System.ComponentModel.Description("Full")]
        OutputFull = 0,
        
        [System.ComponentModel.Description("a")]
        OutputA = 1,
        
        [System.ComponentModel.Description("b")]
        OutputB = 2,
        
        [System.ComponentModel.Description("c")]
        OutputC = 3,
        
        [System.ComponentModel.Description("d")]
        OutputD = 4,
        
        [System.ComponentModel.Description("e")]
        OutputE = 5,
        
        [System.ComponentModel.Description("f")]
        OutputF = 6,
        
        [System.ComponentModel.Description("g")]
        OutputG = 7,
        
        [System.ComponentModel.Description("h")]
        OutputH = 8,
        
        [System.ComponentModel.Description("Measured")]
        Measured = 9,
        
        [System.ComponentModel.Description("Inverted")]
        Inverted = 10,
    }
    
    public enum PageView {
        
        Main = 0,
        
        Input = 1,
        
        Layers = 2,
        
        Export = 3,
    }
    
    /// <summary>
    /// Numbering starts at 1, so the default value 0 is not a defined member and an unassigned
    /// field will not match SPT or DP.
    /// </summary>
    public enum PenetrationTestType {
        
        [System.ComponentModel.Description("SPT (Standard Penetration Test)")]
        SPT = 1,
        
        [System.ComponentModel.Description("DP (Dynamic Probing)")]
        DP = 2,
    }
    
    /// <summary>
    /// No member is 0, so default(PrintQuality) matches none of Low, Medium or High.
    /// </summary>
    public enum PrintQuality {
        
        Low = 200,
        
        Medium = 300,
        
        High = 400,
    }
    
    /// <summary>
    /// Ordered from loosest at 0 to densest at 4, so numeric comparison follows density.
    /// </summary>
    public enum RelativeDensity {
        
        [System.ComponentModel.Description("Very Loose")]
        VeryLoose = 0,
        
        [System.ComponentModel.Description("Loose")]
        Loose = 1,
        
        [System.ComponentModel.Description("Medium")]
        Medium = 2,
        
        [System.ComponentModel.Description("Dense")]
        Dense = 3,
        
        [System.ComponentModel.Description("Very Dense")]
        VeryDense = 4,
    }
    
    public enum SampleCategory {

        [System.ComponentModel.Description("Disturbed")]
        Disturbed = 0,

        [System.ComponentModel.Description("Undisturbed")]
        Undisturbed = 1,

        [System.ComponentModel.Description("Rock core")]
        RockCore = 2
    }

    public enum SampleColor {
        
        [System.ComponentModel.Description("Brown")]
        Brown = 0,
        
        [System.ComponentModel.Description("Light Brown")]
        LightBrown = 1,
        
        [System.ComponentModel.Description("Dark Brown")]
        DarkBrown = 2,
        
        [System.ComponentModel.Description("Green")]
        Green = 3,
        
        [System.ComponentModel.Description("Light Green")]
        LightGreen = 4,
        
        [System.ComponentModel.Description("Dark Green")]
        DarkGreen = 5,
        
        [System.ComponentModel.Description("Grey")]
        Grey = 6,
        
        [System.ComponentModel.Description("Light Grey")]
        LightGrey = 7,
        
        [System.ComponentModel.Description("Dark Grey")]
        DarkGrey = 8,
    }
    
    /// <summary>
    /// Each EnumExtension takes a display label, a short code and null as its third argument. None
    /// has "-" as its label and an empty code. For most members the code matches the member name,
    /// and the label often starts with that code, as in "SS: Split-spoon".
    /// </summary>
    public enum SampleType {
        
        [EnumExtension("-", "", null)]
        None = 0,
        
        [EnumExtension("Block", "BL", null)]
        Block = 1,
        
        [EnumExtension("Core cutter", "CC", null)]
        CoreCutter = 2,
        
        [EnumExtension("Bulk", "BU", null)]
        Bulk = 3,
        
        [EnumExtension("SS: Split-spoon", "SS", null)]
        SS = 4,
        
        [EnumExtension("SH: Shelby", "SH", null)]
        SH = 5,
        
        [EnumExtension("PH: Hydraulic piston", "PH", null)]
        PH = 6,
        
        [EnumExtension("PS: Stationary piston", "PS", null)]
        PS = 7,
        
        [EnumExtension("D: Denison", "D", null)]
        D = 8,
        
        [EnumExtension("PT: Pitcher", "PT", null)]
        PT = 9,
        
        [EnumExtension("FO: Foil", "FO", null)]
        FO = 10,
        
        [EnumExtension("ST: Single tube", "ST", null)]
        ST = 11,
        
        [EnumExtension("DT: Double tube", "DT", null)]
        DT = 12,
        
        [EnumExtension("TT: Triple tube", "TT", null)]
        TT = 13,
        
        [EnumExtension("WL: Wire line", "WL", null)]
        WL = 14,
        
        [EnumExtension("NX: NX core", "NX", null)]
        NX = 15,
    }
    
    /// <summary>
    /// Alphabetic is 0, so an unset value sorts by name rather than by input order.
    /// </summary>
    public enum SortOutputLogMode {
        
        Alphabetic = 0,
        
        DataInput = 1,
    }
    
    public enum SptPenetrationUnit {
        
        Blows = 0,
        
        Depth = 1,
    }
    
    /// <summary>
    /// The values equal the numbers in the names; with no 0 member, default(SptResultsLimitation)
    /// is not one of them.
    /// </summary>
    public enum SptResultsLimitation {
        
        _30 = 30,
        
        _32 = 32,
    }
    
    /// <summary>
    /// Starts at 1, so default(TestCategory) is neither Field nor Laboratory.
    /// </summary>
    public enum TestCategory {
        
        Field = 1,
        
        Laboratory = 2,
    }

    /// <summary>
    /// Member names are prefixed with their group (Index, Strength, Compression, Permeability,
    /// Chemical, Field), and the values are the consecutive integers 0 to 14.
    /// </summary>
    public enum TestType
    {
        IndexUSCS = 0,
        IndexSoilDensity = 1,
        IndexSpecificGravity = 2,
        IndexCompaction = 3,

        StrengthDirectShear = 4,
        StrengthUnconfinedCompression = 5,
        StrengthTriaxialCompression = 6,

        CompressionConsolidation = 7,

        PermeabilityPermeability = 8,

        ChemicalChemical = 9,

        FieldSptDp = 10,
        FieldInsituSoilDensity = 11,
        FieldInsituDirectShear = 12,
        FieldPLT = 13,

        /// <summary>
        /// All comes after the concrete test types, which fill 0 to 13, so a loop over real tests
        /// covers values below All. A new test type placed before it needs All renumbered to keep
        /// it last.
        /// </summary>
        All = 14,
    }
    
    /// <summary>
    /// The Description text matches each member name exactly, so the label and ToString() give the
    /// same result.
    /// </summary>
    public enum TriaxialTestType {
        
        [System.ComponentModel.Description("UU")]
        UU = 0,
        
        [System.ComponentModel.Description("CU")]
        CU = 1,
        
        [System.ComponentModel.Description("CD")]
        CD = 2,
    }
}
