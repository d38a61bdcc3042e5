using System;
using System.IO;
using System.Text.RegularExpressions;

/// <summary>
/// Each key is stored as its own file in persistentDataPath, with the value Base64-encoded.
/// </summary>
public static class AndroidSecondaryStorage
{
    // Returns the direct path to the persistent data folder
    private static string GetStoragePath()
    {
        return UnityEngine.Application.persistentDataPath;
    }

    public static void SetKey(string name, string value)
    {
        // Spaces become underscores before the check, so "my key" and "my_key" refer to the same
        // file.
        string formattedName = name.Trim().Replace(' ', '_');

        // Ensure the key name contains only alphanumeric characters, underscores, and dashes
        if (!IsAlphanumeric(formattedName))
        {
            // The pattern also allows underscores and dashes, and it rejects names with path
            // separators or dots.
            throw new FormatException("The key name '" + formattedName + "' contains non-alphanumeric characters. It must only contain A-Z, a-z, 0-9.");
        }

        // Construct the key's file path in the storage
        string path = System.IO.Path.Combine(GetStoragePath(), formattedName);
        // Encode the value to Base64 for storage
        string encodedValue = SelbeRio.Common.StringUtils.Base64Encode(value);

        // Write the encoded value to the file
        try
        {
            // Creates the folder if needed so WriteAllText does not fail on a missing directory.
            string directoryPath = System.IO.Path.GetDirectoryName(path);
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }

            System.IO.File.WriteAllText(path, encodedValue);
        }
        catch (IOException e)
        {
            // Only IOException is caught and logged. Other exceptions, such as access errors,
            // reach the caller.
            UnityEngine.Debug.LogError("Failed to write file " + path + ": " + e.Message);
        }
    }

    /// <summary>
    /// Returns defaultValue when the file is missing, cannot be read, or is not valid Base64. An
    /// invalid name still throws.
    /// </summary>
    public static string GetKey(string name, string defaultValue)
    {
        string formattedName = name.Trim().Replace(' ', '_');
        // Ensure the key name contains only alphanumeric characters, underscores, and dashes
        if (!IsAlphanumeric(formattedName))
        {
            throw new FormatException("The key name '" + formattedName + "' contains non-alphanumeric characters. It must only contain A-Z, a-z, 0-9.");
        }

        // Construct the key's file path in the storage
        string path = Path.Combine(GetStoragePath(), formattedName);

        // Read the content from the file
        if (System.IO.File.Exists(path))
        {
            try
            {
                string base64Value = System.IO.File.ReadAllText(path);
                // Decode the Base64 value to get the original content
                return SelbeRio.Common.StringUtils.Base64Decode(base64Value);
            }
            catch (IOException e)
            {
                UnityEngine.Debug.LogError("Failed to read file " + path + ": " + e.Message);
            }
            catch (FormatException e)
            {
                UnityEngine.Debug.LogError("Failed to decode Base64 content from " + path + ": " + e.Message);
            }
        }

        // Return the default value if the file does not exist or there's an error reading it
        return defaultValue;
    }

    public static bool IsAlphanumeric(string input)
    {
        // Regex to match alphanumeric characters, underscores, and dashes
        string pattern = "^[a-zA-Z0-9_-]+$";
        // The whole string must match. An empty name fails because + needs at least one character.
        return Regex.IsMatch(input, pattern);
    }
    // Method to check if a key (file) exists in the persistent data folder
    public static bool Exists(string name)
    {
        // Format the name: trim spaces and replace spaces with underscores
        string formattedName = name.Trim().Replace(' ', '_');

        // Ensure the key name contains only alphanumeric characters, underscores, and dashes
        if (!IsAlphanumeric(formattedName))
        {
            throw new FormatException("The key name '" + name + "' contains non-alphanumeric characters. It must only contain A-Z, a-z, 0-9.");
        }

        // Construct the key's file path and check if the file exists
        string path = Path.Combine(GetStoragePath(), formattedName);
        // Only checks whether the file exists and does not validate its content.
        return System.IO.File.Exists(path);
    }
}
