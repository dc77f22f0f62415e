// Stand-in for the Firebase SDK's app class: there are no device services to probe on this
// machine, so the dependency check always answers Available.
namespace Firebase
{
	public enum DependencyStatus
	{
		Available,
		UnavailableOther
	}

	public class FirebaseApp
	{
		public static DependencyStatus CheckDependencies()
		{
			return DependencyStatus.Available;
		}
	}
}
