/*
 * Builds a fresh Scene for each test and calls the audio, fade and save scripts directly instead
 * of through player commands; only the fade needs frames, which it gets from wait.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The scripts that no scene event calls: music, the fade and the demon record.
/// </summary>
public class ToolTests
{
	private readonly Scene scene;

	public ToolTests()
	{
		Directory.SetCurrentDirectory(System.AppContext.BaseDirectory);
		scene = new Scene();
	}

	[Fact]
	public void PlaySingleReplacesTheClipAndPlays()
	{
		AudioClip clip = new AudioClip();
		scene.audioManager.MusicTrack.clip = new AudioClip();
		scene.audioManager.PlaySingle(clip);
		Assert.Same(clip, scene.audioManager.MusicTrack.clip);
		Assert.True(scene.audioManager.MusicTrack.isPlaying);
	}

	[Fact]
	public void ScreenTransitionFadesEveryGraphicOverHalfASecond()
	{
		scene.transition.ScreenTransiton();
		// 0.25 s of 0.02-second frames is half of the half-second fade, so each alpha is near 0.5.
		scene.Do("wait 0.25", TextWriter.Null);
		// The fade reaches the Title and Subtitle texts that the Scene parents under the
		// transition.
		Assert.Equal(2, scene.transition.graphics.Length);
		Assert.All(scene.transition.graphics, g => Assert.Equal(0.5f, g.canvasRenderer.GetAlpha(), 1));
		scene.Do("wait 0.25", TextWriter.Null);
		Assert.All(scene.transition.graphics, g => Assert.Equal(0, g.canvasRenderer.GetAlpha()));
	}

	[Fact]
	public void QuittingSavesTheDemonRecordAndLoadReadsItBack()
	{
		// On Linux, .NET reads XDG_DATA_HOME for the local application data folder, so the save
		// file lands under the test output.
		System.Environment.SetEnvironmentVariable("XDG_DATA_HOME", System.AppContext.BaseDirectory + "data");
		string file = Application.persistentDataPath + "/playerSettings.dat";
		// With no file present, Load must leave demonName as it was.
		File.Delete(file);
		UIManager other = new GameObject("Other UI").AddComponent<UIManager>();
		other.demonName = "kept";
		other.Load();
		Assert.Equal("kept", other.demonName);

		scene.uiManager.demonName = "Baal";
		scene.uiManager.demonInfo = "first of the kings";
		scene.uiManager.demonSuccess = 0.75f;
		// Deactivated, other gets no OnApplicationQuit, so only the scene's UIManager writes the
		// file.
		other.gameObject.SetActive(false);
		PlayerLoop.Quit();
		Assert.True(File.Exists(file));
		other.Load();
		Assert.Equal("Baal", other.demonName);
		Assert.Equal("first of the kings", other.demonInfo);
		Assert.Equal(0.75f, other.demonSuccess);
	}
}
