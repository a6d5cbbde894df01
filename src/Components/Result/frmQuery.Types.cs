/*
 * Holds the private enums and the per-column tally class for frmQuery. clsProfileResult counts
 * null, populated, empty, blank and whitespace-padded values, keeps the distinct values, and
 * tracks the date and numeric extremes. It derives totals and rounded percentages from those
 * counts.
 */
using System;
using System.Data.Odbc;
using DaldaTra.DataReader;
using DaldaTra.SQL;
using WeifenLuo.WinFormsUI.Docking;
using System.Collections.Generic;
using System.Linq;

namespace dbView.Components.Result
{
    public partial class frmQuery : DockContent
    {
        // ------------------------------------------------------------------------ //
        private enum ExportTypeEnum
        {
            SQLite,
            Tab,
            Unknown
        }

        // ------------------------------------------------------------------------ //
        private enum ImportSourceTypeEnum
        {
            SqlServer,
            TextTab,
            Unknown
        }

        // ------------------------------------------------------------------------ //
        private class clsProfileResult
        {
            /// <summary>
            /// NullCount plus PopulatedCount make up TotalCount, so each value seen should raise
            /// exactly one of the two.
            /// </summary>
            public int NullCount = 0;
            public int PopulatedCount = 0;
            public int TotalCount
            {
                get
                {
                    return NullCount + PopulatedCount;
                }
            }
            public decimal PopulatedPercent
            {
                get
                {
                    // With no values counted, the percentage is reported as 0 instead of dividing
                    // by zero.
                    if (TotalCount == 0)
                    {
                        return 0;
                    }
                    // The cast to decimal keeps the fraction before scaling. For example, 3
                    // populated and 1 null give 100 * 3/4 = 75.0000, rounded to 4 places.
                    return Math.Round(100 * ((decimal)(PopulatedCount) / TotalCount), 4);
                }
            }

            public List<string> DistinctValues = new List<string>();
            public int DistinctCount
            {
                get
                {
                    return DistinctValues.Count;
                }
            }
            public decimal DistinctPercent
            {
                get
                {
                    // The base is PopulatedCount, not TotalCount. Zero populated values return 0
                    // to avoid dividing by zero.
                    if (TotalCount == 0 || PopulatedCount == 0)
                    {
                        return 0;
                    }
                    // For example, 2 distinct strings among 3 populated values give 100 * 2/3 =
                    // 66.6667, whatever the null count.
                    return Math.Round(100 * ((decimal)(DistinctValues.Count) / PopulatedCount), 4);
                }
            }

            public int StringEmptyCount = 0;
            public int StringBlankCount = 0;
            public int StringLeadingWhitespaceCount = 0;
            public int StringTrailingWhitespaceCount = 0;

            /// <summary>
            /// Starts inverted (min at MaxValue, max at MinValue), so while no date has been
            /// recorded, min is greater than max.
            /// </summary>
            public DateTime DateTimeMinValue = DateTime.MaxValue;
            public DateTime DateTimeMaxValue = DateTime.MinValue;

            /// <summary>
            /// Uses the same inverted start as the dates: while no number has been recorded,
            /// NumericMinValue stays Decimal.MaxValue and NumericMaxValue stays Decimal.MinValue.
            /// </summary>
            public Decimal NumericMinValue = Decimal.MaxValue;
            public Decimal NumericMaxValue = Decimal.MinValue;
        }
    }
}
