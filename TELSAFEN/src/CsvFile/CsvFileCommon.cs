/*
 * Holds the characters that need special handling in CSV text. The delimiter and quote are
 * settable, and their properties write into the first two slots of the shared SpecialChars array,
 * so derived classes see the change.
 */
namespace CsvFile
{
    public abstract class CsvFileCommon
    {
        private const int DelimiterIndex = 0;
        private const int QuoteIndex = 1;

        /// <summary>
        /// Slot 0 holds the delimiter and slot 1 the quote; carriage return and line feed stay
        /// fixed.
        /// </summary>
        protected char[] SpecialChars = new char[] { ',', '"', '\r', '\n' };

        public char Delimiter
        {
            get
            {
                return this.SpecialChars[DelimiterIndex];
            }
            set
            {
                this.SpecialChars[DelimiterIndex] = value;
            }
        }

        public char Quote
        {
            get
            {
                return this.SpecialChars[QuoteIndex];
            }
            set
            {
                this.SpecialChars[QuoteIndex] = value;
            }
        }
    }
}
