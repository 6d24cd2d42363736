namespace proBrain2048
{
    /// <summary>
    /// One lazily made T for the whole game.
    /// </summary>
    public class Singleton<T> where T : class, new()
    {
        static T instance = null;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new T();
                }

                return instance;
            }
        }
    }
}
