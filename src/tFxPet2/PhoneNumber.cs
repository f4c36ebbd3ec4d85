namespace tFxPet2
{
    /// <summary>
    /// A phone slot on the chip: 8 bytes holding 16 characters, two per byte, the first in the
    /// high nibble. '0'-'9' are 0-9, '+' is A, '#' is B and a space is F, so erased memory (FF)
    /// reads as spaces.
    /// </summary>
    public class PhoneNumber
    {
        public const int LENGTH = 16;
        private const string NIBBLES = "0123456789+#    ";

        public static string read_from(byte[] buffer, int offset)
        {
            char[] text = new char[LENGTH];
            for (int i = 0; i < LENGTH; i++)
            {
                int nibble = (i % 2 == 0) ? buffer[offset + i / 2] >> 4 : buffer[offset + i / 2] & 0x0F;
                text[i] = NIBBLES[nibble];
            }
            return new string(text);
        }

        /// <summary>
        /// The text is padded on the right with spaces to 16 characters. A character that has no
        /// code is written as a space.
        /// </summary>
        public static void write_to(string phone, byte[] buffer, int offset)
        {
            string text = phone.PadRight(LENGTH);
            for (int i = 0; i < LENGTH / 2; i++)
            {
                buffer[offset + i] = (byte)((code(text[2 * i]) << 4) | code(text[2 * i + 1]));
            }
        }

        public static bool is_valid_char(int index, char c)
        {
            return index < LENGTH && NIBBLES.IndexOf(c) >= 0;
        }

        private static int code(char c)
        {
            int nibble = NIBBLES.IndexOf(c);
            return (c == ' ' || nibble < 0) ? 0x0F : nibble;
        }
    }
}
