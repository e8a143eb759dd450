/*
 * Binary-serializable view profiles. Each named profile lists, per table, which columns are
 * hidden, and carries a ResetOnLoad flag.
 */
using System;
using System.Collections.Generic;

namespace BimlFlexExcel.Models
{
    [Serializable]
    public class ViewProfiles
    {
        public ICollection<ViewProfile> Profiles { get; set; }
    }

    [Serializable]
    public class ViewProfile
    {
        public string ProfileName { get; set; }
        public bool ResetOnLoad { get; set; }
        public ICollection<ViewProfileTable> Tables { get; set; }
    }

    [Serializable]
    public class ViewProfileTable
    {
        public string TableName { get; set; }
        /// <summary>
        /// Only columns listed here carry an IsHidden value; the collection stays null unless it is
        /// set.
        /// </summary>
        public ICollection<ViewProfileColumn> Columns{ get; set; }
    }

    [Serializable]
    public class ViewProfileColumn
    {
        public string ColumnName { get; set; }
        public bool IsHidden { get; set; }
    }
}
