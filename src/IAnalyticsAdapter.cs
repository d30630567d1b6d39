/// <summary>
/// Marks an analytics backend (AAnalyticsAdapter); its handlers are called on the backends
/// themselves, never through this interface.
/// </summary>
public interface IAnalyticsAdapter
{
}
