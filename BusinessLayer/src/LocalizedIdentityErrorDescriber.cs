/*
 * Overrides ASP.NET Core Identity's IdentityErrorDescriber so that the errors Identity reports for
 * users, roles, passwords and tokens carry Czech descriptions. Each override keeps Code equal to
 * the overridden method's name via nameof, so code that matches on error codes behaves as with the
 * base describer and only the Description text changes. Messages that take an argument append or
 * prepend it to the text.
 */
using Microsoft.AspNetCore.Identity;

namespace BusinessLayer
{
    public class LocalizedIdentityErrorDescriber : IdentityErrorDescriber
    {
        /// <summary>
        /// The user name is appended as passed, so the message names the value that is already
        /// taken.
        /// </summary>
        public override IdentityError DuplicateUserName(string userName)
        {
            return new IdentityError { Code = nameof(DuplicateUserName), Description = "V systému již existuje uživatel s uživatelským jménem " + userName };
        }

        public override IdentityError DuplicateEmail(string email)
        {
            return new IdentityError { Code = nameof(DuplicateEmail), Description = "V systému již existuje uživatel s emailem " + email };
        }
        
        public override IdentityError InvalidEmail(string email)
        {
            // The email is prepended to the message, and a null argument contributes nothing to
            // the concatenation.
            return new IdentityError { Code = nameof(InvalidEmail), Description = email + " je neplatný" };
        }
 
        public override IdentityError DuplicateRoleName(string role)
        {
            return new IdentityError { Code = nameof(DuplicateRoleName), Description = "V systému již existuje role s názvem " + role };
        }
 
        public override IdentityError InvalidRoleName(string role)
        {
            return new IdentityError { Code = nameof(InvalidRoleName), Description = role + " je neplatná název role" };
        }

        /// <summary>
        /// Used when a reset, confirmation or other token fails validation.
        /// </summary>
        public override IdentityError InvalidToken()
        {
            return new IdentityError { Code = nameof(InvalidToken), Description = "Neplatný token" };
        }
        public override IdentityError InvalidUserName(string userName)
        {
            return new IdentityError { Code = nameof(InvalidUserName), Description = userName + " není platné uživatelské jméno" };
        }

        public override IdentityError LoginAlreadyAssociated()
        {
            return new IdentityError { Code = nameof(LoginAlreadyAssociated), Description = "Přihlašení je již přidruženo" };
        }

        /// <summary>
        /// Identity reports this when a supplied password does not match the stored one, as in
        /// ChangePasswordAsync with a wrong current password.
        /// </summary>
        public override IdentityError PasswordMismatch()
        {
            return new IdentityError { Code = nameof(PasswordMismatch), Description = "Heslo se neshoduje" };
        }

        public override IdentityError PasswordRequiresDigit()
        {
            return new IdentityError { Code = nameof(PasswordRequiresDigit), Description = "Heslo musí obsahovat číslici" };
        }
        public override IdentityError PasswordRequiresLower()
        {
            return new IdentityError { Code = nameof(PasswordRequiresLower), Description = "Heslo musí obsahovat malé písmeno" };
        }

        public override IdentityError PasswordRequiresNonAlphanumeric()
        {
            return new IdentityError { Code = nameof(PasswordRequiresNonAlphanumeric), Description = "heslo musí obsahovat speciální znak" };
        }

        /// <summary>
        /// uniqueChars is not included in the message, so the text is the same whatever count the
        /// password options require.
        /// </summary>
        public override IdentityError PasswordRequiresUniqueChars(int uniqueChars)
        {
            return new IdentityError { Code = nameof(PasswordRequiresUniqueChars), Description = "Heslo musí obsahovat unikátní znaky" };
        }

        public override IdentityError PasswordRequiresUpper()
        {
            return new IdentityError { Code = nameof(PasswordRequiresUpper), Description = "Heslo musí obsahovat velké písmeno" };
        }
        /// <summary>
        /// The configured minimum is embedded: with length 6, the description reads "Heslo musí být
        /// delší než je 6 znaků".
        /// </summary>
        public override IdentityError PasswordTooShort(int length)
        {
            return new IdentityError { Code = nameof(PasswordTooShort), Description = "Heslo musí být delší než je " + length + " znaků" };
        }

        /// <summary>
        /// Reported when a password is added to a user who already has one.
        /// </summary>
        public override IdentityError UserAlreadyHasPassword()
        {
            return new IdentityError { Code = nameof(UserAlreadyHasPassword), Description = "Uživatel nemůže mít dvě hesla" };
        }

        public override IdentityError UserAlreadyInRole(string role)
        {
            return new IdentityError { Code = nameof(UserAlreadyInRole), Description = "Uživatel již má přiřazenou roli " + role };
        }

        public override IdentityError UserNotInRole(string role)
        {
            return new IdentityError { Code = nameof(UserNotInRole), Description = "Uživatel nemá má přiřazenou roli " + role };
        }

        public override IdentityError UserLockoutNotEnabled()
        {
            return new IdentityError { Code = nameof(UserLockoutNotEnabled), Description = "Uzamčení uživatele není povoleno" };
        }
        public override IdentityError RecoveryCodeRedemptionFailed()
        {
            return new IdentityError { Code = nameof(RecoveryCodeRedemptionFailed), Description = "Uplatnění kódu pro obnovení se nezdařilo" };
        }

        /// <summary>
        /// This description stays in English, unlike the others.
        /// </summary>
        public override IdentityError ConcurrencyFailure()
        {
            return new IdentityError { Code = nameof(ConcurrencyFailure), Description = "Concurrency Failure" };
        }

        /// <summary>
        /// This is the generic fallback error, whose description is the single Czech word for
        /// error.
        /// </summary>
        public override IdentityError DefaultError()
        {
            return new IdentityError { Code = nameof(DefaultError), Description = "Chyba" };
        }

    }
}
