using System.Linq;
using IxvoLia.Model;

namespace IxvoLia.Shared
{
    public static class SOMethods
    {
        /// <summary>
        /// Indices of the bores ordered by hole name.
        /// </summary>
        public static int[] SortBoreIndicesByHole(Bore[] bores)
        {
            return Enumerable.Range(0, bores.Length).OrderBy(i => bores[i].Name).ToArray();
        }

        /// <summary>
        /// Indices of the bores ordered by their number (the order of input).
        /// </summary>
        public static int[] SortBoreIndicesBySeries(Bore[] bores)
        {
            return Enumerable.Range(0, bores.Length).OrderBy(i => bores[i].Number).ToArray();
        }
    }
}
