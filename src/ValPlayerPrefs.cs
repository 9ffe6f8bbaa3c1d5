/*
 * Wraps EncPlayerPrefs with a validation hash. Each Set stores the value, a "_data" MD5 of key,
 * type, fixed strings, a randomly chosen table entry and the value, and a "_count" holding that
 * entry's index. Each Get recomputes the hash and returns the default on a mismatch. Keys starting
 * with "Permanent" are also kept in three in-memory tables. Save serializes those tables with
 * BinaryFormatter into a DES-encrypted file under persistentDataPath, the static constructor loads
 * them, and DeleteAllExceptPermanentKeys writes them back.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;

public sealed class ValPlayerPrefs
{
    #region static data members
    static readonly string LogOutputPrefix = "ValPlayerPrefs - ";
    /// <summary>
    /// Part of every validation hash, so changing it makes every stored value fail CheckEncryption
    /// and read back as its default.
    /// </summary>
    static readonly string PrivateKey = "PRIVATE_KEY_PLACEHOLDER";

    /// <summary>
    /// DESCryptoServiceProvider takes an 8-byte key and IV. Changing either makes an existing file
    /// undecryptable, and the static constructor then logs the error and starts empty.
    /// </summary>
    static readonly byte[] _permanentEntryCryptoKey = System.Text.Encoding.ASCII.GetBytes("KEY_HERE");
    static readonly byte[] _permanentEntryCryptoIV = System.Text.Encoding.ASCII.GetBytes("IV_HERE_");

    /// <summary>
    /// Saves write the temp file first and then move it over the main file, so the main file is
    /// replaced only after a full write.
    /// </summary>
    static string TempPermanentEntriesFilePath = Application.persistentDataPath + "/tempPKeyData.bin";
    static string PermanentEntriesFilePath = Application.persistentDataPath + "/PKeyData.bin";

    /// <summary>
    /// Compared case-insensitively, so "permanentScore" and "PERMANENTScore" both count as
    /// permanent.
    /// </summary>
    public static string PermanentKeyPrefix = "Permanent";
    /// <summary>
    /// The file layout differs between the two modes, so a file written in one mode cannot be read
    /// in the other.
    /// </summary>
    static readonly bool PerfromPermanentEntryEncryption = true;

    /// <summary>
    /// Section names inside the saved file; the three type tags below are instead mixed into the
    /// validation hashes.
    /// </summary>
    static readonly string PermanentEntryIntKey = "Int";
    static readonly string PermanentEntryFloatKey = "Float";
    static readonly string PermanentEntryStringKey = "String";
    static readonly string IntEncryptionType = "int";
    static readonly string FloatEncryptionType = "float";
    static readonly string StringEncryptionType = "string";

    /// <summary>
    /// Private and never reassigned in this class, so it adds the same fixed text to every hash.
    /// </summary>
    static string _deviceIdKey = "deIdKeyNilSet";
    static bool _logPermanentEntries = false;

    /// <summary>
    /// The "_count" entry stores an index into this array (0–17). Reordering, editing or shortening
    /// it breaks every stored hash, and an index beyond the new length is rejected.
    /// </summary>
    public static string[] _encryptionKeys = new string[]
    {
        "ENC_KEY_01","ENC_KEY_02","ENC_KEY_03","ENC_KEY_04",
        "ENC_KEY_05","ENC_KEY_06","ENC_KEY_07","ENC_KEY_08",
        "ENC_KEY_09","ENC_KEY_10","ENC_KEY_11","ENC_KEY_12",
        "ENC_KEY_13","ENC_KEY_14","ENC_KEY_15","ENC_KEY_16",
        "ENC_KEY_17","ENC_KEY_18"
    };

    /// <summary>
    /// Keyed by the full key string. A successful load replaces these tables with the ones read
    /// from the file.
    /// </summary>
    static Hashtable _permanentIntEntries = new Hashtable();
    static Hashtable _permanentFloatEntries = new Hashtable();
    static Hashtable _permanentStringEntries = new Hashtable();
    #endregion // static data members

    /// <summary>
    /// Runs before first use of the class. Any failure while loading is caught and logged, so the
    /// class still works with empty permanent tables.
    /// </summary>
    static ValPlayerPrefs()
    {
        try
        {
            LoadPermanentEntries();
        }
        catch (System.Exception e)
        {
            Debug.LogError(LogOutputPrefix + "Permanent entries file could not be read. Permanent entry load skipped. " + e.Message);
        }
    }

    #region private methods
    #region loading

    /// <summary>
    /// When the file is missing, it only logs and keeps the current tables.
    /// </summary>
    public static void LoadPermanentEntries()
    {
        if (!File.Exists(PermanentEntriesFilePath))
        {
            Debug.Log("No permanent entries file found. Permanent entry load skipped.");
        }
        else
        {
            using (Stream stream = File.OpenRead(PermanentEntriesFilePath))
            {
                Hashtable permanentEtriws;
                if (PerfromPermanentEntryEncryption)
                {
                    using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
                    {
                        des.Key = _permanentEntryCryptoKey;
                        des.IV = _permanentEntryCryptoIV;

                        using (CryptoStream cryptoStream = new CryptoStream(stream, des.CreateDecryptor(), CryptoStreamMode.Read))
                        {
                            using (MemoryStream memStream = new MemoryStream())
                            {
                                // The decrypted bytes are copied in 4096-byte chunks into memory,
                                // so the deserializer reads from a complete buffer.
                                byte[] buffer = new byte[4096];
                                int read;
                                while ((read = cryptoStream.Read(buffer, 0, buffer.Length)) > 0)
                                {
                                    memStream.Write(buffer, 0, read);
                                }
                                memStream.Position = 0;

                                BinaryFormatter deSerializer = new BinaryFormatter();
                                // Yields null if the file holds something other than a Hashtable,
                                // and the ContainsKey below then throws.
                                permanentEtriws = deSerializer.Deserialize(memStream) as Hashtable;
                            }
                        }
                    }
                }
                else
                {
                    BinaryFormatter deSerializer = new BinaryFormatter();
                    permanentEtriws = deSerializer.Deserialize(stream) as Hashtable;
                }

                // A missing section leaves the matching table as it was.
                if (permanentEtriws.ContainsKey(PermanentEntryIntKey))
                {
                    _permanentIntEntries = permanentEtriws[PermanentEntryIntKey] as Hashtable;
                }

                if (permanentEtriws.ContainsKey(PermanentEntryFloatKey))
                {
                    _permanentFloatEntries = permanentEtriws[PermanentEntryFloatKey] as Hashtable;
                }

                if (permanentEtriws.ContainsKey(PermanentEntryStringKey))
                {
                    _permanentStringEntries = permanentEtriws[PermanentEntryStringKey] as Hashtable;
                }
            }
        }

        if (_logPermanentEntries)
        {
            LogPermanentEntries("LoadPermanentEntries");
        }
    }

    // Hash an input string and return the hash as
    // a 32 character hexadecimal string.
    public static string ComputeMD5String(string data)
    {
        System.Text.StringBuilder hash = new System.Text.StringBuilder();

        using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
        {
            byte[] hashData = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(data));

            hash.Length = 0;

            for (int i = 0; i < hashData.Length; i++)
            {
                // ToString("X") gives uppercase hex without padding, so byte 10 becomes "A", then
                // "0A" after padding, then "0a". The 16 hash bytes make 32 characters.
                string hex = ((int)hashData[i]).ToString("X").PadLeft(2, '0').ToLower();
                hash.Append(hex);
            }
        }

        return hash.ToString();
    }

    public static void SaveEncryption(string key, string type, string value)
    {
        // Random.Range with ints excludes the upper bound, so the index runs from 0 to 17.
        int keyInd = UnityEngine.Random.Range(0, _encryptionKeys.Length);

        // PrivateKey and _deviceIdKey are joined with no separator. For SetInt("Score", 5), the
        // hashed text is "Score_int_" + PrivateKey + _deviceIdKey + "_" + table entry + "_5".
        // CheckEncryption must build exactly the same text.
        EncPlayerPrefs.SetString(key + "_data", ComputeMD5String(key + "_" + type + "_" + PrivateKey + _deviceIdKey + "_" + _encryptionKeys[keyInd] + "_" + value));
        EncPlayerPrefs.SetInt(key + "_count", keyInd);
    }

    public static bool CheckEncryption(string key, string type, string value)
    {
        bool result = false;

        // Missing either companion key gives false, so a value written directly to EncPlayerPrefs,
        // not through this class, fails validation.
        if (EncPlayerPrefs.HasKey(key + "_count") && EncPlayerPrefs.HasKey(key + "_data"))
        {
            int encryptionCount = EncPlayerPrefs.GetInt(key + "_count");
            // An index outside the table is logged and treated as a failed check instead of
            // throwing.
            if (encryptionCount >= 0 && encryptionCount < _encryptionKeys.Length)
            {
                result = EncPlayerPrefs.GetString(key + "_data") == ComputeMD5String(key + "_" + type + "_" + PrivateKey + _deviceIdKey + "_" + _encryptionKeys[encryptionCount] + "_" + value);
            }
            else
            {
                Debug.LogError("Invalid count value encountered. Key: " + key + " Index: " + encryptionCount);
            }
        }

        return result;
    }

    /// <summary>
    /// Writes every permanent entry back through EncPlayerPrefs with a fresh hash, in the order
    /// floats, ints, strings. A key held in two tables ends up with the later type.
    /// </summary>
    static void RestorePermanentKeys()
    {
        // floats
        string persistentEntryEnumerationKey = string.Empty;

        foreach (DictionaryEntry permanentFloatEntry in _permanentFloatEntries)
        {
            float val = (float)permanentFloatEntry.Value;
            persistentEntryEnumerationKey = permanentFloatEntry.Key.ToString();

            EncPlayerPrefs.SetFloat(persistentEntryEnumerationKey, val);
            // Floats are hashed as floor(value × 1000): 1.2345 gives 1234, so values that differ
            // by less than 0.001 can share a hash.
            SaveEncryption(persistentEntryEnumerationKey, FloatEncryptionType, Mathf.Floor(val * 1000f).ToString());
        }

        // ints
        foreach (DictionaryEntry permanentIntEntry in _permanentIntEntries)
        {
            int val = (int)permanentIntEntry.Value;
            persistentEntryEnumerationKey = permanentIntEntry.Key.ToString();

            EncPlayerPrefs.SetInt(persistentEntryEnumerationKey, val);
            SaveEncryption(persistentEntryEnumerationKey, IntEncryptionType, val.ToString());
        }

        //strings
        foreach (DictionaryEntry permanentStringEntry in _permanentStringEntries)
        {
            string val = permanentStringEntry.Value.ToString();
            persistentEntryEnumerationKey = permanentStringEntry.Key.ToString();

            EncPlayerPrefs.SetString(persistentEntryEnumerationKey, val);
            SaveEncryption(persistentEntryEnumerationKey, StringEncryptionType, val);
        }

        // Also rewrites the permanent file, since Save calls SavePermanentKeysList.
        Save();
    }
    #endregion // loading

    #region deleting

    /// <summary>
    /// Clears memory only; the file keeps its entries until the next Save.
    /// </summary>
    static void DeleteAllPermanentKey()
    {
        _permanentFloatEntries.Clear();
        _permanentIntEntries.Clear();
        _permanentStringEntries.Clear();
    }

    /// <summary>
    /// Removes the key from all three tables, since the key alone does not say which type it was
    /// stored as.
    /// </summary>
    static void DeletePermanentKey(string key)
    {
        _permanentFloatEntries.Remove(key);
        _permanentIntEntries.Remove(key);
        _permanentStringEntries.Remove(key);
    }
    #endregion // deleting

    #region saving
    /// <summary>
    /// All three sections are always written, even when empty, so a later load replaces every
    /// table.
    /// </summary>
    static void SavePermanentKeysList()
    {
        if (_logPermanentEntries)
        {
            LogPermanentEntries("SavePermanentKeysList");
        }

        Hashtable saveHashData = new Hashtable();
        saveHashData.Add(PermanentEntryIntKey, _permanentIntEntries);
        saveHashData.Add(PermanentEntryFloatKey, _permanentFloatEntries);
        saveHashData.Add(PermanentEntryStringKey, _permanentStringEntries);

        using (Stream stream = File.Create(TempPermanentEntriesFilePath))
        {
            if (PerfromPermanentEntryEncryption)
            {
                using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
                {
                    des.Key = _permanentEntryCryptoKey;
                    des.IV = _permanentEntryCryptoIV;

                    using (CryptoStream cryptoStream = new CryptoStream(stream, des.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        using (MemoryStream memStream = new MemoryStream())
                        {
                            BinaryFormatter serializer = new BinaryFormatter();
                            serializer.Serialize(memStream, saveHashData);

                            byte[] data = memStream.ToArray();

                            cryptoStream.Write(data, 0, data.Length);
                            // Writes the final padded DES block; without it the file ends short
                            // and decryption fails on load.
                            cryptoStream.FlushFinalBlock();
                        }
                    }
                }
            }
            else
            {
                BinaryFormatter serializer = new BinaryFormatter();
                serializer.Serialize(stream, saveHashData);
            }
        }

        if (File.Exists(PermanentEntriesFilePath))
        {
            File.Delete(PermanentEntriesFilePath);
        }

        // Replaces the previous main file with the freshly written temp file.
        File.Move(TempPermanentEntriesFilePath, PermanentEntriesFilePath);
        File.Delete(TempPermanentEntriesFilePath);
    }

    #endregion // saving
    #endregion // private methods

    #region public methods

    #region setting
    /// <summary>
    /// A permanent key is only updated in memory here; it reaches the file on the next Save.
    /// </summary>
    public static void SetInt(string key, int value)
    {
        EncPlayerPrefs.SetInt(key, value);
        SaveEncryption(key, IntEncryptionType, value.ToString());

        if (key.StartsWith(PermanentKeyPrefix, System.StringComparison.CurrentCultureIgnoreCase))
        {
            _permanentIntEntries[key] = value;
        }
    }

    public static void SetFloat(string key, float value)
    {
        EncPlayerPrefs.SetFloat(key, value);
        // The hash uses floor(value × 1000), so GetFloat must round the stored value the same way
        // to match.
        SaveEncryption(key, FloatEncryptionType, Mathf.Floor(value * 1000f).ToString());

        if (key.StartsWith(PermanentKeyPrefix, System.StringComparison.CurrentCultureIgnoreCase))
        {
            _permanentFloatEntries[key] = value;
        }
    }

    public static void SetString(string key, string value)
    {
        EncPlayerPrefs.SetString(key, value);
        SaveEncryption(key, StringEncryptionType, value);

        if (key.StartsWith(PermanentKeyPrefix, System.StringComparison.CurrentCultureIgnoreCase))
        {
            _permanentStringEntries[key] = value;
        }
    }
    #endregion

    #region getting with default values
    /// <summary>
    /// These overloads default to 0, 0f and the empty string.
    /// </summary>
    public static int GetInt(string key)
    {
        return GetInt(key, 0);
    }

    public static float GetFloat(string key)
    {
        return GetFloat(key, 0);
    }

    public static string GetString(string key)
    {
        return GetString(key, string.Empty);
    }

    /// <summary>
    /// A missing key returns the default without any check. A present key whose hash does not match
    /// is logged and also returns the default.
    /// </summary>
    public static int GetInt(string key, int defaultValue)
    {
        int result = defaultValue;

        if (EncPlayerPrefs.HasKey(key))
        {
            result = EncPlayerPrefs.GetInt(key);
            if (!CheckEncryption(key, IntEncryptionType, result.ToString()))
            {
                Debug.Log("Int encryption validation failed! Returning default value. Key: " + key);
                result = defaultValue;
            }
        }

        return result;
    }

    public static float GetFloat(string key, float defaultValue)
    {
        float result = defaultValue;

        if (EncPlayerPrefs.HasKey(key))
        {
            result = EncPlayerPrefs.GetFloat(key);
            // Recomputes floor(value × 1000) from the stored float, as SetFloat did.
            if (!CheckEncryption(key, FloatEncryptionType, Mathf.Floor(result * 1000f).ToString()))
            {
                Debug.Log("Float encryption validation failed! Returning default value. Key: " + key);
                result = defaultValue;
            }
        }

        return result;
    }

    public static string GetString(string key, string defaultValue)
    {
        string result = defaultValue;

        if (EncPlayerPrefs.HasKey(key))
        {
            result = EncPlayerPrefs.GetString(key);

            if (!CheckEncryption(key, StringEncryptionType, result))
            {
                Debug.Log("String encryption validation failed! Returning default value. Key: " + key);
                result = defaultValue;
            }
        }

        return result;
    }
    #endregion

    /// <summary>
    /// Only checks that the value exists, so this can be true for a key whose Get would fail
    /// validation and return the default.
    /// </summary>
    public static bool HasKey(string key)
    {
        return EncPlayerPrefs.HasKey(key);
    }
    #region deleting

    /// <summary>
    /// Removes the value, both companion keys and any in-memory permanent copy; the file changes
    /// only on the next Save.
    /// </summary>
    public static void DeleteKey(string key)
    {
        EncPlayerPrefs.DeleteKey(key);
        EncPlayerPrefs.DeleteKey(key + "_data");
        EncPlayerPrefs.DeleteKey(key + "_count");

        DeletePermanentKey(key);
    }

    /// <summary>
    /// After the wipe, RestorePermanentKeys writes the permanent entries back with new hashes and
    /// calls Save.
    /// </summary>
    public static void DeleteAllExceptPermanentKeys()
    {
        EncPlayerPrefs.DeleteAll();
        RestorePermanentKeys();
    }

    /// <summary>
    /// Permanent entries are cleared in memory only, so the file keeps them until Save. Without a
    /// Save, the next load brings them back.
    /// </summary>
    public static void DeleteAll()
    {
        EncPlayerPrefs.DeleteAll();
        DeleteAllPermanentKey();
    }
    #endregion // deleting

    #region saving
    /// <summary>
    /// Flushes EncPlayerPrefs first, then rewrites the permanent file from the current tables.
    /// </summary>
    public static void Save()
    {
        EncPlayerPrefs.Save();
        SavePermanentKeysList();
    }
    #endregion // saving
    #endregion // public methods

    #region logging
    /// <summary>
    /// The casts expect floats, ints and strings in their own tables, as the setters store them.
    /// </summary>
    static void LogPermanentEntries(string location)
    {
        foreach (DictionaryEntry permanentFloatEntry in _permanentFloatEntries)
        {
            Debug.Log(location + " Float - Key: " + permanentFloatEntry.Key.ToString() + " Value " + (float)permanentFloatEntry.Value);
        }

        foreach (DictionaryEntry permanentIntEntry in _permanentIntEntries)
        {
            Debug.Log(location + " Int - Key: " + permanentIntEntry.Key.ToString() + " Value " + (int)permanentIntEntry.Value);
        }

        foreach (DictionaryEntry permanentStringEntry in _permanentStringEntries)
        {
            Debug.Log(location + " String - Key: " + permanentStringEntry.Key.ToString() + " Value " + permanentStringEntry.Value.ToString());
        }
    }
    #endregion // logging
}
