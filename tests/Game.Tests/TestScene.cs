using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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

        /// <summary>The README's new game in slot 0, into the first battle until the tank's first wound pauses it.</summary>
        protected static readonly string[] ToTheFirstWound =
        {
            "click SaveSlot0/saveSlotButton",
            "click StartButton",
            "call DialogManager.nextDialog",
            "wait 5",
            "call DialogManager.nextDialog",
            "call DialogManager.nextDialog",
            "call DialogManager.nextDialog",
            "wait 5",
        };

        /// <summary>The rest of the README's path: through the tutorials, healing the tank, to the first victory, then home.</summary>
        protected static readonly string[] FirstVictoryHome = ToTheFirstWound.Concat(new[]
        {
            "call BattleManager.selectPlayer 0",
            "call BattleScreenUIManager.hideLevelTutHealModal",
            "wait 10",
            "call BattleScreenUIManager.hideLevelTutRenewModal",
            "wait 10",
            "call BattleScreenUIManager.hideLevelTutDebuffModal",
            "key Alpha1",
            "wait 5",
            "call BattleScreenUIManager.hideLevelTutCongrazModal",
            "key Alpha1",
            "wait 10",
            "key Alpha1",
            "wait 10",
            "key Alpha1",
            "wait 30",
            "call BattleSuccessUIManager.returntoHome",
            "wait 5",
        }).ToArray();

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

        protected static void RestoreStatics()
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
            return Continue(() =>
            {
                Program.RegisterScenes();
                Engine.LoadScene(Program.FIRST_SCENE);
            }, lines);
        }

        /// <summary>Runs first, then plays the lines; what the game printed, failing on any exception it logged.</summary>
        protected static string Continue(Action first, params string[] lines)
        {
            TextWriter console = Console.Out, errors = Console.Error;
            var output = new StringWriter();
            var logged = new StringWriter();
            Console.SetOut(output);
            Console.SetError(logged);
            try
            {
                first?.Invoke();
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
