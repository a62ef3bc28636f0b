namespace EvreTix.Common
{
    public class function
    {
        // Nothing says which access rule applies here, so none is applied.
        public static void AccessRulo()
        {
        }
    }
}
