/*
 * Settings record for business model display: card size, colour template and image library, plus
 * identity and change-tracking fields.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public class appBusinessModelConfiguration
    {
        public System.Guid UID { get; set; }

        public string Name { get; set; }

        public System.Guid CustomerUID { get; set; }

        public Nullable<System.Guid> VersionUID { get; set; }

        /// <summary>
        /// Non-nullable, so a value is always present.
        /// </summary>
        public short CardSize { get; set; }

        public string ColorTemplate { get; set; }

        public string ImageLibrary { get; set; }

        public string Description { get; set; }

        public Nullable<bool> IsDeleted { get; set; }

        public Nullable<System.DateTime> RowLastModified { get; set; }
    }
}
