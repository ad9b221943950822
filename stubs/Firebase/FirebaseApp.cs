// Plain stand-in for the Firebase SDK (analytics and push messages), which is not rebuilt:
// written from the game's calls so that its code runs. No Firebase service is reached.
using System.Threading.Tasks;

namespace Firebase
{
    public class FirebaseApp
    {
        public static FirebaseApp DefaultInstance { get; } = new FirebaseApp();

        /// <summary>The stand-in needs nothing more, so its dependencies are there.</summary>
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            return Task.FromResult(DependencyStatus.Available);
        }
    }
}
