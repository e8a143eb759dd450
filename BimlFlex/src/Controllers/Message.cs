/*
 * One chat message: a role label paired with its text content.
 */
namespace BimlFlex.Controllers
{
    public class Message
    {
        public string role { get; set; }
        public string content { get; set; }
    }
}
