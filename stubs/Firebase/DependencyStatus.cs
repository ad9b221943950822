// Part of the plain Firebase stand-in.
namespace Firebase
{
    public enum DependencyStatus
    {
        Available,
        UnavailableOther,
    }
}
