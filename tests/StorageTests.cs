/*
 * Checks the three IStorage backends: PlayerPrefsStorage, CryptedPlayerPrefsStorage and
 * JsonFileStorage. Host.Reset between writing and reading makes a fresh instance read only what
 * was kept. The crypted tests reach raw PlayerPrefs entries under MD5 of the name plus a suffix.
 * The file tests write into the scope's own directory, with an XorCrypt built from the same key on
 * both sides.
 */
using Assets.game.logic.server;
using DraneTro.Security.Crypt;
using System;
using System.IO;
using System.Text;
using DraneTro.Serialization.Json;
using DraneTro.Storage;
using DraneTro.Storage.Json;
using UnityEngine;
using Xunit;

namespace D001Tests
{
    [Collection("Unity")]
    public class StorageTests
    {
        /// <summary>
        /// The constructor accepts this key, while "short" throws ArgumentOutOfRangeException.
        /// </summary>
        private const string CRYPT_KEY = "0123456789abcdef0123456789abcdef";

        [Fact]
        public void PlayerPrefsStorageKeepsValuesAcrossRestart()
        {
            using (new UnityScope())
            {
                IStorage storage = new PlayerPrefsStorage();
                storage.SetInt("gold", 10);
                storage.SetFloat("volume", 0.5f);
                storage.SetString("name", "Player");
                // Save reports success; the values are then read back by a new instance after
                // Host.Reset.
                Assert.True(storage.Save());

                Host.Reset();
                storage = new PlayerPrefsStorage();
                Assert.Equal(10, storage.GetInt("gold"));
                Assert.Equal(0.5f, storage.GetFloat("volume"));
                Assert.Equal("Player", storage.GetString("name"));
                // A missing key reads back as two double-quote characters, not as an empty result.
                Assert.Equal("\"\"", new PlayerPrefsStorage().GetString("missing"));
            }
        }

        [Fact]
        public void CryptedStorageKeepsValuesUnderHashedNames()
        {
            using (new UnityScope())
            {
                IStorage storage = new CryptedPlayerPrefsStorage(CRYPT_KEY);
                storage.SetInt("gold", 10);
                storage.SetString("name", "Player");
                storage.Save();

                Host.Reset();
                storage = new CryptedPlayerPrefsStorage(CRYPT_KEY);
                // The plain name is not a PlayerPrefs key; the storage finds the entry under a
                // hashed name.
                Assert.False(PlayerPrefs.HasKey("gold"));
                Assert.True(storage.HasKey("gold"));
                Assert.Equal(10, storage.GetInt("gold"));
                Assert.Equal("Player", storage.GetString("name"));

                storage.DeleteKey("gold");
                Assert.False(storage.HasKey("gold"));
                Assert.Equal(7, storage.GetInt("gold", 7));
            }
        }

        [Fact]
        public void CryptedStorageReadsTamperedOrPartialEntriesAsDefault()
        {
            using (new UnityScope())
            {
                var storage = new CryptedPlayerPrefsStorage(CRYPT_KEY);
                storage.SetInt("gold", 10);
                storage.SetInt("tickets", 3);

                // Overwriting the entry under MD5 of "gold%%rw" with unrelated text makes GetInt
                // return the given default of -1.
                PlayerPrefs.SetString(MD5.Calculate("gold%%rw"), "99999");
                Assert.Equal(-1, storage.GetInt("gold", -1));

                // Deleting only the entry under MD5 of "tickets%%iv" is enough for the key to
                // count as absent.
                PlayerPrefs.DeleteKey(MD5.Calculate("tickets%%iv"));
                Assert.False(storage.HasKey("tickets"));
                Assert.Equal(-1, storage.GetInt("tickets", -1));

                Assert.Throws<ArgumentOutOfRangeException>(() => new CryptedPlayerPrefsStorage("short"));
            }
        }

        [Fact]
        public void JsonFileStorageWritesOneEncryptedFileAndLoadsIt()
        {
            using (var scope = new UnityScope())
            {
                var path = Path.Combine(scope.dir, "progress.dat");
                var storage = new JsonFileStorage(path, new XorCrypt("test-key"));
                var saved = 0;
                // Counts writes; one Save should raise dataSaved exactly once.
                storage.dataSaved += () => saved++;
                storage.SetInt("gold", 10);
                storage.SetFloat("time", 1.5f);
                storage.SetString("name", "Player");

                Assert.True(storage.Save());
                Assert.Equal(1, saved);
                // The plain string "Player" does not appear in the file bytes, so the stored
                // contents are encrypted.
                Assert.DoesNotContain("Player", Encoding.UTF8.GetString(File.ReadAllBytes(path)));

                var loaded = new JsonFileStorage(path, new XorCrypt("test-key"));
                Assert.Equal(10, loaded.GetInt("gold"));
                Assert.Equal(1.5f, loaded.GetFloat("time"));
                Assert.Equal("Player", loaded.GetString("name"));
                // The loaded root is a JSON object holding the three values.
                Assert.Equal(JSONObject.Type.OBJECT, loaded.GetData().type);
            }
        }

        [Fact]
        public void JsonFileStorageSavesOnlyAfterChangesAndReadsOfMissingKeys()
        {
            using (var scope = new UnityScope())
            {
                var path = Path.Combine(scope.dir, "progress.dat");
                var storage = new JsonFileStorage(path, new XorCrypt("test-key"));

                // The first Save always writes, even with nothing set.
                Assert.True(storage.Save());
                // Nothing changed since the last write, so Save returns false.
                Assert.False(storage.Save());

                // Reading a missing key stores the default.
                Assert.Equal(5, storage.GetInt("lives", 5));
                // The default written by the read counts as a change, so the next Save writes it
                // to the file.
                Assert.True(storage.HasKey("lives"));
                Assert.True(storage.Save());
                Assert.Equal(5, new JsonFileStorage(path, new XorCrypt("test-key")).GetInt("lives"));

                storage.DeleteKey("lives");
                // Deleting a key also counts as a change, so the file is rewritten without it.
                Assert.True(storage.Save());
                Assert.False(new JsonFileStorage(path, new XorCrypt("test-key")).HasKey("lives"));
            }
        }

        [Fact]
        public void JsonFileStorageStartsEmptyWhenTheFileIsNotAnObject()
        {
            using (var scope = new UnityScope())
            {
                var path = Path.Combine(scope.dir, "progress.dat");
                // Writes a validly encrypted JSON array where the storage expects an object.
                File.WriteAllBytes(path, new XorCrypt("test-key").Encrypt("[1,2,3]"));

                var storage = new JsonFileStorage(path, new XorCrypt("test-key"));

                // The array is discarded and the data starts as an empty object, so index-like key
                // "0" is absent.
                Assert.Equal(JSONObject.Type.OBJECT, storage.GetData().type);
                Assert.False(storage.HasKey("0"));
                storage.SetInt("gold", 1);
                // DeleteAll also clears keys set after loading.
                storage.DeleteAll();
                Assert.False(storage.HasKey("gold"));
            }
        }
    }
}
