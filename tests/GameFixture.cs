using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Starts the game once for all tests, as the host does: a GameObject "GameManager" with GameManager,
/// then frames, over a fresh persistent data folder, with no network. The game keeps state in statics, so the tests run
/// one at a time in this one started game and put back what they change.
/// </summary>
public sealed class GameFixture
{
    public static readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    public GameFixture()
    {
        if (GameManager.Instance != null) return;
        Application.SetPersistentDataPath(DataPath);
        Application.SetInternetReachability(NetworkReachability.NotReachable);
        new GameObject("GameManager").AddComponent<GameManager>();
        Engine.Run(1);
    }
}

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<GameFixture> { }
