/*
 * Declares an empty public class that has only a parameterless constructor.
 */
namespace BINDER
{
    public class BINDER
    {
        public BINDER()
        { }
    }
}
