/*
 * Holds the editable profile fields of a user (email, names, gender, birth year and country) as
 * plain properties.
 */
namespace QuaroZo.Models
{
    public class EditProfileBindingModel
    {
        public string Email { get; set; }
        public string FullName { get; set; }
        public string DisplayName { get; set; }
        public string UserName { get; set; }
        public string Gender { get; set; }
        public int YearOfBirth { get; set; }
        public string Country { get; set; }
    }
}
