/*
 * Holds a boolean named Size alongside a double value.
 */
namespace IKCOM
{
    public class Square
    {
        public bool Size { get; set; }
        public double value { get; set; }

    }
}
