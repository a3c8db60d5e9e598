/*
 * Holds the Arial face name as a string constant, not a numeric size.
 */
namespace IxtaZa
{
    public static class FontSize
    {
        public const string Hk_FontSize_Arial = "Arial";
    }
}
