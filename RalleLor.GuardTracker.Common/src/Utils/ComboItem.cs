/*
 * Pairs a value with its display text: ToString returns the text, while Value returns the stored
 * value.
 */
namespace RalleLor.GuardTracker.Common.Utils
{
    public class ComboItem<T>
    {
        private T value;
        private string str;

        public ComboItem(T value, string str)
        {
            this.value = value;
            this.str = str;
        }

        public T Value
        {
            get
            {
                return value;
            }
        }

        public override string ToString()
        {
            return str;
        }
    }
}
