/*
 * Maps a user record to the security.User table: a required Guid key plus a required user name and
 * password, each at most 255 characters.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

[Table("User", Schema = "security")]
public class AppUser
{
    [Required]
    [Key]
    public Guid UserId { get; set; }

    [Required]
    [StringLength(255)]
    public string UserName { get; set; }
        
    [Required]
    [StringLength(255)]
    public string Password { get; set; }

}
