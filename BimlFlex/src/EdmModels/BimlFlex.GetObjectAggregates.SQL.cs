/*
 * Aggregate row carrying object and column counts alongside stage, type, connection and project
 * labels. ConnectionUID and the four last-modified DateTimes are non-nullable. ProjectUID, both
 * counts and the four stage and system type ids may be null.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class GetObjectAggregates_Result
    {
        public string IntegrationStage { get; set; }
        public string IntegrationStageName { get; set; }
        public string ObjectType { get; set; }
        public string ObjectTypeName { get; set; }
        public bool IsNotPersistent { get; set; }
        public bool IsDeleted { get; set; }
        public bool ExcludeFromBuild { get; set; }
        /// <summary>
        /// Both counts are nullable ints, so a lifted sum such as ObjectCount + ColumnCount is null
        /// whenever either one is null.
        /// </summary>
        public Nullable<int> ObjectCount { get; set; }
        public System.Guid ConnectionUID { get; set; }
        public string ConnectionName { get; set; }
        public Nullable<System.Guid> ProjectUID { get; set; }
        public string ProjectName { get; set; }
        /// <summary>
        /// These four DateTimes cannot be null, so an unset one reads as DateTime.MinValue rather
        /// than as missing.
        /// </summary>
        public System.DateTime ObjectLastModified { get; set; }
        public System.DateTime ColumnLastModified { get; set; }
        public System.DateTime ConnectionLastModified { get; set; }
        public System.DateTime ProjectLastModified { get; set; }
        public Nullable<int> ColumnCount { get; set; }
        public Nullable<short> IntegrationStageId { get; set; }
        public Nullable<short> SystemTypeId { get; set; }
        public Nullable<short> ProjectIntegrationStageId { get; set; }
        public Nullable<short> ProjectSystemTypeId { get; set; }
    }
}
