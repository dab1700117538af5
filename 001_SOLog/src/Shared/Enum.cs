/*
 * Enumerations shared across the program for soil classification formats and types, unit systems,
 * validation panel modes and measurement units; System.ComponentModel supplies the Description
 * attribute that attaches display text to the unit system and unit members.
 */
using System.ComponentModel;

namespace IxvoLia.Shared
{
    /// <summary>
    /// Unified Soil Classification System Format
    /// </summary>
    public enum USCSFormat
    {
        Title,

        Abbreviated,

        TitleAbbreviated,

        TitleDescription,

        Description,

        AbbreviatedDescription,

        Code,

        Full,

        LayeringCategory
    }

    /// <summary>
    /// Unified Soil Classification System Type
    /// </summary>
    public enum USCSType
    {
        Normal,

        Cobble,

        Boulder,

        CobbleBoulder,

        Gravel,

        Sand,

        Silt
    }

    /// <summary>
    /// Unit System
    /// </summary>
    public enum UnitSystem
    {
        [Description("Metric")]
        Metric,

        [Description("SI")]
        SI,

        [Description("English [psi]")]
        psi,

        [Description("English [ksf]")]
        ksf
    }

    /// <summary>
    /// Validation Panel Mode
    /// </summary>
    public enum ValidationPanelMode
    {
        /// <summary>
        /// Values work as bit flags: Depth is 1, Compatibility 2 and Value 4, and each combined
        /// member is their sum, e.g. DepthValue 5 = 1 | 4, so one part of a mode can be tested with
        /// a bitwise AND.
        /// </summary>
        Depth = 1,
        Compatibility = 2,
        DepthCompatibility = 3,
        Value = 4,
        DepthValue = 5,
        CompatibilityValue = 6,
        DepthCompatibilityValue = 7,
    }

    /// <summary>
    /// Unit
    /// </summary>
    public enum Unit
    {
        [Description("-")]
        None,

        [Description("kg/cm2")]
        kgcm2,

        [Description("1/(kg/cm2)")]
        kgcm2inv,

        [Description("g/cm^3")]
        gcm3,

        [Description("m")]
        m,

        [Description("cm")]
        cm,

        [Description("cm2")]
        cm2,

        /// <summary>
        /// mma and mmb share the display text mm, so a Description alone cannot tell them apart;
        /// code must keep the member itself.
        /// </summary>
        [Description("mm")]
        mma,

        [Description("mm")]
        mmb,

        [Description("cm2/min")]
        cm2min,

        [Description("cm/min")]
        cms,

        [Description("min")]
        min,

        [Description("g")]
        g,

        [Description("%")]
        percent,

        [Description("kg")]
        kg
    }
}
