/*
 * Hashes the first length bytes of data to an int: each byte is xored in and the result multiplied
 * by a prime, then five shift steps mix the bits.
 */
namespace PridaRix
{
    public class FNVLikeHash32
    {
        public static int ComputeHash(byte[] data, int length)
        {
            // unchecked lets the over-range constant below cast to int and lets the arithmetic
            // wrap.
            unchecked
            {
                int seed = (int)(0x811c9dc5);
                int prime = 0x1000193;
                for (int i = 0; i < length; i++)
                {
                    seed = (seed ^ data[i]) * prime;
                }
                seed += (seed << 13);
                seed ^= (seed >> 7);
                seed += (seed << 3);
                seed ^= (seed >> 17);
                seed += (seed << 5);
                return seed;
            }
        }
    }
}
