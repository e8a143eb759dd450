/*
 * Holds one user's profile and contact fields as plain properties, with no behaviour or
 * validation.
 */
namespace BimlFlex.EdmModels
{
    using System;
    
    public partial class appUser
    {
        public System.Guid UID { get; set; }
        public string UserName { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string ProfileUrl { get; set; }
        public string PictureUrl { get; set; }
        public string WebsiteUrl { get; set; }
        /// <summary>
        /// Email, PhoneNumber and the URL fields are unchecked strings, and this type does not
        /// update EmailVerified or PhoneVerified when those strings change.
        /// </summary>
        public string Email { get; set; }
        public Nullable<bool> EmailVerified { get; set; }
        public string Gender { get; set; }
        public Nullable<System.DateTime> BirthDate { get; set; }
        public string ZoneInfo { get; set; }
        public string Locale { get; set; }
        public string PhoneNumber { get; set; }
        public Nullable<bool> PhoneVerified { get; set; }
        /// <summary>
        /// IsBlocked and IsDeleted each have three states, and null is neither true nor false.
        /// </summary>
        public Nullable<bool> IsBlocked { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
        public Nullable<System.DateTime> RowLastModified { get; set; }
        public byte[] RowVersion { get; set; }
        public Nullable<System.Guid> ClonedFromUID { get; set; }
    }
}
