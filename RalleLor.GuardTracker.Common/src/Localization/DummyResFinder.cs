/*
 * An empty class, so its type carries nothing but a namespace and an assembly.
 */
namespace RalleLor.GuardTracker.Common.Localization
{
    public class DummyResFinder
    {
    }
}
