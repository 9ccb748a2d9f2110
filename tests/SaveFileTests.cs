/*
 * Checks that save files are written, read back and deleted under the app's persistent data
 * folder, through both the manager and the utility helpers.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The save files' I/O under persistentDataPath.</summary>
[Collection("Game")]
public class SaveFileTests
{
    [Fact]
    public void FileManagerWritesReadsAndDeletesASaveFile()
    {
        // The JSON holds parallel key and value arrays, the same shape that is read back from the
        // Setting file in the other tests.
        Assert.True(FileManager.WriteFile("TestSave", "{\"keys\":[\"Gold\"],\"values\":[\"7\"]}"));
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "TestSave")));
        Assert.Equal("{\"keys\":[\"Gold\"],\"values\":[\"7\"]}", FileManager.ReadFile("TestSave"));
        FileManager.DeleteFile("TestSave");
        Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "TestSave")));
        // After a delete, reading gives an empty string rather than throwing.
        Assert.Equal("", FileManager.ReadFile("TestSave"));
    }

    [Fact]
    public void FileUtilsOverwritesAndAMissingFileReadsEmpty()
    {
        FileUtils.WriteFile("TestUtils", "first, longer text");
        // The second write is shorter than the first, so reading back exactly "second" shows the
        // file is replaced, not overwritten in place with old bytes left at its end.
        FileUtils.WriteFile("TestUtils", "second");
        Assert.Equal("second", FileUtils.ReadFile("TestUtils"));
        FileUtils.DeleteFile("TestUtils");
        Assert.Equal(string.Empty, FileUtils.ReadFile("TestUtils"));
    }
}
