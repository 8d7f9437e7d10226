/*
 * Owns two separate Profile objects. Both are created with the instance and are not reachable from
 * outside the class.
 */
using Core.Structure;

namespace Core.Profiles
{
    public class MProfile
    {
       private Profile profileA = new Profile();
       private Profile profileB = new Profile();
        

        public MProfile()
        {
        }
    }
}
