/*
 * Pairs a float result with a name; both start at zero or empty.
 */
namespace Core.Profiles
{
    public class FResult
    {
        public float result = 0.0f;
        public string name = "";
    }
}
