/*
 * Checks the settings round trip: SaveEnvironmentInfo writes the static EnvironmentInfo to a file
 * under ApplicationData\ReviewExtractor, and ReadEnvironmentInfo replaces it with what it reads,
 * falling back to defaults when the file is not XML.
 */
using System;
using System.IO;
using Xunit;
using 스마트스토어_리뷰추출기.Models;

namespace 스마트스토어_리뷰추출기.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void SavedSettingsAreReadBack()
        {
            Module_Main.EnvironmentInfo = new EnvironmentInfo { AutoLogin = true, LoginID = "tester" };
            Module_Main.SaveEnvironmentInfo();
            // Replaced with defaults, so the asserts pass only if reading loads the saved file.
            Module_Main.EnvironmentInfo = new EnvironmentInfo();

            Module_Main.ReadEnvironmentInfo();

            Assert.True(Module_Main.EnvironmentInfo.AutoLogin);
            Assert.Equal("tester", Module_Main.EnvironmentInfo.LoginID);
        }

        [Fact]
        public void AnUnreadableSettingsFileGivesTheDefaults()
        {
            // AutoLogin true stays in memory, so a false after reading shows the defaults replaced
            // it.
            Module_Main.EnvironmentInfo = new EnvironmentInfo { AutoLogin = true };
            Module_Main.SaveEnvironmentInfo();
            File.WriteAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ReviewExtractor", "EnvironmentInfo.xml"), "not xml");

            Module_Main.ReadEnvironmentInfo();

            Assert.False(Module_Main.EnvironmentInfo.AutoLogin);
        }
    }
}
