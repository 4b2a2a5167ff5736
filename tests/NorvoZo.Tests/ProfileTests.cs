/*
 * Tests the user profile, ratings, the licence stub and the update and bulletin checks against a
 * fresh data folder. The constructor sets the folder before AppData.Load reads it, and then loads
 * the shipped content. xUnit makes a new instance for each test, so each test gets its own folder,
 * and Dispose deletes it. The update test writes the update.txt file that the update service
 * reads, and waits for the background checks to finish.
 */
using System;
using System.IO;
using Core;
using Exercises;
using Xunit;

namespace NorvoZo.Tests {
    public class ProfileTests : IDisposable {
        /// <summary>
        /// A new GUID per instance keeps the tests' folders apart.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "NorvoZo.Tests." + Guid.NewGuid().ToString("N"));

        public ProfileTests() {
            AppData.DataFolder = this.folder;
            AppData.Load();
            ContentTests.LoadShippedContent();
        }

        public void Dispose() {
            // Some tests never create the folder, and deleting a missing folder would throw.
            if (Directory.Exists(this.folder))
                Directory.Delete(this.folder, true);
        }

        [Fact]
        public void RatingIsTheShareOfRightAnswers() {
            // A fresh set gives a result with no answers, which rates 0.
            ExerciseResult result = new ExerciseResultSet().ExcercisesResults[2];
            Assert.Equal(0, result.GetRating());
            result.AddResult(true);
            result.AddResult(true);
            result.AddResult(false);
            // Two right out of three is 66.67; the rating is cut down to 66, not rounded up.
            Assert.Equal(66, result.GetRating());
        }

        [Fact]
        public void SessionsScoresResultsAndLetterChoicesSurviveSavingAndReachTheLetters() {
            UserCollection users = new UserCollection(typeof(UserProfile));
            UserProfile profile = new UserProfile();
            users.AddUser(profile);
            int changes = 0;
            users.PropertyChanged += (sender, e) => changes++;
            // Each of the six calls below raises one PropertyChanged on the collection.
            profile.SetBestScore(7);
            profile.SetDotsConnectBestTime(2, 95);
            profile.SetMemoryBestScore(1, 12);
            profile.ExcercisesResults[4].AddResult(false);
            profile.SetLetterEnabled(2, false);
            profile.AddSession();
            // Each change reaches the collection, whose listener (AppState) saves it.
            Assert.Equal(6, changes);
            users.Save();

            // This second collection is filled only from what users.Save wrote to the data folder.
            UserCollection loaded = new UserCollection(typeof(UserProfile));
            UserProfile copy = (UserProfile)loaded.Users[0].Profile;
            Assert.Equal(7, copy.GetBestScore());
            Assert.Equal(95, copy.GetDotsConnectBestTime(2));
            // A level that was never set reads back as 0.
            Assert.Equal(0, copy.GetDotsConnectBestTime(0));
            Assert.Equal(12, copy.GetMemoryBestScore(1));
            Assert.Equal(1, copy.ExcercisesResults[4].WrongAnswers);
            Assert.Equal(1, copy.GetSessionCount());
            // Choosing the user applies the saved letter choices to ContentState.Letters.
            loaded.CurUser = loaded.Users[0];
            Assert.False(ContentState.Letters[2].IsEnabled);
            Assert.True(ContentState.Letters[1].IsEnabled);
        }

        [Fact]
        public void LicenceServerRefusesAndTheProgramStaysTrial() {
            Assert.True(AppData.Profile.IsTrial());
            Assert.False(Licensing.Info.IsLicenseValid);
            // The stub server returns no activation code, so the activation is refused and the
            // licence stays invalid.
            ActivationEvent activation = Licensing.ActivateLocalMachine("ANY-KEY", false);
            Assert.Equal(ActivationEvent.TypeOfActivation.Refused, activation.Type);
            Assert.False(Licensing.Info.IsLicenseValid);
            Assert.Equal(LicenseResult.ErrorCode.Refused, Licensing.DeactivateCurrent(true).Result);
            Assert.True(AppData.Profile.IsTrial());
        }

        [Fact]
        public void UpdateAndBulletinComeFromTheServiceFileAndAHiddenBulletinStaysHidden() {
            Directory.CreateDirectory(this.folder);
            File.WriteAllLines(Path.Combine(this.folder, "update.txt"), new[] { "version=99.0", "url=http://localhost/setup", "bulletin=7", "flags=1" });
            AppData.Update.Start();
            AppData.Bulletin.Start();
            // Start does not wait for the check, so the test waits on Waiter for up to ten
            // seconds.
            Assert.True(AppData.Update.Waiter.WaitOne(TimeSpan.FromSeconds(10)));
            Assert.True(AppData.Bulletin.Waiter.WaitOne(TimeSpan.FromSeconds(10)));
            Assert.True(AppData.Update.NewVersionExists());
            Assert.True(AppData.Bulletin.IsAvailable());
            AppData.Bulletin.Hide();
            // Reloading from the folder shows that hiding the bulletin was saved.
            AppData.Load();
            Assert.False(AppData.Bulletin.IsAvailable());
            // A version older than the program's (1.0) is no update.
            File.WriteAllLines(Path.Combine(this.folder, "update.txt"), new[] { "version=0.9" });
            // A new check reads the rewritten file, instead of reusing the earlier answer.
            AppData.UpdateCheck olderCheck = new AppData.UpdateCheck();
            olderCheck.Start();
            Assert.True(olderCheck.Waiter.WaitOne(TimeSpan.FromSeconds(10)));
            Assert.False(olderCheck.NewVersionExists());
        }
    }
}
