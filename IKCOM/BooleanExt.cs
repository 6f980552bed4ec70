/*
 * Pairs a boolean outcome with a message; neither is validated.
 */
namespace IKCOM
{ 
    public class BooleanExt
    {
        public bool Result { get; set; }
        public string ResultMessage { get; set; }

    }
}
