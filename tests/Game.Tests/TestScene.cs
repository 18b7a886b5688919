using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Each test gets a fresh engine, its own save folder and the game's static fields as a new process has them
    /// (the game keeps its stats and battle state in statics, as if each test were a new run of the program).
    /// </summary>
    public abstract class TestScene : IDisposable
    {
        protected readonly string saveFolder;

        static readonly List<(FieldInfo field, object value, object[] items)> initialStatics = SnapshotStatics();

        static List<(FieldInfo, object, object[])> SnapshotStatics()
        {
            var statics = new List<(FieldInfo, object, object[])>();
            foreach (Type type in typeof(Program).Assembly.GetTypes())
            {
                if (type.ContainsGenericParameters) continue;
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsLiteral) continue;
                    object value = field.GetValue(null);
                    object[] items = null;
                    if (value is IList list) { items = new object[list.Count]; list.CopyTo(items, 0); }
                    statics.Add((field, value, items));
                }
            }
            return statics;
        }

        static void RestoreStatics()
        {
            foreach (var (field, value, items) in initialStatics)
            {
                if (items != null && value is IList list && !list.IsFixedSize)
                {
                    list.Clear();
                    foreach (object item in items) list.Add(item);
                }
                if (!field.IsInitOnly) field.SetValue(null, value);
            }
        }

        protected TestScene()
        {
            RestoreStatics();
            saveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(saveFolder);
            Environment.SetEnvironmentVariable("GAME_DATA", saveFolder);
            Engine.Reset();
            UnityEngine.Random.InitState(1234);
        }

        /// <summary>Plays the lines from the first scene; what the game printed, failing on any exception it logged.</summary>
        protected static string Play(params string[] lines)
        {
            TextWriter console = Console.Out, errors = Console.Error;
            var output = new StringWriter();
            var logged = new StringWriter();
            Console.SetOut(output);
            Console.SetError(logged);
            try
            {
                Program.RegisterScenes();
                Engine.LoadScene(Program.FIRST_SCENE);
                foreach (string line in lines) Commands.Execute(line);
            }
            finally
            {
                Console.SetOut(console);
                Console.SetError(errors);
            }
            Assert.DoesNotContain("Exception", logged.ToString());
            return output.ToString();
        }

        public void Dispose()
        {
            Engine.Reset();
            try { Directory.Delete(saveFolder, true); } catch (IOException) { }
        }
    }
}
