using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps its state in statics (singletons, the engine): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh engine and an empty save folder for each test.</summary>
public abstract class EngineTest : IDisposable
{
    protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected EngineTest()
    {
        Host.Reset();
        Directory.CreateDirectory(SaveFolder);
        Host.PersistentDataPath = SaveFolder;
    }

    public void Dispose()
    {
        Host.Reset();
        Directory.Delete(SaveFolder, true);
    }
}
