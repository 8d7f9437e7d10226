/*
 * Byte-backed states of a measurement run, where MasterError takes the value 99.
 */
namespace Scanner
{
    public enum Status : byte
    {
        Waiting = 0,
        Measurement = 1,
        Cancelled = 2,
        MasterError = 99
    }
}
