using System;
using System.Linq;

namespace GardeTro.Dal
{
    public record UserDto(string UserName, string PasswordHash, string Role, DateTime ExpiryDate);

    /// <summary>
    /// The users that may sign in, with their hashed password, role and account expiry date.
    /// </summary>
    public class UserDal(SqliteDb db)
    {
        /// <summary>The user of that name, or null.</summary>
        public UserDto Fetch(string userName) =>
            db.Query("SELECT UserName, PasswordHash, Role, ExpiryDate FROM AppUser WHERE UserName = @p0",
                r => new UserDto(r.GetString(0), r.GetString(1), r.GetString(2), r.GetDateTime(3)), userName).SingleOrDefault();
    }
}
