namespace Core {
	internal sealed partial class EmbeddedAssemblyLoader {
		/// <summary>
		/// No assembly is embedded, so no resource name matches.
		/// </summary>
		private static string GetResourceName(System.Reflection.Assembly assembly) {
			return null;
		}
	}
}
