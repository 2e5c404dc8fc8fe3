/// <summary>
/// Subclass of BaseModule that adds nothing, so it uses the base lifecycle unchanged.
/// </summary>
public class BaseScene : BaseModule
{
}
