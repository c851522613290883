/*
 * Checks how the init_settings.xml file next to the test binaries is merged into the stored
 * settings. The test points XDG_CONFIG_HOME at a fresh folder, writes successive init files, and
 * reloads the settings after each one. The first load copies the init file into a new
 * settings.xml. A later init file overrides the stored fields only when its
 * OverwriteUserSettingsDatetime is newer, and the user's login is cleared when the auth code
 * changes. Empty URL and auth code fields in a newer file keep the stored values, and the login is
 * kept as well.
 */
using System;
using System.IO;
using Digital_Signage;
using Digital_Signage.DAL;
using Xunit;

namespace Digital_Signage.Tests
{
    [Collection("App")]
    public class SettingsTests
    {
        private readonly AppFixture app;

        public SettingsTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void InitSettingsAreCopiedOnFirstStartAndOnlyANewerOneOverridesTheStoredFields()
        {
            var config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            var initPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "init_settings.xml");
            // The test starts from an empty config folder, so this first load counts as the first
            // start.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(app.Root, "first-start"));
            try
            {
                var init = new DigitalSignageSettings { ApiUrl = "https://one.example", ApiAuthCode = "code1", MinutesBetweenSyncs = 3, OverwriteUserSettingsDatetime = new DateTime(2024, 1, 1) };
                File.WriteAllText(initPath, SettingsHelper.SerializeObjectToXmlString(init));

                var settings = SettingsHelper.LoadSettings();
                Assert.Equal("code1", settings.ApiAuthCode);
                Assert.True(File.Exists(Path.Combine(SettingsHelper.EnsureAppDataFolder(), "settings.xml")));
                settings.ApiUsername = "user";
                settings.ApiPassword = "password";
                // The login is stored so the test can check whether the newer init file below
                // clears it.
                settings.Save();

                init.ApiAuthCode = "code2";
                init.MinutesBetweenSyncs = 9;
                init.OverwriteUserSettingsDatetime = new DateTime(2024, 2, 1);
                File.WriteAllText(initPath, SettingsHelper.SerializeObjectToXmlString(init));
                settings = SettingsHelper.LoadSettings();
                Assert.Equal("code2", settings.ApiAuthCode);
                Assert.Equal(9, settings.MinutesBetweenSyncs);
                // The newer file changed the auth code, so the stored login is cleared to an empty
                // string.
                Assert.Equal("", settings.ApiUsername);
                Assert.Equal(new DateTime(2024, 2, 1), settings.OverwriteUserSettingsDatetime);

                settings.ApiAuthCode = "changed by the user";
                settings.ApiUsername = "user";
                settings.Save();
                // The init file's date has not changed since the last load, so the user's own edit
                // is kept.
                Assert.Equal("changed by the user", SettingsHelper.LoadSettings().ApiAuthCode);

                // A newer file that leaves URL and auth code empty keeps them, and the login.
                init.ApiUrl = init.ApiAuthCode = null;
                init.OverwriteUserSettingsDatetime = new DateTime(2024, 3, 1);
                File.WriteAllText(initPath, SettingsHelper.SerializeObjectToXmlString(init));
                settings = SettingsHelper.LoadSettings();
                Assert.Equal("changed by the user", settings.ApiAuthCode);
                Assert.Equal("user", settings.ApiUsername);
            }
            finally
            {
                // The init file is removed and the environment restored, so later tests load only
                // their own settings.
                File.Delete(initPath);
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            }
        }
    }
}
