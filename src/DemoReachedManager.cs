/*
 * Stores an integer demo counter both as an encrypted text file in the persistent data folder and
 * in PlayerPrefs under DemoReached, but reads back only the file.
 */
using System.IO;
using UnityEngine;

public class DemoReachedManager : MonoBehaviour
{
    private static string backupFilePath = Path.Combine(Application.persistentDataPath, "demoReachedBackup.txt");

    public static int GetDemoReached()
    {
        if (File.Exists(backupFilePath))
        {
            string encryptedData = File.ReadAllText(backupFilePath);
            string decryptedValue = new SelbeRio.Data.Crypto().Decrypt(encryptedData);
            // int.Parse throws if the decrypted text is not a whole number.
            return int.Parse(decryptedValue);
        }

        // Used when no backup file exists; 20 matches the count GramarTestManager gives owners.
        return 20; // Default value
    }

    public static void SetDemoReached(int value)
    {
        string encryptedValue = new SelbeRio.Data.Crypto().Encrypt(value.ToString());
        File.WriteAllText(backupFilePath, encryptedValue);
        PlayerPrefs.SetInt("DemoReached", value);
        PlayerPrefs.Save();
    }

    public static void RemoveDemoReached()
    {
        if (File.Exists(backupFilePath))
        {
            File.Delete(backupFilePath);
        }

        PlayerPrefs.DeleteKey("DemoReached");
        PlayerPrefs.Save();
    }
}
