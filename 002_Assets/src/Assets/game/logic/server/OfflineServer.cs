/*
 * Keeps the player's stored JSON save in step with a remote server. A session first authenticates
 * with a platform token, after which the user data can be downloaded or uploaded. Two hashes track
 * whether the copies differ. The server hash comes from auth or upload responses and is kept only
 * in memory. The local hash and the user id persist in PlayerPrefs. Every storage save triggers an
 * upload unless there is no session or the server holds data not yet downloaded.
 */
using System;
using UnityEngine;
using DraneTro.Async;
using DraneTro.Server;
using DraneTro.Unity;
using DraneTro.Logging;
using DraneTro.Storage;
using DraneTro.Storage.Json;
using DraneTro.Serialization.Json;

namespace Assets.game.logic.server
{
	public class OfflineServer : IServer
	{
		private readonly ServerConnection m_connection;
		private readonly int m_timeout;

		private static readonly ILog m_log = LogManager.GetLogger(typeof(OfflineServer));
		/// <summary>
		/// The cast requires the registered IStorage to be a JsonFileStorage, or construction fails
		/// with InvalidCastException; field initializers run before the constructor body, so the
		/// subscription there always finds it set.
		/// </summary>
		private readonly JsonFileStorage m_storage = (JsonFileStorage)Locator.Resolve<IStorage>();

		/// <summary>
		/// Null until an auth or upload response sets it, cleared again by Logout, and never
		/// persisted.
		/// </summary>
		public string serverDataHash { get; private set; }

		public string localDataHash
		{
			// The key includes the user id, so each account keeps its own hash: user 42 reads
			// "Server.userDataHash42", and a logged-out user reads the key ending in -1.
			get { return PlayerPrefs.GetString("Server.userDataHash" + this.userId, null); }
			private set { PlayerPrefs.SetString("Server.userDataHash" + this.userId, value); }
		}

		public int userId
		{
			get { return PlayerPrefs.GetInt("Server.userId", -1); }
			private set { PlayerPrefs.SetInt("Server.userId", value); }
		}

		public bool isAuthenticated { get { return m_connection.isAuthenticated; } }
		/// <summary>
		/// False while no server hash is known. After auth it turns true if the reported hash
		/// differs from the local one, and stays so until DownloadUserData or UploadUserData aligns
		/// them.
		/// </summary>
		public bool isUserDataChangedOnServer { get { return this.serverDataHash != null && this.serverDataHash != this.localDataHash; } }

		public OfflineServer(string apiUrl, string cryptKey, int timeout = 5)
		{
			m_connection = new ServerConnection(apiUrl, cryptKey);
			m_timeout = timeout;

			m_storage.dataSaved += this.OnStorageDataSaved;
		}

		private void OnStorageDataSaved()
		{
			if (!m_connection.isAuthenticated)
				return;

			// Blocks autosave while the server holds data the client has not downloaded, so a
			// local save cannot overwrite it.
			if (this.isUserDataChangedOnServer)
			{
				m_log.Warn("Autosave canceled due to user data changed on server");
				return;
			}

			// Errors are only logged, so a failed autosave never reaches whoever saved the
			// storage.
			this.UploadUserData()
				.Catch((Exception ex) => m_log.WarnFormat("Autosave failed: {0}", ex.Message));
		}

		public Future AuthGooglePlay(string token)
		{
			return Future.Run(() =>
			{
				// Auth is refused while a session exists; Logout has to run before switching
				// accounts.
				if(this.isAuthenticated)
					throw new ServerException(ServerErrorCode.AlreadyAuthenticated);
				
				var request = JSONObject.CreateObject();
				request.AddField("token", token);

				m_log.Debug("AuthGooglePlay");

				// Timeouts and ServerConnectionException both surface as ServerException, so
				// callers deal with one exception type.
				return m_connection.Send("authGooglePlay", request)
					.Then((Action<JSONObject>)(response => 
					{
						// The user id is read from the connection, not from the response, which
						// only supplies the hash here.
						this.userId = (int)m_connection.userId;
						this.serverDataHash = (string)response["hash"];

						m_log.DebugFormat("AuthGooglePlay success: userId={0}, hash={1}", userId, this.serverDataHash);
					}))
					.Timeout(m_timeout, () => 
					{
						m_log.Warn("AuthGooglePlay failed: timeout exceed");
						throw new ServerException("timeout exceed");
					})
					.Catch((Func<ServerConnectionException, JSONObject>)(ex => { throw new ServerException(ex.Message); }));
			});
		}

		public Future AuthGameCenter(string token)
		{
			return Future.Run(() =>
			{
				if(this.isAuthenticated)
					throw new ServerException(ServerErrorCode.AlreadyAuthenticated);
				
				var request = JSONObject.CreateObject();
				request.AddField("token", token);

				m_log.Debug("AuthGameCenter");

				return m_connection.Send("authGameCenter", request)
					.Then((Action<JSONObject>)(response => 
				{
					this.userId = (int)m_connection.userId;
					this.serverDataHash = (string)response["hash"];

					m_log.DebugFormat("AuthGameCenter success: userId={0}, hash={1}", userId, this.serverDataHash);
				}))
					.Timeout(m_timeout, () => 
				{
					m_log.Warn("AuthGameCenter failed: timeout exceed");
					throw new ServerException("timeout exceed");
				})
					.Catch((Func<ServerConnectionException, JSONObject>)(ex => { throw new ServerException(ex.Message); }));
			});
		}

		public Future LinkVK(string token)
		{
			return Future.Run(() =>
			{
				// Linking needs an existing session, the opposite precondition of the auth
				// methods, and changes no local state on success.
				if(!this.isAuthenticated)
					throw new ServerException(ServerErrorCode.NotAuthenticated);
				
				var request = JSONObject.CreateObject();
				request.AddField("token", token);

				m_log.Debug("LinkVK");

				return m_connection.Send("linkVK", request)
					.Then((Action<JSONObject>)(response => 
					{
						m_log.Debug("LinkVK success");
					}))
					.Timeout(m_timeout, () => 
					{
						m_log.Warn("LinkVK failed: timeout exceed");
						throw new ServerException("timeout exceed");
					})
					.Catch((Func<ServerConnectionException, JSONObject>)(ex => { throw new ServerException(ex.Message); }));
			});
		}

		public Future Logout()
		{
			return Future.Run(() =>
			{
				m_log.Debug("Logout");

				// Only the in-memory hash is cleared; the local hash stays in PlayerPrefs under
				// the old user's key and is read again if that user signs back in.
				this.userId = -1;
				this.serverDataHash = null;
				m_connection.Reset();
			});
		}

		public Future DownloadUserData()
		{
			return Future.Run(() =>
			{
				// Unlike UploadUserData, which resolves quietly without a session, this rejects.
				if (!m_connection.isAuthenticated)
					throw new ServerException(ServerErrorCode.NotAuthenticated);

				m_log.Debug("DownloadUserData");

				return m_connection.Send("getUserData", null)
					.Then((Action<JSONObject>)(response =>
					{
						// Only the local hash is updated here; serverDataHash keeps the value from
						// auth, so the two agree only if the server reported the same hash both
						// times.
						var hash = (string)response["hash"];
						response.RemoveField("hash");

						var data = this.GetDataFromResponse(response);

						m_log.DebugFormat("DownloadUserData success: hash={0}", hash);

						m_storage.SetData(data);
						this.localDataHash = hash;
					}))
					.Timeout(m_timeout, () =>
					{
						m_log.Warn("DownloadUserData failed: timeout exceed");
						throw new ServerException("timeout exceed");
					})
					.Catch((Func<ServerConnectionException, JSONObject>)(ex => { throw new ServerException(ex.Message); }));
			});
		}

		public Future UploadUserData()
		{
			return Future.Run(() =>
			{
				// Without a session the upload resolves successfully and sends nothing.
				if(!m_connection.isAuthenticated)
					return Future.Value();

				var data = m_storage.GetData();
				// The MD5 covers the whole data before it is split for the request; when it equals
				// the last recorded local hash, nothing is sent.
				var hash = MD5.Calculate(data.Stringify());

				if (this.localDataHash == hash)
				{
					return Future.Value();
				}

				m_log.DebugFormat("UploadUserData: hash={0}", hash);

				var request = JSONObject.CreateObject();
				this.PutDataToRequest(request, data);
				request.AddField("hash", hash);

				return (Future)m_connection.Send("setUserData", request)
					.Then((Action<JSONObject>)(response =>
					{
						var newHash = (string)response["hash"];

						m_log.DebugFormat("UploadUserData success: hash={0}", newHash);

						// The hash from the server, not the one computed here, becomes the reference
						// on both sides for the next comparison.
						this.localDataHash = newHash;
						this.serverDataHash = newHash;
					}))
					.Timeout(m_timeout, () =>
					{
						m_log.Warn("UploadUserData failed: timeout exceed");
						throw new ServerException("timeout exceed");
					})
					.Catch((Func<ServerConnectionException, JSONObject>)(ex => { throw new ServerException(ex.Message); }));
			});
		}

		/// <summary>
		/// Fields kept at the top level of requests and responses; every other field is packed into
		/// the "data" string.
		/// </summary>
		private static readonly string[] ROOT_FIELDS = { "best", "gold", "tickets" };

		// убрать данные раутовые ноды в отдельный объект для совместимости со старыми версиями клиента
		private void PutDataToRequest(JSONObject request, JSONObject data)
		{
			var objRoot = JSONObject.CreateObject();

			foreach (var fieldData in data)
			{
				var field = fieldData.Key;
				var value = fieldData.Value;

				if (Array.IndexOf(ROOT_FIELDS, field) != -1)
				{
					request.AddField(field, value);
				}
				else
				{
					objRoot.AddField(field, value);
				}
			}

			// Non-root fields travel as one JSON string, not a nested object: data {best:10,
			// gold:5, level:3} gives a request with best and gold at the top and data set to the
			// string {"level":3}, with hash added afterwards by the caller.
			request.AddField("data", objRoot.Stringify());
		}

		// прочитать объект с раутовыми полями
		private JSONObject GetDataFromResponse(JSONObject response)
		{
			// Inverse of PutDataToRequest: the data string is parsed back into an object and each
			// root field is copied into it from the top of the response.
			var obj = JSONObject.Parse((string)response["data"]);

			foreach (var field in ROOT_FIELDS)
			{
				obj.AddField(field, response[field]);
			}

			return obj;
		}
	}
}
