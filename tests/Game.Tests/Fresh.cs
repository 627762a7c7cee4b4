using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;

namespace Game.Tests
{
    /// <summary>Runs a test in a fresh copy of the game and the engine (their statics new, as in a new process), with its own saved-data folder.</summary>
    public static class Fresh
    {
        private static bool _inside = false;

        private sealed class Player : AssemblyLoadContext
        {
            protected override Assembly Load(AssemblyName name)
            {
                string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
                bool ours = name.Name == "Game" || name.Name == "Stubs" || name.Name == "Host" || name.Name == "Game.Tests";
                return ours && File.Exists(path) ? LoadFromAssemblyPath(path) : null;
            }
        }

        /// <summary>Outside a fresh copy: runs the calling test method in one and returns true. Inside: returns false, and the test goes on.</summary>
        public static bool Enter(object test, [CallerMemberName] string method = null)
        {
            if (_inside)
            {
                return false;
            }
            string data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", data);
            try
            {
                Restart(test, method);
            }
            finally
            {
                Directory.Delete(data, true);
            }
            return true;
        }

        /// <summary>Runs the test's method named in a fresh copy of the game and the engine on the same saved data: the game started again.</summary>
        public static void Restart(object test, string method)
        {
            Assembly copy = new Player().LoadFromAssemblyName(typeof(Fresh).Assembly.GetName());
            copy.GetType(typeof(Fresh).FullName).GetField("_inside", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true);
            Type type = copy.GetType(test.GetType().FullName);
            try
            {
                type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(Activator.CreateInstance(type), null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
