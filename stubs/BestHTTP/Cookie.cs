// Stand-in for BestHTTP (Cookies.Cookie), written from the game's callers.
namespace BestHTTP.Cookies
{
    public class Cookie
    {
        public string Name { get; set; }
        public string Value { get; set; }

        public Cookie(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }
}
