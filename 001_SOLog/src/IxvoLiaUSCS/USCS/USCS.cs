/*
 * Encodes USCS group symbols as combinations of flag bits. The base bits name the soil kind
 * (gravel, sand, silt, clay, organic), the grading (W, with P being zero), the plasticity (L, H)
 * and the fines class (C, Dual). Each named group carries an AttributeUSCS with its texts.
 * USCSDataSet uses reflection to collect every attributed member into a list of symbol and
 * description rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxvoLia.Shared
{
    /// <summary>
    /// Unified Soil Classification System (ASTM D2487): the parts ModelUSCS.CalculateUSCS combines and the group symbols they name.
    /// C marks a coarse soil with few fines (the "&lt; 5" branch of CalculateUSCS), Dual one with 5 to 12 % fines; a poorly graded soil has no W (GradedLevel.PoorlyGraded = 0).
    /// </summary>
    [Flags]
    public enum USCS
    {
        None = 0,
        /// <summary>
        /// None and P share the value 0, so a P in a combination adds nothing, and ToString on 0
        /// may return either name.
        /// </summary>
        P = 0,
        W = 1,
        C = 2,
        Dual = 4,
        Gravel = 8,
        Sand = 16,
        /// <summary>
        /// S, M and O are aliases with the same values as Sand, Silt and Organic, so ToString on
        /// those values may return either name.
        /// </summary>
        S = Sand,
        Silt = 32,
        M = Silt,
        Clay = 64,
        Organic = 128,
        O = Organic,
        L = 256,
        H = 512,
        Cobbles = 1024,
        Boulders = 2048,
        Other = 4096,

        /// <summary>
        /// GW = Gravel 8 | W 1 | C 2 = 11, while GP = 8 | 0 | 2 = 10, so the W bit alone separates
        /// well-graded from poorly graded.
        /// </summary>
        [AttributeUSCS("Well-graded gravel", 1, "Coarse-grained", "GW", "Well-graded gravel", "GW", "Well-graded gravel with cobbles", "GW", "Well-graded gravel with boulders", "GW", "Well-graded gravel with cobbles and boulders")]
        GW = Gravel | W | C,
        [AttributeUSCS("Poorly graded gravel", 2, "Coarse-grained", "GP", "Poorly graded gravel", "GP", "Poorly graded gravel with cobbles", "GP", "Poorly graded gravel with boulders", "GP", "Poorly graded gravel with cobbles and boulders")]
        GP = Gravel | P | C,
        /// <summary>
        /// Silty and clayey coarse groups have neither the C bit nor the W bit: GM = 8 | 32 = 40
        /// and GC = 8 | 64 = 72.
        /// </summary>
        [AttributeUSCS("Silty gravel", 3, "Coarse-grained", "GM", "Silty gravel", "GM", "Silty gravel with cobbles", "GM", "Silty gravel with boulders", "GM", "Silty gravel with cobbles and boulders")]
        GM = Gravel | Silt,
        [AttributeUSCS("Clayey gravel", 4, "Coarse-grained", "GC", "Clayey gravel", "GC", "Clayey gravel with cobbles", "GC", "Clayey gravel with boulders", "GC", "Clayey gravel with cobbles and boulders")]
        GC = Gravel | Clay,
        [AttributeUSCS("Well-graded sand", 5, "Coarse-grained", "SW", "Well-graded sand", "SW", "Well-graded sand with cobbles", "SW", "Well-graded sand with boulders", "SW", "Well-graded sand with cobbles and boulders")]
        SW = Sand | W | C,
        [AttributeUSCS("Poorly graded sand", 6, "Coarse-grained", "SP", "Poorly graded sand", "SP", "Poorly graded sand with cobbles", "SP", "Poorly graded sand with boulders", "SP", "Poorly graded sand with cobbles and boulders")]
        SP = Sand | P | C,
        [AttributeUSCS("Silty sand", 7, "Coarse-grained", "SM", "Silty sand", "SM", "Silty sand with cobbles", "SM", "Silty sand with boulders", "SM", "Silty sand with cobbles and boulders")]
        SM = Sand | Silt,
        [AttributeUSCS("Clayey sand", 8, "Coarse-grained", "SC", "Clayey sand", "SC", "Clayey sand with cobbles", "SC", "Clayey sand with boulders", "SC", "Clayey sand with cobbles and boulders")]
        SC = Sand | Clay,
        [AttributeUSCS("Silt", 9, "Fine-grained", "ML", "Silt", "ML", "Silt with cobbles", "ML", "Silt with boulders", "ML", "Silt with cobbles and boulders")]
        ML = Silt | L,
        /// <summary>
        /// CL-ML = 32 | 64 | 256 = 352 contains every bit of ML (288) and of CL (320), so a HasFlag
        /// test for ML or CL is also true for CL-ML.
        /// </summary>
        [AttributeUSCS("Silty clay", 10, "Fine-grained", "CL-ML", "Silty clay", "CL-ML", "Silty clay with cobbles", "CL-ML", "Silty clay with boulders", "CL-ML", "Silty clay with cobbles and boulders")]
        CLML = Clay | Silt | L,
        [AttributeUSCS("Lean clay", 11, "Fine-grained", "CL", "Lean clay", "CL", "Lean clay with cobbles", "CL", "Lean clay with boulders", "CL", "Lean clay with cobbles and boulders")]
        CL = Clay | L,
        /// <summary>
        /// MH = 32 | 512 = 544 and CH = 64 | 512 = 576; the H bit separates these from ML and CL.
        /// </summary>
        [AttributeUSCS("Elastic silt", 12, "Fine-grained", "MH", "Elastic silt", "MH", "Elastic silt with cobbles", "MH", "Elastic silt with boulders", "MH", "Elastic silt with cobbles and boulders")]
        MH = Silt | H,
        [AttributeUSCS("Fat clay", 13, "Fine-grained", "CH", "Fat clay", "CH", "Fat clay with cobbles", "CH", "Fat clay with boulders", "CH", "Fat clay with cobbles and boulders")]
        CH = Clay | H,
        [AttributeUSCS("Organic silt or clay, low plasticity", 14, "Fine-grained", "OL", "Organic silt or clay", "OL", "Organic silt or clay with cobbles", "OL", "Organic silt or clay with boulders", "OL", "Organic silt or clay with cobbles and boulders")]
        OL = Organic | L,
        [AttributeUSCS("Organic clay or silt, high plasticity", 15, "Fine-grained", "OH", "Organic clay or silt", "OH", "Organic clay or silt with cobbles", "OH", "Organic clay or silt with boulders", "OH", "Organic clay or silt with cobbles and boulders")]
        OH = Organic | H,
        /// <summary>
        /// PT takes a bit of its own, 8192, instead of a combination, so it shares no bit with any
        /// other member.
        /// </summary>
        [AttributeUSCS("Peat", 16, "Highly organic", "PT", "Peat", "PT", "Peat with cobbles", "PT", "Peat with boulders", "PT", "Peat with cobbles and boulders")]
        PT = 8192,
        /// <summary>
        /// WH = 1 | 512 = 513 and WL = 1 | 256 = 257 reuse the grading bit W, so HasFlag(USCS.W) is
        /// true for these as well as for GW and SW.
        /// </summary>
        [AttributeUSCS("Water, high", 17, "Water", "WH", "Water, high", "WH", "Water, high", "WH", "Water, high", "WH", "Water, high")]
        WH = W | H,
        [AttributeUSCS("Water, low", 18, "Water", "WL", "Water, low", "WL", "Water, low", "WL", "Water, low", "WL", "Water, low")]
        WL = W | L
    }

    /// <summary>
    /// One row of USCSDataSet: a group symbol and the DescriptionN text of its attribute.
    /// </summary>
    public class USCSDataRow
    {
        public USCS USCS { get; set; }

        public string USCSDescription_Letter { get; set; }
    }

    /// <summary>
    /// The group symbols of the USCS with their descriptions.
    /// </summary>
    public static class USCSDataSet
    {
        /// <summary>
        /// Built once, on first use of USCSDataSet. Only fields carrying AttributeUSCS pass the
        /// filter, which leaves out the plain bits, the aliases and the enum's value field.
        /// GetValue(null) reads each static member, and the first attribute supplies the text. Row
        /// order is whatever GetFields returns, which reflection does not promise to be declaration
        /// order.
        /// </summary>
        public static readonly List<USCSDataRow> DataSet = typeof(USCS).GetFields().Where(c => c.IsDefined(typeof(AttributeUSCS), false))
            .Select(c => new USCSDataRow { USCS = (USCS)c.GetValue(null), USCSDescription_Letter = ((AttributeUSCS)c.GetCustomAttributes(typeof(AttributeUSCS), false)[0]).DescriptionN }).ToList();
    }
}
