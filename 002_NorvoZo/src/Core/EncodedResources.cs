namespace Core {
	internal sealed partial class EncodedResources {
		/// <summary>
		/// The text behind a resource id is not shipped: the id comes back as text.
		/// </summary>
		internal static string GetString(int id) {
			return id.ToString();
		}
	}
}
