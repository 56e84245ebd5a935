/// <summary>
/// Provides compile-time access to git metadata.
/// </summary>
class ThisAssembly
{
	/// <summary>
	/// Const values are compiled into each reading assembly, which keeps the values it was built
	/// against.
	/// </summary>
	public class Git
	{
    	public const bool IsDirty = false;
    	/// <summary>
    	/// Text form of IsDirty; both must change together.
    	/// </summary>
    	public const string IsDirtyString = "false";
    	public const string Branch = "release-4.4.0-sr5.1";
    	public const string Commit = "59548a8bd";
    	public const string Sha = "59548a8bd590734ef33b9665b9b2b433f5422ffe";
    	public const string Commits = "494";
    	public const string Tag = "release-4.4.0-sr5.1";
    	public const string BaseTag = "release-4.4.0-sr5.1";

		/// <summary>
		/// Provides access to the base version components in the form of constants parsed from Git tag.
		/// </summary>
		public class BaseVersion
		{
			public const string Major = "4";
			public const string Minor = "4";
			public const string Patch = "0";
		}

		/// <summary>
        /// Provides access to the semantic version components parsed from Git tag.
        /// </summary>
        public class SemVer
        {
        	public const string Major = "4";
        	public const string Minor = "4";
        	/// <summary>
        	/// Equals BaseVersion.Patch plus Commits: 0 + 494 = 494.
        	/// </summary>
        	public const string Patch = "494";
        	public const string Label = "";
        	public const string DashLabel = "";
        	public const string Source = "File";
        }
	}
}
