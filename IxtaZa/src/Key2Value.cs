/*
 * Pairs an integer key with three double values, kept in public fields that callers can change
 * later.
 */
namespace IxtaZa
{
    public class Key2Value
    {
        public int Key;

        public double Value1;
        public double Value2;
        public double Value3;

        /// <summary>
        /// Stores each argument in its field unchanged, without checks.
        /// </summary>
        public Key2Value(int key, double value1, double value2, double value3)
        {
            this.Key = key;

            this.Value1 = value1;
            this.Value2 = value2;
            this.Value3 = value3;
        }
    }
}
