namespace Utils
{
    /// <summary>
    /// One instance for the whole run, made on first use; it outlives level loads.
    /// </summary>
    public class Singleton<T> where T : class, new()
    {
        private static T instance;

        public static T Get()
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }
}
