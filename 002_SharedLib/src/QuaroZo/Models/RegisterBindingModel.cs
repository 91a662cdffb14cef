/*
 * Holds registration input: email, a password entered twice, names, gender, birth year and
 * country; no validation or password comparison happens here.
 */
namespace QuaroZo.Models
{
    public class RegisterBindingModel
    {
        public string Email { get; set; }

        public string Password { get; set; }

        public string ConfirmPassword { get; set; }

        public string FullName { get; set; }

        public string DisplayName { get; set; }

        public string UserName { get; set; }

        public string Gender { get; set; }

        public int YearOfBirth { get; set; }

        public string Country { get; set; }
    }
}
