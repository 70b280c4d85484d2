using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using DraneTro.Async;
using DraneTro.Security.Crypt;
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

        public UnityScope()
        {
            dir = Path.Combine(Path.GetTempPath(), "d001-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
            Host.Reset();
        }

        public void Dispose()
        {
            Host.Reset();
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// Runs frames until the future is done (at most a few seconds of real time).
        /// </summary>
        public static void Await(Future future)
        {
            var watch = Stopwatch.StartNew();
            while (!future.isDone && watch.ElapsedMilliseconds < 5000)
            {
                Host.Frame();
                Thread.Sleep(1);
            }
            Assert.True(future.isDone, "future did not complete");
        }

        /// <summary>
        /// Waits for the future and returns its failure, marking it handled.
        /// </summary>
        public static Exception ErrorOf(Future future)
        {
            Await(future);
            Exception error = null;
            future.Catch(e => error = e);
            return error;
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

        public static object GetStatic(Type type, string field)
        {
            return type.GetField(field, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
        }
    }
}
