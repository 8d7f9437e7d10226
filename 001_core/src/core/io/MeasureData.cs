/*
 * Pairs a direction byte with a 16-bit unsigned measure; as a struct it is copied by value.
 */
namespace Core.io
{
    public struct MeasureData
    {
        public byte direction;
        public ushort measure; 
    }
}
