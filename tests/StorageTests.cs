/*
 * Checks that secondary storage keeps values as files in the temporary persistentDataPath, and
 * that the demo allowance survives a PlayerPrefs wipe through its encrypted backup file.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StorageTests : EngineTest
    {
        [Fact]
        public void SecondaryStorageKeepsValuesByFormattedName()
        {
            // A space in the key is stored as an underscore, so "my key" is read back under
            // "my_key". Dots and slashes raise FormatException.
            AndroidSecondaryStorage.SetKey("my key", "valoare ăîș");
            Assert.Equal("valoare ăîș", AndroidSecondaryStorage.GetKey("my_key", "implicit"));
            Assert.True(AndroidSecondaryStorage.Exists("my_key"));
            Assert.Throws<FormatException>(() => AndroidSecondaryStorage.SetKey("a.b", "x"));
            Assert.Throws<FormatException>(() => AndroidSecondaryStorage.GetKey("a/b", "x"));

            // A file named after the key whose text is not base64 makes GetKey return the given
            // default.
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "broken"), "not base64!");
            Assert.Equal("implicit", AndroidSecondaryStorage.GetKey("broken", "implicit"));
        }

        [Fact]
        public void DemoAllowanceIsKeptInTheEncryptedFile()
        {
            DemoReachedManager.SetDemoReached(7);
            // With PlayerPrefs wiped, the value 7 must come back from the backup file, whose text
            // does not show it in the clear.
            PlayerPrefs.DeleteAll();
            Assert.Equal(7, DemoReachedManager.GetDemoReached());
            Assert.DoesNotContain("7", File.ReadAllText(Path.Combine(Application.persistentDataPath, "demoReachedBackup.txt")));

            DemoReachedManager.RemoveDemoReached();
            // Removing the allowance brings back the default of 20 and also deletes the
            // PlayerPrefs key.
            Assert.Equal(20, DemoReachedManager.GetDemoReached());
            Assert.False(PlayerPrefs.HasKey("DemoReached"));
        }
    }
}
