/// <summary>
/// Base of a plain manager that lives once: Instance hands out the one T, made on first use.
/// </summary>
public class SingletonManager<T> where T : class, new()
{
    static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
                _instance = new T();
            return _instance;
        }
    }
}
