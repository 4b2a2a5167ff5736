namespace Core {
	internal sealed partial class AppState {
		private static UserCollection users;
		/// <summary>
		/// The users are saved whenever one of them, or the choice of the current one, changes.
		/// </summary>
		private static void Users_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
			Users.Save();
		}
	}
}
