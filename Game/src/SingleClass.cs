/// <summary>
/// Gives each type T one lazily created instance, built with its parameterless constructor on the
/// first GetInstance call.
/// </summary>
public class SingleClass<T> where T : new()
{
    private static T instance;
    
    public static T GetInstance()
    {
        if (instance == null)
        {
            instance = new T();
        }
        return instance;
    }
}
