/*
 * Saves the filters that are switched on in an Excel AutoFilter so they can be put back on a range
 * later. The constructor walks the filters in column order, numbering them from 1, and keeps a
 * FilterCache only for the ones that are on. Apply then calls Range.AutoFilter once per kept
 * filter, using the saved field, criteria, operator and dropdown flag. Each value is read inside
 * its own try block and falls back to Type.Missing if the read throws, so AutoFilter treats that
 * argument as omitted.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;

namespace BimlFlexExcel.ListObjects
{
    class AutoFilterCache
    {

        private List<FilterCache> _cachedFilters;

        public AutoFilterCache(AutoFilter autoFilter)
        {
            _cachedFilters = new List<FilterCache>();
            // Starts at 0 and is incremented before use, so the first filter gets field 1, which
            // matches AutoFilter's 1-based field numbers; the third filter gets 3.
            var field = 0;

            foreach (Filter filter in autoFilter.Filters)
            {
                // The filters come in column order, so a filter's field is its position.
                field++;

                // Filters that are off are not kept, so Apply passes no criteria for those
                // columns.
                if (filter.On)
                    _cachedFilters.Add(new FilterCache(filter, field));
            }
        }

        public void Apply(Range range)
        {
            foreach (FilterCache cachedFilter in _cachedFilters)
            {
                // Filters are applied one after another in column order, each through a separate
                // AutoFilter call on the same range.
                range.AutoFilter(cachedFilter.Field, cachedFilter.Criteria1, cachedFilter.Operator, cachedFilter.Criteria2, cachedFilter.VisibleDropdown);
            }
        }

        internal class FilterCache
        {
            public object Field { get; private set; }

            public object Criteria1 { get; private set; }

            public XlAutoFilterOperator Operator { get; private set; }

            public object Criteria2 { get; private set; }

            public object VisibleDropdown { get; private set; }

            public FilterCache(Filter filter, int field)
            {
                try
                {
                    Field = field;
                }
                catch (Exception)
                {
                    Field = Type.Missing;
                }

                try
                {
                    // Criteria1 is read inside a try, and a failed read falls back to Type.Missing
                    // so that AutoFilter can still be called with that argument left out.
                    Criteria1 = filter.Criteria1;
                }
                catch (Exception)
                {
                    Criteria1 = Type.Missing;
                }

                // A filter of one criterion has no operator (0); AutoFilter then takes its
                // default, xlAnd.
                Operator = filter.Operator == 0 ? XlAutoFilterOperator.xlAnd : filter.Operator;

                try
                {
                    Criteria2 = filter.Criteria2;
                }
                catch (Exception)
                {
                    Criteria2 = Type.Missing;
                }

                try
                {
                    // Every cached filter is reapplied with its dropdown shown, whatever the
                    // dropdown's state was before.
                    VisibleDropdown = true;
                }
                catch (Exception)
                {
                    VisibleDropdown = Type.Missing;
                }
            }
        }
    }
}
