/// <summary>
/// Rewrites data in place and returns the same array, XOR-ing each byte with seed[1], the previous
/// input byte plus 3, and generator noise. The seed must hold at least three bytes.
/// </summary>
internal static class ByteMixer
{
    public static byte[] Mix(byte[] seed, byte[] data)
    {
        byte key = seed[0x1];
        int length = data.Length;
        // Since + binds tighter than ^, this is (length + 11) ^ (key + 7).
        byte previous = (byte)(length + 0xb ^ key + 0x7);
        uint state = (uint)(seed[0x0] | (uint)seed[0x2] << 0x8) + ((uint)previous << 0x3);
        ushort bits = 0;
        for (int i = 0 ; i < length ; i++)
        {
            // Each generator step yields 16 bits, which are used low byte first over two
            // positions.
            if ((i & 0x1) == 0)
            {
                state = state * 0x343fd + 0x269ec3;
                bits = (ushort)(state >> 0x10);
            }
            byte noise = (byte)bits;
            bits >>= 0x8;
            byte current = data[i];
            data[i] = (byte)(current ^ key ^ previous + 0x3 ^ noise);
            previous = current;
        }
        return data;
    }
}
