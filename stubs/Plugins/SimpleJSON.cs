// Replacement for the SimpleJSON package: the one class that src/ creates, and nothing calls more.
namespace SimpleJSON
{
    public class JSONArray { }
}
