/*
 * Drives the example's Scene through the same text commands a player types, then checks the
 * scene's objects, the shared GameState flags and the game's printed log. Each test gets a fresh
 * Scene from the constructor, which also clears the flags the GameState singleton keeps between
 * tests and routes Console output into log. Play hands each command to Scene.Do, so every command
 * but look, wait and unknown ones runs one frame. Tests must run one at a time, because the
 * scene's objects, the input, the clock, Console and the singleton are all static.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scene from the player's commands. The glyphs are a slash (64 pixels wide) and a
/// backslash (96 wide), each running from corner to corner; the book may list them in either order.
/// </summary>
public class GameTests
{
	private readonly Scene scene;
	private readonly StringWriter log = new StringWriter();
	private readonly GameState state = Singleton<GameState>.Instance;

	public GameTests()
	{
		// Without this reset, a flag left set by an earlier test would carry into the new scene.
		state.glyphSelected = state.summon = state.timeOut = state.showGlyph = state.endGame = false;
		// Makes relative paths resolve against the test output folder whatever folder the runner
		// starts in.
		Directory.SetCurrentDirectory(AppContext.BaseDirectory);
		// Debug.Log writes to Console, so the game's "Score: " and "RESET!" lines land in log,
		// where Score and the asserts read them.
		Console.SetOut(log);
		scene = new Scene();
	}

	private void Play(params string[] commands)
	{
		foreach (string command in commands)
		{
			scene.Do(command, log);
		}
	}

	private float CameraY => scene.camera.transform.position.y;

	/// <summary>
	/// Opens the next page and drags the camera from the book by 9 units, so that it lands on the circle
	/// at once.
	/// </summary>
	private void StartRound()
	{
		// The camera sees 10 units over 600 pixels, 1/60 unit a pixel, so the 540-pixel drag from
		// 590 to 50 moves it 9 units, from -9 to exactly 0.
		Play("next", "down 50 590", "move 50 50", "up");
	}

	/// <summary>
	/// The open page's stroke, in screen pixels over the circle.
	/// </summary>
	private string[] Stroke() => scene.book.text.text == "slash"
		? new[] { "down 250 100", "move 550 500", "up" }
		: new[] { "down 250 500", "move 550 100", "up" };

	private float Score()
	{
		// Takes the last score printed and skips the 7-character "Score: " prefix; with no score
		// line yet, last is null and this throws.
		string[] lines = log.ToString().Split('\n');
		string last = Array.FindLast(lines, l => l.StartsWith("Score: "));
		return float.Parse(last.Substring(7), System.Globalization.CultureInfo.InvariantCulture);
	}

	[Fact]
	public void BookPagesThroughTheGlyphs()
	{
		Play("next");
		string first = scene.book.text.text;
		Assert.True(scene.book.glyphPlane.activeSelf);
		Assert.Equal(first == "slash" ? 64 : 96, scene.book.glyphPlane.GetComponent<Renderer>().material.mainTexture.width);

		Play("next");
		Assert.NotEqual(first, scene.book.text.text);
		Assert.Equal(first == "slash" ? 96 : 64, scene.book.glyphPlane.GetComponent<Renderer>().material.mainTexture.width);
		Assert.False(scene.book.nextButton.gameObject.activeSelf);

		Play("prev");
		Assert.Equal(first, scene.book.text.text);
		Assert.True(scene.book.nextButton.gameObject.activeSelf);
	}

	[Fact]
	public void PrevOnTheFirstPageClosesTheBookAndNextReopensIt()
	{
		Play("next");
		string first = scene.book.text.text;
		Play("prev");
		Assert.False(state.glyphSelected);
		Assert.False(scene.book.glyphPlane.activeSelf);
		Assert.False(scene.book.prevButton.gameObject.activeSelf);

		Play("next");
		Assert.True(state.glyphSelected);
		Assert.True(scene.book.glyphPlane.activeSelf);
		Assert.Equal(first, scene.book.text.text);
	}

	[Fact]
	public void CameraSettlesByWhereItIsReleased()
	{
		Play("down 400 300", "move 400 100");
		// A 200-pixel drag is 200/60 = 3.33 units above the book's -9.
		Assert.Equal(-9 + 200 / 60f, CameraY, 2);
		Play("up", "wait 1");
		Assert.Equal(-9, CameraY, 2);

		StartRound();
		Play("down 50 500", "move 50 100", "up", "wait 1");
		Assert.Equal(8.5f, CameraY, 2);
	}

	[Fact]
	public void LandingOnTheCircleStartsARound()
	{
		Texture2D before = scene.summoner.GetComponent<Renderer>().material.mainTexture;
		StartRound();
		Assert.Equal(0, CameraY);
		Assert.True(state.summon);
		Assert.Equal(4.6f * Mathf.Sin(1), scene.flashlight.intensity, 3);
		Texture2D tracing = scene.summoner.GetComponent<Renderer>().material.mainTexture;
		Assert.NotSame(before, tracing);
		Assert.Equal(1024, tracing.width);
		Assert.False(scene.summoner.successPlane_bottom.activeSelf);
	}

	[Fact]
	public void PlanetsSweepAQuarterTurnInSixtySeconds()
	{
		StartRound();
		// 29.98 s is just under half of the 60-second round, so planet 0, at radius 5.75 about (0,
		// 4.8), sits near 45 degrees and planet 1, at radius 4.9, mirrors it in x.
		Play("wait 29.98");
		Vector3 outer = scene.planets[0].transform.position;
		Assert.Equal(5.75f * MathF.Cos(MathF.PI / 4), outer.x, 1);
		Assert.Equal(4.8f + 5.75f * MathF.Sin(MathF.PI / 4), outer.y, 1);
		Assert.Equal(-outer.x * 4.9f / 5.75f, scene.planets[1].transform.position.x, 1);
		Assert.False(state.timeOut);

		// Passing 60 s ends the round with both planets straight above the centre.
		Play("wait 30.1");
		Assert.True(state.timeOut);
		Assert.Equal(4.8f + 5.75f, scene.planets[0].transform.position.y, 2);
		Assert.Equal(4.8f + 4.9f, scene.planets[1].transform.position.y, 2);
	}

	[Fact]
	public void TracingTheGlyphScoresWellAboveTheSameStrokeOnTheNextMirroredGlyph()
	{
		StartRound();
		string[] stroke = Stroke();
		Play(stroke);
		Play("wait 60");
		float onGlyph = Score();
		Assert.True(onGlyph > 80, "score " + onGlyph);

		// The upward drag from 100 to 500 is the drag back that resets the round; StartRound's
		// next then opens the other glyph, so the same stroke crosses a mirrored line.
		Play("wait 2", "down 400 100", "move 400 500", "up", "wait 1");
		StartRound();
		Play(stroke);
		Play("wait 60");
		Assert.True(Score() < onGlyph - 60, onGlyph + " against " + Score());
	}

	[Fact]
	public void NoTracingScoresZero()
	{
		StartRound();
		Play("wait 60");
		Assert.True(state.timeOut);
		Assert.DoesNotContain("Score: ", log.ToString());
		Assert.Equal(0, Summon.checkErrors());
	}

	[Fact]
	public void ResultRisesThenADragBackEndsTheRound()
	{
		StartRound();
		Play("wait 60");
		float rising = CameraY;
		Play("down 400 300", "move 400 500");
		Assert.True(CameraY > rising);
		Play("up", "wait 2");
		Assert.Equal(20, CameraY);
		Assert.True(state.showGlyph);
		Assert.True(scene.summoner.successPlane_top.activeSelf);
		Assert.NotEqual(Quaternion.identity.w, scene.summoner.successPlane_outline.transform.rotation.w);

		// A 400-pixel drag back from the result at 20 ends the round and returns the camera to the
		// book at -9.
		Play("down 400 100", "move 400 500", "up", "wait 0.2");
		Assert.Equal(-9, CameraY);
		Assert.Contains("RESET!", log.ToString());
		Assert.False(state.summon || state.timeOut || state.showGlyph || state.endGame);
		Assert.False(scene.summoner.successPlane_top.activeSelf);

		// Without another next, the drag from the book still starts a round, showing the reset
		// left the scene playable.
		Play("down 50 590", "move 50 50", "up");
		Assert.True(state.summon);
	}
}
