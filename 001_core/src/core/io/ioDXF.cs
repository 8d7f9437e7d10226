/*
 * Declares a class whose only member is an empty public constructor.
 */
namespace Core.io
{
    public class ioDXF
    {
        public ioDXF()
        {
        }
    }
}
