namespace IxtaZa
{
    /// <summary>
    ///  bảng chứa font chữ
    /// </summary>
    public static class TextStyle
    {
        /// <summary>
        /// Arial
        /// </summary>
        public const string Hk_text_style_Arial = "Hk_text_style_Arial";
    }
}
