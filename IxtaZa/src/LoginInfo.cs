/*
 * Pairs an integer user id with a token string.
 */
namespace IxtaZa
{
    public struct LoginInfo
    {
        public int UserId;
        public string Token;
    }
}
