using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Each test gets a fresh engine and its own save folder.</summary>
    public abstract class TestScene : IDisposable
    {
        protected readonly string saveFolder;

        protected TestScene()
        {
            saveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(saveFolder);
            Environment.SetEnvironmentVariable("GAME_DATA", saveFolder);
            Engine.Reset();
            UnityEngine.Random.InitState(1234);
        }

        public void Dispose()
        {
            Engine.Reset();
            try { Directory.Delete(saveFolder, true); } catch (IOException) { }
        }
    }
}
