/*
 * Declares a class with no members beyond the default constructor.
 */
namespace Core.io
{
    public class ioRFS
    {
      
    }
}
