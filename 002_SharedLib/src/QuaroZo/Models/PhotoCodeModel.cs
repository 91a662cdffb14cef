/*
 * Pairs a photo code string with an integer count of credits.
 */
namespace QuaroZo.Models
{
    public class PhotoCodeModel
    {
        public string Code { get; set; }

        public int Credits { get; set; }
    }
}
