/// <summary>
/// 32-bit Fowler/Noll/Vo FNV-1a(32-bit) hash algorithm
/// Therefore, the 32-bit offset_basis = 2166136261.
/// The 32-bit FNV_prime = 2^24 + 2^8 + 0x93 = 16777619.
/// </summary>
internal sealed class Fnv1aHasher
{
    internal static uint ComputeStringHash(string s)
    {
        // Null hashes to 0, while the empty string hashes to the offset basis.
        uint hash = 0;

        if (s != null)
        {
            hash = 2166136261;
            for (int i = 0; i < s.Length; i++)
            {
                // Each UTF-16 char is one step, not each byte. The multiply wraps modulo 2^32 in
                // the default unchecked context.
                hash = (s[i] ^ hash) * 16777619;
            }
        }

        return hash;
    }

}
