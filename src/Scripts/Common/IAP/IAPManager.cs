/// <summary>
/// Creates one UnityIAPController on the first call and returns that same instance on every call
/// after it.
/// </summary>
public class IAPManager
{
    static IIAPController controller;

    public static IIAPController GetIAPController()
    {
        if (controller == null)
        {
            controller = new UnityIAPController();
        }
        return controller;
    }
}
