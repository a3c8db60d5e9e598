/*
 * Declares one string constant, hk_block_tenketcau, which the compiler copies into each caller.
 */
namespace IxtaZa
{
    public static class BlockNames
    {
        public const string Hk_TenKetCau = "hk_block_tenketcau";
    }
}
