/*
 * A plain holder of a name, port, speed, address and flag, with no logic.
 */
namespace LannoVel
{
    public class RF603Set
    {
        public string name;
        public int speed;
        public string port;
        public int address;
        public bool rs_;
    }
}
