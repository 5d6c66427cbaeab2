namespace AmazonCheck
{
    public static class IDConverter
    {
        /// <summary>
        /// ISBN-13(978～)をISBN-10に変換(978とチェックディジットを外し､ISBN-10のチェックディジットを付ける)｡978以外はそのまま返す
        /// </summary>
        public static string ISBN13toISBN10(string isbn13)
        {
            if (isbn13 == null || isbn13.Length != 13 || !isbn13.StartsWith("978"))
            {
                return isbn13;
            }
            string body = isbn13.Substring(3, 9);
            int sum = 0;
            for (int i = 0; i < body.Length; i++)
            {
                sum += (body[i] - '0') * (10 - i);
            }
            int check = (11 - sum % 11) % 11;
            return body + (check == 10 ? "X" : check.ToString());
        }
    }
}
