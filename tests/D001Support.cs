using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using DraneTro.Async;
using DraneTro.Security.Crypt;
using OEPFramework;
using UnityEngine;
using Xunit;

namespace D001Tests
{
    /// <summary>
    /// Fresh Unity world with its own persistent data folder for one test.
    /// </summary>
    public sealed class UnityScope : IDisposable
    {
        public readonly string dir;

        /// <summary>
        /// engineLoop: a world without the app's GameLoop gets an object that executes the
        /// update loop each frame as GameLoop does, so futures go on.
        /// </summary>
        public UnityScope(bool engineLoop = true)
        {
            dir = Path.Combine(Path.GetTempPath(), "d001-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
            NewWorld(engineLoop);
            // The game's app-wide PvpManager went with the earlier world.
            typeof(PvpManager).GetField("m_instantiated", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, false);
        }

        /// <summary>
        /// No objects and nothing posted to the engine loops of an earlier world.
        /// </summary>
        public static void NewWorld(bool engineLoop)
        {
            Host.Reset();
            ((System.Collections.IDictionary)GetStatic(typeof(EngineLoopManager), "s_posted")).Clear();
            if (engineLoop) UnityEngine.Object.DontDestroyOnLoad(Make<EngineLoop>("EngineLoop").gameObject);
        }

        sealed class EngineLoop : MonoBehaviour
        {
            void Update() { EngineLoopManager.Execute(Loops.UPDATE); }
        }

        public void Dispose()
        {
            Host.Reset();
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// Runs frames until the future is done (at most a few seconds of real time), sleeping
        /// between frames; a sleep of about a frame (15 ms) keeps the frame clock near real time.
        /// </summary>
        public static void Await(Future future, int sleepMs = 1, int timeoutMs = 5000)
        {
            var watch = Stopwatch.StartNew();
            while (!future.isDone && watch.ElapsedMilliseconds < timeoutMs)
            {
                Host.Frame();
                if (!future.isDone) Thread.Sleep(sleepMs);
            }
            Assert.True(future.isDone, "future did not complete");
        }

        /// <summary>
        /// Waits for the future and returns its failure, marking it handled.
        /// </summary>
        public static Exception ErrorOf(Future future)
        {
            Await(future);
            future.Catch(e => { });
            return future.error;
        }

        /// <summary>
        /// Sets a private serialized field, as the inspector would.
        /// </summary>
        public static void SetField(object target, string field, object value)
        {
            var type = target.GetType();
            System.Reflection.FieldInfo info = null;
            for (; info == null && type != null; type = type.BaseType)
                info = type.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            info.SetValue(target, value);
        }

        /// <summary>
        /// Destroys every scene object through Unity's callbacks (OnDisable, OnDestroy), so the
        /// game's static registries let go of them before the next world.
        /// </summary>
        public static void DestroyAll()
        {
            foreach (var root in UnityEngine.SceneManagement.SceneManager.AllRoots()) UnityEngine.Object.Destroy(root);
            Host.Frame();
        }

        /// <summary>
        /// A new root object at the position carrying one new component, as a scene would hold it.
        /// </summary>
        public static T Make<T>(string name, Vector3 position = default(Vector3)) where T : Component
        {
            var go = new GameObject(name);
            go.transform.position = position;
            return go.AddComponent<T>();
        }

        public static object GetStatic(Type type, string field)
        {
            return type.GetField(field, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
        }
    }

    public static class Loopback
    {
        /// <summary>
        /// A port on 127.0.0.1 that nothing listens on right now.
        /// </summary>
        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }

    /// <summary>
    /// The game's API server on 127.0.0.1 at url: it takes the XorCrypt-encrypted, base64 query
    /// parameter "request" of /api/&lt;method&gt;, records the method and the decrypted request,
    /// and writes answer(method, request) back encrypted and base64, until disposed.
    /// </summary>
    public sealed class FakeApiServer : IDisposable
    {
        public readonly string url = "http://127.0.0.1:" + Loopback.FreePort() + "/api/";
        private readonly HttpListener m_listener = new HttpListener();
        private readonly XorCrypt m_crypt;
        private readonly Func<string, string, string> m_answer;
        private readonly List<KeyValuePair<string, string>> m_requests = new List<KeyValuePair<string, string>>();

        public FakeApiServer(string cryptKey, Func<string, string, string> answer)
        {
            m_crypt = new XorCrypt(cryptKey);
            m_answer = answer;
            m_listener.Prefixes.Add(url);
            m_listener.Start();
            var thread = new Thread(Serve);
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// The requests so far, in order: method and decrypted request.
        /// </summary>
        public KeyValuePair<string, string>[] requests
        {
            get { lock (m_requests) return m_requests.ToArray(); }
        }

        public void Dispose()
        {
            m_listener.Stop();
            m_listener.Close();
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    var context = m_listener.GetContext();
                    var method = context.Request.Url.AbsolutePath.Substring("/api/".Length);
                    var request = m_crypt.Decrypt(Convert.FromBase64String(context.Request.QueryString["request"]));
                    lock (m_requests) m_requests.Add(new KeyValuePair<string, string>(method, request));
                    var body = Encoding.UTF8.GetBytes(Convert.ToBase64String(m_crypt.Encrypt(m_answer(method, request))));
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }
            catch (HttpListenerException) { }
            catch (ObjectDisposedException) { }
        }
    }
}
