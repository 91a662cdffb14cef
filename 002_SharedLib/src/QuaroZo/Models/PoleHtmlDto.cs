/*
 * Wraps one string of HTML markup as a transferable object.
 */
namespace QuaroZo.Models
{
    public class PoleHtmlDto
    {
        public string Html { get; set; }
    }
}
